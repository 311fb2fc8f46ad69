/*
 * Scores leaving and coming back to the robot's base. Awake moves the base to one of two spawn
 * transforms, chosen by the starting point's name, and shows the wrong-way object. When the wheel
 * count inside the trigger falls from 3 to 0, it broadcasts an AwardPoint of 10 and hides that
 * object. After that, three wheels back inside arm a check, and FixedUpdate broadcasts 15 points
 * and UserEndedRun once the robot's scaled speed falls below 0.1; hasStopped keeps this to one
 * return.
 */
using UnityEngine;

public class HomeBase : MonoBehaviour {

	private bool hasLeftBase;
	private bool robotCheck;
	private ChallengeManager cm;
	private Transform thisRobot;
	private Rigidbody robotPhysics;
	private int leftBaseScore = 10;
	private int returnedBaseScore = 15;

	private bool hasStopped;
	private bool stopChecking;
	/// <summary>
	/// Starts at 3 so that three wheel exits reach zero and count as leaving. Entries are ignored
	/// until then, because OnTriggerEnter returns early while hasLeftBase is false.
	/// </summary>
	private int wheelCount = 3;



	public GameObject wrongWay;

	// Unity Methods
	void Awake()
	{
		if(LevelInfo.currentStartingPoint.name == "sp1"){
			transform.position = sps [0].position;
		}
		else{
			transform.position = sps [1].position;
		}
		wrongWay.SetActive (true);
		cm = (ChallengeManager) FindObjectOfType (typeof(ChallengeManager));
		cm.RobotLoaded += new System.Action <Transform> (OnRobotLoaded);

		if (cm.currentRobot) {
			OnRobotLoaded (cm.currentRobot.transform);
		}
	}

	public Transform[] sps;

	void OnTriggerEnter(Collider c)
	{
		if (!hasLeftBase) {
			return;
		}
		if (c.CompareTag ("Wheel")) {
			wheelCount++;
			if (wheelCount == 3 && !hasStopped) {
				stopChecking = true;
			
			}
		}
	}

	void OnTriggerExit(Collider c)
	{
		if (c.CompareTag ("Wheel") && !hasLeftBase) {
			wheelCount--;
			// Left Base
			if (wheelCount == 0) {
				Messenger.Instance.BroadCastMessageX ("GamePlay", new MessagePacket (MessengerEventType.AwardPoint, leftBaseScore));
				hasLeftBase = true;
				wrongWay.SetActive (false);
			}
		} else if (c.CompareTag ("Wheel") && hasLeftBase) {
			wheelCount--;
			// A wheel leaving again disarms the return check until all are back.
			stopChecking = false;
		}
	

	}
	void FixedUpdate()
	{
		if (stopChecking) {
			float vel = robotPhysics.velocity.magnitude * 10.0f;
			if (vel < 0.1f) {
				hasStopped = true;
				stopChecking = false;
				Messenger.Instance.BroadCastMessageX ("GamePlay", new MessagePacket (MessengerEventType.AwardPoint, returnedBaseScore));
				Messenger.Instance.BroadCastMessageX ("GamePlay", new MessagePacket (MessengerEventType.UserEndedRun, null));
			}
		}
	}

	void OnRobotLoaded(Transform robot)
	{
		thisRobot = robot;
		robotPhysics = thisRobot.GetComponent <Rigidbody> ();
	}
}
