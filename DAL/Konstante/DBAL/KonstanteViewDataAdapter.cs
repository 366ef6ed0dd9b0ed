using System;
using System.Collections;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;
using DBAL.SQL.Client;

namespace DAL.Konstante.DBAL
{
	/// <summary>
	/// Reads the constants of one kind (all kinds when Kennung is null), ordered by number.
	/// </summary>
	public class KonstanteViewDataAdapter : DALItemViewDataAdapter
	{
		public KonstanteViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen, object Kennung)
			: base(DbConnection, Tabellennamen.ReplaceTablenames("$KONSTANTEN$"), new SortedList())
		{
			da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames("SELECT ID, Kennung, Nummer, Bezeichnung, Wert FROM $KONSTANTEN$");
			if(Kennung != null)
			{
				da.SelectCommand.CommandText += " WHERE Kennung = @Kennung";
				da.SelectCommand.Parameters.Add(new SqlParameter("@Kennung", (int)Kennung));
			}
			da.SelectCommand.CommandText += " ORDER BY Kennung, Nummer";
		}
	}
}
