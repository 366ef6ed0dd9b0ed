/*
 * Holds the purchase price of one article from one supplier. The constructor stores the supplier,
 * currency and billing unit objects in the row and then accepts them. Several properties are
 * setters only, which callers use to fill in values before the row is saved.
 */
using System;
using System.Data;
using DAL.Common;
using DAL.Konstante;
using DAL.Kontakt;

namespace DAL.Artikel
{
	/// <summary>
	/// The purchase price of an article from one supplier (or from none)
	/// </summary>
	public class EinkaufspreisItem : DALItemRow
	{
		public EinkaufspreisItem(DataRow drEinkaufspreis, KontaktItemView Lieferant, KonstanteItemView Währung, KonstanteItemView VerrechnungsmengeEinheit)
			: base(drEinkaufspreis)
		{
			// LieferantID holds the KontaktItemView object itself; the Lieferant getter casts it
			// back out of the row.
			this["LieferantID"] = Lieferant;
			this.Währung = Währung;
			this.VerrechnungsmengeEinheit = VerrechnungsmengeEinheit;
			AcceptChanges();
		}

		public KontaktItemView Lieferant { get { return (KontaktItemView)this["LieferantID"]; } }
		public string Lieferant_Bezeichnung { get { return (string)this["Lieferant_Bezeichnung"]; } }
		public string Lieferant_Artikelnummer { get { return (string)this["Lieferant_Artikelnummer"]; } }

		public double Einkaufspreis
		{
			get { return (double)this["Einkaufspreis"]; }
			set { this["Einkaufspreis"] = value; }
		}

		public double Einkaufsfaktor
		{
			get { return (double)this["Einkaufsfaktor"]; }
			set { this["Einkaufsfaktor"] = value; }
		}

		/// <summary>
		/// These four have no getter; ArtikelControl uses them to fill in values a price entered
		/// before saving did not have.
		/// </summary>
		public KonstanteItemView Währung { set { this["Währung"] = value; } }
		public double Menge { set { this["Menge"] = value; } }
		public KonstanteItemView VerrechnungsmengeEinheit { set { this["VerrechnungsmengeEinheit"] = value; } }
		public int Verrechnungsmenge { set { this["Verrechnungsmenge"] = value; } }
	}
}
