using System;
using System.Data;
using Npgsql;

namespace DBAL.SQL.Client
{
	/// <summary>
	/// Fills DataTables from SelectCommand and writes their changed rows back through the
	/// Insert, Update and Delete commands, whose parameters name their source columns.
	/// </summary>
	public class SqlDataAdapter
	{
		public SqlCommand SelectCommand = new SqlCommand();
		public SqlCommand InsertCommand = new SqlCommand();
		public SqlCommand UpdateCommand = new SqlCommand();
		public SqlCommand DeleteCommand = new SqlCommand();

		private NpgsqlDataAdapter Adapter()
		{
			NpgsqlDataAdapter da = new NpgsqlDataAdapter(SelectCommand.Prepared);
			if(InsertCommand.CommandText != "") da.InsertCommand = InsertCommand.Prepared;
			if(UpdateCommand.CommandText != "") da.UpdateCommand = UpdateCommand.Prepared;
			if(DeleteCommand.CommandText != "") da.DeleteCommand = DeleteCommand.Prepared;
			return da;
		}

		public int Fill(DataTable Tabelle)
		{
			return Adapter().Fill(Tabelle);
		}

		public void FillSchema(DataTable Tabelle)
		{
			Adapter().FillSchema(Tabelle, SchemaType.Source);
		}

		public int Update(DataTable Tabelle)
		{
			return Adapter().Update(Tabelle);
		}
	}
}
