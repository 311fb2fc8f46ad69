using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// A named spot on a level's schematic, located in image pixels from the image's top-left corner.
/// </summary>
public class FeatureInfo : NamedEntity
{
	[XmlAttribute]
	public string name { get; set; }

	[XmlAttribute]
	public float x;

	[XmlAttribute]
	public float y;

	[XmlIgnore]
	public Vector2 location
	{
		get { return new Vector2(x, y); }
	}
}
