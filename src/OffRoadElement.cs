using UnityEngine;

/// <summary>
/// One trigger piece of an off-road area; reports to the OffRoad on its parent.
/// </summary>
public class OffRoadElement : MonoBehaviour {

	private OffRoad or;
	private bool enterToggle;
	private int wheelCount;

	void Awake()
	{
		or = transform.parent.GetComponent<OffRoad>();
	}

	void OnTriggerEnter(Collider c)
	{
		// enterToggle keeps one piece counting once in OffRoad, from its first wheel in until its
		// last wheel out.
		if(c.CompareTag("Wheel") && ++wheelCount == 1)
			{
			enterToggle = true;
			or.HasEntered();
		}
	}

	void OnTriggerExit(Collider c)
	{

		if(c.CompareTag("Wheel") && enterToggle && --wheelCount == 0)
			{
			enterToggle = false;
			or.HasExited();
		}
	}
}
