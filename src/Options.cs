/// <summary>
/// Settings shared by the menus. The renderer the quality level would feed is not rebuilt.
/// </summary>
public static class Options
{
	/// <summary>
	/// 0 low, 1 medium, 2 high.
	/// </summary>
	public static int graphicsQualityLevel = 1;
}
