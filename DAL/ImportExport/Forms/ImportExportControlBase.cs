using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.ImportExport.Forms
{
	/// <summary>
	/// The shared shape of the data export and import: the ranges of contact and article numbers,
	/// the folder of the files and the item types to take; the command (F2) runs the checked
	/// types in the list's order and shows the progress of each.
	/// </summary>
	public abstract class ImportExportControlBase : ControlBaseFirmenDaten
	{
		private readonly TextBox TextBoxKontaktVon = new TextBox();
		private readonly TextBox TextBoxKontaktBis = new TextBox();
		private readonly TextBox TextBoxArtikelVon = new TextBox();
		private readonly TextBox TextBoxArtikelBis = new TextBox();
		private readonly TextBox TextBoxOrdner = new TextBox();
		private readonly Button ButtonOrdner = new Button();
		private readonly CheckedListBox CheckedListBoxItemTypen = new CheckedListBox();
		private readonly ProgressBar ProgressBarStatus = new ProgressBar();
		private readonly Label LabelStatus = new Label();
		private ImportExportItemTyp _ItemTyp;
		private int _Anzahl = 0;
		private int _Erledigt = 0;
		private int _Gesamt = 0;
		private int _Fehler = 0;

		/// <summary> Befehl names the command, ItemTypen are the types offered in their order </summary>
		protected ImportExportControlBase(FirmenDaten fd, string Überschrift, string Befehl, ImportExportItemTyp[] ItemTypen) : base(fd)
		{
			HeaderText = Überschrift;
			Zeile(0, "Kontakte von", TextBoxKontaktVon, TextBoxKontaktBis);
			Zeile(1, "Artikel von", TextBoxArtikelVon, TextBoxArtikelBis);
			TextBoxKontaktVon.Text = TextBoxArtikelVon.Text = "0";
			TextBoxKontaktBis.Text = TextBoxArtikelBis.Text = "99999999";
			TextBoxKontaktVon.TextAlign = TextBoxKontaktBis.TextAlign = TextBoxArtikelVon.TextAlign = TextBoxArtikelBis.TextAlign = HorizontalAlignment.Right;

			Beschriftung("Ordner", 64);
			TextBoxOrdner.Bounds = new Rectangle(192, 64, 392, 22);
			ButtonOrdner.Text = "...";
			ButtonOrdner.Bounds = new Rectangle(592, 63, 24, 24);
			ButtonOrdner.Click += new EventHandler(ButtonOrdner_Click);
			Beschriftung("Daten", 88);
			CheckedListBoxItemTypen.Bounds = new Rectangle(192, 88, 424, 280);
			CheckedListBoxItemTypen.CheckOnClick = true;
			foreach(ImportExportItemTyp ItemTyp in ItemTypen)
				CheckedListBoxItemTypen.Items.Add(ItemTyp);
			ProgressBarStatus.Bounds = new Rectangle(192, 376, 424, 23);
			LabelStatus.Bounds = new Rectangle(192, 404, 424, 23);
			Controls.AddRange(new Control[] { TextBoxOrdner, ButtonOrdner, CheckedListBoxItemTypen, ProgressBarStatus, LabelStatus });
			AddMenuItem(Befehl, new EventHandler(Ausführen_Click), Shortcut.F2);
		}

		private void Beschriftung(string Text, int y)
		{
			Label l = new Label();
			l.Text = Text;
			l.Bounds = new Rectangle(8, y, 168, 23);
			Controls.Add(l);
		}

		/// <summary> A row of the range fields: its label, the from field and after "bis" the to field </summary>
		private void Zeile(int Nummer, string Text, Control Von, Control Bis)
		{
			Beschriftung(Text, 16 + 24 * Nummer);
			Label lBis = new Label();
			lBis.Text = "bis";
			lBis.Bounds = new Rectangle(384, 16 + 24 * Nummer, 40, 23);
			Von.Bounds = new Rectangle(192, 16 + 24 * Nummer, 184, 22);
			Bis.Bounds = new Rectangle(432, 16 + 24 * Nummer, 184, 22);
			Controls.AddRange(new Control[] { Von, lBis, Bis });
		}

		private void ButtonOrdner_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog Dialog = new FolderBrowserDialog();
			Dialog.SelectedPath = TextBoxOrdner.Text;
			if(Dialog.ShowDialog() == DialogResult.OK)
				TextBoxOrdner.Text = Dialog.SelectedPath;
		}

		/// <summary> The export or import of the files in the folder </summary>
		protected abstract ImportExport NeuerVorgang(string Ordner);

		/// <summary> Exports or imports the item type </summary>
		protected abstract void Ausführen(ImportExport Vorgang, ImportExportItemTyp ItemTyp);

		/// <summary> Runs the checked types for the ranges and the folder; a message if one of them is missing or no number </summary>
		private void Ausführen_Click(object sender, EventArgs e)
		{
			int KontaktVon, KontaktBis, ArtikelVon, ArtikelBis;
			if(!int.TryParse(TextBoxKontaktVon.Text, out KontaktVon) || !int.TryParse(TextBoxKontaktBis.Text, out KontaktBis)
				|| !int.TryParse(TextBoxArtikelVon.Text, out ArtikelVon) || !int.TryParse(TextBoxArtikelBis.Text, out ArtikelBis))
			{
				MessageBox.Show("Bitte die Kontakt- und Artikelnummern als Zahlen eingeben.", HeaderText);
				return;
			}
			if(CheckedListBoxItemTypen.CheckedItems.Count == 0)
			{
				MessageBox.Show("Bitte die Daten wählen.", HeaderText);
				return;
			}
			string Ordner = TextBoxOrdner.Text.Trim();
			if(Ordner == "" || !Directory.Exists(Ordner))
			{
				MessageBox.Show("Den Ordner \"" + Ordner + "\" gibt es nicht.", HeaderText);
				return;
			}

			ImportExport Vorgang = NeuerVorgang(Ordner);
			Vorgang.KontaktVon = KontaktVon;
			Vorgang.KontaktBis = KontaktBis;
			Vorgang.ArtikelVon = ArtikelVon;
			Vorgang.ArtikelBis = ArtikelBis;
			Vorgang.ImportExportItemCount += new ImportExportItemCountEventHandler(Vorgang_ImportExportItemCount);
			Vorgang.ImportExportStatus += new ImportExportStatusEventHandler(Vorgang_ImportExportStatus);
			_Gesamt = 0;
			_Fehler = 0;
			Cursor = Cursors.WaitCursor;
			try
			{
				foreach(ImportExportItemTyp ItemTyp in CheckedListBoxItemTypen.CheckedItems)
					Ausführen(Vorgang, ItemTyp);
			}
			catch(Exception ex)
			{
				Cursor = Cursors.Default;
				MessageBox.Show(ex.Message, HeaderText);
				return;
			}
			Cursor = Cursors.Default;
			LabelStatus.Text = "Fertig: " + _Gesamt + " Einträge.";
			if(_Fehler > 0)
				MessageBox.Show(_Fehler + " Einträge konnten nicht übernommen werden.", HeaderText);
		}

		private void Vorgang_ImportExportItemCount(ImportExportItemTyp ItemTyp, int Anzahl)
		{
			_ItemTyp = ItemTyp;
			_Anzahl = Anzahl;
			_Erledigt = 0;
			ProgressBarStatus.Value = 0;
			ProgressBarStatus.Maximum = Anzahl;
			StatusAnzeigen();
		}

		private void Vorgang_ImportExportStatus(ImportExportItemTyp ItemTyp, bool Ok)
		{
			_Erledigt++;
			_Gesamt++;
			if(!Ok)
				_Fehler++;
			// the count comes before the reading and may be lower than the items read
			if(ProgressBarStatus.Value < ProgressBarStatus.Maximum)
				ProgressBarStatus.Value++;
			StatusAnzeigen();
		}

		private void StatusAnzeigen()
		{
			LabelStatus.Text = _ItemTyp + ": " + _Erledigt + " von " + _Anzahl;
			LabelStatus.Refresh();
			ProgressBarStatus.Refresh();
		}
	}
}
