using System;
using System.Data;
using DAL.Common;

namespace DAL.Artikel
{
	/// <summary>
	/// An article as lists and references show it.
	/// </summary>
	public class ArtikelItemView : DALItemView
	{
		public readonly string Artikelnummer;
		public readonly string Bezeichnung;
		public readonly string MatchCode;
		/// <summary> The Bezeichnung of the goods group </summary>
		public readonly string Warengruppe;

		/// <summary> No article </summary>
		public static readonly ArtikelItemView KeinArtikel = new ArtikelItemView(Guid.Empty, "", "", "", "");

		private ArtikelItemView(Guid ID, string Artikelnummer, string Bezeichnung, string MatchCode, string Warengruppe) : base(ID)
		{
			this.Artikelnummer = Artikelnummer;
			this.Bezeichnung = Bezeichnung;
			this.MatchCode = MatchCode;
			this.Warengruppe = Warengruppe;
		}

		public ArtikelItemView(DataRow drArtikel) : this((Guid)drArtikel["ID"], (string)drArtikel["Artikelnummer"], (string)drArtikel["Bezeichnung"],
			(string)drArtikel["MatchCode"], (string)drArtikel["Warengruppe"])
		{
		}

		public ArtikelItemView(ArtikelItem Artikel) : this(Artikel.ID, Artikel.Artikelnummer, Artikel.Bezeichnung, (string)Artikel["MatchCode"], Artikel.Warengruppe.Bezeichnung)
		{
		}

		/// <summary> The article number as it is shown </summary>
		public string ArtikelnummerView
		{
			get { return ArtikelnummerConverter.ToView(Artikelnummer); }
		}
	}
}
