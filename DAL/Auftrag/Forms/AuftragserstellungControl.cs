/*
 * Collects quotes into a list, either by an inclusive number range or one at a time through a
 * single-entry box, and turns each listed quote into a customer order. The shared Kopfzeilen list
 * is filled by a subclass in InitViewLists and handed to the three number boxes. Create then walks
 * that list for range matches and merges them into the view's list. For each listed quote it asks
 * GetKopfzeile for the source header and passes it to AuftragKopfzeile.New. The created orders are
 * shown in a KopfzeileSelectDialog, and F7 in the list's context menu removes a picked quote.
 */
namespace DAL.Auftrag.Forms
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Collections;
    using System.Windows.Forms;

    using DAL.Common;
    using DAL.Common.Forms;

    using DAL.Firmendaten;


    /// <summary>
    /// Turns the listed quotes into customer orders. Subclasses supply Kopfzeilen and GetKopfzeile.
    /// </summary>
    public class AuftragserstellungControl : ControlBaseFirmenDaten
    {
        protected Teslab.AutoScalePanel.AutoScalePanel Panel;
        protected System.Windows.Forms.Label LabelVonAuftragsnummer;
        protected System.Windows.Forms.Label LabelBisAuftragsnummer;
        protected TextBoxKopfzeile TextBoxVonVerwaltungsnummer;
        protected TextBoxKopfzeile TextBoxBisVerwaltungsnummer;
        protected System.Windows.Forms.Label label1;
        protected KopfzeileListView ListViewAngebote;
        protected TextBoxKopfzeile TextBoxKopfzeile;

        /// <summary>
        /// Stays null until a subclass fills it in InitViewLists; Create iterates it for range
        /// matches, so InitViewLists has to run before Create.
        /// </summary>
        protected KopfzeileViewList Kopfzeilen = null;

        /// <summary>
        /// Passed to AuftragKopfzeile.New for every listed quote.
        /// </summary>
        protected bool CompressPositions = false;
        /// <summary>
        /// When true, Create deletes each source header once its order was made.
        /// </summary>
        protected bool DeleteSourceKopfzeile = false;
        
        public AuftragserstellungControl():base(null)
        {
            //
            // Required for Windows.Forms Class Composition Designer support
            //
            InitializeComponent();
        }

        public AuftragserstellungControl(FirmenDaten fd):base(fd)
        {
            //
            // Required for Windows.Forms Class Composition Designer support
            //
            InitializeComponent();
			TextBoxVonVerwaltungsnummer.AllowNewNumber = true;
			TextBoxBisVerwaltungsnummer.AllowNewNumber = true;
            // F2 in the control's menu runs Create.
            this.AddMenuItem("Aufträge erstellen",new System.EventHandler(Create),Shortcut.F2);

        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl ();
            // The context menu is built when the control is created and attached only to the quote
            // list, so F7 removal works only there.
            SortedContextMenu sctm = new SortedContextMenu(this);
            sctm.AddMenuItem("Angebot aus Liste entfernen", new System.EventHandler(RemoveAngebot_Click), Shortcut.F7);

            this.ListViewAngebote.ContextMenu = sctm.CreateContextMenu();
        }

        public override void InitViewLists()
        {
            // Skipped in the designer, which uses the parameterless constructor with no company
            // data.
            if (this.DesignMode)
                return;

            // All three boxes share one list, so range entry and single entry look numbers up
            // among the same quotes.
            TextBoxVonVerwaltungsnummer.KopfzeileViewList = Kopfzeilen;
            TextBoxBisVerwaltungsnummer.KopfzeileViewList = Kopfzeilen;
            TextBoxKopfzeile.KopfzeileViewList = Kopfzeilen;
        }

        #region Komponenten Designer generierter Code
        /// <summary>
        /// Builds the panel with the range and single-entry boxes docked at the top and the quote
        /// list filling the rest, and wires KopfzeileChanged of the single-entry box to the handler
        /// below.
        /// </summary>
        private void InitializeComponent()
        {
            this.Panel = new Teslab.AutoScalePanel.AutoScalePanel();
            this.LabelVonAuftragsnummer = new System.Windows.Forms.Label();
            this.LabelBisAuftragsnummer = new System.Windows.Forms.Label();
            this.TextBoxVonVerwaltungsnummer = new DAL.Common.Forms.TextBoxKopfzeile();
            this.TextBoxBisVerwaltungsnummer = new DAL.Common.Forms.TextBoxKopfzeile();
            this.label1 = new System.Windows.Forms.Label();
            this.TextBoxKopfzeile = new DAL.Common.Forms.TextBoxKopfzeile();
            this.ListViewAngebote = new DAL.Common.Forms.KopfzeileListView();
            this.Panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // Panel
            // 
            this.Panel.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                 this.LabelVonAuftragsnummer,
                                                                                 this.LabelBisAuftragsnummer,
                                                                                 this.TextBoxVonVerwaltungsnummer,
                                                                                 this.TextBoxBisVerwaltungsnummer,
                                                                                 this.label1,
                                                                                 this.TextBoxKopfzeile});
            this.Panel.Dock = System.Windows.Forms.DockStyle.Top;
            this.Panel.Name = "Panel";
            this.Panel.Size = new System.Drawing.Size(584, 112);
            this.Panel.TabIndex = 0;
            // 
            // LabelVonAuftragsnummer
            // 
            this.LabelVonAuftragsnummer.Location = new System.Drawing.Point(8, 8);
            this.LabelVonAuftragsnummer.Name = "LabelVonAuftragsnummer";
            this.LabelVonAuftragsnummer.Size = new System.Drawing.Size(184, 23);
            this.LabelVonAuftragsnummer.TabIndex = 0;
            this.LabelVonAuftragsnummer.Text = "Von Angebotsnummer";
            // 
            // LabelBisAuftragsnummer
            // 
            this.LabelBisAuftragsnummer.Location = new System.Drawing.Point(392, 8);
            this.LabelBisAuftragsnummer.Name = "LabelBisAuftragsnummer";
            this.LabelBisAuftragsnummer.Size = new System.Drawing.Size(48, 23);
            this.LabelBisAuftragsnummer.TabIndex = 0;
            this.LabelBisAuftragsnummer.Text = "bis";
            // 
            // TextBoxVonVerwaltungsnummer
            // 
            this.TextBoxVonVerwaltungsnummer.KopfzeileItemView = null;
            this.TextBoxVonVerwaltungsnummer.Location = new System.Drawing.Point(264, 8);
            this.TextBoxVonVerwaltungsnummer.MaxLength = 6;
            this.TextBoxVonVerwaltungsnummer.Name = "TextBoxVonVerwaltungsnummer";
            this.TextBoxVonVerwaltungsnummer.TabIndex = 2;
            this.TextBoxVonVerwaltungsnummer.Text = "0";
            this.TextBoxVonVerwaltungsnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.TextBoxVonVerwaltungsnummer.Verwaltungsnummer = 0;
            // 
            // TextBoxBisVerwaltungsnummer
            // 
            this.TextBoxBisVerwaltungsnummer.KopfzeileItemView = null;
            this.TextBoxBisVerwaltungsnummer.Location = new System.Drawing.Point(448, 8);
            this.TextBoxBisVerwaltungsnummer.MaxLength = 6;
            this.TextBoxBisVerwaltungsnummer.Name = "TextBoxBisVerwaltungsnummer";
            this.TextBoxBisVerwaltungsnummer.TabIndex = 3;
            this.TextBoxBisVerwaltungsnummer.Text = "0";
            this.TextBoxBisVerwaltungsnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.TextBoxBisVerwaltungsnummer.Verwaltungsnummer = 0;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(232, 56);
            this.label1.TabIndex = 0;
            this.label1.Text = "Einzahlauswahl von Angeboten (Hinzufügen mit Eingabe der Auftragsnummer oder F-10" +
                " Taste)";
            // 
            // TextBoxKopfzeile
            // 
            this.TextBoxKopfzeile.KopfzeileItemView = null;
            this.TextBoxKopfzeile.Location = new System.Drawing.Point(264, 48);
            this.TextBoxKopfzeile.MaxLength = 6;
            this.TextBoxKopfzeile.Name = "TextBoxKopfzeile";
            this.TextBoxKopfzeile.TabIndex = 4;
            this.TextBoxKopfzeile.Text = "0";
            this.TextBoxKopfzeile.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.TextBoxKopfzeile.Verwaltungsnummer = 0;
            this.TextBoxKopfzeile.KopfzeileChanged += new System.EventHandler(this.TextBoxKopfzeile_KopfzeileChanged);
            // 
            // ListViewAngebote
            // 
            this.ListViewAngebote.BkColor = System.Drawing.Color.FromArgb(((System.Byte) (0)), ((System.Byte) (225)), ((System.Byte) (255)), ((System.Byte) (255)));
            this.ListViewAngebote.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ListViewAngebote.ItemCount = 0;
            this.ListViewAngebote.KopfzeileViewArrayList = null;
            this.ListViewAngebote.KopfzeileViewList = null;
            this.ListViewAngebote.Location = new System.Drawing.Point(0, 112);
            this.ListViewAngebote.Name = "ListViewAngebote";
            this.ListViewAngebote.SelectedItem = -1;
            this.ListViewAngebote.Size = new System.Drawing.Size(584, 320);
            this.ListViewAngebote.SortColumn = null;
            this.ListViewAngebote.TabIndex = 5;
            // 
            // AngebotAuftragserstellungControl
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.ListViewAngebote,
                                                                          this.Panel});
            this.HeaderText = "Angebotserstellung";
            this.Name = "AngebotAuftragserstellungControl";
            this.Size = new System.Drawing.Size(584, 432);
            this.Panel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
		
		/// <summary>
		/// Adds every quote whose number lies in the inclusive range to the hand-picked list, then
		/// creates one order per listed quote. For example, from 100 to 105 adds numbers 100
		/// through 105. With both boxes at "0", only number 0 matches.
		/// </summary>
		public virtual void Create(object sender, System.EventArgs e)
		{
			// Range matches are appended to the list shown in the view, so hand-picked quotes stay
			// selected.
			ArrayList al = ListViewAngebote.KopfzeileViewArrayList;
			// Without a list from the view, a fresh one collects only this run's range matches.
			if (al == null) al = new ArrayList();

			foreach (KopfzeileItemView akziv in this.Kopfzeilen)
			{
				try
				{
					// The bounds are parsed for each item. If the text does not parse, a message says
					// so and nothing is created.
					if (akziv.Verwaltungsnummer < int.Parse(this.TextBoxVonVerwaltungsnummer.Text))
					{
						continue;
					}
					if (akziv.Verwaltungsnummer > int.Parse(this.TextBoxBisVerwaltungsnummer.Text))
					{
						continue;
					}
					// A quote already picked by hand is not added twice.
					if (al.Contains(akziv))
					{
						continue;
					}
					al.Add(akziv);
				}
				catch (Exception )
				{
					MessageBox.Show("Bitte den Nummernbereich als Zahlen eingeben.", "Meldung");
					return;
				}
			}
			if (al.Count == 0)
			{
				MessageBox.Show("Es wurden keine Auswahl getroffen.", "Meldung");
				return;
			}
			// One AuftragKopfzeile instance is reused: New is called on it once per listed quote.
			AuftragKopfzeile ak = new AuftragKopfzeile(_FirmenDaten,false);
			ArrayList erzeug
				= new ArrayList();
			// A failing quote is reported, and the loop goes on with the next one.
			foreach (KopfzeileItemView kziv in al)
			{
				try
				{
					// Dispatches to the subclass; for quotes this loads an AngebotKopfzeile from
					// the entry.
					Kopfzeile kz = GetKopfzeile(kziv);
					ak.New(kz,CompressPositions,_FirmenDaten);
					erzeug.Add(new KopfzeileItemView(ak));
					// The source is deleted only after New returned without an exception.
					if (DeleteSourceKopfzeile) kz.Delete();
				}
				catch (Exception ex)
				{
					// The message names the quote number so the failing entry can be found in the
					// list.
					System.Windows.Forms.MessageBox.Show("Fehler bei der Auftragserstellung (Verwaltungsnummer : " + kziv.Verwaltungsnummer.ToString() + ")\n" + ex.Message,"Fehler",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Warning);
				}
			}
			// Each listed quote without a created order counts as one error. For example, 5 listed
			// and 4 created gives "(1 Fehler)".
			int fehler = al.Count - erzeug.Count;
			// The dialog lists only the orders made; failed quotes appear just in the count.
			KopfzeileSelectDialog ksd = new KopfzeileSelectDialog();
			ksd.Text = "Erzeugte Aufträge (" + fehler.ToString() + " Fehler)";
			ksd.KopfzeileArrayList = erzeug;
			ksd.ShowDialog();
		}

        /// <summary>
        /// Adds the quote entered in the single-entry box unless it is already in the list.
        /// </summary>
        private void TextBoxKopfzeile_KopfzeileChanged(object sender, System.EventArgs e)
        {
            KopfzeileItemView akziv = TextBoxKopfzeile.KopfzeileItemView;
            if (akziv == null) return;

            ArrayList al = ListViewAngebote.KopfzeileViewArrayList;
            if (al == null) al = new ArrayList();

            // Linear scan; finding the entry already present ends the handler, so duplicates never
            // enter the list.
            foreach (KopfzeileItemView kziv in al)
                if (kziv == akziv) return;

            al.Add(akziv);

            // Assigning the list back lets a newly created list reach the view.
            ListViewAngebote.KopfzeileViewArrayList = al;
        }
        private void RemoveAngebot_Click(object sender, System.EventArgs e)
        {
            // Removes the quote selected in the list; no selection, no list, or an entry not in
            // the list leaves everything as it is.
            KopfzeileItemView akziv = this.ListViewAngebote.SelectedKopfzeileView;
            if (akziv == null) return;

            ArrayList al = this.ListViewAngebote.KopfzeileViewArrayList;
            if (al == null) return;

            if (al.Contains(akziv) == false) return;

            al.Remove(akziv);
            // The list is handed back to the view after removal, as the add handler does.
            this.ListViewAngebote.KopfzeileViewArrayList = al;
        }

        /// <summary>
        /// Subclasses return the source header for a list entry.
        /// </summary>
        protected virtual Kopfzeile GetKopfzeile(KopfzeileItemView kziv)
        {
            // The base gives no header; AngebotAuftragserstellungControl overrides this to load
            // the quote.
            return null;
        }

	}

	/// <summary>
	/// Quote variant: fills Kopfzeilen with the quote view list and supplies each source as an
	/// AngebotKopfzeile.
	/// </summary>
	public class AngebotAuftragserstellungControl: AuftragserstellungControl
	{
        public AngebotAuftragserstellungControl():base(null)
        {
            InitializeComponent();
        }
        public AngebotAuftragserstellungControl(FirmenDaten fd):base(fd)
        {
            //
            // Required for Windows.Forms Class Composition Designer support
            //
            InitializeComponent();
        }

        public override void InitViewLists()
        {
            if (this.DesignMode)
                return;

            Kontakt.KontaktItemView kiv = Kontakt.KontaktItemView.KeineAdresse;

            // Kopfzeilen has to be filled before base.InitViewLists hands it to the text boxes.
            // Swapping the two calls would hand over the previous list.
            Kopfzeilen = _FirmenDaten.AngebotViewList(kiv, false);
            base.InitViewLists();
        }

        private void InitializeComponent()
        {
        }

        protected override Kopfzeile GetKopfzeile(KopfzeileItemView kziv)
        {
            // Each call builds a new header and loads it from the list entry.
            AngebotKopfzeile ak = new AngebotKopfzeile(_FirmenDaten,false);
            // Loads the header data for the entry, using the company's constants.
            ak.Refresh(kziv,_FirmenDaten.Konstanten);
            return ak;
        }
	}
}
