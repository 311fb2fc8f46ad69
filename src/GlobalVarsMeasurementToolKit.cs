/// <summary>
/// Keeps the measurement toolkit's on/off state across scene loads.
/// </summary>
public static class GlobalVarsMeasurementToolKit {
	public static bool _IsON = false;
}
