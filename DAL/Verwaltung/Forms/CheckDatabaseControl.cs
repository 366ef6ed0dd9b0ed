/*
 * A WinForms control with one button that brings the stored dates of open items, customer info and
 * customer accounts in line with the order headers, then copies payment data into the invoice
 * journal. A click collects the order headers whose status matches a program control constant and
 * passes them to CheckAufträge. CheckAufträge loads three tables into memory and sorts each by its
 * invoice-number column. It finds each header's row there and issues a parameterized UPDATE only
 * where a date differs. KorrekturRechnungsJournal_OP runs afterwards, and every method reads
 * _FirmenDaten for its connection and table names.
 */
using System;
using System.Drawing;
using System.Data;
using System.Collections;
using System.Windows.Forms;
using Teslab.BlinkLabel;
using Teslab.AutoScalePanel;

using DAL.Common;
using DAL.Common.Forms;
using DAL.Common.DBAL;
using DAL.Firmendaten;
using DAL.Stammdaten;
using DAL.Konstante;
using DAL.Kontakt;
using DAL.Auftrag;
using DAL.Rechnungsjournal;
using DBAL.SQL.Client;

namespace DAL.Verwaltung.Forms
{
	/// <summary>
	/// Zusammenfassung für CheckDatabaseControl.
	/// </summary>
	public class CheckDatabaseControl : DAL.Common.Forms.ControlBaseFirmenDaten
	{
		private System.Windows.Forms.Button btnCheckDatabase;
		private BlinkLabel lblProgrammState;

		#region Konstruktoren
        /// <summary>
        /// Passes null to the base, while the check methods dereference _FirmenDaten, so running a
        /// check needs the FirmenDaten constructor.
        /// </summary>
        public CheckDatabaseControl() : base(null) 
		{
			InitializeComponent();
		}
        public CheckDatabaseControl(FirmenDaten fd) : base(fd) 
		{
			InitializeComponent();
		}
		#endregion  CONSTRUCTORS

		#region Optionale Initialisierungen
		/// <summary>
		/// Loads no lists up front; the tables are read only when the check runs.
		/// </summary>
		public override void InitViewLists()
		{
			if (DesignMode)	// Wenn im Designmodus, dann keine Datenabfrage !
				return;
		}
		#endregion Optionale Initialisierungen

        #region Visuelle Komponenten

        private Teslab.AutoScalePanel.AutoScalePanel Panel;

		/// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>

