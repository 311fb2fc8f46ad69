// Stand-in of the robot-program runner: it only keeps whether the robot's program is running.

/// <summary>
/// The state of the robot's program.
/// </summary>
public enum TEmulatorState
{
	Stopped,
	Running,
	Paused
}

/// <summary>
/// Starts and pauses the robot's program.
/// </summary>
public static class RobotCControl
{
	public static TEmulatorState state { get; private set; } = TEmulatorState.Stopped;

	public static void StartProgram()
	{
		state = TEmulatorState.Running;
	}

	/// <summary>
	/// A running program is paused; one that is not running stays as it is.
	/// </summary>
	public static void PauseProgram()
	{
		if (state == TEmulatorState.Running)
		{
			state = TEmulatorState.Paused;
		}
	}
}
