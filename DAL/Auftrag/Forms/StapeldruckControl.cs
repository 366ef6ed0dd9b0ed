using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DAL.Common;
using DAL.Common.DBAL;
using DAL.Common.Forms;
using DAL.Common.Reports;
using DAL.Firmendaten;
using DAL.Konfiguration;
using DAL.Kontakt;
using DAL.Stammdaten;
using DBAL.SQL.Client;

namespace DAL.Auftrag.Forms
{
	/// <summary>
	/// The batch print screen (Angebote.Stapeldruck and Aufträge.Stapeldruck): the offers not yet
	/// printed (status below Angebot_gedruckt) and the orders whose confirmation, delivery note or
	/// invoice is marked to be printed (AB_Drucken, LS_Drucken, RE_Drucken) and not yet printed.
	/// Drucken creates and prints all of these documents, as the header mask does on saving.
	/// </summary>
	public class StapeldruckControl : ControlBaseFirmenDaten
	{
		private readonly KopfzeileListView ListeAngebote = new KopfzeileListView();
		private readonly KopfzeileListView ListeAufträge = new KopfzeileListView();

		public StapeldruckControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Stapeldruck";
			Liste(0, "Angebote", ListeAngebote);
			Liste(1, "Aufträge", ListeAufträge);
			AddMenuItem("Drucken", new EventHandler(Drucken_Click), Shortcut.F8);
		}

		private void Liste(int Nummer, string Text, KopfzeileListView Liste)
		{
			Label l = new Label();
			l.Text = Text;
			l.Bounds = new Rectangle(8, 8 + 232 * Nummer, 200, 20);
			Liste.Bounds = new Rectangle(8, 30 + 232 * Nummer, 700, 200);
			Controls.Add(l);
			Controls.Add(Liste);
		}

		public override void InitViewLists()
		{
			ListeAngebote.KopfzeileViewArrayList = Markiert(_FirmenDaten.AngebotViewList(KontaktItemView.AlleAdressen, false), Kopfzeilenart.Angebot,
				"s.Nummer < @Angebot");
			ListeAufträge.KopfzeileViewArrayList = Markiert(_FirmenDaten.AuftragViewList(KontaktItemView.AlleAdressen, false), Kopfzeilenart.Auftrag,
				"(a.AB_Drucken AND s.Nummer < @AB) OR (a.LS_Drucken AND s.Nummer < @LS) OR (a.RE_Drucken AND s.Nummer < @RE AND aa.Nummer <> 5)");
		}

		/// <summary> The headers of the list that the condition on the header (a), its status (s) and its order type (aa) marks </summary>
		private ArrayList Markiert(KopfzeileViewList Kopfzeilen, Kopfzeilenart Kopfzeilenart, string Bedingung)
		{
			Programmsteuerkonstanten psk = _FirmenDaten.Programmsteuerkonstanten;
			DataAdapterBase da = new DataAdapterBase(_FirmenDaten.Database.ServerConnection);
			da.SelectCommand.CommandText = _FirmenDaten.Tabellennamen.ReplaceTablenames("SELECT a.ID FROM $AUFTRÄGE$ AS a JOIN $KONSTANTEN$ AS s ON s.ID = a.Status " +
				"JOIN $KONSTANTEN$ AS aa ON aa.ID = a.Auftragsart WHERE " + Bedingung, Kopfzeilenart);
			da.SelectCommand.Parameters.Add(new SqlParameter("@Angebot", psk.Angebot_gedruckt.Nummer));
			da.SelectCommand.Parameters.Add(new SqlParameter("@AB", psk.Auftragsbestätigung_gedruckt.Nummer));
			da.SelectCommand.Parameters.Add(new SqlParameter("@LS", psk.Lieferschein_gedruckt.Nummer));
			da.SelectCommand.Parameters.Add(new SqlParameter("@RE", psk.Rechnung_gedruckt.Nummer));
			Hashtable IDs = new Hashtable();
			foreach(DataRow dr in da.Fill(new DataTable()).Rows)
				IDs[dr["ID"]] = true;
			ArrayList Liste = new ArrayList();
			foreach(KopfzeileItemView v in Kopfzeilen)
				if(IDs.ContainsKey(v.ID))
					Liste.Add(v);
			return Liste;
		}

		/// <summary> Creates and prints the marked documents of every header shown </summary>
		private void Drucken_Click(object sender, EventArgs e)
		{
			if(ListeAngebote.KopfzeileViewArrayList.Count == 0 && ListeAufträge.KopfzeileViewArrayList.Count == 0)
			{
				MessageBox.Show("Es sind keine Belege zum Drucken markiert.", HeaderText);
				return;
			}
			foreach(KopfzeileItemView v in ListeAngebote.KopfzeileViewArrayList)
			{
				AngebotKopfzeile an = new AngebotKopfzeile(_FirmenDaten, false);
				an.Refresh(v, _FirmenDaten.Konstanten);
				Drucken(an.AngebotErstellen(), Belegart.Angebot, Drucker.CopyToClipboard, ((KopfzeileItem)an).Anzahl_Angebote);
			}
			foreach(KopfzeileItemView v in ListeAufträge.KopfzeileViewArrayList)
			{
				AuftragKopfzeile ak = new AuftragKopfzeile(_FirmenDaten, false);
				ak.Refresh(v, _FirmenDaten.Konstanten);
				KopfzeileItem ki = ak;
				if(ki.AB_Drucken)
					Drucken(ak.AuftragsbestätigungErstellen(true), Belegart.Auftragsbestätigung, Drucker.Auftragsbestätigung, ki.Anzahl_Auftragsbest);
				if(ki.LS_Drucken)
					Drucken(ak.LieferscheinErstellen(true), Belegart.Lieferschein, Drucker.Lieferschein, ki.Anzahl_Lieferscheine);
				if(ki.RE_Drucken)
					Drucken(ak.EinzelRechnungErstellen(DateTime.Today), Belegart.Rechnung, Drucker.Rechnung, ki.Anzahl_Rechnungen);
			}
			InitViewLists();
		}

		/// <summary> Prints the stored document, if one was created </summary>
		private void Drucken(Guid BelegID, Belegart Belegart, Drucker Drucker, int Anzahl)
		{
			if(BelegID == Guid.Empty)
				return;
			DataSet Beleg = Kopfzeile.Beleg(_FirmenDaten.Database.ServerConnection, _FirmenDaten.Tabellennamen, BelegID, Belegart);
			Reports.ABRELI.Create(_FirmenDaten, Beleg, Belegart, Drucker, false, false).PrintToPrinter(Anzahl);
		}
	}
}
