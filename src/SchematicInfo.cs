using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// A level's top-down map: its image and the features located on it.
/// </summary>
public class SchematicInfo
{
	public ImageInfo image = new ImageInfo();

	[XmlArray("features"), XmlArrayItem("feature")]
	public List<FeatureInfo> features = new List<FeatureInfo>();
}
