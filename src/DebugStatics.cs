/// <summary>
/// Holds one global flag, assignRobot, which defaults to true.
/// </summary>
public static class DebugStatics
{
    public static bool assignRobot = true;
}
