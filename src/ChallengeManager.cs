using UnityEngine;
using System;

/// <summary>
/// Loads the chosen robot at the chosen start point and tells the scene about it; also restarts
/// the challenge or leaves to the menu.
/// </summary>
public class ChallengeManager : MonoBehaviour {

	public event Action<Transform> RobotLoaded;

	/// <summary>
	/// The robot in the scene; null until Start has made it.
	/// </summary>
	[HideInInspector]
	public GameObject currentRobot;

	void Start() {
		GameObject body = RobotInfo.current.CreateBody();
		Transform place = FindStartTransform(body.transform);
		if (place) {
			body.transform.position = place.position;
			body.transform.forward = place.forward;
		}
		currentRobot = body;
		if (RobotLoaded != null) {
			RobotLoaded(body.transform);
		}
	}

	/// <summary>
	/// The transform given by the scene's StartPoint named like the chosen starting point, or null
	/// when the scene has none of that name.
	/// </summary>
	Transform FindStartTransform(Transform robot) {
		string wanted = LevelInfo.currentStartingPoint.name;
		foreach (StartPoint sp in FindObjectsOfType<StartPoint>()) {
			if (sp.gameObject.name == wanted) {
				return sp.GetRobotTransform(robot);
			}
		}
		Debug.LogError("No start point named " + wanted + " in the scene");
		return null;
	}

	public void RestartChallenge() {
		Application.LoadLevel(Application.loadedLevel);
	}

	public void ExitToMenu() {
		Application.LoadLevel(ProductInfo.current.menuLevel);
	}
}
