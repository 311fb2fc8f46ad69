// Stand-in of the online competition and badge service: the signed-in user and badges come from
// the embedded data file "cs2n-user.xml", and the competitions' high scores are kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// A session signed in to the competition and badge service; callbacks are answered at once.
/// </summary>
public class CS2N : Session
{
	const string resourceName = "cs2n-user.xml";
	const string submissionPageUrl = "https://competitions.example.org/";

	/// <summary>
	/// The user as written in the data file.
	/// </summary>
	[XmlRoot("user")]
	public class UserData
	{
		[XmlAttribute]
		public string fullName;

		[XmlElement("achievement")]
		public List<Achievement> achievements = new List<Achievement>();
	}

	private UserData user;

	// Each competition's high score, by competition id; none until a score is sent.
	private Dictionary<string, float> highScores = new Dictionary<string, float>();

	public CS2N()
	{
		using (Stream stream = typeof(CS2N).Assembly.GetManifestResourceStream(resourceName))
		{
			user = (UserData)new XmlSerializer(typeof(UserData)).Deserialize(stream);
		}
	}

	public override List<Achievement> GetAchievements()
	{
		return new List<Achievement>(user.achievements);
	}

	public override string GetUserFullName()
	{
		return user.fullName ?? string.Empty;
	}

	public override bool IsOnline()
	{
		return true;
	}

	/// <summary>
	/// Answers the competition's high score, or null when none was sent yet.
	/// </summary>
	public void GetCompetitionScore(string id, Action<float?> onSuccess, Action<string> onError)
	{
		float highScore;
		if (highScores.TryGetValue(id, out highScore))
		{
			onSuccess(highScore);
		}
		else
		{
			onSuccess(null);
		}
	}

	/// <summary>
	/// A score above the stored high score (or the first one) becomes the high score; answers the
	/// high score.
	/// </summary>
	public void SendCompetitionScore(string id, int score, Action<float> onSuccess, Action<string> onError)
	{
		float highScore;
		if (!highScores.TryGetValue(id, out highScore) || score > highScore)
		{
			highScore = score;
			highScores[id] = highScore;
		}
		onSuccess(highScore);
	}

	public void OpenCompetitionSubmissionPage(string id)
	{
		Application.OpenURL(submissionPageUrl + Uri.EscapeDataString(id) + "/submission");
	}
}
