using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// The product's data (version, levels, robots), read once from the embedded "product.xml".
/// </summary>
[XmlRoot("product")]
public class ProductInfo
{
	const string resourceName = "product.xml";

	[XmlIgnore]
	public Version version;

	/// <summary>
	/// The version as written in the data, e.g. "1.0.0".
	/// </summary>
	[XmlAttribute("version")]
	public string versionText
	{
		get { return version.ToString(); }
		set { version = new Version(value); }
	}

	/// <summary>
	/// The build index of the menu scene.
	/// </summary>
	[XmlAttribute]
	public int menuLevel = 1;

	[XmlArray("levels"), XmlArrayItem("level")]
	public List<LevelInfo> levels = new List<LevelInfo>();

	[XmlArray("robots"), XmlArrayItem("robot")]
	public List<RobotInfo> robots = new List<RobotInfo>();

	private static ProductInfo _current;

	public static ProductInfo current
	{
		get
		{
			if (_current == null)
			{
				_current = Read();
			}
			return _current;
		}
	}

	static ProductInfo Read()
	{
		using (Stream stream = typeof(ProductInfo).Assembly.GetManifestResourceStream(resourceName))
		{
			return (ProductInfo)new XmlSerializer(typeof(ProductInfo)).Deserialize(stream);
		}
	}
}
