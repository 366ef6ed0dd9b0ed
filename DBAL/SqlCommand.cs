using System;
using System.Data;
using System.Text.RegularExpressions;
using Npgsql;

namespace DBAL.SQL.Client
{
	/// <summary>
	/// A SQL command of the program. Command classes derive from it and set Connection and
	/// CommandText in their constructor. The statement runs on PostgreSQL; T-SQL's "SELECT TOP n"
	/// is the one form that is turned into "LIMIT n" before it runs. A closed connection is
	/// opened for the run and closed again afterwards.
	/// </summary>
	public class SqlCommand
	{
		private static readonly Regex TopN = new Regex(@"^(\s*select\s+)top\s+(\d+)\s+(.*?)\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

		internal readonly NpgsqlCommand Command = new NpgsqlCommand();

		public SqlCommand()
		{
		}

		public SqlCommand(string CommandText, IDbConnection Connection)
		{
			this.CommandText = CommandText;
			this.Connection = Connection;
		}

		public IDbConnection Connection
		{
			get { return Command.Connection; }
			set { Command.Connection = (NpgsqlConnection)value; }
		}

		public string CommandText
		{
			get { return Command.CommandText; }
			set { Command.CommandText = value; }
		}

		public NpgsqlParameterCollection Parameters
		{
			get { return Command.Parameters; }
		}

		/// <summary> The command as it runs on PostgreSQL </summary>
		internal NpgsqlCommand Prepared
		{
			get
			{
				Match m = TopN.Match(Command.CommandText);
				if(m.Success)
					Command.CommandText = m.Groups[1].Value + m.Groups[3].Value + " LIMIT " + m.Groups[2].Value;
				return Command;
			}
		}

		public int ExecuteNonQuery()
		{
			bool Geöffnet = Öffnen();
			try { return Prepared.ExecuteNonQuery(); }
			finally { if(Geöffnet) Command.Connection.Close(); }
		}

		public object ExecuteScalar()
		{
			bool Geöffnet = Öffnen();
			try { return Prepared.ExecuteScalar(); }
			finally { if(Geöffnet) Command.Connection.Close(); }
		}

		/// <summary> The reader closes the connection with itself if the command opened it. </summary>
		public IDataReader ExecuteReader()
		{
			bool Geöffnet = Öffnen();
			try { return new SqlDataReader(Prepared.ExecuteReader(Geöffnet ? CommandBehavior.CloseConnection : CommandBehavior.Default)); }
			catch { if(Geöffnet) Command.Connection.Close(); throw; }
		}

		private bool Öffnen()
		{
			if(Command.Connection.State != ConnectionState.Closed)
				return false;
			Command.Connection.Open();
			return true;
		}
	}
}
