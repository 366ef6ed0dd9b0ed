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

		/// <summary> The article number as stored: digits only are filled up with zeros to ten places </summary>
		public static string FromView(string View)
		{
			string Nummer = View.Trim();
			for(int i = 0; i < Nummer.Length; i++)
				if(!char.IsDigit(Nummer[i]))
					return Nummer;
			return Nummer.PadLeft(10, '0');
		}
	}
}
