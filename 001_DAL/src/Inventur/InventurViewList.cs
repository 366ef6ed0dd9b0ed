using System;
using System.Collections;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;

namespace DAL.Inventur
{
	/// <summary> The inventory list keeps the order of store, goods group and place </summary>
	public enum InventurViewListSortColumns { KeinSort }

	/// <summary>
	/// The stock of an article kept in store, with where it is kept.
	/// </summary>
	public class InventurItemView : DALItemView
	{
		public readonly int Lager;
		public readonly int Warengruppe;
		public readonly string Lagerplatz;
		public readonly string Artikelnummer;
		public readonly string Bezeichnung;
		public readonly double Bestand;

		public InventurItemView(DataRow drInventur) : base(drInventur)
		{
			Lager = (int)drInventur["Lager"];
			Warengruppe = (int)drInventur["Warengruppe"];
			Lagerplatz = (string)drInventur["Lagerplatz"];
			Artikelnummer = Artikel.ArtikelnummerConverter.ToView((string)drInventur["Artikelnummer"]);
			Bezeichnung = (string)drInventur["Bezeichnung"];
			Bestand = (double)drInventur["Bestand"];
		}
	}

	/// <summary>
	/// The articles kept in store with their stock, by store, goods group and place.
	/// </summary>
	public class InventurViewList : DALItemViewList
	{
		public InventurViewList(IDbConnection DbConnection, Tabellennamen Tabellennamen)
			: base(new DALItemViewReader(new DBAL.InventurViewDataAdapter(DbConnection, Tabellennamen)), typeof(InventurItemView))
		{
			Description = "Inventur";
		}
	}
}

namespace DAL.Inventur.DBAL
{
	/// <summary> Reads the articles kept in store with the sum of their stock movements </summary>
	public class InventurViewDataAdapter : DALItemViewDataAdapter
	{
		public InventurViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen)
			: base(DbConnection, Tabellennamen.ReplaceTablenames("$ARTIKEL$"), new SortedList())
		{
			da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames("SELECT a.ID, COALESCE(l.Nummer, 0) AS Lager, COALESCE(w.Nummer, 0) AS Warengruppe, " +
				"a.Lagerplatz, a.Artikelnummer, a.Bezeichnung, COALESCE((SELECT SUM(Menge) FROM $LAGERBEWEGUNGEN$ WHERE ArtikelID = a.ID), 0) AS Bestand " +
				"FROM $ARTIKEL$ AS a LEFT JOIN $KONSTANTEN$ AS l ON l.ID = a.Lager LEFT JOIN $KONSTANTEN$ AS w ON w.ID = a.Warengruppe " +
				"WHERE a.Lagerartikel ORDER BY Lager, Warengruppe, a.Lagerplatz, a.Artikelnummer");
		}
	}
}
