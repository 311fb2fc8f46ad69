using System.Collections.Generic;

/// <summary>
/// The platforms the menus know; only WebGL and iOS are allowed to run.
/// </summary>
public enum TPlatformType { NOT_SET, iOS, WebGL }

/// <summary>
/// The platform the game runs as; one instance per platform type.
/// </summary>
public class PlatformInfo
{
	static readonly Dictionary<TPlatformType, PlatformInfo> known = new Dictionary<TPlatformType, PlatformInfo>();

	public static PlatformInfo current = Find(TPlatformType.NOT_SET);

	public readonly TPlatformType id;

	PlatformInfo(TPlatformType id)
	{
		this.id = id;
	}

	/// <summary>
	/// The platform of that type, made on first use, so the same type always gives the same object.
	/// </summary>
	public static PlatformInfo Find(TPlatformType id)
	{
		PlatformInfo info;
		if (!known.TryGetValue(id, out info))
		{
			info = new PlatformInfo(id);
			known[id] = info;
		}
		return info;
	}
}
