/*
 * Specializes the shared header-copy control for orders and adds one bulk action, bound to Alt+F6,
 * that archives completed orders. AlleArchivieren loads the order list for all addresses and
 * compares each order's status text with the label of the RechnungsJournalsatz_erstellt constant.
 * It archives each match in turn and advances the progress bar.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DAL.Common.Forms;
using DAL.Stammdaten;
using DAL.Auftrag;
using DAL.Firmendaten;
using DAL.Common;
using DAL.Kontakt;
using DAL.Konstante;
namespace DAL.Auftrag.Forms
{
  public class AuftragKopierenControl : KopfzeileKopierenControl
  {
    private System.Windows.Forms.ProgressBar ProgressBarFortschritt;

    /// <summary>
    /// Builds only the layout; no archive menu entry is added.
    /// </summary>
    public AuftragKopierenControl()
    {
      InitializeComponent();
    }
    
    /// <summary>
    /// The base receives Kopfzeilenart.Auftrag, which fixes the header kind for this control.
    /// </summary>
    public AuftragKopierenControl(FirmenDaten fd) : base(fd, Kopfzeilenart.Auftrag)
    {
      InitializeComponent();
      base.AddMenuItem("Alle erledigten Aufträge archivieren", new EventHandler(this.AlleArchivieren), Shortcut.AltF6);
    }

    protected void AlleArchivieren(object sender, EventArgs e)
    {
      KopfzeileViewList ali = _FirmenDaten.AuftragViewList(KontaktItemView.AlleAdressen, false);
      KonstanteItemView fertig = _FirmenDaten.Programmsteuerkonstanten.RechnungsJournalsatz_erstellt;
      this.ProgressBarFortschritt.Visible = true;
      // With an empty list, Maximum is 0, the loop body never runs, and the bar is shown and then
      // hidden again.
      this.ProgressBarFortschritt.Maximum = ali.Count;
      this.ProgressBarFortschritt.Value = 0;
      this.ProgressBarFortschritt.Refresh();
      foreach (KopfzeileItemView rv in ali)
      {
        // Counted before the status check, so every listed order advances the bar and it ends
        // exactly at Maximum.
        this.ProgressBarFortschritt.Value++;
        // The loop blocks the UI thread, so the bar repaints only through explicit Refresh calls.
        this.ProgressBarFortschritt.Refresh();
        // Matching is by display text, so only an exact label match is archived.
        if (rv.Status == fertig.Bezeichnung)
        {
          try
          {
            Kopfzeile.Archivieren(_FirmenDaten.Database.ServerConnection, _FirmenDaten.Tabellennamen, rv, Kopfzeilenart.Auftrag);
          }
          catch
          {
            // Each failure shows its own blocking message; the loop then continues with the next
            // order.
            MessageBox.Show("Fehler beim Archivieren von Auftrag " + rv.Verwaltungsnummer.ToString());
          }
        }
      }
      this.ProgressBarFortschritt.Visible = false;
    }
    
		/// <summary>
		/// Relabels the inherited controls for orders and places the hidden progress bar at the
		/// bottom of the panel.
		/// </summary>
		private void InitializeComponent()
    {
      this.ProgressBarFortschritt = new System.Windows.Forms.ProgressBar();
      this.Panel.SuspendLayout();
      this.SuspendLayout();
      // 
      // Panel
      // 
      this.Panel.Controls.Add(this.ProgressBarFortschritt);
      this.Panel.Name = "Panel";
      this.Panel.Size = new System.Drawing.Size(880, 256);
      this.Panel.Controls.SetChildIndex(this.ProgressBarFortschritt, 0);
      this.Panel.Controls.SetChildIndex(this.TextBoxMatchcodeNach, 0);
      this.Panel.Controls.SetChildIndex(this.LabelMatchcode1, 0);
      this.Panel.Controls.SetChildIndex(this.LabelMatchcode, 0);
      this.Panel.Controls.SetChildIndex(this.TextBoxMatchcodeVon, 0);
      this.Panel.Controls.SetChildIndex(this.LabelNeueNummer, 0);
      this.Panel.Controls.SetChildIndex(this.LabelNeueKopfzeilennummer, 0);
      this.Panel.Controls.SetChildIndex(this.TextBoxKundennummerNach, 0);
      this.Panel.Controls.SetChildIndex(this.LabelKundennummer1, 0);
      this.Panel.Controls.SetChildIndex(this.LabelKopfzeilenart, 0);
      this.Panel.Controls.SetChildIndex(this.LabelLabelKundennummer, 0);
      this.Panel.Controls.SetChildIndex(this.TextBoxKundennummerVon, 0);
      this.Panel.Controls.SetChildIndex(this.TextBoxKopfzeile, 0);
      this.Panel.Controls.SetChildIndex(this.LabelKundeninfoVon, 0);
      this.Panel.Controls.SetChildIndex(this.CheckBoxVomArchiv, 0);
      this.Panel.Controls.SetChildIndex(this.LabelKundeninfoNach, 0);
      this.Panel.Controls.SetChildIndex(this.LabelArchivierteAufträge1, 0);
      this.Panel.Controls.SetChildIndex(this.LabelArchivierteAufträge, 0);
      // 
      // LabelKundennummer1
      // 
      this.LabelKundennummer1.Name = "LabelKundennummer1";
      // 
      // LabelLabelKundennummer
      // 
      this.LabelLabelKundennummer.Name = "LabelLabelKundennummer";
      // 
      // TextBoxKundennummerVon
      // 
      this.TextBoxKundennummerVon.Name = "TextBoxKundennummerVon";
      // 
      // TextBoxKundennummerNach
      // 
      this.TextBoxKundennummerNach.Name = "TextBoxKundennummerNach";
      // 
      // LabelKundeninfoVon
      // 
      this.LabelKundeninfoVon.Name = "LabelKundeninfoVon";
      // 
      // LabelKopfzeilenart
      // 
      this.LabelKopfzeilenart.Name = "LabelKopfzeilenart";
      this.LabelKopfzeilenart.Text = "Auftrags Nr.";
      // 
      // LabelKundeninfoNach
      // 
      this.LabelKundeninfoNach.Name = "LabelKundeninfoNach";
      // 
      // LabelNeueKopfzeilennummer
      // 
      this.LabelNeueKopfzeilennummer.Name = "LabelNeueKopfzeilennummer";
      this.LabelNeueKopfzeilennummer.Text = "Neue Auftragsnummer";
      // 
      // LabelNeueNummer
      // 
      this.LabelNeueNummer.Name = "LabelNeueNummer";
      // 
      // CheckBoxVomArchiv
      // 
      this.CheckBoxVomArchiv.Name = "CheckBoxVomArchiv";
      // 
      // LabelMatchcode
      // 
      this.LabelMatchcode.Name = "LabelMatchcode";
      // 
      // TextBoxMatchcodeVon
      // 
      this.TextBoxMatchcodeVon.Name = "TextBoxMatchcodeVon";
      // 
      // TextBoxKopfzeile
      // 
      this.TextBoxKopfzeile.Name = "TextBoxKopfzeile";
      // 
      // LabelMatchcode1
      // 
      this.LabelMatchcode1.Name = "LabelMatchcode1";
      // 
      // TextBoxMatchcodeNach
      // 
      this.TextBoxMatchcodeNach.Name = "TextBoxMatchcodeNach";
      // 
      // LabelArchivierteAufträge
      // 
      this.LabelArchivierteAufträge.Name = "LabelArchivierteAufträge";
      // 
      // LabelArchivierteAufträge1
      // 
      this.LabelArchivierteAufträge1.Name = "LabelArchivierteAufträge1";
      // 
      // ProgressBarFortschritt
      // 
      this.ProgressBarFortschritt.Location = new System.Drawing.Point(200, 232);
      this.ProgressBarFortschritt.Name = "ProgressBarFortschritt";
      this.ProgressBarFortschritt.Size = new System.Drawing.Size(152, 23);
      this.ProgressBarFortschritt.TabIndex = 13;
      this.ProgressBarFortschritt.Visible = false;
      // 
      // AuftragKopierenControl
      // 
      this.HeaderText = "Auftrag kopieren";
      this.Name = "AuftragKopierenControl";
      this.Size = new System.Drawing.Size(880, 256);
      this.Panel.ResumeLayout(false);
      this.ResumeLayout(false);

    }
	}
}
