using System;
using DAL.Common;
using DAL.Common.Reports;
using DAL.Auftrag.Reports.DBAL;
using DAL.Firmendaten;

namespace DAL.Auftrag.Reports
{
	/// <summary>
	/// Klasse für Angebots- und Auftragsliste
	/// </summary>
	public class AUAGListeGesamt : AUAGListeBase
	{

		/// <summary>
		/// Klasse für Angebots- und Auftragsliste
		/// </summary>
        public AUAGListeGesamt(int VerwaltungsnummerVon, int VerwaltungsnummerBis, int KontaktnummerVon, int KontaktnummerBis, DateTime DatumVon, DateTime DatumBis, Sortierdatum Sortierdatum)
            : base(VerwaltungsnummerVon, VerwaltungsnummerBis, KontaktnummerVon, KontaktnummerBis, DatumVon, DatumBis, Sortierdatum)
        {

			// Nine columns; DrawAuftragssummen writes into the last three, so currency, value and
			// sign must stay at indices 6, 7 and 8.
			Spalten = new Spalte[9];
			Spalten[0] = new Spalte(KopfzeileBezeichnung, 17, false, sfLeftTrim);
			Spalten[1] = new Spalte(Datumsbezeichnung, 25, false, sfRight);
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
			// iIndex carries the position across pages, so a fresh print from page 1 must start
			// over.
			if (Pagenumber == 1)	// Wenn die erste Seite gedruckt wird, Index zurücksetzen
				iIndex = 0;

			float Y = Margins.Top;
			
			// Es wird nur der Reportheader gedruckt wenn auf einer neuen Seite begonnen wird
			if (Pagenumber == 1)
				Y = DrawReportHeader(Y);

			// Pageheader
			Y = DrawPageHeader(Y);
			
			
			// The loop stops when one more line would not fit above the bottom margin, with 1 unit
			// to spare; iIndex then points at the first unprinted order.
			for (;Y + TextHeight(StandardFont) < Margins.Bottom-1 && iIndex < Aufträge.Count; iIndex++)
			{
				AuftraglistenZeile zeile = (AuftraglistenZeile)Aufträge[iIndex];
				object[] items = new Object[9];
				items[0] = zeile.Auftragsnummer;
				items[1] = zeile.Datum.ToShortDateString();
				items[2] = zeile.Status;
				items[3] = zeile.Adressnummer;
				items[4] = zeile.Name;
				items[5] = zeile.Ort;
				items[6] = zeile.Währung;
				// The value column shows the magnitude and column 8 the sign, so -120 prints as
				// "120" with "-".
				double dWert = zeile.Auftragswert < 0 ? -zeile.Auftragswert : zeile.Auftragswert;
				items[7] = BetragString(dWert);
				items[8] = (zeile.Auftragswert < 0) ? "-" : "";
				Y = DrawItemsLine(items, StandardFont, Y);
			}  // for
			
			// Ungedruckte Zeilen vorhanden, d.h. Y hat den unteren Rand der Seite überschritten
			// daher wird true zurückgegebn
			if (iIndex < Aufträge.Count)		
				return true;
			
			return this.DrawAuftragssummen(Y);
		}
	}

	/// <summary>
	/// Auftragsliste mit einer Zeile pro Auftrag
	/// </summary>
	public class AuftragslisteGesamt : AUAGListeGesamt
	{

		/// <summary>
		/// Auftragsliste mit einer Zeile pro Auftrag
		/// </summary>
		public AuftragslisteGesamt(FirmenDaten fd, int VerwaltungsnummerVon, int VerwaltungsnummerBis, int KontaktnummerVon, int KontaktnummerBis, int PLZVon, int PLZBis, DateTime DatumVon, DateTime DatumBis, bool bSortiertNachLieferdatum)
			:base(VerwaltungsnummerVon, VerwaltungsnummerBis, KontaktnummerVon, KontaktnummerBis, DatumVon, DatumBis, bSortiertNachLieferdatum ? Sortierdatum.Lieferdatum : Sortierdatum.Auftragsdatum)
		{

			// Überschriften setzen
			this.Überschrift = "Auftragsliste gesamt vom " + DateTime.Today.ToLongDateString();
			// The PLZ range is shown for order lists only; the offer query takes no PLZ bounds.
			this.Listenbeschreibung += "\nPLZ von " + PLZVon.ToString() + " bis " + PLZBis.ToString() ;

			AuftragslisteSQLCommand cmd = new AuftragslisteSQLCommand(fd.Database.ServerConnection, fd.Tabellennamen, VerwaltungsnummerVon, VerwaltungsnummerBis, KontaktnummerVon, KontaktnummerBis, PLZVon, PLZBis, DatumVon, DatumBis, bSortiertNachLieferdatum, false);
			// Rows are read once here, so every page prints from the same in-memory list.
			ReadKopfzeilen(cmd.ExecuteReader());
		}

	}

	/// <summary>
	/// Angebotsliste mit einer Zeile pro Angebot
	/// </summary>
	public class AngebotslisteGesamt : AUAGListeGesamt
	{
		public AngebotslisteGesamt(FirmenDaten fd, int VerwaltungsnummerVon, int VerwaltungsnummerBis, int KontaktnummerVon, int KontaktnummerBis, DateTime DatumVon, DateTime DatumBis):
			base(VerwaltungsnummerVon, VerwaltungsnummerBis, KontaktnummerVon, KontaktnummerBis, DatumVon, DatumBis, Sortierdatum.Angebotsdatum)
		{
			Überschrift = "Angebotsliste gesamt vom " + DateTime.Today.ToLongDateString();

			AngebotslisteSQLCommand cmd = new AngebotslisteSQLCommand(fd.Database.ServerConnection, fd.Tabellennamen, VerwaltungsnummerVon, VerwaltungsnummerBis, KontaktnummerVon, KontaktnummerBis, DatumVon, DatumBis);
			ReadKopfzeilen(cmd.ExecuteReader());
		}
	}
}
