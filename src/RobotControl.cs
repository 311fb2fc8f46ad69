using UnityEngine;

/// <summary>
/// Sits on the robot's body; the robot counts as active while this is enabled on an active robot.
/// </summary>
public class RobotControl : MonoBehaviour {

	public bool IsActive { get { return isActiveAndEnabled; } }
}
