using UnityEngine;

/// <summary>
/// One trigger piece of an off-road area; reports to the OffRoad on its parent.
/// </summary>
public class OffRoadElement : MonoBehaviour {

	private OffRoad or;
	private bool enterToggle;

	void Awake()
	{
		or = transform.parent.GetComponent<OffRoad>();
	}

	void OnTriggerEnter(Collider c)
	{
		// enterToggle keeps one piece counting once, so a second wheel entering this piece is not
		// counted and its exit does not decrement.
		if(c.CompareTag("Wheel") && !enterToggle)
			{
			enterToggle = true;
			or.HasEntered();
		}
	}

	void OnTriggerExit(Collider c)
	{

		if(c.CompareTag("Wheel") && enterToggle)
			{
			enterToggle = false;
			or.HasExited();
		}
	}
}
