/*
 * Builds the SELECT commands for the invoice journal, the open items, the customer accounts and
 * the commissions. Each adapter passes its table, with names replaced through Tabellennamen, and a
 * static SortColumns list to the base class. Each list maps a sort key to an ORDER BY column list
 * whose later columns break ties. The constructors only set the command text and its parameters;
 * reading is left to the base class.
 */
using System;
using System.Collections;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;
using DBAL.SQL.Client;

namespace DAL.Rechnungsjournal.DBAL
{
	/// <summary>
	/// Reads the journal entries of a range of invoice numbers whose status is one of the
	/// characters of Status (' ' new, 'T' in a daily journal, 'A' in a complete journal)
	/// </summary>
	public class RechnungsjournalViewDataAdapter : DALItemViewDataAdapter
	{
		/// <summary>
		/// Static and filled once by the static constructor, so all instances share one mapping.
		/// </summary>
		public static readonly SortedList SortColumns = new SortedList();

		static RechnungsjournalViewDataAdapter()
		{
			// Each key sorts by its own column first; equal invoice numbers, for example, are then
			// ordered by customer number.
			SortColumns.Add(RechnungsjournalViewListSortColumns.Rechnungsnummer, "Rechnungsnummer, Kundennummer");
			SortColumns.Add(RechnungsjournalViewListSortColumns.Rechnungsdatum, "Rechnungsdatum, Rechnungsnummer");
			SortColumns.Add(RechnungsjournalViewListSortColumns.Kundennummer, "Kundennummer, Rechnungsnummer");
		}

		public RechnungsjournalViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen, int Von, int Bis, string Status)
			: base(DbConnection, Tabellennamen.ReplaceTablenames("$RECHNUNGSJOURNAL$"), SortColumns)
		{
			// The order ID is exposed as ID. BETWEEN includes both ends, so Von 100 and Bis 105
			// read six numbers. strpos gives the 1-based position of the row's Status within
			// @Status and 0 when it is absent. So "T " selects rows with status 'T' or ' '.
			da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames("SELECT AuftragID AS ID, Kundennummer, Rechnungsnummer, Rechnungsart, Zuname, Vorname, " +
				"Rechnungsdatum, Währung, Bruttowert, USTBetrag, BezahltAm FROM $RECHNUNGSJOURNAL$ WHERE Rechnungsnummer BETWEEN @Von AND @Bis AND strpos(@Status, Status) > 0");
			da.SelectCommand.Parameters.Add(new SqlParameter("@Von", Von));
			da.SelectCommand.Parameters.Add(new SqlParameter("@Bis", Bis));
			da.SelectCommand.Parameters.Add(new SqlParameter("@Status", Status));
		}
	}

	/// <summary> Reads the open items of one customer or of all </summary>
	public class OffenePostenViewDataAdapter : DALItemViewDataAdapter
	{
		public static readonly SortedList SortColumns = new SortedList();

		static OffenePostenViewDataAdapter()
		{
			SortColumns.Add(OffenePostenViewListSortColumns.Konto, "Konto, Beleg_Nummer");
		}

		public OffenePostenViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen, bool Alle, Kontakt.KontaktItemView Kontakt)
			: base(DbConnection, Tabellennamen.ReplaceTablenames("$OFFENEPOSTEN$"), SortColumns)
		{
			// When @Alle is true, settled items are read too, not only those where Zahlung is
			// below Soll. @Alle2 drops the customer filter. For example, with Alle false and one
			// customer, only that customer's rows with Zahlung < Soll are read.
			da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames("SELECT * FROM $OFFENEPOSTEN$ WHERE (@Alle OR Zahlung < Soll) AND (@Alle2 OR KundenID = @Kunde)");
			da.SelectCommand.Parameters.Add(new SqlParameter("@Alle", Alle));
			// True only when Kontakt is KontaktItemView.AlleAdressen; @Kunde is still passed, and
			// is then ignored by the OR.
			da.SelectCommand.Parameters.Add(new SqlParameter("@Alle2", Kontakt == DAL.Kontakt.KontaktItemView.AlleAdressen));
			// Kontakt must not be null, because its ID is read in every case.
			da.SelectCommand.Parameters.Add(new SqlParameter("@Kunde", Kontakt.ID));
		}
	}

	/// <summary> Reads the lines of every customer account </summary>
	public class KundenKontoViewDataAdapter : DALItemViewDataAdapter
	{
		public static readonly SortedList SortColumns = new SortedList();

		static KundenKontoViewDataAdapter()
		{
			// Lines are grouped per account, ordered by document date and then by document number.
			SortColumns.Add(KundenKontoViewListSortColumns.Konto, "Konto, Beleg_Datum, Beleg_Nummer");
		}

		public KundenKontoViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen)
			: base(DbConnection, Tabellennamen.ReplaceTablenames("$KUNDENKONTEN$"), SortColumns)
		{
			da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames("SELECT * FROM $KUNDENKONTEN$");
		}
	}

	/// <summary> Reads the commissions of all sales reps </summary>
	public class ProvisionViewDataAdapter : DALItemViewDataAdapter
	{
		public static readonly SortedList SortColumns = new SortedList();

		static ProvisionViewDataAdapter()
		{
			// Commissions are grouped per sales rep, in order of invoice number.
			SortColumns.Add(ProvisionViewListSortColumns.Vertreter, "Vertreter, Rechnungsnummer");
		}

		public ProvisionViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen)
			: base(DbConnection, Tabellennamen.ReplaceTablenames("$PROVISIONEN$"), SortColumns)
		{
			da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames("SELECT * FROM $PROVISIONEN$");
		}

		/// <summary> Reads the commissions of the invoices dated from the day Von to the day Bis </summary>
		public ProvisionViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen, DateTime Von, DateTime Bis)
			: base(DbConnection, Tabellennamen.ReplaceTablenames("$PROVISIONEN$"), SortColumns)
		{
			da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames("SELECT * FROM $PROVISIONEN$ WHERE Rechnungsdatum >= @Von AND Rechnungsdatum < @Bis");
			// Only the dates count, and the upper bound is midnight after Bis, so the whole of
			// that day is included. For example, Von at 14:00 on one day and Bis at 09:00 two days
			// later read from that first midnight up to, but not including, the midnight after the
			// third day.
			da.SelectCommand.Parameters.Add(new SqlParameter("@Von", Von.Date));
			da.SelectCommand.Parameters.Add(new SqlParameter("@Bis", Bis.Date.AddDays(1)));
		}
	}
}
