using System;
using System.Collections;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;
using DBAL.SQL.Client;

namespace DAL.Aktivität.DBAL
{
	/// <summary>
	/// Reads the activities with the contact's and the user's number and matchcode, those of one
	/// user (BenutzerID) or all when it is null, ordered by date.
	/// </summary>
	public class AktivitätViewDataAdapter : DALItemViewDataAdapter
	{
		public AktivitätViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen, object BenutzerID)
			: base(DbConnection, Tabellennamen.ReplaceTablenames("$AKTIVITÄTEN$"), new SortedList())
		{
			da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames(
				"SELECT t.ID, t.Datum, t.KontaktID, k.Nummer AS Kontaktnummer, k.Matchcode AS KontaktMatchcode, " +
				"t.BenutzerID, b.Matchcode AS BenutzerMatchcode, t.Text " +
				"FROM $AKTIVITÄTEN$ AS t LEFT JOIN $ADRESSEN$ AS k ON k.ID = t.KontaktID LEFT JOIN $ADRESSEN$ AS b ON b.ID = t.BenutzerID");
			if(BenutzerID != null)
			{
				da.SelectCommand.CommandText += " WHERE t.BenutzerID = @BenutzerID";
				da.SelectCommand.Parameters.Add(new SqlParameter("@BenutzerID", (Guid)BenutzerID));
			}
			da.SelectCommand.CommandText += " ORDER BY t.Datum, k.Nummer, t.ID";
		}
	}
}
