using System.Collections.Generic;

/// <summary>
/// Lookups on sequences: by name for the product's data lists, and by position for any sequence.
/// </summary>
public static class Extensions
{
	/// <summary>
	/// The first entry whose name equals the given one (case-sensitive), or null if none has it.
	/// </summary>
	public static T Lookup<T>(this IEnumerable<T> list, string name) where T : NamedEntity
	{
		foreach (var item in list)
		{
			if (item != null && item.name == name)
			{
				return item;
			}
		}
		return default(T);
	}

	/// <summary>
	/// The position of the first entry equal to item, counting from 0, or -1 if it is not there.
	/// </summary>
	public static int IndexOf<T>(this IEnumerable<T> seq, T item)
	{
		var comparer = EqualityComparer<T>.Default;
		int index = 0;
		foreach (var entry in seq)
		{
			if (comparer.Equals(entry, item))
			{
				return index;
			}
			index++;
		}
		return -1;
	}
}
