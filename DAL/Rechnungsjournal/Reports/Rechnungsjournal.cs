/*
 * Prints the invoice journal for the entries given, and marks or deletes journal entries in the
 * database. The constructor copies the entries in list order and sums Bruttowert per currency.
 * Print pages through the copied entries with iIndex and then draws the currency totals. The two
 * static methods work directly on the $RECHNUNGSJOURNAL$ table. SetJournalEintragStatus sets one
 * status on the listed orders, and DeletePrintedRechnungen removes every entry already marked 'A'.
 */
using System;
using System.Collections;
using System.Data;
using DAL.Common;
using DAL.Common.Reports;
using DAL.Firmendaten;
using DBAL.SQL.Client;

namespace DAL.Rechnungsjournal.Reports
{
	/// <summary>
	/// The invoice journal: one line per invoiced order of the list, then the totals per currency.
	/// </summary>
	public class Rechnungsjournal : MLReportInterne
	{
		private readonly ArrayList Einträge = new ArrayList();
		private readonly SortedList Summen = new SortedList();

		public Rechnungsjournal(FirmenDaten fd, RechnungsjournalViewList Rechnungen) : base(Drucker.Laser)
		{
			Überschrift = "Rechnungsjournal vom " + DateTime.Today.ToLongDateString();
			foreach(RechnungsjournalItemView r in Rechnungen)
			{
				Einträge.Add(r);
				// This is a running sum per currency. For example, EUR 100 and then EUR 50 give
				// EUR 150.
				Summen[r.Währung] = (Summen.ContainsKey(r.Währung) ? (double)Summen[r.Währung] : 0) + r.Bruttowert;
			}
			// The range is taken from the first and last entries in list order, not from the
			// lowest and highest numbers. With no entries, Listenbeschreibung is not set.
			if(Einträge.Count > 0)
				Listenbeschreibung = "Rechnungen " + ((RechnungsjournalItemView)Einträge[0]).Rechnungsnummer + " bis " + ((RechnungsjournalItemView)Einträge[Einträge.Count - 1]).Rechnungsnummer;
			Spalten = new Spalte[] {
				new Spalte("Rechnung", 20, false, sfRight), new Spalte("Datum", 22, false, sfRight), new Spalte("Kunde", 15, false, sfRight),
				new Spalte("Name", 0, true, sfLeftTrim), new Spalte("Art", 30, false, sfLeftTrim), new Spalte("", 10, false, sfLeftTrim),
				new Spalte("USt", 22, false, sfRight), new Spalte("Brutto", 25, false, sfRight) };
		}

		protected override bool Print(int Pagenumber)
		{
			// iIndex is reset on page 1, so a reprint or preview starts again at the first entry.
			if(Pagenumber == 1)
				iIndex = 0;
			float Y = Margins.Top;
			Y = Pagenumber == 1 ? DrawReportHeader(Y) : DrawPageHeader(Y);
			for(; iIndex < Einträge.Count; iIndex++)
			{
				// An entry that would cross Margins.Bottom - 1 is left for the next page, which
				// resumes at this iIndex.
				if(Y + TextHeight(StandardFont) > Margins.Bottom - 1)
					return true;
				RechnungsjournalItemView r = (RechnungsjournalItemView)Einträge[iIndex];
				Y = DrawItemsLine(new object[] { r.Rechnungsnummer, r.Rechnungsdatum.ToShortDateString(), r.Kundennummer, (r.Zuname + " " + r.Vorname).Trim(),
					r.Rechnungsart, r.Währung, BetragString(r.USTBetrag), BetragString(r.Bruttowert) }, StandardFont, Y);
			}
			// The totals need a rule, the "Summe:" line and one line per currency. For example,
			// with two currencies that is four text heights. If they do not fit, the next page
			// prints only the header and the totals.
			if(Y + TextHeight(StandardFont) * (Summen.Count + 2) > Margins.Bottom)
				return true;
			Y = DrawHorizontalLine(Y);
			DrawTextLine("Summe:", StandardFontBold, Y);
			foreach(DictionaryEntry e in Summen)
				Y = DrawItemsLine(new object[] { "", "", "", "", "", e.Key, "", BetragString((double)e.Value) }, StandardFontBold, Y);
			// Whatever DrawReportFooter returns becomes the answer to whether another page
			// follows.
			return DrawReportFooter(Y);
		}

		/// <summary> Marks the entries of the list as printed in a daily ('T') or complete ('A') journal </summary>
		public static void SetJournalEintragStatus(IDbConnection DbConnection, Tabellennamen Tabellennamen, RechnungsjournalViewList Rechnungen, char Status)
		{
			// The orders' IDs go into a single statement instead of one update per entry.
			ArrayList IDs = new ArrayList();
			foreach(RechnungsjournalItemView r in Rechnungen)
				IDs.Add(r.ID);
			// ANY over the array matches each row whose AuftragID is among the list's IDs. With an
			// empty list, no row matches.
			SqlCommand cmd = new SqlCommand(Tabellennamen.ReplaceTablenames("UPDATE $RECHNUNGSJOURNAL$ SET Status = @Status WHERE AuftragID = ANY(@IDs)"), DbConnection);
			cmd.Parameters.Add(new SqlParameter("@Status", Status.ToString()));
			// ToArray(typeof(Guid)) throws InvalidCastException if any ID is not a Guid.
			cmd.Parameters.Add(new SqlParameter("@IDs", IDs.ToArray(typeof(Guid))));
			cmd.ExecuteNonQuery();
		}

		/// <summary> Deletes the entries that have been printed in a complete journal </summary>
		public static void DeletePrintedRechnungen(IDbConnection DbConnection, Tabellennamen Tabellennamen)
		{
			// This removes every entry with status 'A', not only those of one list. The complete
			// journal must therefore have been marked with SetJournalEintragStatus before this
			// call.
			new SqlCommand(Tabellennamen.ReplaceTablenames("DELETE FROM $RECHNUNGSJOURNAL$ WHERE Status = 'A'"), DbConnection).ExecuteNonQuery();
		}
	}
}
