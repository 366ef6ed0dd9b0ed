/*
 * Builds the query for the customer statistics from ReportRestrictions. The SQL is put together
 * from three constant parts. The first joins the orders, current and archived, with the customer's
 * address, the order type and the optional rep, branch, customer group and sales area. The second
 * adds the positions with their goods group, and the third holds the filter. When either kind of
 * condensing is asked for, the positions are joined and one row per position comes back; otherwise
 * there is one row per invoice. Table placeholders are replaced in the finished text before the
 * parameters are bound.
 */
using System;
using System.Data;
using DAL.Common;
using DAL.Statistik.Reports;
using DBAL.SQL.Client;

namespace DAL.Statistik.DBAL
{
	/// <summary>
	/// The invoiced orders of the year of DatumBis and the year before, of the customers within
	/// the restrictions: per position with its goods group, ordered by customer and goods group,
	/// when the report condenses; else one row per invoice, ordered by customer.
	/// </summary>
	public class KundenStatistikSQLCommand : SqlCommand
	{
		/// <summary>
		/// UNION ALL lets archived orders count as well. The inner join on k drops orders without
		/// an address, while the LEFT JOINs keep customers that lack a customer record, rep,
		/// branch, group or area.
		/// </summary>
		private const string Aufträge = " FROM (SELECT * FROM $AUFTRÄGE$ UNION ALL SELECT * FROM $ARCHIVAUFTRÄGE$) AS a " +
			"JOIN $ADRESSEN$ AS k ON k.ID = a.KundenID JOIN $KONSTANTEN$ AS aa ON aa.ID = a.Auftragsart LEFT JOIN $KUNDEN$ AS ku ON ku.ID = a.KundenID " +
			"LEFT JOIN $ADRESSEN$ AS v ON v.ID = ku.Vertreter1 LEFT JOIN $KONSTANTEN$ AS br ON br.ID = ku.Branche " +
			"LEFT JOIN $KONSTANTEN$ AS kg ON kg.ID = ku.Kundengruppe LEFT JOIN $KONSTANTEN$ AS vg ON vg.ID = ku.Verkaufsgebiet";
		/// <summary>
		/// Every position of an order becomes its own row, so order-level values repeat per
		/// position.
		/// </summary>
		private const string Positionen = " JOIN (SELECT * FROM $AUFTRAGSPOSITIONEN$ UNION ALL SELECT * FROM $ARCHIVAUFTRAGSPOSITIONEN$) AS p ON p.Auftrag = a.ID " +
			"LEFT JOIN $KONSTANTEN$ AS wg ON wg.ID = p.Warengruppe";
		/// <summary>
		/// Rechnungsnummer &gt; 0 keeps only invoiced orders. A year Y covers invoices of Y - 1 and
		/// Y. COALESCE turns a missing rep, branch, group or area into 0, so such customers pass
		/// only when the range includes 0.
		/// </summary>
		private const string Bedingungen = " WHERE a.Rechnungsnummer > 0 AND EXTRACT(YEAR FROM a.Rechnungsdatum) BETWEEN @Jahr - 1 AND @Jahr" +
			" AND k.Nummer BETWEEN @KundeVon AND @KundeBis AND COALESCE(v.Nummer, 0) BETWEEN @VertreterVon AND @VertreterBis" +
			" AND COALESCE(br.Nummer, 0) BETWEEN @BrancheVon AND @BrancheBis AND COALESCE(kg.Nummer, 0) BETWEEN @KundengruppeVon AND @KundengruppeBis" +
			" AND COALESCE(vg.Nummer, 0) BETWEEN @VerkaufsgebietVon AND @VerkaufsgebietBis";

		public KundenStatistikSQLCommand(IDbConnection DbConnection, Tabellennamen Tabellennamen, ReportRestrictions Kriterien)
		{
			Connection = DbConnection;
			// These are the columns both variants share: the order type's number, and the year and
			// month of the invoice date.
			string Jahr = "aa.Nummer AS Auftragsart, EXTRACT(YEAR FROM a.Rechnungsdatum) AS Jahr, EXTRACT(MONTH FROM a.Rechnungsdatum) AS Monat";
			if(Kriterien.KdNrVerdichten || Kriterien.WarengruppeVerdichten)
				CommandText = "SELECT k.Nummer AS Kundennummer, a.Vorname, a.Zuname, COALESCE(wg.Nummer, 0) AS Warengruppenummer, COALESCE(wg.Bezeichnung, '') AS Warengruppebezeichnung, " +
					"p.Preis, p.Liefermenge AS Bestellmenge, p.Verrechnungsmenge, p.Konditionenrabatt, p.Sonderrabatt, p.Biersteuer, " + Jahr +
					Aufträge + Positionen + Bedingungen + " ORDER BY Kundennummer, Warengruppenummer";
			else
				CommandText = "SELECT k.Nummer AS Kundennummer, a.Vorname, a.Zuname, a.Rechnungsnummer, a.Rechnungsdatum, a.Auftragswert, " + Jahr +
					Aufträge + Bedingungen + " ORDER BY Kundennummer, a.Rechnungsnummer";
			CommandText = Tabellennamen.ReplaceTablenames(CommandText);
			// Only the year of DatumBis enters the query; its day and month do not.
			Parameters.Add(new SqlParameter("@Jahr", Kriterien.DatumBis.Year));
			Parameters.Add(new SqlParameter("@KundeVon", Kriterien.KundeVon));
			Parameters.Add(new SqlParameter("@KundeBis", Kriterien.KundeBis));
			Parameters.Add(new SqlParameter("@VertreterVon", Kriterien.VertreterVon));
			Parameters.Add(new SqlParameter("@VertreterBis", Kriterien.VertreterBis));
			Parameters.Add(new SqlParameter("@BrancheVon", Kriterien.BrancheVon));
			Parameters.Add(new SqlParameter("@BrancheBis", Kriterien.BrancheBis));
			Parameters.Add(new SqlParameter("@KundengruppeVon", Kriterien.KundengruppeVon));
			Parameters.Add(new SqlParameter("@KundengruppeBis", Kriterien.KundengruppeBis));
			Parameters.Add(new SqlParameter("@VerkaufsgebietVon", Kriterien.VerkaufsgebietVon));
			Parameters.Add(new SqlParameter("@VerkaufsgebietBis", Kriterien.VerkaufsgebietBis));
		}
	}
}
