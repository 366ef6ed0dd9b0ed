using System;
using System.Collections;
using System.Data;

namespace DAL.Common.DBAL
{
	/// <summary>
	/// Holds the query of a list (da.SelectCommand) and the sort expressions it can be ordered by,
	/// keyed by the list's sort column.
	/// </summary>
	public class DALItemViewDataAdapter
	{
		protected DataAdapterBase da;
		public string Tabellenname;
		private readonly SortedList _SortColumns;

		public DALItemViewDataAdapter(IDbConnection DbConnection, string Tabellenname, SortedList SortColumns)
		{
			da = new DataAdapterBase(DbConnection);
			this.Tabellenname = Tabellenname;
			_SortColumns = SortColumns;
		}

		/// <summary> Reads the rows, ordered by the sort expression of SortColumn if it has one </summary>
		public DataTable Fill(object SortColumn)
		{
			string Abfrage = da.SelectCommand.CommandText;
			if(SortColumn != null && _SortColumns.ContainsKey(SortColumn))
				da.SelectCommand.CommandText = Abfrage + " ORDER BY " + _SortColumns[SortColumn];
			try { return da.Fill(new DataTable()); }
			finally { da.SelectCommand.CommandText = Abfrage; }
		}
	}
}
