using System;
using System.Collections;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;
using DBAL.SQL.Client;

namespace DAL.Lagerbuchhaltung.DBAL
{
	/// <summary>
	/// Lists stock movements with their article and kind, all of them or those of one article.
	/// </summary>
	public class LagerbewegungViewDataAdapter : DALItemViewDataAdapter
	{
		/// <summary>
		/// Contains SQL sort expressions
		/// </summary>
		public static readonly SortedList SortColumns = new SortedList();

		static LagerbewegungViewDataAdapter()
		{
			SortColumns.Add(LagerbewegungViewListSortColumns.Artikelnummer, "Artikelnummer, Datum");
			SortColumns.Add(LagerbewegungViewListSortColumns.Datum, "Datum, Artikelnummer");
		}

		/// <param name="ArtikelID">Id of an Artikel, Guid.Empty for all</param>
		public LagerbewegungViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen, Guid ArtikelID)
			: base(DbConnection, Tabellennamen.ReplaceTablenames("$LAGERBEWEGUNGEN$"), SortColumns)
		{
			da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames(@"SELECT lb.ID, a.Artikelnummer, lb.ArtikelBezeichnung, lb.Menge, lb.EK_Preis, lb.EK_Faktor, lb.Nachschlag, lb.Konditionenrabatt, lb.Sonderrabatt, lb.Zuschlag, lb.Auftragsnummer, lb.Datum, s.Bezeichnung as Satzart, lb.Währungskurs
FROM $LAGERBEWEGUNGEN$ as lb
JOIN $ARTIKEL$ as a ON lb.ArtikelID = a.ID
JOIN $KONSTANTEN$ as s ON lb.Satzart = s.ID");
			if(ArtikelID != Guid.Empty)
			{
				da.SelectCommand.CommandText += " WHERE a.ID = @ArtikelID";
				da.SelectCommand.Parameters.Add(new SqlParameter("@ArtikelID", ArtikelID));
			}
		}
	}
}
