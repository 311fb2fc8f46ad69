/*
 * Counts distinct wheel colliders inside one parking zone and drives its parent ParkingLot.
 * Reaching exactly three wheels calls StartPhysicsCheck, and dropping below three after that calls
 * StopPhysicsCheck. The collider list stops a wheel from being counted twice.
 */
using UnityEngine;
using System.Collections.Generic;



public class ParkingZone : MonoBehaviour {

	private ParkingLot _PL;

	private bool hasThree;
	private int wheelCount = 0;

	private List<Collider> enteredColliders = new List<Collider>();

	// UNITY METHODS
	void Awake()
	{
		try{
			_PL = transform.parent.GetComponent <ParkingLot>();
		}
		catch(UnityException e){
			Debug.Log (e.Message);
		}
		IntializeRun ();
	}

	private void IntializeRun(){
		if (enteredColliders.Count > 0) {
			enteredColliders.ForEach (c => OnTriggerExit (c));
		}
		wheelCount = 0;
		hasThree = false;
	}
	//COLLISION METHODS
	void OnTriggerEnter(Collider c)
	{
		if (c.CompareTag ("Wheel") && !enteredColliders.Contains(c)) {
			enteredColliders.Add (c);
			wheelCount++;
			CheckWheelCount ();

		}
	}


	void OnTriggerExit(Collider c)
	{
		if (c.CompareTag ("Wheel") && enteredColliders.Contains (c)) {
			enteredColliders.Remove (c);
			wheelCount--;
			CheckWheelCount ();
		}
	}

	// METHODS

	private void CheckWheelCount(){
		// hasThree makes StopPhysicsCheck fire only after a start; for example, counts 1,2,3,2
		// call start and then stop, while 1,2,1 call neither.
		if (wheelCount == 3) {
			_PL.StartPhysicsCheck ();
			hasThree = true;
		} else if (hasThree && wheelCount < 3) {
			_PL.StopPhysicsCheck ();
			hasThree = false;
		}
	}

}
