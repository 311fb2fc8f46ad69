using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// Puts the game's statics back to their start values and starts a new Player.
/// </summary>
public static class Fresh
{
	public static RobotCityPlayer.Player Player(params string[] args)
	{
		Session.current = new NullSession();
		LevelInfo.current = ProductInfo.current.levels[0];
		LevelInfo.currentStartingPoint = LevelInfo.current.startpoints[0];
		RobotInfo.current = RobotInfo.List[0];
		VirtualWorldGlobalVars.ParkingLots = new List<bool>() { true, true, true, false, false };
		VirtualWorldGlobalVars.finalLots = new List<int>() { 1, 1, 1 };
		VirtualWorldGlobalVars.scores = new List<int>() { 0, 0, 0 };
		VirtualWorldGlobalVars.gameTime = 0;
		VirtualWorldGlobalVars.runIndex = 0;
		// The test host's own command line is never parsed as RBC switches.
		RBC.bRBCAlreadyRun = true;
		MenuNavigation.bDrawAchievementWindow = false;
		GlobalVarsMeasurementToolKit._IsON = false;
		if (RobotCControl.state == TEmulatorState.Running) RobotCControl.PauseProgram();
		Options.graphicsQualityLevel = 1;
		typeof(Splash).GetField("bAutoKickedIntoMenuAlready", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		return new RobotCityPlayer.Player(args);
	}
}
