using System;
using Npgsql;

namespace DBAL.SQL.Client
{
	/// <summary>
	/// A named value of a command, written as @Name in the SQL text. A string goes to the server
	/// untyped, so that it takes the type of what it is compared with or stored in (an ID given
	/// as text, say), as SQL Server converts it.
	/// </summary>
	public class SqlParameter : NpgsqlParameter
	{
		public SqlParameter(string Name, object Wert) : base(Name, Wert == null ? DBNull.Value : Wert)
		{
			if(Wert is string)
				NpgsqlDbType = NpgsqlTypes.NpgsqlDbType.Unknown;
		}
	}
}
