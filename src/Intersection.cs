/*
 * Enforces a stop at one intersection. Child StopSignal triggers call SetIntersection and
 * RobotStopCheck, and while the check is armed, FixedUpdate marks a stop once the robot's speed
 * times 10 drops below 0.1. A wheel entering this trigger while armed and not yet stopped
 * broadcasts UserFailedRun with -10 to GamePlay. ResetIntersection, reached from a StopSignal or a
 * ResetIntersections message, restores the wrong-way signal and clears both flags.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class Intersection : MonoBehaviour {
	
	private List<StopSignal> stopZones = new List<StopSignal>();
	private StopSignal.TriggerState stateChange;

	private int stopPenelty = -10;

	private ChallengeManager cm;
	private Transform thisRobot;
	private Rigidbody robotPhysics;

	private bool hasStopped;
	private bool stopChecking;

	// UNITY METHODS
	void Awake(){

		Messenger.Instance.Subscribe ("Intersection", OnMessageRecived);

		foreach (Transform stopSignal in transform) {
			stopZones.Add (stopSignal.GetComponent <StopSignal> ());
		}

		//Get Robot And Phyiscs References
		cm = (ChallengeManager) FindObjectOfType (typeof(ChallengeManager));
		cm.RobotLoaded += new System.Action <Transform> (OnRobotLoaded);

		if (cm.currentRobot) {
			OnRobotLoaded (cm.currentRobot.transform);
		}
	}

	//CALLED BY STOPSIGNAL Psuedo Method

	public void SetIntersection(string wrongWay){
		if (!string.IsNullOrEmpty (wrongWay)) {
			// The named child's state is saved before it is overwritten, so a reset can put it
			// back; for example, a rightWay signal becomes wrongWay and later returns to rightWay.
			stateChange = stopZones.FirstOrDefault (x => x.transform.name == wrongWay).state;
			stopZones.FirstOrDefault (x => x.transform.name == wrongWay).state = StopSignal.TriggerState.wrongWay;
		}
	}

	//CALLED BY STOPSIGNAL RPC Method

	public void ResetIntersection(){
		try {
			// Every signal that is currently wrongWay gets the one saved state, so only the value
			// from the latest SetIntersection call is restored.
			stopZones.FindAll (x => x.state == StopSignal.TriggerState.wrongWay)
				.ForEach (st => st.state = stateChange);
		} catch (UnityException e) {
			Debug.Log (e.Message);
		}	
		hasStopped = false;
		stopChecking = false;
	}

	public void RobotStopCheck(bool start){
		stopChecking = start;
	}

	void OnTriggerEnter(Collider c)
	{
		if (c.CompareTag ("Wheel") && stopChecking && !hasStopped) {
			stopChecking = false;
			Debug.Log ("YOUR ROBOT FAILED TO STOP IN THE INTERSECTION");
			Messenger.Instance.BroadCastMessageX ("GamePlay", new MessagePacket (MessengerEventType.UserFailedRun, stopPenelty));
		}
	}

	void FixedUpdate()
	{
		if (stopChecking) {
			float vel = robotPhysics.velocity.magnitude * 10.0f;
			if (vel < 0.1f) {
				hasStopped = true;
				stopChecking = false;
			}
		}
	}

	void OnRobotLoaded(Transform robot)
	{
		thisRobot = robot;
		robotPhysics = thisRobot.GetComponent <Rigidbody> ();

	}
		
	void OnMessageRecived(MessagePacket Packet)
	{
		if (Packet.Type == MessengerEventType.ResetIntersections) {
			ResetIntersection ();
		}
	}
}
