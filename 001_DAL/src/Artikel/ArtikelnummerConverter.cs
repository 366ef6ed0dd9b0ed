using System;

namespace DAL.Artikel
{
	/// <summary>
	/// Article numbers are stored with leading zeros to 10 digits, so that they sort by text;
	/// they are shown without them.
	/// </summary>
	public static class ArtikelnummerConverter
	{
		public static string ToView(string Artikelnummer)
		{
			string View = Artikelnummer.TrimStart('0');
			return View == "" && Artikelnummer != "" ? "0" : View;
		}
	}
}
