/*
 * Lists articles for the article list. Each sort choice maps to an ORDER BY column list, and
 * Artikelnummer breaks ties. The table placeholders such as $ARTIKEL$ are replaced before the
 * select runs.
 */
using System;
using System.Collections;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;

namespace DAL.Artikel.DBAL
{
	/// <summary>
	/// Reads the articles, ordered by number.
	/// </summary>
	public class ArtikelViewDataAdapter : DALItemViewDataAdapter
	{
		/// <summary>
		/// Filled once by the static constructor and shared by every adapter instance.
		/// </summary>
		public static readonly SortedList SortColumns = new SortedList();

		static ArtikelViewDataAdapter()
		{
			SortColumns.Add(ArtikelViewListSortColumns.Nummer, "Artikelnummer");
			SortColumns.Add(ArtikelViewListSortColumns.MatchCode, "MatchCode, Artikelnummer");
			SortColumns.Add(ArtikelViewListSortColumns.Bezeichnung, "Bezeichnung, Artikelnummer");
			SortColumns.Add(ArtikelViewListSortColumns.ArtikelgruppeView, "Warengruppe, Artikelnummer");
		}

		public ArtikelViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen)
			: base(DbConnection, Tabellennamen.ReplaceTablenames("$ARTIKEL$"), SortColumns)
		{
			// The LEFT JOIN keeps articles whose Warengruppe has no matching constant, and
			// COALESCE shows '' for them.
			da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames("SELECT a.ID, a.Artikelnummer, a.Bezeichnung, a.MatchCode, COALESCE(w.Bezeichnung, '') AS Warengruppe " +
				"FROM $ARTIKEL$ AS a LEFT JOIN $KONSTANTEN$ AS w ON w.ID = a.Warengruppe");
		}
	}
}
