using System;
using System.Collections;
using DAL.Common;
using DAL.Common.Reports;
using DAL.Auftrag.Reports.DBAL;
using DAL.Firmendaten;

namespace DAL.Auftrag.Reports
{
	/// <summary>
	/// Klasse für Angebots- und Auftragsliste
	/// </summary>
	public class AUAGListeTagessummen : AUAGListeBase
	{
		/// <summary>
		/// Per-currency totals for the current day group, emptied after each day block is printed.
		/// </summary>
		protected SortedList Tagessummen = new SortedList();
		protected DateTime LetztesDatum = DateTime.MinValue;

		/// <summary>
		/// Klasse für Angebots- und Auftragsliste
		/// </summary>
		public AUAGListeTagessummen(int VerwaltungsnummerVon, int VerwaltungsnummerBis, int KontaktnummerVon, int KontaktnummerBis, DateTime DatumVon, DateTime DatumBis, Sortierdatum Sortierdatum)
			:base(VerwaltungsnummerVon, VerwaltungsnummerBis, KontaktnummerVon, KontaktnummerBis, DatumVon, DatumBis, Sortierdatum)
		{

			Spalten = new Spalte[9];
            Spalten[0] = new Spalte(Datumsbezeichnung, 25, false, sfLeftTrim);
            Spalten[1] = new Spalte(KopfzeileBezeichnung, 17, false, sfRight);
			Spalten[2] = new Spalte("Status", 25, false, sfLeftTrim);
			Spalten[3] = new Spalte("Adr-Nr", 15, false, sfRight);
			Spalten[4] = new Spalte("Name", 70, true, sfLeftTrim);
			Spalten[5] = new Spalte("Ort", 70, true, sfLeftTrim);
            Spalten[6] = new Spalte("", 10, false, sfLeftTrim);
			Spalten[7] = new Spalte(KopfzeilewertBezeichnung, 25, false, sfRight);
			Spalten[8] = new Spalte("", 3, false, sfLeftTrim);
        }

		/// <summary>
		/// Druckt den Angebots-/Auftragslisteninhalt
		/// </summary>
		protected override bool Print(int Pagenumber)
		{
			if (Pagenumber == 1)	// Wenn die erste Seite gedruckt wird, Index zurücksetzen
			{
				// Restarting at page 1 also clears the day state, so totals from an earlier run
				// are not carried over.
				LetztesDatum = DateTime.MinValue;
				this.Tagessummen = new SortedList();
				iIndex = 0;
			}

			float Y = Margins.Top;
			
			// Es wird nur der Reportheader gedruckt wenn auf einer neuen Seite begonnen wird
			if (Pagenumber == 1)
				Y = DrawReportHeader(Y);

			// Pageheader
			Y = DrawPageHeader(Y);
			
			
			while (iIndex < Aufträge.Count)
			{
				// Zeile wird erst hier gedruckt, da eventuell die Überschrift bereits gedruckt wurde
				if (Y + TextHeight(StandardFont) > Margins.Bottom)
					return true;
			
				AuftraglistenZeile zeile = (AuftraglistenZeile)Aufträge[iIndex];

				DateTime Datum = zeile.Datum;
				// Haben Datum von letzter und aktueller Zeile etwas miteinander zu tun??
				if (Datum != LetztesDatum && iIndex > 0)
				{
					Y = DrawTagessummen(Y, LetztesDatum);
					// Zero from DrawTagessummen means the block did not fit; the row is not
					// printed and the totals are kept for the next page.
					if (Y == 0)
						return true;
				}

				object[] items = new Object[9];
				// The date is printed only on the first row of a day; for later rows it is left
				// blank.
				items[0] = (Datum.Date == LetztesDatum) ? "" : Datum.ToShortDateString();
				items[1] = zeile.Auftragsnummer;
				items[2] = zeile.Status;
				items[3] = zeile.Adressnummer;
				items[4] = zeile.Name;
				items[5] = zeile.Ort;
                items[6] = zeile.Währung;
				// The value is printed without its sign; the sign column adds "-".
				items[7] = BetragString(zeile.Auftragswert < 0 ? -zeile.Auftragswert : zeile.Auftragswert);
				items[8] = (zeile.Auftragswert < 0) ? "-" : "";
				Y = DrawItemsLine(items, StandardFont, Y);

				// Tagessumme aktualisieren
                if (Tagessummen.ContainsKey(zeile.Währung))
                    Tagessummen[zeile.Währung] = (double)Tagessummen[zeile.Währung] + zeile.Auftragswert;
                else
                    Tagessummen[zeile.Währung] = zeile.Auftragswert;
                
                // LetztesDatum is the full Datum, so any difference in time of day also starts a
                // new group.
                LetztesDatum = Datum;
				iIndex++;

			}  // while

			if (iIndex == Aufträge.Count)
			{
				// Moving iIndex past Count marks the last day total as printed, so a later page
				// does not draw it again.
				Y = DrawTagessummen(Y, LetztesDatum);
				// If the last day total does not fit, true asks for a new page; iIndex stays at
				// Count, so that page skips the rows and prints the last day total first.
				if (Y == 0)
					return true;
				iIndex++;
			}

			// Nicht mehr genug Platz vorhanden, daher muss dieser Text
			// auf einer neuen Seite gedruckt werden.
			if (iIndex < Aufträge.Count)		
				return true;

			return this.DrawAuftragssummen(Y);
		}

