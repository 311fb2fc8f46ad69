using System.Xml.Serialization;

/// <summary>
/// A badge of the user's: its name, whether it is earned, and its icon.
/// </summary>
public class Achievement
{
	[XmlAttribute]
	public string name;

	[XmlAttribute]
	public bool passed;

	public ImageInfo icon;
}
