using UnityEngine;

/// <summary>
/// Layout controls the engine's GUILayout does not have.
/// </summary>
public static class GUILayout2
{
	/// <summary>
	/// Control id of the combo box whose list is open, or null when none is.
	/// </summary>
	static int? openComboId;

	/// <summary>
	/// A button showing current; clicking it opens the list below it in a box (closing any other
	/// open list) or closes it again. Clicking an entry closes the list and returns the entry's
	/// index; otherwise selected is returned.
	/// </summary>
	public static int ComboBox(int selected, GUIContent current, GUIContent[] list, GUIStyle button, GUIStyle box, GUIStyle listItem)
	{
		int id = GUIUtility.GetControlID(FocusType.Passive);

		if (GUILayout.Button(current ?? GUIContent.none, button))
		{
			openComboId = openComboId == id ? (int?)null : id;
		}

		if (openComboId == id)
		{
			GUILayout.BeginVertical(box);
			for (int i = 0; i < list.Length; i++)
			{
				if (GUILayout.Button(list[i] ?? GUIContent.none, listItem))
				{
					selected = i;
					openComboId = null;
				}
			}
			GUILayout.EndVertical();
		}

		return selected;
	}
}
