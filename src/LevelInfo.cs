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

	private static LevelInfo _current;
	private static bool currentChosen;

	/// <summary>
	/// The chosen level; until one is set it is the first level of the product. A level set to null
	/// stays null.
	/// </summary>
	public static LevelInfo current
	{
		get
		{
			if (!currentChosen)
			{
				var levels = ProductInfo.current.levels;
				_current = levels.Count > 0 ? levels[0] : null;
				currentChosen = true;
			}
			return _current;
		}
		set
		{
			_current = value;
			currentChosen = true;
		}
	}

	private static StartPointInfo _currentStartingPoint;
	private static bool startingPointChosen;

	/// <summary>
	/// The chosen start point; until one is set it is the first start point of the level current
	/// when it is first read.
	/// </summary>
	public static StartPointInfo currentStartingPoint
	{
		get
		{
			if (!startingPointChosen)
			{
				var level = current;
				_currentStartingPoint = level != null && level.startpoints.Count > 0 ? level.startpoints[0] : null;
				startingPointChosen = true;
			}
			return _currentStartingPoint;
		}
		set
		{
			_currentStartingPoint = value;
			startingPointChosen = true;
		}
	}
}
