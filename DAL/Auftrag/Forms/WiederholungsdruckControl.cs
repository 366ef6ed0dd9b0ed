using System;
using System.Windows.Forms;
using DAL.Common.Forms;
using DAL.Common.Reports;
using DAL.Firmendaten;
using DAL.Konfiguration;

namespace DAL.Auftrag.Forms
{
	/// <summary>
	/// The reprint screen (Angebote, Aufträge and Bestellwesen.Wiederholungsdruck): the stored
	/// documents of the kind the menu entry names; the chosen one is printed again as it was stored.
	/// </summary>
	public class WiederholungsdruckControl : ControlBaseFirmenDaten, ControlPrint
	{
		/// <summary> The kind of document shown; the menu entry sets it (WiederholungsdruckEventArg) </summary>
		public Belegart Belegart = Belegart.Rechnung;
		private readonly BelegListView Liste = new BelegListView();

		public WiederholungsdruckControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Wiederholungsdruck";
			Liste.Dock = DockStyle.Fill;
			Controls.Add(Liste);
			AddMenuItem("Drucken", new EventHandler(Print), Shortcut.F8);
			AddMenuItem("Vorschau", new EventHandler(PrintPreview), Shortcut.F9);
		}

		public override void InitViewLists()
		{
			Liste.BelegViewList = new BelegViewList(_FirmenDaten.Database.ServerConnection, _FirmenDaten.Tabellennamen, Belegart);
		}

		public void Print(object sender, EventArgs e)
		{
			MLReport r = Report();
			if(r != null)
				r.PrintToPrinter(1);
		}

		public void PrintPreview(object sender, EventArgs e)
		{
			MLReport r = Report();
			if(r != null)
				MLReportPreview.Show(r);
		}

		/// <summary> The chosen document as its kind prints it; null, with a message, if none is chosen </summary>
		private MLReport Report()
		{
			if(Liste.SelectedBelegView == null)
			{
				MessageBox.Show("Bitte einen Beleg auswählen.", HeaderText);
				return null;
			}
			// the printer each kind is printed on by its header mask
			Drucker d = Drucker.Laser;
			if(Belegart == Belegart.Rechnung)
				d = Drucker.Rechnung;
			else if(Belegart == Belegart.Angebot)
				d = Drucker.CopyToClipboard;
			return Reports.ABRELI.Create(_FirmenDaten, Kopfzeile.Beleg(_FirmenDaten.Database.ServerConnection, _FirmenDaten.Tabellennamen, Liste.SelectedBelegView.ID, Belegart), Belegart, d, false, false);
		}
	}
}
