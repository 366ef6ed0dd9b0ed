using System;
using System.Data;
using DAL.Common;

namespace DAL.Lagerbuchhaltung
{
	/// <summary>
	/// A cut-length record (pieces of given lengths of an article) as lists and positions show it.
	/// </summary>
	public class StücklängenItemView : DALItemView
	{
		public readonly string Artikelnummer;
		public readonly string Artikelbezeichnung;
		public readonly int Nummer;
		public readonly string Bezeichnung;
		/// <summary> Sum of pieces times length </summary>
		public readonly double GesamtMenge;
		public readonly double Gewicht;

		/// <summary> No cut lengths </summary>
		public static readonly StücklängenItemView Empty = new StücklängenItemView();

		private StücklängenItemView() : base(Guid.Empty)
		{
			Artikelnummer = Artikelbezeichnung = Bezeichnung = "";
		}

		public StücklängenItemView(DataRow drStücklängen) : base(drStücklängen)
		{
			Artikelnummer = Artikel.ArtikelnummerConverter.ToView((string)drStücklängen["Artikelnummer"]);
			Artikelbezeichnung = (string)drStücklängen["Artikelbezeichnung"];
			Nummer = (int)drStücklängen["Nummer"];
			Bezeichnung = (string)drStücklängen["Bezeichnung"];
			GesamtMenge = (double)drStücklängen["GesamtMenge"];
			Gewicht = (double)drStücklängen["Gewicht"];
		}
	}
}
