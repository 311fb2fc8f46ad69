using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The scene a level is played in, by its build index.
/// </summary>
public class SceneInfo
{
	[XmlAttribute]
	public int index;

	public void Load()
	{
		Application.LoadLevel(index);
	}
}
