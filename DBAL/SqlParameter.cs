using System;
using Npgsql;

namespace DBAL.SQL.Client
{
	/// <summary>
	/// A named value of a command, written as @Name in the SQL text.
	/// </summary>
	public class SqlParameter : NpgsqlParameter
	{
		public SqlParameter(string Name, object Wert) : base(Name, Wert == null ? DBNull.Value : Wert)
		{
		}
	}
}
