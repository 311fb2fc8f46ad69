/*
 * Scores one parking lot. The first wheel entering the lot trigger broadcasts 15 points for
 * finding it. After that, three wheels in a child ParkingZone plus three seconds of standing still
 * broadcast 10 more and disable the zones. Child zones call StartPhysicsCheck and
 * StopPhysicsCheck, and FixedUpdate samples the robot rigidbody's speed and runs the timer while
 * it is still. The rigidbody comes from ChallengeManager, either right away or through its
 * RobotLoaded event.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;


public class ParkingLot : MonoBehaviour {



	private bool hasVisited;

	private List<ParkingZone> _PZ = new List<ParkingZone>();

	private int scoreAmountParking = 10;
	private int scoreAmountParkingVisit = 15;

	private ChallengeManager cm;
	private Transform thisRobot;
	private Rigidbody robotPhysics;

	private bool isCheckingPhysics;
	private bool hasStopped = false;
	private bool hasScored;

	private float stopTimer;
	/// <summary>
	/// Compared against stopTimer, which sums Time.deltaTime; inside FixedUpdate that is the fixed
	/// step, so with a 0.02 s step this takes 150 steps.
	/// </summary>
	private float targetStopTime = 3f;

	private List<Collider> enteredColliders = new List<Collider>();


	// UNITY METHODS
	void Awake(){
		//Get Robot And Phyiscs References
		cm = (ChallengeManager) FindObjectOfType (typeof(ChallengeManager));
		cm.RobotLoaded += new System.Action <Transform> (OnRobotLoaded);

		if (cm.currentRobot) {
			OnRobotLoaded (cm.currentRobot.transform);
		}

		//Get Parking ZOnes Scripts
		foreach(Transform zone in transform){
			try{
				_PZ.Add(zone.GetComponent<ParkingZone>());
			}
			catch(UnityException e){
				Debug.Log (e.Message);
			}

		}
		IntializeRun ();
	}

	private void IntializeRun(){


		if (enteredColliders.Count > 0) {
			enteredColliders.ForEach (c => OnTriggerExit (c));
		}
		if (hasScored) {
			_PZ.ForEach (x => x.enabled = true);
		}
		isCheckingPhysics = false;
		hasStopped = false;
		stopTimer = 0;
		hasScored = false;
		hasVisited = false;
	}

	// ON COLLIDERS
	void OnTriggerEnter(Collider c)
	{
		if (c.CompareTag ("Wheel")) {
			if (!enteredColliders.Contains (c)) {
				enteredColliders.Add (c);
			}
			// hasVisited stays true until IntializeRun clears it, so later wheels entering the lot
			// pay nothing more.
			if (!hasVisited) {
				ParkingLotFound ();
			}

		}
	}

	void OnTriggerExit(Collider c)
	{
		if (c.CompareTag ("Wheel") && enteredColliders.Contains (c)) {
			enteredColliders.Remove (c);
		}
	}


	// MESSAGE ACTIONS
	private void ParkingLotFound(){
		hasVisited = true;
		Debug.Log ("Awarding points for finding parking Lot: " + transform.parent.name);
		Messenger.Instance.BroadCastMessageX ("GamePlay", new MessagePacket (MessengerEventType.AwardPoint, scoreAmountParkingVisit));
	}

	// METHOD CALLED BY PARKINGZONE
	public void StartPhysicsCheck(){
		if (isCheckingPhysics) {
			Debug.Log ("CHILD TO PARENT COMMUNICATION ERROR");
		}
		isCheckingPhysics = true;

		//SEND RESET INTERSECTION MESSAGE
		Debug.Log("Sending message to reset all intersecions-----FROM PARKING LOT "+transform.parent.name);

		// Each start also re-arms intersections: the Intersection, StopSignal, WrongWay and
		// YieldZone instances subscribed on this channel reset on the message.
		Messenger.Instance.BroadCastMessageX ("Intersection", new MessagePacket (MessengerEventType.ResetIntersections, null));
	}

	public void StopPhysicsCheck(){
		isCheckingPhysics = false;
		hasStopped = false;
		ClearTimer ();
	}

	// UPDATE METHODS
	void FixedUpdate () {
		// Both checks stop once hasScored is set, so after scoring the lot does nothing until
		// IntializeRun.
		if (!hasScored && isCheckingPhysics) {
			PhysicsCheck ();
		} 
		if(!hasScored && hasStopped) {
			CountDownToScore ();
		}
	}

	// Physics METHODS
	private void PhysicsCheck()
	{
		// The speed is scaled by 10 before it is compared with 0.1, so the robot counts as still
		// below 0.01 units per second; for example, 0.005 gives 0.05, which counts as stopped.
		float vel = robotPhysics.velocity.magnitude * 10.0f;
		if (!hasStopped) {
			if (vel < 0.1f) 
			{
				Debug.Log ("hasStopped");
				ClearTimer ();
				hasStopped = true;
			} 
		} else {
			// Any movement at or above the threshold drops hasStopped and clears the timer, so a
			// nudge at 2.5 s restarts the full three-second wait.
			if (vel >= 0.1f) {
				Debug.Log ("MOVED RESET TIMER");
				hasStopped = false;
				ClearTimer ();
			}
		}
	}



	private void ClearTimer(){
		stopTimer = 0;
	}
	// Start Counting to 3 seconds and scoring on parking lot
	private void CountDownToScore(){
		stopTimer += Time.deltaTime;
		if(!hasScored && stopTimer >= targetStopTime){
			Debug.Log ("THREE SECONDS PASSED");
			hasScored = true;
			hasStopped = false;
			isCheckingPhysics = false;
			ParkingZoneComplete ();
		}
	}

	//Called After three seconds counted while not moving
	private void ParkingZoneComplete(){
		Debug.Log("Awarding Point from Parking in a Zone");
		Messenger.Instance.BroadCastMessageX ("GamePlay", new MessagePacket (MessengerEventType.AwardPoint, scoreAmountParking));
		//Remove Parking Zone Trigger
		_PZ.ForEach (x => x.enabled = false);
	}

	private void OnRobotLoaded(Transform robot)
	{
		thisRobot = robot;
		robotPhysics = thisRobot.GetComponent <Rigidbody> ();

	}


}
