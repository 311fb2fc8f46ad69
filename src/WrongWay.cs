/*
 * Penalizes a wrong-way entry once per reset. When the wheel count in the trigger reaches two, it
 * broadcasts UserFailedRun with -5 to GamePlay. A ResetIntersections message on the Intersection
 * channel re-arms it.
 */
using UnityEngine;

public class WrongWay : MonoBehaviour {

	private bool once;

	private int wheelCount;


	void Awake(){
		Messenger.Instance.Subscribe ("Intersection", OnMessageRecived);
	}
	void OnTriggerEnter(Collider c){
		if (c.CompareTag("Wheel")) {
			wheelCount++;
			if (wheelCount == 2 && !once) {
				once = true;
				Debug.Log ("FAIL WRONG WAY");
				Messenger.Instance.BroadCastMessageX ("GamePlay", new MessagePacket (MessengerEventType.UserFailedRun, -5));
			}
		}
	}

	void OnTriggerExit(Collider c){
		if (c.CompareTag("Wheel")) {
			wheelCount--;
		}
	}

	void OnMessageRecived(MessagePacket Packet){
		if (Packet.Type == MessengerEventType.ResetIntersections) {
			once = false;
		}
	}
}
