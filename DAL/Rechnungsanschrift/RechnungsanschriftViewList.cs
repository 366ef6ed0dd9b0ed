using System;
using System.Collections;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;

namespace DAL.Rechnungsanschrift
{
	/// <summary>
	/// An invoice address in a list: the recipient's number and matchcode, name and place.
	/// </summary>
	public class RechnungsanschriftItemView : DALItemView
	{
		public readonly int Nummer;
		public readonly string MatchCode;
		public readonly string Zuname;
		public readonly string Vorname;
		public readonly string PLZ;
		public readonly string Ort;

		public RechnungsanschriftItemView(DataRow dr) : base(dr)
		{
			Nummer = (int)dr["Nummer"];
			MatchCode = (string)dr["Matchcode"];
			Zuname = (string)dr["Zuname"];
			Vorname = (string)dr["Vorname"];
			PLZ = (string)dr["PLZ"];
			Ort = (string)dr["Ort"];
		}
	}

	/// <summary>
	/// The invoice addresses, by the recipient's number.
	/// </summary>
	public class RechnungsanschriftViewList : DALItemViewList
	{
		public RechnungsanschriftViewList(IDbConnection DbConnection, Tabellennamen Tabellennamen)
			: base(new DALItemViewReader(new DBAL.RechnungsanschriftViewDataAdapter(DbConnection, Tabellennamen)), typeof(RechnungsanschriftItemView))
		{
			Description = "Rechnungsanschriften";
		}
	}
}
