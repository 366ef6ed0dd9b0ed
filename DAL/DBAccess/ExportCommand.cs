using System;
using System.Data;
using System.IO;
using System.Reflection;
using DAL.Common;
using DBAL.SQL.Client;

namespace DAL.DBAccess
{
	/// <summary>
	/// The query of one export item type, read from an embedded SQL resource whose table
	/// placeholders are those of the company. It takes the rows whose number lies between Von
	/// and Bis (@Von, @Bis); unset, that is every row.
	/// </summary>
	public class ExportCommand : SqlCommand
	{
		public int Von = 0;
		public int Bis = Int32.MaxValue;

		public ExportCommand(IDbConnection DbConnection, Tabellennamen Tabellennamen, string ResourceName)
		{
			using(StreamReader sr = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(ResourceName)))
				CommandText = Tabellennamen.ReplaceTablenames(sr.ReadToEnd());
			Connection = DbConnection;
		}

		private SqlCommand SetRange(SqlCommand Command)
		{
			Command.Parameters.Clear();
			Command.Parameters.Add(new SqlParameter("@Von", Von));
			Command.Parameters.Add(new SqlParameter("@Bis", Bis));
			return Command;
		}

		/// <summary> The number of rows the query gives </summary>
		public int RowCount
		{
			get
			{
				SqlCommand Count = new SqlCommand("SELECT count(*) FROM (" + CommandText + ") AS Export", Connection);
				return Convert.ToInt32(SetRange(Count).ExecuteScalar());
			}
		}

		public new IDataReader ExecuteReader()
		{
			SetRange(this);
			return base.ExecuteReader();
		}
	}
}
