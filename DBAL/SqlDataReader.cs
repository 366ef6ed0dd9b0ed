/*
 * Presents Npgsql's forward-only reader as a DbDataReader, so callers of this data layer can read
 * PostgreSQL results without referencing Npgsql themselves. Every member passes straight through
 * to the wrapped reader. Behaviour, exceptions and column ordinals are therefore exactly those of
 * NpgsqlDataReader, and no state is kept beyond that one reference.
 */
using System;
using System.Collections;
using System.Data.Common;
using Npgsql;

namespace DBAL.SQL.Client
{
	/// <summary>
	/// The rows a SqlCommand returns, read forward one at a time.
	/// </summary>
	public class SqlDataReader : DbDataReader
	{
		/// <summary>
		/// The wrapped reader is the only state; closing it is reached only through Close.
		/// </summary>
		private readonly NpgsqlDataReader r;

		/// <summary>
		/// Being internal, this is only called by code in this assembly; a null Reader is not
		/// checked and fails on the first forwarded call.
		/// </summary>
		internal SqlDataReader(NpgsqlDataReader Reader)
		{
			r = Reader;
		}

		public override bool Read() { return r.Read(); }
		public override bool NextResult() { return r.NextResult(); }
		public override void Close() { r.Close(); }
		public override int Depth { get { return r.Depth; } }
		public override int FieldCount { get { return r.FieldCount; } }
		public override bool HasRows { get { return r.HasRows; } }
		public override bool IsClosed { get { return r.IsClosed; } }
		public override int RecordsAffected { get { return r.RecordsAffected; } }
		/// <summary>
		/// Both indexers return the provider's raw value, so a database NULL arrives as
		/// DBNull.Value rather than null.
		/// </summary>
		public override object this[int i] { get { return r[i]; } }
		public override object this[string Name] { get { return r[Name]; } }
		public override bool GetBoolean(int i) { return r.GetBoolean(i); }
		public override byte GetByte(int i) { return r.GetByte(i); }
		/// <summary>
		/// Chunked read: copies up to l bytes of column i, starting at offset o, into b from
		/// position bo, and returns how many were copied.
		/// </summary>
		public override long GetBytes(int i, long o, byte[] b, int bo, int l) { return r.GetBytes(i, o, b, bo, l); }
		public override char GetChar(int i) { return r.GetChar(i); }
		public override long GetChars(int i, long o, char[] b, int bo, int l) { return r.GetChars(i, o, b, bo, l); }
		public override string GetDataTypeName(int i) { return r.GetDataTypeName(i); }
		public override DateTime GetDateTime(int i) { return r.GetDateTime(i); }
		public override decimal GetDecimal(int i) { return r.GetDecimal(i); }
		public override double GetDouble(int i) { return r.GetDouble(i); }
		public override Type GetFieldType(int i) { return r.GetFieldType(i); }
		public override float GetFloat(int i) { return r.GetFloat(i); }
		public override Guid GetGuid(int i) { return r.GetGuid(i); }
		public override short GetInt16(int i) { return r.GetInt16(i); }
		public override int GetInt32(int i) { return r.GetInt32(i); }
		public override long GetInt64(int i) { return r.GetInt64(i); }
		public override string GetName(int i) { return r.GetName(i); }
		public override int GetOrdinal(string Name) { return r.GetOrdinal(Name); }
		public override string GetString(int i) { return r.GetString(i); }
		public override object GetValue(int i) { return r.GetValue(i); }
		/// <summary>
		/// Fills Werte with the current row's values up to the array's length and returns how many
		/// were filled.
		/// </summary>
		public override int GetValues(object[] Werte) { return r.GetValues(Werte); }
		public override bool IsDBNull(int i) { return r.IsDBNull(i); }
		public override IEnumerator GetEnumerator() { return r.GetEnumerator(); }
		public override System.Data.DataTable GetSchemaTable() { return r.GetSchemaTable(); }
	}
}
