using System;
using System.Data;
using System.Text;
using DBAL.SQL.Client;

namespace DAL.Common.DBAL
{
	/// <summary>
	/// Reads and writes single records of one table by their ID. The insert, update and delete
	/// statements are built from the table's columns once its schema has been read.
	/// </summary>
	public class DALItemDataAdapter : DataAdapterBase
	{
		protected readonly string Tabellenname;
		private DataTable _Schema;

		public DALItemDataAdapter(IDbConnection DbConnection, string Tabellenname) : base(DbConnection)
		{
			this.Tabellenname = Tabellenname;
			SelectCommand.CommandText = "SELECT * FROM " + Tabellenname + " WHERE ID = @ID";
			SelectCommand.Parameters.Add(new SqlParameter("@ID", Guid.Empty));
		}

		/// <summary> Reads the columns of the table into Tabelle, which then holds no rows </summary>
		public new void FillSchema(DataTable Tabelle)
		{
			base.FillSchema(Tabelle);
			_Schema = Tabelle;
		}

		/// <summary> Reads the record with this ID into Tabelle </summary>
		public DataTable Fill(DataTable Tabelle, Guid ID)
		{
			SelectCommand.Parameters["@ID"].Value = ID;
			FillSchema(Tabelle);
			return Fill(Tabelle);
		}

		/// <summary> Writes the new, changed and deleted rows of Tabelle </summary>
		public new int Update(DataTable Tabelle)
		{
			if(InsertCommand.CommandText == "")
				SetupInsert();
			if(UpdateCommand.CommandText == "")
				SetupUpdate();
			if(DeleteCommand.CommandText == "")
				SetupDelete();
			return base.Update(Tabelle);
		}

		public void SetupInsert()
		{
			StringBuilder Spalten = new StringBuilder();
			StringBuilder Werte = new StringBuilder();
			InsertCommand.Parameters.Clear();
			foreach(DataColumn c in _Schema.Columns)
			{
				string p = Parameter(InsertCommand, c);
				Spalten.Append(Spalten.Length == 0 ? "" : ", ").Append('"').Append(c.ColumnName).Append('"');
				Werte.Append(Werte.Length == 0 ? "" : ", ").Append(p);
			}
			InsertCommand.CommandText = "INSERT INTO " + Tabellenname + " (" + Spalten + ") VALUES (" + Werte + ")";
		}

		public void SetupUpdate()
		{
			StringBuilder Zuweisungen = new StringBuilder();
			UpdateCommand.Parameters.Clear();
			foreach(DataColumn c in _Schema.Columns)
				Zuweisungen.Append(Zuweisungen.Length == 0 ? "" : ", ").Append('"').Append(c.ColumnName).Append("\" = ").Append(Parameter(UpdateCommand, c));
			UpdateCommand.CommandText = "UPDATE " + Tabellenname + " SET " + Zuweisungen + " WHERE ID = " + Parameter(UpdateCommand, _Schema.Columns["ID"]);
		}

		public void SetupDelete()
		{
			DeleteCommand.Parameters.Clear();
			DeleteCommand.CommandText = "DELETE FROM " + Tabellenname + " WHERE ID = " + Parameter(DeleteCommand, _Schema.Columns["ID"]);
		}

		/// <summary> Adds a parameter that takes its value from the column, and returns its name </summary>
		private static string Parameter(SqlCommand cmd, DataColumn c)
		{
			SqlParameter p = new SqlParameter("@p" + cmd.Parameters.Count, null);
			p.SourceColumn = c.ColumnName;
			cmd.Parameters.Add(p);
			return p.ParameterName;
		}
	}
}
