/*
 * Wraps one article row and turns its foreign keys into objects. The constructor replaces the Guid
 * in each constant column, and in the Text column, with the matching view from the lookups it is
 * given. Only after that does it call AcceptChanges. The typed getters then cast the row values
 * back out. Only Verkaufspreis and Einstandspreis can be written.
 */
using System;
using System.Data;
using DAL.Common;
using DAL.Konstante;
using DAL.Stammdaten;
using DAL.Textbaustein;

namespace DAL.Artikel
{
	/// <summary>
	/// Content of an article record
	/// </summary>
	public class ArtikelItem : DALItemRow
	{
		/// <summary> The columns that refer to a constant </summary>
		private static readonly string[] KonstanteSpalten = { "Lager", "Warengruppe", "Preiscode", "Umsatzsteuerschlüssel", "Erlöskonto",
			"Wareneinkaufskonto", "Währung", "VerrechnungsmengeEinheit", "VerpackungsmengeEinheit" };

		/// <summary> Loads an article read from the database and resolves its references </summary>
		public ArtikelItem(DataRow drArtikel, Konstanten Konstanten, TextbausteinViewList Textbausteine) : base(drArtikel)
		{
			// Each of these columns must hold a Guid at this point; a DBNull makes the cast throw.
			// Konstanten.Alle is looked up by that Guid, and the column then holds a
			// KonstanteItemView, which the getters below depend on.
			foreach(string Spalte in KonstanteSpalten)
				this[Spalte] = Konstanten.Alle[(Guid)this[Spalte]];
			// The text block is resolved through TextbausteinViewList in the same way, so the Text
			// column ends up holding a TextbausteinItemView instead of a Guid.
			this["Text"] = Textbausteine[(Guid)this["Text"]];
			// The substitutions come before AcceptChanges, so they are part of the accepted state
			// and are not later edits.
			AcceptChanges();
		}

		public string Artikelnummer { get { return (string)this["Artikelnummer"]; } }
		public string Bezeichnung { get { return (string)this["Bezeichnung"]; } }
		public string Teilenummer { get { return (string)this["Teilenummer"]; } }
		public string Lagerplatz { get { return (string)this["Lagerplatz"]; } }
		/// <summary>
		/// These casts hold only because the constructor has already swapped the Guid for the view
		/// object; a row that did not go through the constructor would fail here.
		/// </summary>
		public KonstanteItemView Lager { get { return (KonstanteItemView)this["Lager"]; } }
		public KonstanteItemView Warengruppe { get { return (KonstanteItemView)this["Warengruppe"]; } }
		public KonstanteItemView Preiscode { get { return (KonstanteItemView)this["Preiscode"]; } }
		public KonstanteItemView Umsatzsteuerschlüssel { get { return (KonstanteItemView)this["Umsatzsteuerschlüssel"]; } }
		public KonstanteItemView Erlöskonto { get { return (KonstanteItemView)this["Erlöskonto"]; } }
		public KonstanteItemView Wareneinkaufskonto { get { return (KonstanteItemView)this["Wareneinkaufskonto"]; } }
		public KonstanteItemView Währung { get { return (KonstanteItemView)this["Währung"]; } }
		public KonstanteItemView VerrechnungsmengeEinheit { get { return (KonstanteItemView)this["VerrechnungsmengeEinheit"]; } }
		public int Verrechnungsmenge { get { return (int)this["Verrechnungsmenge"]; } }
		public KonstanteItemView VerpackungsmengeEinheit { get { return (KonstanteItemView)this["VerpackungsmengeEinheit"]; } }
		public int Verpackungsmenge { get { return (int)this["Verpackungsmenge"]; } }
		public TextbausteinItemView Text { get { return (TextbausteinItemView)this["Text"]; } }
		public bool Rabatt { get { return (bool)this["Rabatt"]; } }
		public int Nachkommastellen { get { return (int)this["Nachkommastellen"]; } }
		public bool Lagerartikel { get { return (bool)this["Lagerartikel"]; } }
		public double Biersteuer { get { return (double)this["Biersteuer"]; } }
		public double Einkaufspreis { get { return (double)this["Einkaufspreis"]; } }
		/// <summary> The stock the order proposal fills up to; 0: none </summary>
		public int Mindestbestellmenge { get { return (int)this["Mindestbestellmenge"]; } }

		public double Verkaufspreis
		{
			get { return (double)this["Verkaufspreis"]; }
			set { this["Verkaufspreis"] = value; }
		}

		/// <summary> Weighted cost price of the stock </summary>
		public double Einstandspreis
		{
			get { return (double)this["Einstandspreis"]; }
			set { this["Einstandspreis"] = value; }
		}
	}
}
