/*
 * Counts the off-road pieces that wheels are touching and sends one -5 UserFailedRun message to
 * the GamePlay group per entry, re-arming once the count returns to zero.
 */
using UnityEngine;

public class OffRoad : MonoBehaviour {

	private int enteredIndex = 0;

	private bool hasLostPoints = false;

	public void HasEntered()
	{
		enteredIndex ++;


		if (!hasLostPoints)
		{
			hasLostPoints = true;
			Messenger.Instance.BroadCastMessageX("GamePlay", new MessagePacket(MessengerEventType.UserFailedRun, -5));
		}

	}

	public void HasExited()
	{
		enteredIndex --;


		if(enteredIndex == 0)
		{
			hasLostPoints = false;
		}



	}
	}
