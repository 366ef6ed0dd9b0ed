using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DAL.Common.Forms;
using DAL.Common.Reports;
using DAL.Firmendaten;
using DAL.Kontakt;
using DAL.Kontakt.Forms;

namespace DAL.Auftrag.Forms
{
	/// <summary>
	/// The offer lists printout (Angebote.Listendruck): the offers of a range of offer numbers,
	/// customer numbers and offer dates, as a total list and as a list with daily sums.
	/// </summary>
	public class AngebotsListenControl : ControlBaseFirmenDaten, ControlPrint
	{
		private readonly TextBoxKopfzeile TextBoxVonVerwaltungsnummer = new TextBoxKopfzeile();
		private readonly TextBoxKopfzeile TextBoxBisVerwaltungsnummer = new TextBoxKopfzeile();
		private readonly TextBoxKontakt TextBoxVonKundennummer = new TextBoxKontakt();
		private readonly TextBoxKontakt TextBoxBisKundennummer = new TextBoxKontakt();
		private readonly DateTimePicker DateTimePickerVonDatum = new DateTimePicker();
		private readonly DateTimePicker DateTimePickerBisDatum = new DateTimePicker();
		private readonly CheckBox CheckBoxAngebotslisteGesamt = new CheckBox();
		private readonly CheckBox CheckBoxAngebotslisteMitTagessummen = new CheckBox();

		public AngebotsListenControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Angebotslisten";
			Zeile(0, "Von Angebotsnummer", TextBoxVonVerwaltungsnummer, TextBoxBisVerwaltungsnummer);
			Zeile(1, "Von Kundennummer", TextBoxVonKundennummer, TextBoxBisKundennummer);
			Zeile(2, "Von Datum", DateTimePickerVonDatum, DateTimePickerBisDatum);
			TextBoxVonVerwaltungsnummer.Text = TextBoxVonKundennummer.Text = "0";
			TextBoxBisVerwaltungsnummer.Text = TextBoxBisKundennummer.Text = "999999";
			TextBoxVonVerwaltungsnummer.TextAlign = TextBoxBisVerwaltungsnummer.TextAlign = HorizontalAlignment.Right;
			TextBoxVonVerwaltungsnummer.AllowNewNumber = TextBoxBisVerwaltungsnummer.AllowNewNumber = true;
			TextBoxVonKundennummer.AllowNewKontaktnummer = TextBoxBisKundennummer.AllowNewKontaktnummer = true;
			CheckBoxAngebotslisteGesamt.Text = "Angebotsliste gesamt";
			CheckBoxAngebotslisteGesamt.Checked = true;
			CheckBoxAngebotslisteMitTagessummen.Text = "Angebotsliste mit Tagessummen";
			CheckBoxAngebotslisteGesamt.Bounds = new Rectangle(192, 88, 312, 24);
			CheckBoxAngebotslisteMitTagessummen.Bounds = new Rectangle(192, 112, 312, 24);
			Controls.Add(CheckBoxAngebotslisteGesamt);
			Controls.Add(CheckBoxAngebotslisteMitTagessummen);
			AddMenuItem("Drucken", new EventHandler(Print), Shortcut.F8);
			AddMenuItem("Vorschau", new EventHandler(PrintPreview), Shortcut.F9);
		}

		/// <summary> A row of the range fields: its label, the from field and after "bis" the to field </summary>
		private void Zeile(int Nummer, string Text, Control Von, Control Bis)
		{
			Label l = new Label();
			l.Text = Text;
			l.Bounds = new Rectangle(8, 16 + 24 * Nummer, 168, 23);
			Label lBis = new Label();
			lBis.Text = "bis";
			lBis.Bounds = new Rectangle(384, 16 + 24 * Nummer, 40, 23);
			Von.Bounds = new Rectangle(192, 16 + 24 * Nummer, 184, 22);
			Bis.Bounds = new Rectangle(432, 16 + 24 * Nummer, 184, 22);
			Controls.AddRange(new Control[] { l, Von, lBis, Bis });
		}

		public override void InitViewLists()
		{
			TextBoxVonKundennummer.KontaktViewList = _FirmenDaten.KundenViewList;
			TextBoxBisKundennummer.KontaktViewList = _FirmenDaten.KundenViewList;
			TextBoxVonVerwaltungsnummer.KopfzeileViewList = _FirmenDaten.AngebotViewList(KontaktItemView.KeineAdresse, false);
			TextBoxBisVerwaltungsnummer.KopfzeileViewList = _FirmenDaten.AngebotViewList(KontaktItemView.KeineAdresse, false);
			// month to date, as the order lists
			DateTimePickerBisDatum.Value = DateTime.Today;
			DateTimePickerVonDatum.Value = DateTime.Today.AddDays(-DateTime.Today.Day + 1);
		}

		public void Print(object sender, EventArgs e)
		{
			foreach(MLReport r in Reports())
				r.PrintToPrinter(1);
		}

		public void PrintPreview(object sender, EventArgs e)
		{
			foreach(MLReport r in Reports())
				MLReportPreview.Show(r);
		}

		/// <summary> The checked lists of the ranges; none, with a message, if a range box holds no number </summary>
		private ArrayList Reports()
		{
			ArrayList eReports = new ArrayList();
			int VonAngebotsnummer, BisAngebotsnummer, VonKundennummer, BisKundennummer;
			if(!int.TryParse(TextBoxVonVerwaltungsnummer.Text, out VonAngebotsnummer) || !int.TryParse(TextBoxBisVerwaltungsnummer.Text, out BisAngebotsnummer)
				|| !int.TryParse(TextBoxVonKundennummer.Text, out VonKundennummer) || !int.TryParse(TextBoxBisKundennummer.Text, out BisKundennummer))
			{
				MessageBox.Show("Bitte Angebots- und Kundennummern als Zahlen eingeben.", HeaderText);
				return eReports;
			}
			if(CheckBoxAngebotslisteGesamt.Checked) eReports.Add
				(new DAL.Auftrag.Reports.AngebotslisteGesamt
					(_FirmenDaten, VonAngebotsnummer, BisAngebotsnummer, VonKundennummer, BisKundennummer, DateTimePickerVonDatum.Value, DateTimePickerBisDatum.Value));
			if(CheckBoxAngebotslisteMitTagessummen.Checked) eReports.Add
				(new DAL.Auftrag.Reports.AngebotslisteGesamtTagessummen
					(_FirmenDaten, VonAngebotsnummer, BisAngebotsnummer, VonKundennummer, BisKundennummer, DateTimePickerVonDatum.Value, DateTimePickerBisDatum.Value));
			return eReports;
		}
	}
}
