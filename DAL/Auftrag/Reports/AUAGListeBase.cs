using System;
using System.Collections;
using System.Data;
using DAL.Common;
using DAL.Common.Reports;
using DAL.Stammdaten;

namespace DAL.Auftrag.Reports
{
	/// <summary>
	/// Basisklasse für Listen in denen Angebote/Aufträge aufgeführt werden
	/// </summary>
	public class AUAGListeBase : MLReport
	{
		/// <summary>
		/// Only Angebotsdatum, Lieferdatum and Auftragsdatum set the labels below; any other value
		/// leaves them empty.
		/// </summary>
		protected Sortierdatum Sortierdatum;
		protected ArrayList Aufträge = new ArrayList();
		protected SortedList Auftragssummen = new SortedList();
		protected string Datumsbezeichnung = "";
		protected string KopfzeileBezeichnung = "";
		protected string KopfzeilewertBezeichnung = "";
		
		/// <summary>
		/// Basisklasse für Listen in denen Angebote/Aufträge aufgeführt werden
		/// </summary>
		/// <param name="VerwaltungsnummerVon">Die Verwaltungsnummer von</param>
		/// <param name="VerwaltungsnummerBis">Die Verwaltungsnummer bis</param>
		/// <param name="KontaktnummerVon">Die Kontaktnummer von</param>
		/// <param name="KontaktnummerBis">Die KontaktnummerBis bis</param>
		/// <param name="DatumVon">Das DatumVon</param>
		/// <param name="DatumBis">Das DatumBis</param>
		/// <param name="sd">Das Suchdatum, z.B.: Auftragsdatum, Lieferdatum, Angebotsdatum</param>
		protected AUAGListeBase(int VerwaltungsnummerVon, int VerwaltungsnummerBis, int KontaktnummerVon, int KontaktnummerBis, DateTime DatumVon, DateTime DatumBis, Sortierdatum sd)
			:base(Drucker.None)
		{
			this.Sortierdatum = sd;
			// The Angebotsdatum case also sets the title; order lists set it in the derived
			// constructors.
			switch (sd)
			{
				case Sortierdatum.Angebotsdatum:
					Überschrift = "Angebotsliste vom " + DateTime.Today.ToLongDateString();
					Datumsbezeichnung = "Datum";
					KopfzeileBezeichnung = "Angebot";
					KopfzeilewertBezeichnung = "Angebotswert";
					break;
				case Sortierdatum.Lieferdatum:
					Datumsbezeichnung = "Lieferdatum";
					KopfzeileBezeichnung = "Auftrag";
					KopfzeilewertBezeichnung = "Auftragswert";
					break;
				case Sortierdatum.Auftragsdatum:
					Datumsbezeichnung = "Auftragsdatum";
					KopfzeileBezeichnung = "Auftrag";
					KopfzeilewertBezeichnung = "Auftragswert";
					break;
			}

			// The address line prints the Kontaktnummer range, not the Verwaltungsnummer range.
			Listenbeschreibung = Datumsbezeichnung + " vom " + DatumVon.ToShortDateString() + " bis " + DatumBis.ToShortDateString() +
				"\nAdresse von " + KontaktnummerVon.ToString() + " bis " + KontaktnummerBis.ToString();
		}

		/// <summary>
		/// Liest die Kopfzeilen aus dem Reader und speichert sie in das Aufträge-Array
		/// </summary>
		/// <param name="rd">Der Datenreader</param>
		protected virtual void ReadKopfzeilen(IDataReader rd)
		{
			try
			{
				// Rows are skipped only when they repeat the number of the row just before, so the
				// reader must return the rows of one order next to each other; -1 assumes no order
				// has that number.
				int LastKopfzeilenNr = -1;			// Zuletzt gelesene Kopfzeile

				while (rd.Read())
				{
					AuftraglistenZeile zeile = new AuftraglistenZeile(rd, Sortierdatum);

					// Prüfen ob bereits ein Position für diese Kopfzeile vorhanden war
					if (LastKopfzeilenNr == zeile.Auftragsnummer)
						continue;

					// Only the first row of each order is counted, so a value repeated on every
					// position row is added once.
					LastKopfzeilenNr = zeile.Auftragsnummer;
					
					// Die Auftragssumme wird nach Währungen getrennt ermittelt
					if (Auftragssummen.ContainsKey(zeile.Währung))
						Auftragssummen[zeile.Währung] = (double)Auftragssummen[zeile.Währung] + zeile.Auftragswert;
					else
						Auftragssummen[zeile.Währung] = zeile.Auftragswert;
					
					// Aufträge keeps reader order, which sets the print order and the day groups
					// built from it.
					Aufträge.Add(zeile);
				}
			} // try
			finally
			{
				// The reader is closed even when a row fails to convert, and the rows read up to
				// then stay in the lists.
				rd.Close();
			}
		}

		/// <summary>
		/// Druck wenn vorhanden die Zusammenfassungszeile
		/// </summary>
		/// <param name="Y">Die Y-Koordinate bei der die Summen gedruckt werden sollen</param>
		/// <returns>True, der Text passte nicht mehr auf die Seite und muss auf einer neuen Druckseite gedruckt werden, False wenn Text vollständig gedruckt wurde</returns>
		protected virtual bool DrawAuftragssummen(float Y)
		{
			int Anzahl = Auftragssummen.Keys.Count;

			// The block needs room for one line per currency plus two more; if it does not fit,
			// true asks for a new page and nothing is drawn.
			if (Y + TextHeight(StandardFont) * (Anzahl+2) > Margins.Bottom)
				return true;
			
			Y = DrawHorizontalLine(Y);
			DrawTextLine(this.KopfzeilewertBezeichnung + " gesamt:", StandardFontBold, Margins.Left, Y);
			// With no currencies the heading still takes one line, so the closing rules do not
			// overlap it.
			if (Auftragssummen.Keys.Count == 0)
				Y += TextHeight(StandardFontBold);

			// Totals fill the last three columns: currency, amount and a minus sign. For a total
			// of -250.5 the amount column gets BetragString(-250.5) and the sign column gets "-".
			object[] items = new object[Spalten.Length];
			foreach (string key in Auftragssummen.Keys)
			{
				double dSumme = (double)Auftragssummen[key];
				// Haben
				items[Spalten.Length-3] = key;
				items[Spalten.Length-2] = BetragString(dSumme);
				items[Spalten.Length-1] = (dSumme < 0) ? "-" : "";

				Y = DrawItemsLine(items, StandardFont, Y);
			}

			Y = DrawHorizontalLine(Y);
			// The double rule closes the grand total before the report footer.
			Y = DrawHorizontalLine(Y);
			return this.DrawReportFooter(Y);
		}
	}
}
