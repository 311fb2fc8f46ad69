using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// A table the game can be played on, as listed in the product data, with the level and start
/// point chosen in the menu.
/// </summary>
public class LevelInfo : NamedEntity
{
	[XmlAttribute]
	public string name { get; set; }

	public string description;

	public SchematicInfo schematic = new SchematicInfo();

	[XmlArray("startpoints"), XmlArrayItem("startpoint")]
	public List<StartPointInfo> startpoints = new List<StartPointInfo>();

	public SceneInfo scene = new SceneInfo();

	/// <summary>
	/// The chosen level; the first level of the product until one is chosen.
	/// </summary>
	public static LevelInfo current = ProductInfo.current.levels[0];

	/// <summary>
	/// The chosen start point; the first level's first start point until one is chosen.
	/// </summary>
	public static StartPointInfo currentStartingPoint = current.startpoints[0];
}
