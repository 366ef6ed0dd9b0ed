using System;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;
using DBAL.SQL.Client;

namespace DAL.Konfiguration
{
	/// <summary>
	/// The stored settings of one kind of document, as Refresh reads them.
	/// </summary>
	public class Konfiguration
	{
		private readonly IDbConnection _DbConnection;
		private readonly Tabellennamen _Tabellennamen;
		internal DataRow Row = null;

		public Konfiguration(IDbConnection DbConnection, Tabellennamen Tabellennamen)
		{
			_DbConnection = DbConnection;
			_Tabellennamen = Tabellennamen;
		}

		/// <summary>
		/// Reads the settings of the kind of document: those for every order type, or with
		/// Auftragsart (the order type's number) those for that order type where it has its own.
		/// </summary>
		public void Refresh(KonfigurationKennung Kennung, int Auftragsart)
		{
			DataAdapterBase da = new DataAdapterBase(_DbConnection);
			da.SelectCommand.CommandText = _Tabellennamen.ReplaceTablenames("SELECT b.* FROM $BELEGKONFIGURATION$ AS b LEFT JOIN $KONSTANTEN$ AS aa ON aa.ID = b.Auftragsart " +
				"WHERE b.Belegart = @Belegart AND (b.Auftragsart IS NULL OR aa.Nummer = @Auftragsart) ORDER BY b.Auftragsart NULLS FIRST");
			da.SelectCommand.Parameters.Add(new SqlParameter("@Belegart", (int)Kennung));
			da.SelectCommand.Parameters.Add(new SqlParameter("@Auftragsart", Auftragsart));
			DataTable dt = da.Fill(new DataTable());
			Row = dt.Rows[dt.Rows.Count - 1];
		}
	}

	/// <summary>
	/// The switches of the settings a Konfiguration has read.
	/// </summary>
	public class BelegKonfigurationItem : BelegKonfigurationItemView
	{
		public BelegKonfigurationItem(Konfiguration Konfiguration) : base(Konfiguration.Row)
		{
		}
	}
}
