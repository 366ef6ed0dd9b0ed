using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Common.Reports;
using DAL.Firmendaten;
using DAL.Konfiguration;
using DAL.Konstante;

namespace DAL.Auftrag.Forms
{
	/// <summary>
	/// The invoicing release screen (Aufträge.Fakturierungsfreigabe): the delivered orders whose
	/// invoice is not yet made. The orders ticked are invoiced on the date chosen, one invoice each
	/// or one per customer and currency, and each invoice is printed as the order's header mask
	/// prints it.
	/// </summary>
	public class FakturierungsfreigabeControl : ControlBaseFirmenDaten
	{
		private readonly DateTimePicker DateTimePickerRechnungsdatum = new DateTimePicker();
		private readonly KopfzeileListView ListViewAufträge = new KopfzeileListView();

		public FakturierungsfreigabeControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Fakturierungsfreigabe";
			Label l = new Label();
			l.Text = "Rechnungsdatum";
			l.Location = new System.Drawing.Point(8, 11);
			l.AutoSize = true;
			Controls.Add(l);
			DateTimePickerRechnungsdatum.Format = DateTimePickerFormat.Short;
			DateTimePickerRechnungsdatum.Location = new System.Drawing.Point(130, 8);
			DateTimePickerRechnungsdatum.Width = 120;
			Controls.Add(DateTimePickerRechnungsdatum);
			ListViewAufträge.CheckBoxes = true;
			ListViewAufträge.Location = new System.Drawing.Point(8, 40);
			ListViewAufträge.Size = new System.Drawing.Size(700, 400);
			ListViewAufträge.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			Controls.Add(ListViewAufträge);

			AddMenuItem("Einzelrechnungen", new EventHandler(Einzelrechnungen_Click), Shortcut.F2);
			AddMenuItem("Sammelrechnungen", new EventHandler(Sammelrechnungen_Click), Shortcut.F3);
		}

		/// <summary>
		/// The orders with a printed delivery note and no invoice yet; orders of the kind
		/// "Lieferung ohne Rechnung" (Auftragsart 5) get none, so they are left out.
		/// </summary>
		public override void InitViewLists()
		{
			string Geliefert = _FirmenDaten.Programmsteuerkonstanten.Lieferschein_gedruckt.Bezeichnung;
			string OhneRechnung = _FirmenDaten.Konstanten.Konstante(KonstanteKennung.Auftragsart, 5).Bezeichnung;
			ArrayList Aufträge = new ArrayList();
			foreach(KopfzeileItemView kiv in _FirmenDaten.KopfzeileViewList(Kopfzeilenart.Auftrag))
				if(kiv.Status == Geliefert && kiv.Auftragsart != OhneRechnung)
					Aufträge.Add(kiv);
			ListViewAufträge.KopfzeileViewArrayList = Aufträge;
		}

		/// <summary> The orders ticked in the list, read in full; empty after a message if none is </summary>
		private ArrayList GewählteAufträge()
		{
			ArrayList Aufträge = new ArrayList();
			foreach(ListViewItem Zeile in ListViewAufträge.Items)
				if(Zeile.Checked)
				{
					AuftragKopfzeile ak = new AuftragKopfzeile(_FirmenDaten, false);
					ak.Refresh((KopfzeileItemView)Zeile.Tag, _FirmenDaten.Konstanten);
					Aufträge.Add(ak);
				}
			if(Aufträge.Count == 0)
				MessageBox.Show("Bitte die Aufträge ankreuzen, die fakturiert werden sollen.", HeaderText);
			return Aufträge;
		}

		/// <summary> One invoice for each order ticked </summary>
		private void Einzelrechnungen_Click(object sender, EventArgs e)
		{
			ArrayList Aufträge = GewählteAufträge();
			if(Aufträge.Count == 0)
				return;
			int Anzahl = 0;
			foreach(AuftragKopfzeile ak in Aufträge)
			{
				Guid gRechnungsID = ak.EinzelRechnungErstellen(DateTimePickerRechnungsdatum.Value.Date);
				if(gRechnungsID == Guid.Empty)
					continue;
				RechnungDrucken(gRechnungsID, ak);
				Anzahl++;
			}
			InitViewLists();
			MessageBox.Show("Rechnungen erstellt und gedruckt: " + Anzahl + ".", HeaderText);
		}

		/// <summary>
		/// One collective invoice for the orders ticked of each customer; orders in another
		/// currency get an invoice of their own, as an invoice is in one currency.
		/// </summary>
		private void Sammelrechnungen_Click(object sender, EventArgs e)
		{
			ArrayList Aufträge = GewählteAufträge();
			if(Aufträge.Count == 0)
				return;
			// the groups in the order of the list
			ArrayList Schlüssel = new ArrayList();
			Hashtable Gruppen = new Hashtable();
			foreach(AuftragKopfzeile ak in Aufträge)
			{
				KopfzeileItem ki = ak;
				string s = ki.Kunde.ID.ToString() + ki.Währung.ID.ToString();
				if(!Gruppen.ContainsKey(s))
				{
					Schlüssel.Add(s);
					Gruppen.Add(s, new ArrayList());
				}
				((ArrayList)Gruppen[s]).Add(ak);
				// The collective invoice prints the first order's invoice date, which
				// SammelrechnungErstellen sets only after the document is made.
				ki.Rechnungsdatum = DateTimePickerRechnungsdatum.Value.Date;
			}
			foreach(string s in Schlüssel)
			{
				ArrayList Gruppe = (ArrayList)Gruppen[s];
				AuftragKopfzeile Erster = (AuftragKopfzeile)Gruppe[0];
				Guid gRechnungsID = AuftragKopfzeile.SammelrechnungErstellen(_FirmenDaten, DateTimePickerRechnungsdatum.Value.Date, Gruppe, ((KopfzeileItem)Erster).Auftragsart.Nummer);
				RechnungDrucken(gRechnungsID, Erster);
			}
			InitViewLists();
			MessageBox.Show("Sammelrechnungen erstellt und gedruckt: " + Schlüssel.Count + ", für " + Aufträge.Count + " Aufträge.", HeaderText);
		}

		/// <summary> Prints the invoice as the order's header mask does on saving </summary>
		private void RechnungDrucken(Guid gRechnungsID, AuftragKopfzeile ak)
		{
			KopfzeileItem ki = ak;
			DataSet RENData = AuftragKopfzeile.Beleg(_FirmenDaten.Database.ServerConnection, _FirmenDaten.Tabellennamen, gRechnungsID, Belegart.Rechnung);
			MLReport RENReport = Reports.ABRELI.Create(_FirmenDaten, RENData, Belegart.Rechnung, DAL.Common.Reports.Drucker.Rechnung, _FirmenDaten.Projektschalter(ProjektschalterID.Auftragsbearbeitung_erweitert), true);
			BelegKonfigurationItemView Rechnungkonfiguration = _FirmenDaten.Konfigurationen.Rechnung(ki.Auftragsart);
			RENReport.PrintToPrinter(ki.Anzahl_Rechnungen, Rechnungkonfiguration[BelegKonfigId.Auftragsbearbeitung_Faktura_FIBU_RechnungMitEUBeschreibung]);
		}
	}
}
