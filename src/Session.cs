using System.Collections.Generic;

/// <summary>
/// The user's session with an online service; a guest (NullSession) until a service signs in.
/// </summary>
public abstract class Session
{
	private static Session _current = new NullSession();

	public static Session current
	{
		get { return _current; }
		set { _current = value; }
	}

	/// <summary>
	/// The user's badges, passed or not.
	/// </summary>
	public abstract List<Achievement> GetAchievements();

	/// <summary>
	/// The user's full name; empty for a guest.
	/// </summary>
	public abstract string GetUserFullName();

	public abstract bool IsOnline();
}
