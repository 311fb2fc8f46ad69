using System.Collections.Generic;

/// <summary>
/// The guest session: offline, no name, no badges.
/// </summary>
public class NullSession : Session
{
	public override List<Achievement> GetAchievements()
	{
		return new List<Achievement>();
	}

	public override string GetUserFullName()
	{
		return string.Empty;
	}

	public override bool IsOnline()
	{
		return false;
	}
}
