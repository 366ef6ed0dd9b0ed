using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Common.Reports;
using DAL.Firmendaten;
using DAL.Kontakt.Forms;

namespace DAL.Auftrag.Forms
{
	/// <summary>
	/// The shared shape of the list printouts of one Kopfzeilenart (offers, material notes, purchase
	/// orders): ranges of number, contact number (supplier for purchase orders, else customer) and
	/// date, a check box per list; F8 prints and F9 previews the checked lists.
	/// </summary>
	public abstract class KopfzeilenListenControlBase : ControlBaseFirmenDaten, ControlPrint
	{
		private readonly Kopfzeilenart _Kopfzeilenart;
		private readonly string _Nummer;
		private readonly string _Kontaktnummer;
		private int _Listen = 0;
		private readonly TextBoxKopfzeile TextBoxVonVerwaltungsnummer = new TextBoxKopfzeile();
		private readonly TextBoxKopfzeile TextBoxBisVerwaltungsnummer = new TextBoxKopfzeile();
		private readonly TextBoxKontakt TextBoxVonKundennummer = new TextBoxKontakt();
		private readonly TextBoxKontakt TextBoxBisKundennummer = new TextBoxKontakt();
		private readonly DateTimePicker DateTimePickerVonDatum = new DateTimePicker();
		private readonly DateTimePicker DateTimePickerBisDatum = new DateTimePicker();

		/// <summary> Nummer names the number range, e.g. "Angebotsnummer" </summary>
		protected KopfzeilenListenControlBase(FirmenDaten fd, string Überschrift, string Nummer, Kopfzeilenart Kopfzeilenart) : base(fd)
		{
			HeaderText = Überschrift;
			_Kopfzeilenart = Kopfzeilenart;
			_Nummer = Nummer;
			_Kontaktnummer = Kopfzeilenart == Kopfzeilenart.Bestellung ? "Lieferantennummer" : "Kundennummer";
			Zeile(0, "Von " + _Nummer, TextBoxVonVerwaltungsnummer, TextBoxBisVerwaltungsnummer);
			Zeile(1, "Von " + _Kontaktnummer, TextBoxVonKundennummer, TextBoxBisKundennummer);
			Zeile(2, "Von Datum", DateTimePickerVonDatum, DateTimePickerBisDatum);
			TextBoxVonVerwaltungsnummer.Text = TextBoxVonKundennummer.Text = "0";
			TextBoxBisVerwaltungsnummer.Text = TextBoxBisKundennummer.Text = "999999";
			TextBoxVonVerwaltungsnummer.TextAlign = TextBoxBisVerwaltungsnummer.TextAlign = HorizontalAlignment.Right;
			TextBoxVonVerwaltungsnummer.AllowNewNumber = TextBoxBisVerwaltungsnummer.AllowNewNumber = true;
			TextBoxVonKundennummer.AllowNewKontaktnummer = TextBoxBisKundennummer.AllowNewKontaktnummer = true;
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

		/// <summary> The check box of a list, below the ranges and the lists before it </summary>
		protected CheckBox Liste(string Text)
		{
			CheckBox c = new CheckBox();
			c.Text = Text;
			c.Bounds = new Rectangle(192, 88 + 24 * _Listen++, 312, 24);
			Controls.Add(c);
			return c;
		}

		public override void InitViewLists()
		{
			foreach(TextBoxKontakt t in new TextBoxKontakt[] { TextBoxVonKundennummer, TextBoxBisKundennummer })
				t.KontaktViewList = _Kopfzeilenart == Kopfzeilenart.Bestellung ? _FirmenDaten.LieferantenViewList : _FirmenDaten.KundenViewList;
			TextBoxVonVerwaltungsnummer.KopfzeileViewList = _FirmenDaten.KopfzeileViewList(_Kopfzeilenart);
			TextBoxBisVerwaltungsnummer.KopfzeileViewList = _FirmenDaten.KopfzeileViewList(_Kopfzeilenart);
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
			int VonNummer, BisNummer, VonKontaktnummer, BisKontaktnummer;
			if(!int.TryParse(TextBoxVonVerwaltungsnummer.Text, out VonNummer) || !int.TryParse(TextBoxBisVerwaltungsnummer.Text, out BisNummer)
				|| !int.TryParse(TextBoxVonKundennummer.Text, out VonKontaktnummer) || !int.TryParse(TextBoxBisKundennummer.Text, out BisKontaktnummer))
			{
				MessageBox.Show("Bitte " + _Nummer + "n und " + _Kontaktnummer + "n als Zahlen eingeben.", HeaderText);
				return new ArrayList();
			}
			return Reports(VonNummer, BisNummer, VonKontaktnummer, BisKontaktnummer, DateTimePickerVonDatum.Value, DateTimePickerBisDatum.Value);
		}

		/// <summary> The reports of the checked lists for the ranges </summary>
		protected abstract ArrayList Reports(int VonNummer, int BisNummer, int VonKontaktnummer, int BisKontaktnummer, DateTime VonDatum, DateTime BisDatum);
	}
}
