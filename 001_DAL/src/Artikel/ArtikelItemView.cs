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

		/// <summary> No article </summary>
		public static readonly ArtikelItemView KeinArtikel = new ArtikelItemView(Guid.Empty, "", "");

		private ArtikelItemView(Guid ID, string Artikelnummer, string Bezeichnung) : base(ID)
		{
			this.Artikelnummer = Artikelnummer;
			this.Bezeichnung = Bezeichnung;
		}

		public ArtikelItemView(DataRow drArtikel) : this((Guid)drArtikel["ID"], (string)drArtikel["Artikelnummer"], (string)drArtikel["Bezeichnung"])
		{
		}

		public ArtikelItemView(ArtikelItem Artikel) : this(Artikel.ID, Artikel.Artikelnummer, Artikel.Bezeichnung)
		{
		}

		/// <summary> The article number as it is shown </summary>
		public string ArtikelnummerView
		{
			get { return ArtikelnummerConverter.ToView(Artikelnummer); }
		}
	}
}
