using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// An image named in the data by its size only; the picture itself is a blank placeholder texture
/// of that size.
/// </summary>
public class ImageInfo
{
	[XmlAttribute]
	public int width;

	[XmlAttribute]
	public int height;

	private Texture2D image;

	/// <summary>
	/// Made on first use and kept, so every caller draws the same texture.
	/// </summary>
	public Texture2D GetImage()
	{
		if (image == null)
		{
			image = new Texture2D(width, height);
		}
		return image;
	}
}
