using System;
using System.Data;
using DBAL.SQL.Client;

namespace DAL.Common.DBAL
{
	/// <summary>
	/// Data adapter whose four commands are bound to one connection from the start, so that each
	/// can also run on its own.
	/// </summary>
	public class DataAdapterBase : SqlDataAdapter
	{
		public DataAdapterBase(IDbConnection DbConnection)
		{
			SelectCommand.Connection = DbConnection;
			InsertCommand.Connection = DbConnection;
			UpdateCommand.Connection = DbConnection;
			DeleteCommand.Connection = DbConnection;
		}

		/// <summary> Fills the table from SelectCommand and returns it </summary>
		public new DataTable Fill(DataTable Tabelle)
		{
			base.Fill(Tabelle);
			return Tabelle;
		}
	}
}
