using System;
using System.Data;
using DAL.Common;
using DAL.Konstante;

namespace DAL.Stammdaten
{
	/// <summary>
	/// The constants of a company: all of them, and the lists of the kinds that are chosen from.
	/// </summary>
	public class Konstanten
	{
		public readonly KonstanteViewList Alle;
		public readonly KonstanteViewList Währung;
		public readonly KonstanteViewList Branche;
		public readonly KonstanteViewList Kundengruppe;
		public readonly KonstanteViewList Verkaufsgebiet;

		public Konstanten(IDbConnection DbConnection, Tabellennamen Tabellennamen)
		{
			Alle = new KonstanteViewList(DbConnection, Tabellennamen);
			Währung = new KonstanteViewList(DbConnection, Tabellennamen, KonstanteKennung.Waehrung);
			Branche = new KonstanteViewList(DbConnection, Tabellennamen, KonstanteKennung.Branche);
			Kundengruppe = new KonstanteViewList(DbConnection, Tabellennamen, KonstanteKennung.Kundengruppe);
			Verkaufsgebiet = new KonstanteViewList(DbConnection, Tabellennamen, KonstanteKennung.Verkaufsgebiet);
		}

		/// <summary> Reads the lists again </summary>
		public void Refresh()
		{
			Alle.Refresh();
			Währung.Refresh();
			Branche.Refresh();
			Kundengruppe.Refresh();
			Verkaufsgebiet.Refresh();
		}

		/// <summary> The constant of this kind and number, or KonstanteItemView.Leer </summary>
		public KonstanteItemView Konstante(KonstanteKennung Kennung, int Nummer)
		{
			foreach(KonstanteItemView kiv in Alle)
				if(kiv.Kennung == Kennung && kiv.Nummer == Nummer)
					return kiv;
			return KonstanteItemView.Leer;
		}
	}
}
