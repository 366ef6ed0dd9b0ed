using System;
using System.Collections;
using System.Drawing.Printing;

namespace DAL.Common.Reports
{
	/// <summary>
	/// The page and printer settings of each company and Drucker. A pair that has none yet gets
	/// the default printer's.
	/// </summary>
	public class StorablePageSettings
	{
		private static readonly Hashtable Einstellungen = new Hashtable();

		public static PageSettings GetDefaultSettings(string Firmenbezeichnung, Drucker Drucker)
		{
			string Schlüssel = Firmenbezeichnung + "|" + Drucker;
			if(!Einstellungen.ContainsKey(Schlüssel))
				Einstellungen[Schlüssel] = new PageSettings();
			return (PageSettings)Einstellungen[Schlüssel];
		}
	}
}
