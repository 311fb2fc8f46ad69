/*
 * Plays the table levels through a Player's text commands and checks what the game keeps. Table
 * reaches the menu, picks a level and starts it, then reads controls back from show and the score
 * from the debug window. The tests move the robot with commands on named trigger zones, such as
 * enter, exit, speed and wait. They check scores, the clock, the run windows and the statics that
 * Fresh resets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using RobotCityPlayer;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Reaches the table as a user does and reads it back from show.
/// </summary>
static class Table
{
	/// <summary>Runs the commands in turn and returns what they printed.</summary>
	public static string Do(Player p, params string[] commands)
	{
		return string.Concat(commands.Select(p.Run));
	}

	/// <summary>The last frame's controls without their numbers, e.g. `Label "0:00" style=ClockText`.</summary>
	public static string[] Lines(Player p)
	{
		// Drops each line's leading number, which runs up to the first space, so tests can compare
		// controls by text alone.
		return p.Run("show").Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(l => l.Substring(l.IndexOf(' ') + 1)).ToArray();
	}

	/// <summary>The number of the first control whose line holds that text.</summary>
	public static string Num(Player p, string part)
	{
		// First throws when no line holds part. Substring(1) drops the line's first character, and
		// the text up to the next space is the control's number.
		return p.Run("show").Split('\n').First(l => l.Contains(part)).Substring(1).Split(' ')[0];
	}

	/// <summary>The splash page's START; an online session goes to the menu by itself.</summary>
	public static Player Menu(Player p)
	{
		// A guest splash has a start button to click; an online session leaves by itself, and a
		// short wait lets it do so.
		if (p.Run("show").Contains("style=startButtonStyle")) p.Run("click " + Num(p, "style=startButtonStyle"));
		else p.Run("wait 0.1");
		return p;
	}

	/// <summary>The level's toggle on the table page, then the review page's start button.</summary>
	public static Player Go(Player p, string level)
	{
		p.Run("click " + level);
		// Num takes the first line that holds style=startButton, which would also match a longer
		// style name that begins with it.
		p.Run("click " + Num(p, "style=startButton"));
		return p;
	}

	public static Player Start(string level, params string[] args)
	{
		return Go(Menu(Fresh.Player(args)), level);
	}

	/// <summary>"Current Score N" of the debug window.</summary>
	public static int Score(Player p)
	{
		// The pattern allows a minus sign for penalties; with no match the group is empty and
		// int.Parse throws.
		return int.Parse(Regex.Match(p.Run("show"), @"Current Score (-?\d+)").Groups[1].Value);
	}

	public static GameObject Robot()
	{
		return Object.FindObjectOfType<ChallengeManager>().currentRobot;
	}

	public const string NewRun = "Button \"START A NEW RUN\" style=ScoreWindowButton";
	public const string NewGame = "Button \"START A NEW GAME\" style=ScoreWindowButton";
}

public class TableTests
{
	/// <summary>
	/// The names of the five lot objects, in the order of the ParkingLots indexes.
	/// </summary>
	static readonly string[] lots = { "Lot 1", "Lot 3", "Lot 4", "Lot 6", "Lot 9" };

	[Fact]
	public void CompetitionPlaysThreeTimedRunsOnTheChosenLots()
	{
		var p = Fresh.Player();
		// The lots a previous game chose are offered again; the review page's start keeps them.
		VirtualWorldGlobalVars.ParkingLots = new List<bool> { false, true, false, true, true };
		Table.Go(Table.Menu(p), "COMPETITION");
		// finalLots takes the set ParkingLots indexes 1, 3 and 4, and only those three lot objects
		// are found in the scene.
		Assert.Equal(new[] { 1, 3, 4 }, VirtualWorldGlobalVars.finalLots);
		Assert.Equal(new[] { false, true, false, true, true }, lots.Select(n => GameObject.Find(n) != null));
		Assert.Contains("Label \"30:00\" style=ClockText", Table.Lines(p));
		p.Run("wait 60");
		Assert.Contains("Label \"28:59\" style=ClockText", Table.Lines(p));

		Table.Do(p, "exit Home Base", "enter Home Base");
		// 10 for leaving Home Base plus 15 for a stopped return gives 25.
		Assert.Contains("Label \"CURRENT RUN SCORE: 25\" style=ScoreWindowText", Table.Lines(p));
		Table.Do(p, "click START A NEW RUN", "wait 0.1");
		var show = Table.Lines(p);
		Assert.Contains("Label \"Current Run 1\" style=Label", show);
		Assert.Contains("Label \"25\" style=RunText", show);
		// The clock goes on from where the first run left it.
		Assert.Contains("Label \"28:59\" style=ClockText", show);

		// Second run: 10 for leaving, -5 for Wrong Way 2 and 15 for the return gives 20, the
		// middle score asserted below.
		Table.Do(p, "exit Home Base", "enter Wrong Way 2", "enter Home Base", "click START A NEW RUN", "wait 0.1");
		// The third run ends with no START A NEW RUN click, so its end window is the game's end.
		Table.Do(p, "exit Home Base", "enter Home Base", "wait 0.1");
		// The third run's end is the game's end.
		show = Table.Lines(p);
		Assert.Contains(Table.NewGame, show);
		Assert.DoesNotContain(Table.NewRun, show);
		Assert.Contains("Label \"BEST RUN SCORE: 25\" style=ScoreWindowText", show);
		Assert.Equal(new[] { 25, 20, 25 }, VirtualWorldGlobalVars.scores);

		Table.Do(p, "click START A NEW GAME", "wait 0.1");
		show = Table.Lines(p);
		Assert.Contains("Label \"Current Run 0\" style=Label", show);
		Assert.Contains("Label \"29:59\" style=ClockText", show);
		// A new game clears the three scores and the run index and starts the clock from 30:00
		// again.
		Assert.Equal(new[] { 0, 0, 0 }, VirtualWorldGlobalVars.scores);
	}

	[Theory]
	[InlineData("PRACTICE", "0:00", false)]
	[InlineData("CITY", "30:00", true)]
	public void ModeSetsTheClockTriggersAndDriving(string level, string clock, bool timed)
	{
		var p = Table.Start(level);
		Assert.Contains("Label \"" + clock + "\" style=ClockText", Table.Lines(p));
		// Only the timed levels keep the Triggers and Themed Assets objects, and only practice
		// enables the InputController.
		Assert.Equal(timed, GameObject.Find("Triggers") != null);
		Assert.Equal(timed, GameObject.Find("Themed Assets") != null);
		Assert.Equal(!timed, Object.FindObjectOfType<InputController>().enabled);
		// Pause ends the first run, which in practice too leaves the game going.
		Table.Do(p, "click ttPlay", "click ttPause");
		Assert.Contains(Table.NewRun, Table.Lines(p));
	}

	[Fact]
	public void EndGameAsGuestAsksToLogInAndMenuResetsTheRuns()
	{
		var p = Table.Start("COMPETITION");
		Table.Do(p, "exit Home Base", "enter Home Base", "click START A NEW RUN", "wait 0.1");
		Table.Do(p, "exit Home Base", "enter Home Base", "click END GAME");
		var show = Table.Lines(p);
		Assert.Contains("Label \"Login to submit.\" style=ScoreWindowText", show);
		Assert.DoesNotContain(Table.NewRun, show);
		// Returning to the menu loads level 1 and resets runIndex and the scores.
		Assert.Contains("[level 2 -> 1]", p.Run("click RETURN TO MENU"));
		Assert.Equal(0, VirtualWorldGlobalVars.runIndex);
		Assert.Equal(new[] { 0, 0, 0 }, VirtualWorldGlobalVars.scores);
	}

	[Fact]
	public void OnlineScoreIsOfferedOnlyAboveTheHighScore()
	{
		var p = Table.Start("COMPETITION", "cs2n");
		Table.Do(p, "exit Home Base", "enter Home Base", "click END GAME", "wait 0.1");
		Assert.Contains("OpenURL: ", p.Run("click SUBMIT SCORE"));
		// A lower game: 10 - 5 + 15.
		Table.Do(p, "click START A NEW GAME", "wait 0.1", "exit Home Base", "enter Wrong Way 2", "enter Home Base", "click END GAME", "wait 0.1");
		var show = Table.Lines(p);
		Assert.Contains("Label \"High score is 25\" style=ScoreWindowText", show);
		Assert.DoesNotContain(show, l => l.Contains("SUBMIT SCORE"));
	}

	[Fact]
	public void PlayNeedsAnActiveRobotAndPauseEndsTheRun()
	{
		var p = Table.Start("COMPETITION");
		var control = Table.Robot().GetComponent<RobotControl>();
		// With the robot's RobotControl disabled, play leaves the emulator not running.
		control.enabled = false;
		p.Run("click ttPlay");
		Assert.NotEqual(TEmulatorState.Running, RobotCControl.state);
		control.enabled = true;
		p.Run("click ttPlay");
		Assert.Equal(TEmulatorState.Running, RobotCControl.state);
		p.Run("click ttPause");
		Assert.Equal(TEmulatorState.Paused, RobotCControl.state);
		var show = Table.Lines(p);
		// One start per run outside practice.
		Assert.Contains("Button \"\" tooltip=ttPlay style=btnPlayStyle disabled", show);
		Assert.Contains(Table.NewRun, show);
		Table.Do(p, "click END GAME", "wait 0.1");
		Assert.Contains(Table.NewGame, Table.Lines(p));
	}

	[Theory]
	[InlineData("PRACTICE", "ttRestart", 2)]
	[InlineData("PRACTICE", "ttMenu", 1)]
	[InlineData("COMPETITION", "ttRestart", 2)]
	public void RestartAndMenuLeaveInPracticeElseEndTheRun(string level, string button, int loaded)
	{
		var p = Table.Start(level);
		// The robot is looked up before the click; afterwards it compares equal to null once it
		// has been destroyed.
		var robot = Table.Robot();
		p.Run("click " + button);
		Assert.Equal(loaded, Application.loadedLevel);
		// Practice reloads the table for restart, or the menu for menu, and destroys the robot;
		// competition stays on level 2 with the robot and only ends the run.
		Assert.Equal(level == "PRACTICE", robot == null);
		if (level == "PRACTICE") return;
		// The run-end window's END GAME ends the game.
		Table.Do(p, "click END GAME", "wait 0.1");
		Assert.Contains(Table.NewGame, Table.Lines(p));
	}

	[Fact]
	public void HomeBaseScoresLeavingAndAStoppedReturn()
	{
		var p = Table.Start("COMPETITION");
		p.Run("exit Home Base");
		Assert.Equal(10, Table.Score(p));
		// Driving over the base and out again, then stopping outside, scores nothing.
		Table.Do(p, "speed 0.5", "enter Home Base", "exit Home Base", "speed 0");
		Assert.Equal(10, Table.Score(p));
		// Entering at speed 0 is a stopped return: 15 more, 25 in all, and the run ends.
		p.Run("enter Home Base");
		Assert.Equal(25, Table.Score(p));
		Assert.Contains(Table.NewRun, Table.Lines(p));
	}

	[Theory]
	[InlineData("1", -10)]
	[InlineData("0", 0)]
	public void StopSignCostsTenUnlessTheRobotStopsInTheApproach(string speed, int score)
	{
		var p = Table.Start("COMPETITION");
		// Speed 1 means the robot never stops in the approach and loses 10. Speed 0 lets it pass
		// with score 0.
		Table.Do(p, "speed 1", "enter Stop Approach", "speed " + speed, "enter Intersection");
		Assert.Equal(score, Table.Score(p));
		// The approach marks the left turn wrong way: two wheels in it cost 10.
		p.Run("enter Stop Left");
		Assert.Equal(score - 10, Table.Score(p));
	}

	[Fact]
	public void WrongWayCostsFiveOnceUntilAReset()
	{
		var p = Table.Start("COMPETITION");
		Table.Do(p, "enter Wrong Way 1", "exit Wrong Way 1");
		Assert.Equal(0, Table.Score(p));
		// Wrong Way 1 alone costs nothing. Wrong Way 2 costs 5, and entering it again costs
		// nothing more.
		Table.Do(p, "enter Wrong Way 2", "exit Wrong Way 2", "enter Wrong Way 2");
		Assert.Equal(-5, Table.Score(p));
		// Three wheels in a parking zone reset the intersections.
		Table.Do(p, "enter Lot 1 Zone A 3", "exit Wrong Way 2", "enter Wrong Way 2");
		// After the zone's reset, entering Wrong Way 2 again costs 5 more, -10 in all.
		Assert.Equal(-10, Table.Score(p));
	}

	[Fact]
	public void YieldApproachShowsTheWrongWayUntilTheZoneIsLeft()
	{
		var p = Table.Start("COMPETITION");
		p.Run("enter Yield Approach 1");
		Assert.Null(GameObject.Find("WrongWay"));
		p.Run("enter Yield Approach 2");
		// The WrongWay object appears after the second approach entry and stays until the Yield
		// Zone exit with no number.
		Assert.NotNull(GameObject.Find("WrongWay"));
		Table.Do(p, "enter Yield Zone", "exit Yield Approach", "exit Yield Zone 3");
		Assert.NotNull(GameObject.Find("WrongWay"));
		p.Run("exit Yield Zone");
		Assert.Null(GameObject.Find("WrongWay"));
	}

	[Fact]
	public void ParkingPaysForTheLotAndThreeStillSecondsInAZone()
	{
		var p = Table.Start("COMPETITION");
		Table.Do(p, "enter Lot 1 1", "enter Lot 1 4");
		// The two lot entries together give 15.
		Assert.Equal(15, Table.Score(p));
		// Moving after two still seconds restarts the wait.
		Table.Do(p, "enter Lot 1 Zone A 3", "wait 2", "speed 0.5", "speed 0", "wait 2");
		Assert.Equal(15, Table.Score(p));
		p.Run("wait 1.2");
		// Two still seconds, a move, then 2 + 1.2 = 3.2 still seconds passes three seconds and
		// pays 10, giving 25.
		Assert.Equal(25, Table.Score(p));
		Table.Do(p, "exit Lot 1 Zone A 3", "enter Lot 1 Zone A 3", "wait 4");
		// Leaving and re-entering the same zone pays nothing again.
		Assert.Equal(25, Table.Score(p));
	}

	[Fact]
	public void OffRoadCostsFiveOncePerEntry()
	{
		var p = Table.Start("COMPETITION");
		// Two entries on different off-road objects cost 5 once.
		Table.Do(p, "enter Off Road 1 2", "enter Off Road 2 1");
		Assert.Equal(-5, Table.Score(p));
		// The second wheel is still off road while the first leaves and comes back.
		Table.Do(p, "exit Off Road 2 1", "exit Off Road 1 1", "enter Off Road 1 1");
		Assert.Equal(-5, Table.Score(p));
		// Only after every off-road object has been left does a new entry cost 5 again, -10 in
		// all.
		Table.Do(p, "exit Off Road 1 2", "enter Off Road 2 1");
		Assert.Equal(-10, Table.Score(p));
	}

	[Fact]
	public void MessengerDeliversNamedAndUnnamedBroadcasts()
	{
		Table.Start("PRACTICE");
		// Messenger.Instance is reached after Table.Start has loaded the practice table.
		var m = Messenger.Instance;
		var got = new List<object>();
		// The named listener tags its content, so the list shows which listener got which packet.
		Action<MessagePacket> named = x => got.Add("named " + x.Content), unnamed = x => got.Add(x.Content);
		m.Subscribe("Test", named);
		m.Subscribe(unnamed);
		m.BroadCastMessageX("Test", new MessagePacket(MessengerEventType.AwardPoint, 1));
		m.BroadCastMessageX(new MessagePacket(MessengerEventType.AwardPoint, 2));
		m.BroadCastMessageX("Nobody", new MessagePacket(MessengerEventType.AwardPoint, 3));
		m.UnSubscribe(unnamed);
		m.BroadCastMessageX(new MessagePacket(MessengerEventType.AwardPoint, 4));
		// A group left with no listener takes a broadcast as an unknown one.
		m.UnSubscribe("Test", named);
		m.BroadCastMessageX("Test", new MessagePacket(MessengerEventType.AwardPoint, 5));
		// Only packet 1 reaches the named listener and only packet 2 the unnamed one: the unknown
		// group, the unsubscribed listener and the emptied group all reach nobody.
		Assert.Equal(new object[] { "named 1", 2 }, got);
	}

	[Fact]
	public void RobotIsMadeAtTheChosenStartAndItsContactsCounted()
	{
		var p = Table.Menu(Fresh.Player());
		// The setup page (tab 2) picks the start point.
		Table.Do(p, "click COMPETITION", "click 2", "click STARTING POINT 2");
		Table.Do(p, "click " + Table.Num(p, "style=startButton"), "wait 0.1");
		var robot = Table.Robot().transform;
		// ChallengeManager's robot object and GameManager's robot transform are the same robot.
		Assert.Same(robot, Object.FindObjectOfType<GameManager>().currentRobot);
		// The robot starts at sp2, the start point picked on the setup page.
		Assert.Equal(GameObject.Find("sp2").transform.position, robot.position);

		// Both checks depend on the call order on this one behaviour: two wheels enter and the
		// same two leave, after which no robot contact remains.
		var rcb = GameObject.Find("Wrong Way").AddComponent<RobotCollisionBehaviour>();
		var wheels = robot.GetComponentsInChildren<Collider>().Where(c => c.CompareTag("Wheel")).ToArray();
		// A ground collider without the Wheel tag is not taken as the robot.
		Assert.False(rcb.CollisionEnterIsRobot(GameObject.Find("Ground").AddComponent<BoxCollider>()));
		Assert.True(rcb.CollisionEnterIsFirstRobot(wheels[0]));
		Assert.False(rcb.CollisionEnterIsBeginRobot(wheels[1]));
		Assert.False(rcb.IsFirstRobotCollision(wheels[2]));
		Assert.False(rcb.CollisionExitIsEndRobot(wheels[0]));
		Assert.True(rcb.CollisionExitIsEndRobot(wheels[1]));
		Assert.False(rcb.HasRobotCollision());
	}

	[Fact]
	public void OverlayToggleShowsAndHidesItsTexture()
	{
		var p = Table.Start("PRACTICE");
		// The first control with style=button is the overlay toggle, and clicking it again hides
		// the texture.
		string toggle = Table.Num(p, "style=button");
		p.Run("click " + toggle);
		Assert.Contains(Table.Lines(p), l => l.StartsWith("Texture"));
		p.Run("click " + toggle);
		Assert.DoesNotContain(Table.Lines(p), l => l.StartsWith("Texture"));
	}
}
