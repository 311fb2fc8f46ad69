/*
 * Tracks which colliders belonging to the ChallengeManager's current robot are in contact, so
 * collision handlers can tell first contact, begin and end. IsRobotCollision sets rcb_once on any
 * robot hit, after which IsFirstRobotCollision always returns false. The enter and exit methods
 * add and remove robot colliders in a list whose count marks the first touch and the last release.
 */
using UnityEngine;
using System.Collections.Generic;

public class RobotCollisionBehaviour : MonoBehaviour {

	private bool rcb_once;
	private ChallengeManager rcb_challengemanager;

	protected Transform currentRobot {
		get {
			if (this.rcb_challengemanager == null) {
				// Cached after a successful lookup; with no manager or no current robot, nothing
				// counts as a robot collision.
				rcb_challengemanager = (ChallengeManager)FindObjectOfType (typeof(ChallengeManager));
				if (rcb_challengemanager == null) {
					return null;
				}
			}
			if (this.rcb_challengemanager.currentRobot == null) {
				return null;
			}
			return this.rcb_challengemanager.currentRobot.transform;
		}
	}

	private List<Collider> collisions = new List<Collider>();

	public bool HasRobotCollision() {
		return collisions.Count > 0;
	}

	public bool IsFirstRobotCollision( Collider c ) {
		
		/* return false if once is true, evaluate robot collision if once is false*/
		if (rcb_once) return false;
		return IsRobotCollision (c);
	}

	public bool IsRobotCollision( Collider c ) {
		if (currentRobot == null) return false;
		bool t = c.transform.IsChildOf(currentRobot);
		if( t ){
			rcb_once = true;
		}
		return t;
	}

	public bool CollisionEnterIsRobot( Collider c ) {
		if( IsRobotCollision(c) ) {
			collisions.Add(c);
			return true;
		}
		return false;
	}
	
	public bool CollisionEnterIsFirstRobot(Collider c) {
		// Evaluated before CollisionEnterIsRobot, because that call sets rcb_once and would make
		// this return false.
		bool t = IsFirstRobotCollision (c);
		CollisionEnterIsRobot (c);
		return t;
	}

	public bool CollisionEnterIsBeginRobot( Collider c ) {
		// True only for the first robot collider in contact; a collider that enters twice without
		// exiting is listed twice, and each exit removes one entry.
		return CollisionEnterIsRobot( c ) && collisions.Count == 1;
	}
	
	public bool CollisionExitIsRobot( Collider c ) {
		if( IsRobotCollision(c) ) {
			collisions.Remove(c);
			return true;
		}
		return false;
	}
	
	public bool CollisionExitIsEndRobot( Collider c ) {
		return CollisionExitIsRobot( c ) && collisions.Count == 0;
	}
}
