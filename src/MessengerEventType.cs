/*
 * Event kinds carried in message packets; AwardPoint carries a score change.
 */
using UnityEngine;

public enum MessengerEventType
{
	Void,
	GameEnd,
	ParkingLotFound,
	ParkingLotParked,
	ReturnedToBase,
	UserEndedRun,
	ResetNewRun,
	StartNewGame,
	UserFailedRun,
	ResetIntersections,
	ResetParkingLots,

	//Scores
	AwardPoint
}
