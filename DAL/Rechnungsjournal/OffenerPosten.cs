using System;
using System.Collections;
using System.Data;
using DAL.Common;
using DBAL.SQL.Client;

namespace DAL.Rechnungsjournal
{
	/// <summary>
	/// What is booked on open items: a payment, and a reminder sent.
	/// </summary>
	public class OffenerPosten
	{
		/// <summary>
		/// Books a payment of Betrag on the open item: its Zahlung grows by Betrag and Bezahlt gets
		/// the date, the invoice journal entry of its invoice number takes both over, and the
		/// customer account gets a Haben line of Betrag.
		/// </summary>
		public static void ZahlungBuchen(IDbConnection DbConnection, Tabellennamen Tabellennamen, OffenePostenItemView OffenerPosten, double Betrag, DateTime Datum)
		{
			SqlCommand cmd = new SqlCommand(Tabellennamen.ReplaceTablenames(
				"UPDATE $OFFENEPOSTEN$ SET Zahlung = Zahlung + @Betrag, Bezahlt = @Datum WHERE ID = @ID; " +
				"UPDATE $RECHNUNGSJOURNAL$ AS j SET Zahlung = o.Zahlung, BezahltAm = o.Bezahlt FROM $OFFENEPOSTEN$ AS o " +
				"WHERE o.ID = @ID AND j.Rechnungsnummer = o.Beleg_Nummer; " +
				"INSERT INTO $KUNDENKONTEN$ (ID, KundenID, Konto, Beleg_Datum, Beleg_Nummer, Text, Soll, Haben) " +
				"SELECT gen_random_uuid(), KundenID, Konto, @Datum, Beleg_Nummer, 'Zahlung ' || Beleg_Nummer, 0, @Betrag FROM $OFFENEPOSTEN$ WHERE ID = @ID"), DbConnection);
			cmd.Parameters.Add(new SqlParameter("@ID", OffenerPosten.ID));
			cmd.Parameters.Add(new SqlParameter("@Betrag", Betrag));
			cmd.Parameters.Add(new SqlParameter("@Datum", Datum.Date));
			cmd.ExecuteNonQuery();
		}

		/// <summary> Raises the reminder count of the open items (OffenePostenItemView) by one </summary>
		public static void MahnzahlErhöhen(IDbConnection DbConnection, Tabellennamen Tabellennamen, ArrayList OffenePosten)
		{
			ArrayList IDs = new ArrayList();
			foreach(OffenePostenItemView op in OffenePosten)
				IDs.Add(op.ID);
			SqlCommand cmd = new SqlCommand(Tabellennamen.ReplaceTablenames("UPDATE $OFFENEPOSTEN$ SET Mahnzahl = Mahnzahl + 1 WHERE ID = ANY(@IDs)"), DbConnection);
			cmd.Parameters.Add(new SqlParameter("@IDs", IDs.ToArray(typeof(Guid))));
			cmd.ExecuteNonQuery();
		}
	}
}
