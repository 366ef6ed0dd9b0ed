using System;
using System.Collections;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;

namespace DAL.Inventur
{
	/// <summary>
	/// The lists keep the order of store, goods group and place (KeinSort); the stocktaking can be
	/// sorted by the other columns too
	/// </summary>
	public enum InventurViewListSortColumns { KeinSort, Warengruppe, Lagerplatz, Artikelnummer, Bezeichnung, Differenz, Wert }

	/// <summary>
	/// The stock of an article kept in store, with where it is kept and its cost price.
	/// </summary>
	public class InventurItemView : DALItemView
	{
		public readonly int Lager;
		public readonly int Warengruppe;
		public readonly string Lagerplatz;
		public readonly string Artikelnummer;
		public readonly string Bezeichnung;
		public readonly double Bestand;
		public readonly double Einstandspreis;

		public InventurItemView(DataRow drInventur) : base(drInventur)
		{
			Lager = (int)drInventur["Lager"];
			Warengruppe = (int)drInventur["Warengruppe"];
			Lagerplatz = (string)drInventur["Lagerplatz"];
			Artikelnummer = Artikel.ArtikelnummerConverter.ToView((string)drInventur["Artikelnummer"]);
			Bezeichnung = (string)drInventur["Bezeichnung"];
			Bestand = (double)drInventur["Bestand"];
			Einstandspreis = (double)drInventur["Einstandspreis"];
		}

		/// <summary> The stock at the cost price </summary>
		public double Bestandswert
		{
			get { return Bestand * Einstandspreis; }
		}
	}

	/// <summary>
	/// A row of the stocktaking: the article's stock and cost price as taken over, the quantity
	/// counted and the write-down of its value in percent.
	/// </summary>
	public class InventurzeileItemView : InventurItemView
	{
		public readonly bool Gezählt;
		public readonly double Abwertung;
		private readonly double _Zählmenge;

		public InventurzeileItemView(DataRow drInventur) : base(drInventur)
		{
			Gezählt = drInventur["Zählmenge"] != DBNull.Value;
			_Zählmenge = Gezählt ? (double)drInventur["Zählmenge"] : 0;
			Abwertung = (double)drInventur["Abwertung"];
		}

		/// <summary> The quantity counted; null until counted </summary>
		public object Zählmenge
		{
			get { return Gezählt ? (object)_Zählmenge : null; }
		}

		/// <summary> The quantity counted less the stock taken over; null until counted </summary>
		public object Differenz
		{
			get { return Gezählt ? (object)(_Zählmenge - Bestand) : null; }
		}

		/// <summary> The quantity counted at the cost price less the write-down; 0 until counted </summary>
		public double Inventurwert
		{
			get { return _Zählmenge * Einstandspreis * (100 - Abwertung) / 100; }
		}
	}

	/// <summary>
	/// The articles kept in store with their stock, by store, goods group and place; or the rows
	/// of the stocktaking.
	/// </summary>
	public class InventurViewList : DALItemViewList
	{
		public InventurViewList(IDbConnection DbConnection, Tabellennamen Tabellennamen)
			: base(new DALItemViewReader(new DBAL.InventurViewDataAdapter(DbConnection, Tabellennamen)), typeof(InventurItemView))
		{
			Description = "Inventur";
		}

		/// <summary>
		/// The rows of the stocktaking (InventurzeileItemView); for NurGezählte only those counted,
		/// as InventurItemView with the quantity counted as their stock
		/// </summary>
		public InventurViewList(IDbConnection DbConnection, Tabellennamen Tabellennamen, bool NurGezählte)
			: base(new DALItemViewReader(new DBAL.InventurzeilenViewDataAdapter(DbConnection, Tabellennamen, NurGezählte)),
				NurGezählte ? typeof(InventurItemView) : typeof(InventurzeileItemView))
		{
			Description = "Inventur";
			SortColumn = InventurViewListSortColumns.KeinSort;
		}
	}
}

namespace DAL.Inventur.DBAL
{
	/// <summary> Reads the articles kept in store with the sum of their stock movements </summary>
	public class InventurViewDataAdapter : DALItemViewDataAdapter
	{
		/// <summary> The query of the list, with table placeholders; the stocktaking takes it over </summary>
		public const string Abfrage = "SELECT a.ID, COALESCE(l.Nummer, 0) AS Lager, COALESCE(w.Nummer, 0) AS Warengruppe, " +
			"a.Lagerplatz, a.Artikelnummer, a.Bezeichnung, COALESCE((SELECT SUM(Menge) FROM $LAGERBEWEGUNGEN$ WHERE ArtikelID = a.ID), 0) AS Bestand, a.Einstandspreis " +
			"FROM $ARTIKEL$ AS a LEFT JOIN $KONSTANTEN$ AS l ON l.ID = a.Lager LEFT JOIN $KONSTANTEN$ AS w ON w.ID = a.Warengruppe " +
			"WHERE a.Lagerartikel ORDER BY Lager, Warengruppe, a.Lagerplatz, a.Artikelnummer";

		public InventurViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen)
			: base(DbConnection, Tabellennamen.ReplaceTablenames("$ARTIKEL$"), new SortedList())
		{
			da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames(Abfrage);
		}
	}

	/// <summary> Reads the rows of the stocktaking, or only those counted with the quantity counted as Bestand </summary>
	public class InventurzeilenViewDataAdapter : DALItemViewDataAdapter
	{
		public static readonly SortedList SortColumns = new SortedList();

		static InventurzeilenViewDataAdapter()
		{
			SortColumns.Add(InventurViewListSortColumns.KeinSort, "Lager, Warengruppe, Lagerplatz, Artikelnummer");
			SortColumns.Add(InventurViewListSortColumns.Warengruppe, "Warengruppe, Artikelnummer");
			SortColumns.Add(InventurViewListSortColumns.Lagerplatz, "Lagerplatz, Artikelnummer");
			SortColumns.Add(InventurViewListSortColumns.Artikelnummer, "Artikelnummer");
			SortColumns.Add(InventurViewListSortColumns.Bezeichnung, "Bezeichnung, Artikelnummer");
			SortColumns.Add(InventurViewListSortColumns.Differenz, "Zählmenge - Bestand, Artikelnummer");
			SortColumns.Add(InventurViewListSortColumns.Wert, "COALESCE(Zählmenge, 0) * Einstandspreis * (100 - Abwertung), Artikelnummer");
		}

		public InventurzeilenViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen, bool NurGezählte)
			: base(DbConnection, Tabellennamen.ReplaceTablenames("$INVENTUR$"), SortColumns)
		{
			da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames(NurGezählte
				? "SELECT ID, Lager, Warengruppe, Lagerplatz, Artikelnummer, Bezeichnung, Zählmenge AS Bestand, Einstandspreis FROM $INVENTUR$ WHERE Zählmenge IS NOT NULL"
				: "SELECT * FROM $INVENTUR$");
		}
	}
}
