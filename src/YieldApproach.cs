/*
 * Counts distinct wheel colliders inside this approach trigger and calls ApproachingTwoWay on the
 * parent YieldZone when exactly two are inside. The once flag limits that call to one time until
 * every wheel has left, so counts 1,2,3,2,1,0 notify only at the first 2.
 */
using UnityEngine;
using System.Collections.Generic;

public class YieldApproach : MonoBehaviour {

	private YieldZone _TWI;

	private int wheelCount;

	private bool once;

	private List<Collider> enteredColliders = new List<Collider>();


	// UNITY METHODS
	void Awake()
	{
		try{
			_TWI = transform.parent.GetComponent <YieldZone>();
		}
		catch(UnityException e){
			Debug.Log (e.Message);
		}
		IntializeRun ();
	}
		
	private void IntializeRun(){
		enteredColliders.Clear ();
		wheelCount = 0;
	}

	//COLLISION METHODS
	void OnTriggerEnter(Collider c)
	{
		// The list stops a collider from being counted twice if it enters again without exiting.
		if (c.CompareTag ("Wheel") && !enteredColliders.Contains(c)) {
			enteredColliders.Add (c);
			wheelCount++;
			CheckWheelCount ( );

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

	// CHECK IF ONLY 2 WHEELS ARE TOUCHING APPROACHING FROM OPPOSITE SIDE RESET INTERSECTION IF 
	// 0 ARE TOUCHING

	private void CheckWheelCount(){
		if (!once) {
			if (wheelCount == 2) {
				once = true;
				_TWI.ApproachingTwoWay ();
			}
		} 
		else {
			if (wheelCount == 0) {
				once = false;
			}
		}	
	}
}
