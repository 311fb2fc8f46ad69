using System;
using System.IO;
using System.Linq;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using PdfSharp.Snippets.Font;
using UnityEngine;

/// <summary>
/// Writes the user's passed badges to a PDF file in the persistent data folder.
/// </summary>
public class PDFGeneration : MonoBehaviour
{
	const string fileName = "Badges.pdf";
	const double margin = 72;

	public void GeneratePDF()
	{
		// Linux has no platform fonts for PDFsharp; the failsafe resolver brings its own.
		if (OperatingSystem.IsLinux() && GlobalFontSettings.FontResolver == null)
		{
			GlobalFontSettings.FontResolver = new FailsafeFontResolver();
		}

		// An empty user name is written as "Guest", as the badge window shows it.
		string fullName = Session.current.GetUserFullName();
		if (string.IsNullOrEmpty(fullName))
		{
			fullName = "Guest";
		}
		var badges = (from ach in Session.current.GetAchievements()
			where ach.passed
			select ach.name.Trim()).ToList();

		var document = new PdfDocument();
		document.Info.Title = fullName + "'s Badges";
		// Plain WinAnsi text in uncompressed streams, so a text extractor reads the names.
		document.Options.CompressContentStreams = false;
		var fontOptions = new XPdfFontOptions(PdfFontEncoding.WinAnsi);
		var titleFont = new XFont("Arial", 20, XFontStyleEx.Bold, fontOptions);
		var textFont = new XFont("Arial", 12, XFontStyleEx.Regular, fontOptions);

		PdfPage page = document.AddPage();
		XGraphics gfx = XGraphics.FromPdfPage(page);
		double y = margin;
		gfx.DrawString(document.Info.Title, titleFont, XBrushes.Black, new XPoint(margin, y));
		y += 12;
		foreach (string badge in badges)
		{
			y += 20;
			// A full page goes on to the next.
			if (y > page.Height.Point - margin)
			{
				gfx.Dispose();
				page = document.AddPage();
				gfx = XGraphics.FromPdfPage(page);
				y = margin;
			}
			gfx.DrawString(badge, textFont, XBrushes.Black, new XPoint(margin, y));
		}
		gfx.Dispose();

		Directory.CreateDirectory(Application.persistentDataPath);
		string path = Path.Combine(Application.persistentDataPath, fileName);
		document.Save(path);
		Debug.Log("PDF written to " + path);
	}
}
