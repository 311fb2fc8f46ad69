using System.Linq;
using UnityEngine;
using Xunit;

public class ToolkitTests
{
	static int Tapes()
	{
		return GameObject.Find("MeasurementToolkit(Clone)").GetComponent<Toolkit>().getUSERTapeCount();
	}

	static int Lines(RobotCityPlayer.Player p)
	{
		return Table.Lines(p).Count(l => l.StartsWith("Texture"));
	}

	[Fact]
	public void ClicksOnTheTableLayLabelledTapes()
	{
		var p = Table.Start("PRACTICE");
		// Off: clicks lay nothing.
		p.Run("mouse 420 90");
		Assert.Equal(0, Tapes());
		p.Run("click ON");
		Assert.True(GlobalVarsMeasurementToolKit._IsON);
		// A click on the toolkit's window is not a waypoint.
		p.Run("mouse 600 60");
		Assert.Equal(0, Tapes());
		// One metre to the right of the robot at sp1 (0.4, 0.3), which faces +z.
		p.Run("mouse 420 90");
		Assert.Contains("Label \"1.00 m  90°\" style=label", Table.Lines(p));
		Assert.Equal(1, Lines(p));
		// SINGLE keeps one tape.
		p.Run("mouse 120 390");
		Assert.Equal(1, Tapes());
		Assert.Contains("Label \"1.00 m  0°\" style=label", Table.Lines(p));

		Table.Do(p, "click MULTIPLE WP", "mouse 420 390", "mouse 720 390");
		Assert.Equal(2, Tapes());
		var show = Table.Lines(p);
		Assert.Contains("Label \"1.41 m  45°\" style=label", show);
		// The second tape starts at the first waypoint.
		Assert.Contains("Texture \"(420.0, 209.5) to (720.0, 209.5)\" style=", show);

		p.Run("click Clear");
		Assert.Equal(0, Tapes());
		Assert.Equal(0, Lines(p));
	}

	[Fact]
	public void GoalTapesAndOnOutliveANewRun()
	{
		var p = Table.Start("COMPETITION");
		p.Run("click ON");
		// One GOAL tape to each of the three active lots.
		Assert.Equal(3, Lines(p));
		p.Run("mouse 420 90");
		Assert.Equal(4, Lines(p));
		Table.Do(p, "exit Home Base", "enter Home Base", "click START A NEW RUN", "wait 0.1");
		Assert.Contains("Button \"OFF\" style=toolkit0", Table.Lines(p));
		Assert.Equal(0, Tapes());
		Assert.Equal(3, Lines(p));
	}

	[Fact]
	public void Distance2DIgnoresHeight()
	{
		Assert.Equal(5f, Measurements.Distance2D(new Vector3(0, 7, 0), new Vector3(3, -2, 4)), 4);
	}

	[Theory]
	[InlineData(1, 1, 90)]
	[InlineData(-1, 1, -90)]
	[InlineData(1, -1, -90)]
	public void TurnIsPositiveClockwiseAboutUp(float x, float upY, float angle)
	{
		Assert.Equal(angle, Measurements.AngleWithDirection(Vector3.forward, new Vector3(x, 0, 0), new Vector3(0, upY, 0)), 3);
	}
}
