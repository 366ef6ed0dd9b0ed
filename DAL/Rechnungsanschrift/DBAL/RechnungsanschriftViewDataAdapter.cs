/*
 * Lists the invoice addresses. An invoice address shares its ID with its recipient's address
 * record, which is why the join is on a.ID = r.ID. Because of that, each row's ID is also the
 * customer's ID. The sort list is empty, so only the query's order by address number applies.
 */
using System;
using System.Collections;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;

namespace DAL.Rechnungsanschrift.DBAL
{
	/// <summary>
	/// Reads the invoice addresses with their recipient, by the recipient's number.
	/// </summary>
	public class RechnungsanschriftViewDataAdapter : DALItemViewDataAdapter
	{
		public RechnungsanschriftViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen)
			: base(DbConnection, Tabellennamen.ReplaceTablenames("$RECHNUNGSANSCHRIFTEN$"), new SortedList())
		{
			da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames("SELECT r.ID, a.Nummer, a.Matchcode, r.Zuname, r.Vorname, r.PLZ, r.Ort " +
				"FROM $RECHNUNGSANSCHRIFTEN$ AS r JOIN $ADRESSEN$ AS a ON a.ID = r.ID ORDER BY a.Nummer");
		}
	}
}
