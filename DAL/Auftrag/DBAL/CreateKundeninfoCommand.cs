/*
 * Books an invoice with five INSERT statements. The constructor builds them once into one command
 * text. CreateKundeninfo replaces all the parameters and runs the whole text, so one instance can
 * book several invoices in turn. The Positionen fragment joins each position in the XML to its
 * order position, order, customer and currency. The Auftrag fragment selects a single order by
 * @Auftrag. The invoice date always comes from the order row, not from a parameter.
 */
using System;
using System.Data;
using DAL.Common;
using DBAL.SQL.Client;

namespace DAL.Auftrag.DBAL
{
	/// <summary>
	/// Books an invoiced order (stored with its invoice number and date) into the ledger: a
	/// customer line per position, the invoice journal, the open items, the customer account and
	/// the commissions of the positions that carry one for Vertreter1.
	/// </summary>
	public class CreateKundeninfoCommand : SqlCommand
	{
		/// <summary>
		/// The joins are inner joins, so an XML position whose ID has no row in
		/// $AUFTRAGSPOSITIONEN$ gets no customer line and no commission.
		/// </summary>
		private const string Positionen = "XMLTABLE('/Root/Pos' PASSING CAST(@Positionen AS xml) COLUMNS PosID uuid PATH '@ID', Lieferwert text PATH '@Lieferwert') AS x " +
			"JOIN $AUFTRAGSPOSITIONEN$ AS p ON p.ID = x.PosID JOIN $AUFTRÄGE$ AS h ON h.ID = p.Auftrag JOIN $ADRESSEN$ AS k ON k.ID = h.KundenID " +
			"JOIN $KONSTANTEN$ AS w ON w.ID = h.Währung";
		private const string Auftrag = "$AUFTRÄGE$ AS h JOIN $ADRESSEN$ AS k ON k.ID = h.KundenID JOIN $KONSTANTEN$ AS aa ON aa.ID = h.Auftragsart " +
			"JOIN $KONSTANTEN$ AS w ON w.ID = h.Währung WHERE h.ID = @Auftrag";
		/// <summary> The delivered value of a position; the XML carries it in the culture's number format </summary>
		private const string Lieferwert = "CAST(replace(x.Lieferwert, ',', '.') AS double precision)";

		public CreateKundeninfoCommand(IDbConnection DbConnection, Tabellennamen Tabellennamen)
		{
			Connection = DbConnection;
			// The invoice journal and the open item are both given @Brutto. The open item books it
			// as Soll at rate 1, with Haben, Zahlung and Mahnzahl at 0. The customer account line
			// books @Wert instead, dated @Wertstellung. A commission is the delivered value times
			// Provision / 100, rounded to cents: 250.00 at 3 gives 7.50. It is booked only when
			// Provision is not 0 and Vertreter1 is an existing address.
			CommandText = Tabellennamen.ReplaceTablenames(
				"INSERT INTO $KUNDENINFO$ (ID, KundenID, AuftragID, Rechnungsnummer, Rechnungsdatum, Positionsnummer, Artikelnummer, Bezeichnung, Menge, Währung, Preis, Positionswert) " +
				"SELECT gen_random_uuid(), h.KundenID, h.ID, @Rechnungsnummer, h.Rechnungsdatum, p.Positionsnummer, COALESCE(a.Artikelnummer, ''), p.Text, p.Liefermenge, " +
				"w.Bezeichnung, p.Preis, " + Lieferwert + " FROM " + Positionen + " LEFT JOIN $ARTIKEL$ AS a ON a.ID = p.ArtikelID; " +
				"INSERT INTO $RECHNUNGSJOURNAL$ (Rechnungsnummer, AuftragID, KundenID, Kundennummer, Rechnungsart, Zuname, Vorname, Rechnungsdatum, Währung, Bruttowert, USTBetrag) " +
				"SELECT @Rechnungsnummer, h.ID, h.KundenID, k.Nummer, aa.Bezeichnung, h.Zuname, h.Vorname, h.Rechnungsdatum, w.Bezeichnung, @Brutto, @UST FROM " + Auftrag + "; " +
				"INSERT INTO $OFFENEPOSTEN$ (ID, KundenID, Konto, Beleg_Datum, Beleg_Nummer, Auftragsart, Text, Währung, Auftragswert, Kurs, Soll, Haben, Zahlung, Mahnzahl, Fällig) " +
				"SELECT gen_random_uuid(), h.KundenID, k.Nummer, h.Rechnungsdatum, @Rechnungsnummer, aa.Bezeichnung, 'Rechnung ' || @Rechnungsnummer, w.Bezeichnung, " +
				"@Brutto, 1, @Brutto, 0, 0, 0, @Faellig FROM " + Auftrag + "; " +
				"INSERT INTO $KUNDENKONTEN$ (ID, KundenID, Konto, Beleg_Datum, Beleg_Nummer, Text, Soll, Haben) " +
				"SELECT gen_random_uuid(), h.KundenID, k.Nummer, @Wertstellung, @Rechnungsnummer, 'Rechnung ' || @Rechnungsnummer, @Wert, 0 FROM " + Auftrag + "; " +
				"INSERT INTO $PROVISIONEN$ (ID, VertreterID, Vertreter, Kunde, Rechnungsnummer, Rechnungsdatum, Provision, Positionswert, Währung) " +
				"SELECT gen_random_uuid(), p.Vertreter1, v.Matchcode, k.Matchcode, @Rechnungsnummer, h.Rechnungsdatum, round(CAST(" + Lieferwert + " * p.Provision / 100 AS numeric), 2), " +
				Lieferwert + ", w.Bezeichnung FROM " + Positionen + " JOIN $ADRESSEN$ AS v ON v.ID = p.Vertreter1 WHERE p.Provision <> 0");
		}

		public void CreateKundeninfo(Guid AuftragID, int Rechnungsnummer, double UST_Betrag, double Bruttowert, DateTime Wertstellung, DateTime Fälligkeit, string PositionenXml, double Wert)
		{
			// Clearing first stops a second call from stacking duplicate parameters.
			Parameters.Clear();
			Parameters.Add(new SqlParameter("@Auftrag", AuftragID));
			Parameters.Add(new SqlParameter("@Rechnungsnummer", Rechnungsnummer));
			Parameters.Add(new SqlParameter("@UST", UST_Betrag));
			Parameters.Add(new SqlParameter("@Brutto", Bruttowert));
			Parameters.Add(new SqlParameter("@Wertstellung", Wertstellung));
			Parameters.Add(new SqlParameter("@Faellig", Fälligkeit));
			Parameters.Add(new SqlParameter("@Positionen", PositionenXml));
			Parameters.Add(new SqlParameter("@Wert", Wert));
			// All five inserts run in this single call.
			ExecuteNonQuery();
		}
	}
}
