// Stand-in of the download service: the versions come from the embedded catalogue file
// "renmeren-catalogue.xml", and a download's URL is made from its version.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

/// <summary>
/// A session signed in to the download service; callbacks are answered at once.
/// </summary>
public class RENMEREN : Session
{
	const string resourceName = "renmeren-catalogue.xml";
	const string downloadUrl = "https://downloads.example.org/versions/";

	/// <summary>
	/// One downloadable version of the product.
	/// </summary>
	public class Download
	{
		[XmlIgnore]
		public Version version;

		/// <summary>
		/// The version as written in the catalogue, e.g. "1.1.0".
		/// </summary>
		[XmlAttribute("version")]
		public string versionText
		{
			get { return version.ToString(); }
			set { version = new Version(value); }
		}
	}

	/// <summary>
	/// The catalogue as written in the data file.
	/// </summary>
	[XmlRoot("catalogue")]
	public class Catalogue
	{
		[XmlElement("download")]
		public List<Download> downloads = new List<Download>();
	}

	// The catalogue's versions, newest first.
	private Download[] downloads;

	public RENMEREN()
	{
		Catalogue catalogue;
		using (Stream stream = typeof(RENMEREN).Assembly.GetManifestResourceStream(resourceName))
		{
			catalogue = (Catalogue)new XmlSerializer(typeof(Catalogue)).Deserialize(stream);
		}
		downloads = catalogue.downloads.OrderByDescending(d => d.version).ToArray();
	}

	public override List<Achievement> GetAchievements()
	{
		return new List<Achievement>();
	}

	public override string GetUserFullName()
	{
		return string.Empty;
	}

	public override bool IsOnline()
	{
		return true;
	}

	/// <summary>
	/// Answers the catalogue's versions, newest first.
	/// </summary>
	public void ListVersions(Action<Download[]> onDone)
	{
		onDone((Download[])downloads.Clone());
	}

	/// <summary>
	/// Answers the URL of that version's download.
	/// </summary>
	public void GetDownloadUrl(Download d, Action<string> onDone)
	{
		onDone(downloadUrl + d.version + "/download");
	}
}
