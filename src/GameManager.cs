using UnityEngine;

/// <summary>
/// Keeps track of the robot that is currently loaded in the scene
/// </summary>
public class GameManager : ScoreManager
{
    /// <summary>
    /// Reference for the robot that's currently instantiated in the scene
    /// </summary>
    [HideInInspector]
    public Transform currentRobot;

    /// <summary>
    /// Reference to the challenge manager in the scene
    /// </summary>
    [HideInInspector]
    public ChallengeManager cm;

    void Awake()
    {
        // Assumes a ChallengeManager is in the scene.
        cm = (ChallengeManager)FindObjectOfType(typeof(ChallengeManager));
        cm.RobotLoaded += OnRobotLoaded;
        // If the robot was loaded before this Awake, the event has already fired, so the robot is
        // stored straight away.
        if (cm.currentRobot)
        {
            OnRobotLoaded(cm.currentRobot.transform);
        }
    }

    /// <summary>
    /// Stores the robot once it is loaded in the scene
    /// </summary>
    private void OnRobotLoaded(Transform robot)
    {
        this.currentRobot = robot;
    }
}
