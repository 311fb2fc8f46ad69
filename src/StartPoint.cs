/*
 * Supplies the robot's start transform, which by default is this object's own, ignoring
 * currentRobot.
 */
using UnityEngine;

public class StartPoint : MonoBehaviour {

	public virtual Transform GetRobotTransform(Transform currentRobot){
		return transform;	
	}
}
