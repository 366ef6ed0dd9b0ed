using System;
using System.Collections;
using System.Drawing.Printing;
using System.IO;
using System.Xml;

namespace DAL.Common.Reports
{
	/// <summary>
	/// The page and printer settings of each company and Drucker. The printer chosen for a pair
	/// (PrinterSelectDialog) is kept in the user's GalleLin/Drucker.xml; a pair without one uses
	/// the default printer. The margins are 1 cm, which leaves the documents their 18 cm of table.
	/// </summary>
	public class StorablePageSettings
	{
		private static readonly Hashtable Einstellungen = new Hashtable();

		private static string Datei
		{
			get { return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "GalleLin"), "Drucker.xml"); }
		}

		public static PageSettings GetDefaultSettings(string Firmenbezeichnung, Drucker Drucker)
		{
			string Schlüssel = Firmenbezeichnung + "|" + Drucker;
			if(!Einstellungen.ContainsKey(Schlüssel))
			{
				PageSettings ps = new PageSettings();
				ps.Margins = new Margins(40, 40, 40, 40);
				XmlElement e = Eintrag(Laden(), Schlüssel, false);
				if(e != null)
					ps.PrinterSettings.PrinterName = e.GetAttribute("Drucker");
				Einstellungen[Schlüssel] = ps;
			}
			return (PageSettings)Einstellungen[Schlüssel];
		}

		/// <summary> The printer of the company's Drucker from now on </summary>
		public static void SetPrinterName(string Firmenbezeichnung, Drucker Drucker, string PrinterName)
		{
			string Schlüssel = Firmenbezeichnung + "|" + Drucker;
			XmlDocument doc = Laden();
			Eintrag(doc, Schlüssel, true).SetAttribute("Drucker", PrinterName);
			Directory.CreateDirectory(Path.GetDirectoryName(Datei));
			doc.Save(Datei);
			Einstellungen.Remove(Schlüssel);
		}

		private static XmlDocument Laden()
		{
			XmlDocument doc = new XmlDocument();
			if(File.Exists(Datei))
				doc.Load(Datei);
			else
				doc.LoadXml("<Druckereinstellungen/>");
			return doc;
		}

		private static XmlElement Eintrag(XmlDocument doc, string Schlüssel, bool Anlegen)
		{
			foreach(XmlElement e in doc.DocumentElement.ChildNodes)
				if(e.GetAttribute("Schluessel") == Schlüssel)
					return e;
			if(!Anlegen)
				return null;
			XmlElement neu = doc.CreateElement("Einstellung");
			neu.SetAttribute("Schluessel", Schlüssel);
			doc.DocumentElement.AppendChild(neu);
			return neu;
		}
	}
}