		#region Vom Designer generierter Code
		private void InitializeComponent()
		{
			this.Panel = new Teslab.AutoScalePanel.AutoScalePanel();
			this.btnCheckDatabase = new System.Windows.Forms.Button();
			this.lblProgrammState = new Teslab.BlinkLabel.BlinkLabel();
			this.Panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// Panel
			// 
			this.Panel.Controls.Add(this.btnCheckDatabase);
			this.Panel.Controls.Add(this.lblProgrammState);
			this.Panel.Dock = System.Windows.Forms.DockStyle.Top;
			this.Panel.Location = new System.Drawing.Point(0, 0);
			this.Panel.Name = "Panel";
			this.Panel.Size = new System.Drawing.Size(624, 56);
			this.Panel.TabIndex = 0;
			// 
			// btnCheckDatabase
			// 
			this.btnCheckDatabase.Location = new System.Drawing.Point(8, 32);
			this.btnCheckDatabase.Name = "btnCheckDatabase";
			this.btnCheckDatabase.Size = new System.Drawing.Size(160, 24);
			this.btnCheckDatabase.TabIndex = 206;
			this.btnCheckDatabase.Text = "Datenbankprüfung starten";
			this.btnCheckDatabase.Click += new System.EventHandler(this.btnCheckDatabase_Click);
			// 
			// lblProgrammState
			// 
			this.lblProgrammState.Blinken = true;
			this.lblProgrammState.BlinkFarbe = System.Drawing.Color.Red;
			this.lblProgrammState.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblProgrammState.ForeColor = System.Drawing.Color.Red;
			this.lblProgrammState.Location = new System.Drawing.Point(232, 37);
			this.lblProgrammState.Name = "lblProgrammState";
			this.lblProgrammState.Size = new System.Drawing.Size(248, 23);
			this.lblProgrammState.TabIndex = 202;
			this.lblProgrammState.Text = "Programm arbeitet......";
			this.lblProgrammState.Visible = false;
			// 
			// CheckDatabaseControl
			// 
			this.Controls.Add(this.Panel);
			this.HeaderText = "Datenbank überprüfen";
			this.Name = "CheckDatabaseControl";
			this.Size = new System.Drawing.Size(624, 512);
			this.Panel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#endregion  Windows Form Designer generated code

		/// <summary>
		/// Corrects Beleg_Datum and Fällig in OFFENEPOSTEN for each given header. It changes the
		/// matching DataRow in memory before writing it, so a view listed twice finds the row
		/// already corrected and causes no second UPDATE.
		/// </summary>
		public void CheckOffenePosten(ArrayList Aufträge)
		{
			string sqlQuery;
			int nRow;
			bool bModif;
			string pID;
			DateTime pBelegdatum;
			DateTime pFälligDatum;
			DateTime pBelegDatum;
			DateTime pValutaDatum;

            sqlQuery = "SELECT * FROM $OFFENEPOSTEN$";
            // The select command text is the query after ReplaceTablenames resolves the
            // $-delimited table token.
            DataAdapterBase da = new DataAdapterBase(_FirmenDaten.Database.ServerConnection);
            da.SelectCommand.CommandText = _FirmenDaten.Tabellennamen.ReplaceTablenames(sqlQuery);
			DataTable dtOPs = new DataTable();
			dtOPs = da.Fill(dtOPs);
			// DataView.Find searches the sort column, so this Sort must be set before Find; each
			// invoice number is matched against Beleg_Nummer.
			dtOPs.DefaultView.Sort = "Beleg_Nummer";

			// One header object is reused and reloaded for each view. li is its record
			// (KopfzeileItem), reached through the implicit conversion.
			AuftragKopfzeile lAuftrag = new AuftragKopfzeile(_FirmenDaten, false);
			foreach(KopfzeileItemView view in Aufträge)
			{
				// Repaints the control once per header, because the loop runs inside the click
				// handler and would otherwise block painting.
				Refresh();
				lAuftrag.Refresh(view,_FirmenDaten.Konstanten);
                KopfzeileItem li = lAuftrag;
				// Find returns -1 when no open item carries this invoice number, and that header
				// is skipped; otherwise it yields a single row index, so only one row per number
				// is checked.
				nRow = dtOPs.DefaultView.Find(view.Rechnungsnummer);
				if(nRow>=0)
				{
					bModif = false;
					DataRow row = dtOPs.DefaultView[nRow].Row;
					// A row with no document date leaves bModif false and is never written, even
					// if its due date is off.
					if(!(row["Beleg_Datum"] is System.DBNull))
					{
						pBelegDatum = Convert.ToDateTime(row["Beleg_Datum"]);
						if(pBelegDatum.CompareTo(view.Rechnungsdatum)!=0)
						{
							row["Beleg_Datum"] = view.Rechnungsdatum;
							bModif = true;
						}
						// The due date is the value date, or the invoice date when none is
						// flagged, plus the largest of the three payment-term day counts. For
						// example, invoice date 1 March with Tage1=10, Tage2=30 and Tage3=0 gives
						// max 30, so Fällig should be 31 March.
						pValutaDatum = li.ValutadatumJN ? li.Valutadatum : li.Rechnungsdatum;
						ZahlungsbedingungItemView zahl = new ZahlungsbedingungItemView(li.Zahlungsbedingung);
						int i = Math.Max(zahl.Tage1,zahl.Tage2);
						i = Math.Max(i, zahl.Tage3);
						pValutaDatum = pValutaDatum.AddDays(i);
						// Fällig is read without a DBNull check, so any row reaching this point
						// must hold a due date for the conversion to succeed.
						pFälligDatum = Convert.ToDateTime(row["Fällig"]);
						if(pFälligDatum.CompareTo(pValutaDatum)!=0)
						{
							row["Fällig"] = pValutaDatum;
							bModif = true;
						}
					}
					if(bModif)
					{
						// These values come back from the row, which now holds the corrected dates
						// set above.
						pBelegdatum = Convert.ToDateTime(row["Beleg_Datum"]);
						pFälligDatum = Convert.ToDateTime(row["Fällig"]);
						pID = Convert.ToString(row["ID"]);
						sqlQuery = "UPDATE $OFFENEPOSTEN$ SET Beleg_Datum=@Beleg_Datum, Fällig=@Fällig WHERE ID=@ID";
                        sqlQuery = _FirmenDaten.Tabellennamen.ReplaceTablenames(sqlQuery);
                        da.UpdateCommand.CommandText = sqlQuery;
                        // The adapter is shared across iterations, so the old parameters must be
                        // cleared or each UPDATE would carry duplicates.
                        da.UpdateCommand.Parameters.Clear();
                        da.UpdateCommand.Parameters.Add(new SqlParameter("@Beleg_Datum",pBelegdatum));
						da.UpdateCommand.Parameters.Add(new SqlParameter("@Fällig",pFälligDatum));
						da.UpdateCommand.Parameters.Add(new SqlParameter("@ID",pID));
						// The row changes are written only by this explicit command; the in-memory
						// table is never passed back through the adapter.
						da.UpdateCommand.ExecuteNonQuery();
					}
				}
			}
		}

		/// <summary>
		/// Aligns KUNDENINFO.Rechnungsdatum with each header's invoice date, looked up by invoice
		/// number.
		/// </summary>
		public void CheckKundenInfo(ArrayList Aufträge)
		{
            string sqlQuery;
            
            sqlQuery = "SELECT * FROM $KUNDENINFO$";
            DataAdapterBase da = new DataAdapterBase(_FirmenDaten.Database.ServerConnection);
            da.SelectCommand.CommandText = _FirmenDaten.Tabellennamen.ReplaceTablenames(sqlQuery);
            DataTable dtKundenInfo = new DataTable();
            dtKundenInfo = da.Fill(dtKundenInfo);
            dtKundenInfo.DefaultView.Sort = "Rechnungsnummer";


            AuftragKopfzeile lAuftrag = new AuftragKopfzeile(_FirmenDaten, false);

            // The command text is set once before the loop; only the parameters change per row.
            sqlQuery = "UPDATE $KUNDENINFO$ SET Rechnungsdatum=@Beleg_Datum WHERE Rechnungsnummer=@RENR AND KundenID=@KUNDENID";
            sqlQuery = _FirmenDaten.Tabellennamen.ReplaceTablenames(sqlQuery);
            da.UpdateCommand.CommandText = sqlQuery;
			foreach(KopfzeileItemView view in Aufträge)
			{
				lAuftrag.Refresh(view,_FirmenDaten.Konstanten);
				int nRow = dtKundenInfo.DefaultView.Find(view.Rechnungsnummer);
				if(nRow>=0)
				{
					bool bModif = false;
					DataRow row = dtKundenInfo.DefaultView[nRow].Row;
					if(!(row["Rechnungsdatum"] is System.DBNull))
					{
						DateTime pBelegDatum = Convert.ToDateTime(row["Rechnungsdatum"]);
						if(pBelegDatum.CompareTo(view.Rechnungsdatum)!=0)
						{
							row["Rechnungsdatum"] = view.Rechnungsdatum;
							bModif = true;
						}
					}
					if(bModif)
					{
						DateTime pBelegdatum = Convert.ToDateTime(row["Rechnungsdatum"]);
                        da.UpdateCommand.Parameters.Clear();
                        da.UpdateCommand.Parameters.Add(new SqlParameter("@Beleg_Datum",pBelegdatum));
                        // The WHERE clause matches invoice number and customer ID, so every
                        // KUNDENINFO row with that pair gets the date, although only the row Find
                        // returned was compared.
                        da.UpdateCommand.Parameters.Add(new SqlParameter("@RENR",Convert.ToInt32(row["Rechnungsnummer"])));
                        da.UpdateCommand.Parameters.Add(new SqlParameter("@KUNDENID",Convert.ToString(row["KundenID"])));								   
                        da.UpdateCommand.ExecuteNonQuery();
					}
				}
			}
		}

		/// <summary>
		/// Does the work of CheckOffenePosten and CheckKundenInfo in one pass, plus customer
		/// accounts. Each table is loaded once, and its UPDATE text is prepared before the loop.
		/// Unlike CheckOffenePosten, the DataRows stay unchanged: only local copies carry new dates
		/// into the UPDATEs, so a repeated view compares against the loaded values again.
		/// </summary>
		public void CheckAufträge(ArrayList Aufträge)
		{
			string sqlQuery;
			int nRow;
			bool bModif;
			DateTime pFälligDatum;
			DateTime pBelegDatum;
			DateTime pValutaDatum;

#region Offene_Posten

            sqlQuery = "SELECT * FROM $OFFENEPOSTEN$";
            DataAdapterBase daOP = new DataAdapterBase(_FirmenDaten.Database.ServerConnection);
            daOP.SelectCommand.CommandText = _FirmenDaten.Tabellennamen.ReplaceTablenames(sqlQuery);

            sqlQuery = "UPDATE $OFFENEPOSTEN$ SET Beleg_Datum=@Beleg_Datum, Fällig=@Fällig WHERE ID=@ID";
            sqlQuery = _FirmenDaten.Tabellennamen.ReplaceTablenames(sqlQuery);
            daOP.UpdateCommand.CommandText = sqlQuery;
            DataTable dtOPs = new DataTable();
			dtOPs = daOP.Fill(dtOPs);
			dtOPs.DefaultView.Sort = "Beleg_Nummer";
#endregion Offene_Posten
#region KundenInfo

            sqlQuery = "SELECT * FROM $KUNDENINFO$";
            DataAdapterBase daKundenInfo = new DataAdapterBase(_FirmenDaten.Database.ServerConnection);
            daKundenInfo.SelectCommand.CommandText = _FirmenDaten.Tabellennamen.ReplaceTablenames(sqlQuery);

            DataTable dtKundenInfo = new DataTable();
            dtKundenInfo = daKundenInfo.Fill(dtKundenInfo);
            dtKundenInfo.DefaultView.Sort = "Rechnungsnummer";

            sqlQuery = "UPDATE $KUNDENINFO$ SET Rechnungsdatum=@Beleg_Datum WHERE Rechnungsnummer=@RENR AND KundenID=@KUNDENID";
            sqlQuery = _FirmenDaten.Tabellennamen.ReplaceTablenames(sqlQuery);
            daKundenInfo.UpdateCommand.CommandText = sqlQuery;
#endregion KundenInfo
#region Kundenkonten

            sqlQuery = "SELECT * FROM $KUNDENKONTEN$";
            DataAdapterBase daKonten = new DataAdapterBase(_FirmenDaten.Database.ServerConnection);
            daKonten.SelectCommand.CommandText = _FirmenDaten.Tabellennamen.ReplaceTablenames(sqlQuery);

            sqlQuery = "UPDATE $KUNDENKONTEN$ SET Beleg_Datum=@Beleg_Datum WHERE ID=@ID";
            sqlQuery = _FirmenDaten.Tabellennamen.ReplaceTablenames(sqlQuery);
            daKonten.UpdateCommand.CommandText = sqlQuery;

            DataTable dtKunden = new DataTable();
            dtKunden = daKonten.Fill(dtKunden);
            dtKunden.DefaultView.Sort = "Beleg_Nummer";
			#endregion Kundenkonten

			// These starting values are overwritten before each use inside the loop.
			nRow = 0;
			bModif = false;
			AuftragKopfzeile lAuftrag = new AuftragKopfzeile(_FirmenDaten, false);
			foreach(KopfzeileItemView view in Aufträge)
			{
				lAuftrag.Refresh(view,_FirmenDaten.Konstanten);
                KopfzeileItem li = lAuftrag;

				// bModif is reset before each of the three table sections so that one table's
				// change does not trigger another's UPDATE.
				bModif = false;
				#region Offene_Posten
				nRow = dtOPs.DefaultView.Find(view.Rechnungsnummer);
				// As in CheckOffenePosten, rows without a document date are skipped.
				if (nRow>=0 && !(dtOPs.DefaultView[nRow].Row["Beleg_Datum"] is System.DBNull))
				{
					DataRow row = dtOPs.DefaultView[nRow].Row;
					pBelegDatum = Convert.ToDateTime(row["Beleg_Datum"]);
					pFälligDatum = Convert.ToDateTime(row["Fällig"]);
					// Same due-date rule as in CheckOffenePosten: base date plus the longest of
					// the three term day counts.
					pValutaDatum = li.ValutadatumJN ? li.Valutadatum : li.Rechnungsdatum;
					ZahlungsbedingungItemView zahl = new ZahlungsbedingungItemView(li.Zahlungsbedingung);
					int i = Math.Max(zahl.Tage1,zahl.Tage2);
					i = Math.Max(zahl.Tage3,i);
					pValutaDatum = pValutaDatum.AddDays(i);
					if (pBelegDatum.CompareTo(view.Rechnungsdatum)!=0)
					{
						pBelegDatum = view.Rechnungsdatum;
						bModif=true;
					}
					if (pFälligDatum.CompareTo(pValutaDatum)!=0)
					{
						pFälligDatum = pValutaDatum;
						bModif=true;
					}
					if (bModif)
					{
                        daOP.UpdateCommand.Parameters.Clear();
                        daOP.UpdateCommand.Parameters.Add(new SqlParameter("@Beleg_Datum", pBelegDatum));
                        daOP.UpdateCommand.Parameters.Add(new SqlParameter("@Fällig", pFälligDatum));
                        // ID goes in as a string parameter, as in the other methods.
                        daOP.UpdateCommand.Parameters.Add(new SqlParameter("@ID", Convert.ToString(row["ID"])));
						daOP.UpdateCommand.ExecuteNonQuery();
					}
				}
				#endregion Offene_Posten
				#region KUnden_Info
				bModif = false;
				nRow = dtKundenInfo.DefaultView.Find(view.Rechnungsnummer);
				// As in CheckKundenInfo, rows without an invoice date are skipped.
				if (nRow>=0 && !(dtKundenInfo.DefaultView[nRow].Row["Rechnungsdatum"] is System.DBNull))
				{
					DataRow row = dtKundenInfo.DefaultView[nRow].Row;
					DateTime BelegDatum = Convert.ToDateTime(row["Rechnungsdatum"]);
					if (BelegDatum.CompareTo(view.Rechnungsdatum)!=0)
					{
						BelegDatum = view.Rechnungsdatum;
						bModif = true;
					}
					if (bModif)
					{
                        daKundenInfo.UpdateCommand.Parameters.Clear();
                        daKundenInfo.UpdateCommand.Parameters.Add(new SqlParameter("@Beleg_Datum",BelegDatum));
                        daKundenInfo.UpdateCommand.Parameters.Add(new SqlParameter("@RENR",Convert.ToInt32(row["Rechnungsnummer"])));
                        daKundenInfo.UpdateCommand.Parameters.Add(new SqlParameter("@KUNDENID",Convert.ToString(row["KundenID"])));
                        daKundenInfo.UpdateCommand.ExecuteNonQuery();
					}
				}
				#endregion KUnden_Info
				#region Kundenkonten
				bModif = false;
				nRow = dtKunden.DefaultView.Find(view.Rechnungsnummer);
				// Customer accounts are also found through Beleg_Nummer; here only Beleg_Datum is
				// compared, and the UPDATE targets the row's ID.
				if (nRow>=0 && !(dtKunden.DefaultView[nRow].Row["Beleg_Datum"] is System.DBNull))
				{
					DataRow row = dtKunden.DefaultView[nRow].Row;
					DateTime BelegDatum = Convert.ToDateTime(row["Beleg_Datum"]);
					if (BelegDatum.CompareTo(view.Rechnungsdatum)!=0)
					{
						BelegDatum = view.Rechnungsdatum;
						bModif = true;
					}
					if (bModif)
					{
                        daKonten.UpdateCommand.Parameters.Clear();
                        daKonten.UpdateCommand.Parameters.Add(new SqlParameter("@Beleg_Datum",BelegDatum));
                        daKonten.UpdateCommand.Parameters.Add(new SqlParameter("@ID",Convert.ToString(row["ID"])));
						daKonten.UpdateCommand.ExecuteNonQuery();
					}
				}
				#endregion Kundenkonten
				// Keeps the blinking status label painted while the loop holds the UI thread.
				lblProgrammState.Refresh();
			}
		}

		/// <summary>
		/// For every item of the open-items list, writes its Zahlung and Bezahlt values into the
		/// invoice journal rows whose Rechnungsnummer equals the item's Beleg_Nummer. The write
		/// happens without comparing old values first, and a new adapter is built for each item.
		/// </summary>
		public void KorrekturRechnungsJournal_OP()
		{
			OffenePostenViewList lst = _FirmenDaten.OffenePostenViewList(true, DAL.Kontakt.KontaktItemView.AlleAdressen);
			foreach(OffenePostenItemView li in lst)
			{
				string sqlQuery = "UPDATE $RECHNUNGSJOURNAL$ SET Zahlung=@Zahlung, BezahltAm=@BezahltAm WHERE Rechnungsnummer=@Rechnungsnummer";
                sqlQuery = _FirmenDaten.Tabellennamen.ReplaceTablenames(sqlQuery);
                DataAdapterBase da = new DataAdapterBase(_FirmenDaten.Database.ServerConnection);
                da.UpdateCommand.CommandText = sqlQuery;
                da.UpdateCommand.Parameters.Clear();
                da.UpdateCommand.Parameters.Add(new SqlParameter("@Zahlung", li.Zahlung));									
                da.UpdateCommand.Parameters.Add(new SqlParameter("@BezahltAm", li.Bezahlt));										
                da.UpdateCommand.Parameters.Add(new SqlParameter("@Rechnungsnummer", li.Beleg_Nummer));
                da.UpdateCommand.ExecuteNonQuery();
            }
		}

		/// <summary>
		/// Runs the whole check synchronously on the UI thread: first CheckAufträge, then the
		/// journal correction.
		/// </summary>
		private void btnCheckDatabase_Click(object sender, System.EventArgs e)
		{
			// Disabling the button keeps a second click from starting the check again while it
			// runs. The label is shown and repainted at once, because no painting happens until
			// the handler returns.
			btnCheckDatabase.Enabled=false;
			lblProgrammState.Visible = true;
			lblProgrammState.Blinken = true;
			lblProgrammState.Refresh();

			try
			{
				// Only headers whose Status text equals this constant's Bezeichnung are collected.
				KonstanteItemView kt = _FirmenDaten.Programmsteuerkonstanten.RechnungsJournalsatz_erstellt;
				ArrayList Aufträge = new ArrayList();

				// Invoices are kept with the orders, so both loops read the order headers and each
				// goes into the list twice.
				foreach (KopfzeileItemView view in _FirmenDaten.KopfzeileViewList(DAL.Common.Kopfzeilenart.Auftrag))
					if(view.Status == kt.Bezeichnung )
						Aufträge.Add(view);

				foreach (KopfzeileItemView view in _FirmenDaten.KopfzeileViewList(DAL.Common.Kopfzeilenart.Auftrag))
					if(view.Status == kt.Bezeichnung )
						Aufträge.Add(view);

				// The journal correction runs only after the date checks have finished without
				// throwing.
				CheckAufträge(Aufträge);
				KorrekturRechnungsJournal_OP();
			}
			finally
			{
				// The finally block restores the button and hides the label even when a check
				// throws.
				lblProgrammState.Blinken = false;
				lblProgrammState.Visible = false;
				btnCheckDatabase.Enabled=true;
			}
			// Reached only when the try block completes; an exception skips this message and
			// propagates after the finally block.
			MessageBox.Show("Datenbank erfolgreich überprüft!", "Datenbankprüfung",MessageBoxButtons.OK,MessageBoxIcon.Warning);
		}
	}
}
