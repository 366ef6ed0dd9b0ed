using System;
using System.Collections;
using DAL.Common;
using DAL.Common.Reports;
using DAL.Auftrag.Reports.DBAL;
using DAL.Firmendaten;

namespace DAL.Auftrag.Reports
{
	/// <summary>
	/// Auftragsliste mit einer Zeile pro Auftrag nach Adresse sortiert
	/// </summary>
	public class AuftragslisteGesamtPLZ : AUAGListeBase
	{
		protected DateTime LetztesDatum = DateTime.MinValue;
		protected SortedList Tagessummen = new SortedList();

		/// <summary>
		/// When false, DrawTagessummen returns Y unchanged, but the day headings are still printed.
		/// </summary>
		protected bool bTagessummen = false;

		/// <summary>
		/// Auftragsliste mit einer Zeile pro Auftrag
		/// </summary>
		public AuftragslisteGesamtPLZ(FirmenDaten fd, int VerwaltungsnummerVon, int VerwaltungsnummerBis, 
            int KontaktnummerVon, int KontaktnummerBis, int PLZVon, int PLZBis, DateTime DatumVon, DateTime DatumBis, bool bSortiertNachLieferdatum, bool Tagessummen)
			:base(VerwaltungsnummerVon, VerwaltungsnummerBis, KontaktnummerVon, KontaktnummerBis, DatumVon, DatumBis, bSortiertNachLieferdatum ? Sortierdatum.Lieferdatum : Sortierdatum.Auftragsdatum)
		{
			// Überschriften setzen
			this.Überschrift = "Auftragsliste gesamt vom " + DateTime.Today.ToLongDateString();
			this.Listenbeschreibung += "\nPLZ von " + PLZVon.ToString() + " bis " + PLZBis.ToString() ;

			AuftragslisteSQLCommand cmd = new AuftragslisteSQLCommand(fd.Database.ServerConnection, fd.Tabellennamen, VerwaltungsnummerVon, VerwaltungsnummerBis, KontaktnummerVon, KontaktnummerBis, PLZVon, PLZBis, DatumVon, DatumBis, bSortiertNachLieferdatum, false);
			ReadKopfzeilen(cmd.ExecuteReader());
			// The prefix is added after the base description, including the PLZ line, has been
			// built.
			Listenbeschreibung = "PLZ/" + Listenbeschreibung;

			bTagessummen = Tagessummen;
			Spalten = new Spalte[9];
			// Headings are fixed to order wording; the list is always filled from the order query.
			Spalten[0] = new Spalte("Auftrag", 17, false, sfLeftTrim);
			Spalten[1] = new Spalte("Status", 25, false, sfLeftTrim);
			Spalten[2] = new Spalte("Adr-Nr", 15, false, sfRight);
			Spalten[3] = new Spalte("Name", 70, true, sfLeftTrim);
			Spalten[4] = new Spalte("PLZ", 15, false, sfLeftTrim);
			Spalten[5] = new Spalte("Ort", 70, true, sfLeftTrim);
			Spalten[6] = new Spalte("", 10, false, sfLeftTrim);
			Spalten[7] = new Spalte("Auftragswert", 25, false, sfRight);
			Spalten[8] = new Spalte("", 3, false, sfLeftTrim);
		}

		protected virtual float DrawTagessummen(float Y, DateTime Datum)
		{
            if (!bTagessummen)
                return Y;
			
			int Anzahl = Tagessummen.Keys.Count;

			// One line per currency plus 6 units of padding, as in the other day-total list.
			if (Y + TextHeight(StandardFont) * Anzahl + 6 > Margins.Bottom)
				return 0;

			float X = Margins.Left;
			// Fülle Leeraum bis Spalte 4 auf
			for (int i=0;i<4;i++)
				X += Spalten[i].Width;

			Y += 3;
			DrawTextLine("Auftragswert " + Datum.ToShortDateString() + " :", StandardFontBold, X, Y);

			object[] items = new object[9];
			
			foreach (string key in Tagessummen.Keys)
			{
				items[6] = key;
				double dSumme = (double)Tagessummen[key];
				double dAbsSumme = dSumme<0 ? -dSumme : dSumme;
				items[7] = BetragString(dAbsSumme);
				// bei Habenbuchungen wird das Vorzeichen gedruckt
				items[8] = (dSumme<0) ? "-" : "";
				Y = DrawItemsLine(items, StandardFont, Y);
			}
			Y += 3;
			Tagessummen = new SortedList();
			return Y;
		}

		/// <summary>
		/// Druckt den Tagessummenteil der Seite
		/// </summary>
		protected override bool Print(int Pagenumber)
		{
			if (Pagenumber == 1)	// Wenn die erste Seite gedruckt wird, Index zurücksetzen
			{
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

				// A change of Datum closes the previous group; rows from one day must come next to
				// each other or one day prints several blocks.
				if (zeile.Datum != LetztesDatum && iIndex > 0)
				{
					Y = DrawTagessummen(Y, LetztesDatum);
					if (Y == 0)
						return true;
				}
				// Überschrift des neuen Tages drucken, falls neuer Tag erkannt wird und
				// die Überschrift noch komplett draufpasst.
				if (LetztesDatum != zeile.Datum)
				{
					// The day heading is printed only if the heading and the first row both fit,
					// so a heading never ends up alone at the bottom.
					if (Y + TextHeight(StandardFont) * 2 > Margins.Bottom)
						return true;
					Y = DrawTextLine(zeile.Datum.ToLongDateString(), StandardFontBold, Y);
				}


				object[] items = new Object[9];
				items[0] = zeile.Auftragsnummer;
				items[1] = zeile.Status;
				items[2] = zeile.Adressnummer;
				items[3] = zeile.Name;
				items[4] = zeile.PLZ;
				items[5] = zeile.Ort;
				items[6] = zeile.Währung;
				double dWert = zeile.Auftragswert < 0 ? -zeile.Auftragswert : zeile.Auftragswert;
				items[7] = BetragString(dWert);
				items[8] = (zeile.Auftragswert < 0) ? "-" : "";
				Y = DrawItemsLine(items, StandardFont, Y);
				LetztesDatum = zeile.Datum;
				iIndex++;

				// Tagessumme aktualisieren
                if (Tagessummen.ContainsKey(zeile.Währung))
				    Tagessummen[zeile.Währung] = (double)Tagessummen[zeile.Währung] + zeile.Auftragswert;
                else
                    Tagessummen[zeile.Währung] = zeile.Auftragswert;

            }  // while
						
			if (iIndex == Aufträge.Count)
			{
				// Marks the final day total as printed once it fits; a later page then goes
				// straight to the grand total.
				Y = DrawTagessummen(Y, LetztesDatum);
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
	}
}
