using UnityEngine;

public class StopSignal : MonoBehaviour {

	public TriggerState state;

	private Intersection intersect;

	public Transform wrongWay;

	/// <summary>
	/// The once flag makes a wheel enter and exit pair act one time, so a second wheel does nothing
	/// until the first has left or a reset arrives; a wrong way zone counts every wheel.
	/// </summary>
	private bool once;

	private bool isApproaching;

	private int wheelCount;
	 
	private int wrongWayPenelty = -10;

	// Unity methods
	void Awake(){
		Messenger.Instance.Subscribe ("Intersection", OnMessageRecived);
		intersect = transform.parent.GetComponent <Intersection> ();
		isApproaching = false;
	}

	void OnTriggerEnter(Collider c){
		if (c.CompareTag("Wheel") && (!once || state == TriggerState.wrongWay)) {
			once = true;
			if (state == TriggerState.approach) {
				Debug.Log ("IS APPROACHING SETTING INTERSECTION VARIABLES");
				if (wrongWay != null) {
					Debug.Log ("FOUR WAY INTERSECTION");
					if (wrongWay != null) {
						intersect.SetIntersection (wrongWay.name);
					}
				} else {
					Debug.Log ("SINGLE INTERSECTION");
					// An empty name makes SetIntersection leave every zone unchanged.
					intersect.SetIntersection (string.Empty);
				}
				isApproaching = true;
				intersect.RobotStopCheck (true);
			} else if (state == TriggerState.wrongWay) {
				wheelCount++;
				// The wrong way penalty is paid when the count reaches two.
				if (wheelCount == 2) {
					Debug.Log ("Incorrect turn");
					Messenger.Instance.BroadCastMessageX ("GamePlay", new MessagePacket (MessengerEventType.UserFailedRun, wrongWayPenelty));
				}
			} else {
				Debug.Log ("RIGHT WAY");
				wheelCount = 0;
			}
		}
	}

	void OnTriggerExit(Collider c){
		if (c.CompareTag("Wheel") && (once || state == TriggerState.wrongWay)) {
			once = false;
			if (state == TriggerState.approach) {
				intersect.RobotStopCheck (false);
			} else if (state == TriggerState.wrongWay) {
				wheelCount--;
			} else {
				//else reset intersection.
				Debug.Log ("RESET INTERSECTION");
				// Leaving through a right way zone puts the intersection's wrong way zones back to
				// their saved state.
				intersect.ResetIntersection ();
				wheelCount = 0;
			}
		}
	}

	void OnMessageRecived(MessagePacket Packet){
		if (Packet.Type == MessengerEventType.ResetIntersections) {
			once = false;
		}
	}

	public enum TriggerState{
		wrongWay =0,
		rightWay =1,
		approach=2

	};
}
