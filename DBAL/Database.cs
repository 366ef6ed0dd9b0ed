using System;
using System.Data;
using Npgsql;

namespace DBAL
{
	/// <summary>
	/// The program's database: one connection to the server that holds the tables of every
	/// company. The connection stays closed between uses; each command opens it for its run.
	/// </summary>
	public class Database
	{
		private IDbConnection _ServerConnection;

		/// <summary> Connects with an Npgsql connection string (the setting in GalleLin.exe.config). </summary>
		public Database(string ConnectionString)
		{
			_ServerConnection = new NpgsqlConnection(ConnectionString);
		}

		/// <summary> Connection to the database server </summary>
		public IDbConnection ServerConnection
		{
			get { return _ServerConnection; }
		}
	}
}
