using System;
using System.Windows.Forms;
using DAL.Common.Forms;
using DAL.Firmendaten;
using DAL.Konstante;
using DAL.Rechnungsjournal;

namespace DAL.Auftrag.Forms
{
	/// <summary>
	/// The daily closing (Aufträge.Tagesabschluss) up to a date: prints the invoice journal of
	/// the invoices not yet in a daily journal and writes the FIBU export files of the invoices up
	/// to the date, each step only when the company has switched it on (Programmeinstellungen,
	/// Tagesabschluss).
	/// </summary>
	public class TagesabschlussControl : ControlBaseFirmenDaten, ControlPrint
	{
		private readonly DateTimePicker DateTimePickerBis = new DateTimePicker();

		public TagesabschlussControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Tagesabschluss";
			Label l = new Label();
			l.Text = "Tagesabschluss bis";
			l.Location = new System.Drawing.Point(8, 11);
			l.AutoSize = true;
			Controls.Add(l);
			DateTimePickerBis.Format = DateTimePickerFormat.Short;
			DateTimePickerBis.Location = new System.Drawing.Point(150, 8);
			DateTimePickerBis.Width = 120;
			Controls.Add(DateTimePickerBis);
			Label Hinweis = new Label();
			Hinweis.Text = "Druckt das Rechnungsjournal der Rechnungen, die in keinem Tagesjournal stehen, und schreibt die FIBU-Dateien mit den Rechnungen bis zum Datum.";
			Hinweis.Location = new System.Drawing.Point(8, 40);
			Hinweis.Size = new System.Drawing.Size(500, 40);
			Controls.Add(Hinweis);
			AddMenuItem("Tagesabschluss", new EventHandler(Print), Shortcut.F8);
			AddMenuItem("Vorschau", new EventHandler(PrintPreview), Shortcut.F9);
		}

		/// <summary> The journal entries not yet in a daily journal, by invoice number </summary>
		private RechnungsjournalViewList NeueRechnungen()
		{
			RechnungsjournalViewList Rechnungen = _FirmenDaten.RechnungsjournalViewList(0, 9999999, RechnungsjournalVariante.Täglich);
			Rechnungen.SortColumn = RechnungsjournalViewListSortColumns.Rechnungsnummer;
			return Rechnungen;
		}

		#region ControlPrint Members

		/// <summary> The daily closing; a message tells what it did </summary>
		public void Print(object sender, EventArgs e)
		{
			DateTime Bis = DateTimePickerBis.Value.Date;
			string Meldung = "";
			if(_FirmenDaten.Projektschalter(ProjektschalterID.Tagesabschluss_Rechnungsjournal))
			{
				RechnungsjournalViewList Rechnungen = NeueRechnungen();
				if(Rechnungen.Count == 0)
					Meldung += "Keine neuen Rechnungen für das Rechnungsjournal.\n";
				else
				{
					new DAL.Rechnungsjournal.Reports.Rechnungsjournal(_FirmenDaten, Rechnungen).PrintToPrinter(1);
					DAL.Rechnungsjournal.Reports.Rechnungsjournal.SetJournalEintragStatus(_FirmenDaten.Database.ServerConnection, _FirmenDaten.Tabellennamen, Rechnungen, 'T');
					Meldung += "Rechnungsjournal mit " + Rechnungen.Count + " Einträgen gedruckt.\n";
				}
			}
			if(_FirmenDaten.Projektschalter(ProjektschalterID.Tagesabschluss_FIBU_Export))
			{
				try
				{
					FIBU.ExportAdressen_Orlando(_FirmenDaten.Database.ServerConnection, _FirmenDaten.Tabellennamen, Bis, _FirmenDaten.Konstanten);
					FIBU.ExportBuchungssätze_Orlando(_FirmenDaten.Database.ServerConnection, _FirmenDaten.Tabellennamen, Bis);
					Meldung += "FIBU-Dateien c:\\kunden1.txt und c:\\journal1.txt mit den Rechnungen bis " + Bis.ToShortDateString() + " geschrieben.\n";
				}
				catch(Exception ex)
				{
					Meldung += "FIBU-Export fehlgeschlagen: " + ex.Message + "\n";
				}
			}
			if(Meldung == "")
				Meldung = "Weder Rechnungsjournal noch FIBU-Export sind für den Tagesabschluss eingeschaltet (Programmeinstellungen, Tagesabschluss).";
			MessageBox.Show(Meldung, HeaderText);
		}

		/// <summary> The journal the daily closing would print; it changes nothing </summary>
		public void PrintPreview(object sender, EventArgs e)
		{
			MLReportPreview.Show(new DAL.Rechnungsjournal.Reports.Rechnungsjournal(_FirmenDaten, NeueRechnungen()));
		}

		#endregion
	}
}
