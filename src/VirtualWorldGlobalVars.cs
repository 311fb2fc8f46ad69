/*
 * Static lists and counters held for the whole process: parking lot flags, final lots, scores,
 * game time and the run index.
 */
using UnityEngine;
using System.Collections.Generic;

public static class VirtualWorldGlobalVars{
	// Determing Parking Lot Placement per run
	public static List <bool> ParkingLots = new List<bool>(){true,true,true,false,false};
	public static List<int> finalLots = new List<int>(){1,1,1};
	public static List<int> scores = new List<int>(){0,0,0};

	public static float gameTime = 0;
	public static int runIndex = 0;
}