		protected float DrawTagessummen(float Y, DateTime Datum)
		{
			int Anzahl = Tagessummen.Keys.Count;

			// Needed space is one line per currency plus 6 for the padding added above and below.
			if (Y + TextHeight(StandardFont) * Anzahl + 6 > Margins.Bottom)
				return 0;

			// The label starts after the first four columns, so it sits in the Name and Ort area.
			float X = Margins.Left;
			// Positionsnummer (+ die drei entsprechenden Kopfzeilen)
            for (int i=0;i<4;i++)
    			X += Spalten[i].Width;

			Y += 3;
			DrawTextLine(this.KopfzeilewertBezeichnung + " " + Datum.ToShortDateString() + " :", StandardFontBold, X, Y);

			object[] items = new object[9];
			
			foreach (string key in Tagessummen.Keys)
			{
				items[6] = key;
				double dSumme = (double)Tagessummen[key];
				double dAbsSumme = dSumme<0 ? -dSumme : dSumme;
				items[7] = BetragString(dAbsSumme);
				// bei Habenbuchungen wird das Vorzeichen gedruckt
				items[8] = dSumme<0 ? "-" : "";
				Y = DrawItemsLine(items, StandardFont, Y);
			}
            Y += 3;
			// Clearing here starts the next day's totals at zero.
			Tagessummen = new SortedList();
			return Y;
		}
	}

	/// <summary>
	/// Auftragsliste mit einer Zeile pro Auftrag
	/// </summary>
	public class AuftragslisteGesamtTagessummen : AUAGListeTagessummen
	{

		/// <summary>
		/// Auftragsliste mit einer Zeile pro Auftrag
		/// </summary>
		public AuftragslisteGesamtTagessummen(FirmenDaten fd, int VerwaltungsnummerVon, int VerwaltungsnummerBis, int KontaktnummerVon, int KontaktnummerBis, int PLZVon, int PLZBis, DateTime DatumVon, DateTime DatumBis, bool bSortiertNachLieferdatum)
			:base(VerwaltungsnummerVon, VerwaltungsnummerBis, KontaktnummerVon, KontaktnummerBis, DatumVon, DatumBis, bSortiertNachLieferdatum ? Sortierdatum.Lieferdatum : Sortierdatum.Auftragsdatum)
		{

			// Überschriften setzen
			this.Überschrift = "Auftragsliste gesamt vom " + DateTime.Today.ToLongDateString();
			this.Listenbeschreibung += "\nPLZ von " + PLZVon.ToString() + " bis " + PLZBis.ToString() ;

			AuftragslisteSQLCommand cmd = new AuftragslisteSQLCommand(fd.Database.ServerConnection, fd.Tabellennamen, VerwaltungsnummerVon, VerwaltungsnummerBis, KontaktnummerVon, KontaktnummerBis, PLZVon, PLZBis, DatumVon, DatumBis, bSortiertNachLieferdatum, false);
			ReadKopfzeilen(cmd.ExecuteReader());
		}

	}

	/// <summary>
	/// Angebotsliste mit einer Zeile pro Angebot
	/// </summary>
	public class AngebotslisteGesamtTagessummen : AUAGListeTagessummen
	{
		public AngebotslisteGesamtTagessummen(FirmenDaten fd, int VerwaltungsnummerVon, int VerwaltungsnummerBis, int KontaktnummerVon, int KontaktnummerBis, DateTime DatumVon, DateTime DatumBis):
			base(VerwaltungsnummerVon, VerwaltungsnummerBis, KontaktnummerVon, KontaktnummerBis, DatumVon, DatumBis, Sortierdatum.Angebotsdatum)
		{
			Überschrift = "Angebotsliste gesamt vom " + DateTime.Today.ToLongDateString();

			AngebotslisteSQLCommand cmd = new AngebotslisteSQLCommand(fd.Database.ServerConnection, fd.Tabellennamen, VerwaltungsnummerVon, VerwaltungsnummerBis, KontaktnummerVon, KontaktnummerBis, DatumVon, DatumBis);
			ReadKopfzeilen(cmd.ExecuteReader());
		}
	}
}
