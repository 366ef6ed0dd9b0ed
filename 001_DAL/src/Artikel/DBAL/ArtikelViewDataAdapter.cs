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
		public ArtikelViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen)
			: base(DbConnection, Tabellennamen.ReplaceTablenames("$ARTIKEL$"), new SortedList())
		{
			da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames("SELECT ID, Artikelnummer, Bezeichnung FROM $ARTIKEL$ ORDER BY Artikelnummer");
		}
	}
}
