using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class YieldZone : MonoBehaviour {

	// Going the wrong way tirgger
	private GameObject wrongWay;

	private bool isApproaching;

	private List<Collider> enteredColliders = new List<Collider>();

	// UNITY METHODS
	void Awake(){


		Messenger.Instance.Subscribe ("Intersection", OnMessageRecived);


		try{
			// If there is no child named WrongWay, it stays null and ApproachingTwoWay will fail
			// when it uses it.
			wrongWay = transform.FindChild ("WrongWay").gameObject;
		}
		catch(UnityException e){
			Debug.Log (e.Message);
		}
		InitializeRun ();
	}

	private void InitializeRun(){
		if (enteredColliders.Count > 0) {
			// OnTriggerExit removes items from enteredColliders while ForEach is still walking
			// through it.
			enteredColliders.ForEach (c => OnTriggerExit (c));
		}

		if (wrongWay != null) {
			wrongWay.SetActive (false);
		}
		isApproaching = false;
	}


	// COLISION METHODS

	// CHECK ONLY TWO WHEELS ON APPROACHING

	//neither side should step on point or yielding robot

	void OnTriggerEnter(Collider c){

		if (c.CompareTag ("Wheel") && !enteredColliders.Contains(c)) {
			enteredColliders.Add (c);
		}
	}

	void OnTriggerExit(Collider c) {
		if (c.CompareTag ("Wheel")&& enteredColliders.Contains (c)) {
			enteredColliders.Remove (c);
			// The intersection counts as passed only after an approach and once every wheel has
			// left the zone.
			if (isApproaching && enteredColliders.Count == 0) {
				Debug.Log ("INTERSECTION PASSED");
				IntersectionComplete ();
			}
		}
	}

	public void ApproachingTwoWay(){
		// The wrong way trigger stays visible from the approach until the robot passes or a reset
		// message arrives.
		wrongWay.SetActive (true);
		IntersecionActivated ();
	}

	/// METHODS
	// Called From  two Wheels Entering Yield Triger Zone Approach Yield Trigger on Approach Yield
	//Put reset in place if wrong way

	private void IntersecionActivated(){
		isApproaching = true;
	}

	// called After all wheels exit
	private void IntersectionComplete(){
		//0 hide twoway
		wrongWay.SetActive(false);
		isApproaching = false;
	}

	private void ResetIntersection(){
		//0 hide twoway
		wrongWay.SetActive(false);
		isApproaching = false;
	}

	//MESSAGE METHODS
	private void OnMessageRecived(MessagePacket Packet){
		if (Packet.Type == MessengerEventType.ResetIntersections) {
			ResetIntersection ();
		}

	}
}
