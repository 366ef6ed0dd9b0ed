/*
 * Supports the document lists. BelegViewDataAdapter selects only the stored documents of one
 * Belegart, which it passes as a parameter. BelegViewList wraps that adapter in a reader that
 * builds one BelegItemView per row. Every sort choice except Belegnummer itself adds Belegnummer
 * to break ties.
 */
using System;
using System.Collections;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;
using DAL.Konfiguration;
using DBAL.SQL.Client;

namespace DAL.Auftrag
{
	/// <summary>
	/// A stored document as the document lists show it.
	/// </summary>
	public class BelegItemView : DALItemView
	{
		public readonly int Verwaltungsnummer;
		public readonly int Belegnummer;
		public readonly DateTime Belegdatum;
		public readonly string Anschrift;

		public BelegItemView(DataRow drBeleg) : base(drBeleg)
		{
			Verwaltungsnummer = (int)drBeleg["Verwaltungsnummer"];
			Belegnummer = (int)drBeleg["Belegnummer"];
			Belegdatum = (DateTime)drBeleg["Belegdatum"];
			// A multi-line address is flattened for the list, so "Name\nStreet" becomes "Name,
			// Street". A NULL address makes the string cast throw.
			Anschrift = ((string)drBeleg["Anschrift"]).Replace("\n", ", ");
		}
	}

	/// <summary>
	/// The stored documents of one kind.
	/// </summary>
	public class BelegViewList : DALItemViewList
	{
		public BelegViewList(IDbConnection DbConnection, Tabellennamen Tabellennamen, Belegart Belegart)
			: base(new DALItemViewReader(new DBAL.BelegViewDataAdapter(DbConnection, Tabellennamen, Belegart)), typeof(BelegItemView))
		{
			// The kind's ToString value is added to the list's description.
			Description = "Belege - " + Belegart;
		}
	}
}

namespace DAL.Auftrag.DBAL
{
	/// <summary> Reads the stored documents of one kind </summary>
	public class BelegViewDataAdapter : DALItemViewDataAdapter
	{
		public static readonly SortedList SortColumns = new SortedList();

		static BelegViewDataAdapter()
		{
			SortColumns.Add(BelegViewListSortColumns.Verwaltungsnummer, "Verwaltungsnummer, Belegnummer");
			SortColumns.Add(BelegViewListSortColumns.Belegnummer, "Belegnummer");
			SortColumns.Add(BelegViewListSortColumns.Belegdatum, "Belegdatum, Belegnummer");
			SortColumns.Add(BelegViewListSortColumns.Anschrift, "Anschrift, Belegnummer");
		}

		public BelegViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen, Belegart Belegart)
			: base(DbConnection, Tabellennamen.ReplaceTablenames("$BELEGE$"), SortColumns)
		{
			da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames("SELECT ID, Verwaltungsnummer, Belegnummer, Belegdatum, Anschrift FROM $BELEGE$ WHERE Belegart = @Belegart");
			// The Belegart is passed as its integer value.
			da.SelectCommand.Parameters.Add(new SqlParameter("@Belegart", (int)Belegart));
		}
	}
}
