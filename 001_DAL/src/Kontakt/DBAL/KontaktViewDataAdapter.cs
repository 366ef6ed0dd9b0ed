using System;
using System.Collections;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;

namespace DAL.Kontakt.DBAL
{
	/// <summary>
	/// Reads the contacts of a company, ordered by number.
	/// </summary>
	public class KontaktViewDataAdapter : DALItemViewDataAdapter
	{
		public KontaktViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen)
			: base(DbConnection, Tabellennamen.ReplaceTablenames("$ADRESSEN$"), new SortedList())
		{
			da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames("SELECT ID, Nummer, Matchcode FROM $ADRESSEN$ ORDER BY Nummer");
		}
	}
}
