using System.Xml.Serialization;

/// <summary>
/// A place a run can start from; its name matches the scene's StartPoint and the schematic feature.
/// </summary>
public class StartPointInfo : NamedEntity
{
	[XmlAttribute]
	public string name { get; set; }

	[XmlAttribute]
	public AllianceColor color;

	/// <summary>
	/// The text shown for the start point in the menu, e.g. "START POINT 1".
	/// </summary>
	[XmlAttribute]
	public string desc;
}
