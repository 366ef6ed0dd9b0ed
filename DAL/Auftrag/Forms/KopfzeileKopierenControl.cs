/*
 * A control for copying an order or quotation header from a source customer to a target customer,
 * or for archiving the selected live header. Two joined contact box pairs hold the source and
 * target customers. Changing the source customer or the archive checkbox reloads the header list
 * through UpdateKopfzeilen, filtered by the source customer and the archive flag. InitViewLists
 * assigns the customer lists that the header-change handler searches. Copy and Archivieren are
 * menu actions registered in the constructor, and each reports its result in a label.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Teslab.AutoScalePanel;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Kontakt;
using DAL.Kontakt.Forms;
using DAL.Firmendaten;
using DAL.Stammdaten;

namespace DAL.Auftrag.Forms {
	/// <summary>
	/// Copies an order or quotation header to another customer. The header kind is fixed per
	/// instance by the constructor.
	/// </summary>
	public class KopfzeileKopierenControl : ControlBaseFirmenDaten {
		protected AutoScalePanel Panel;
		protected Label LabelKundennummer1;
		protected Label LabelLabelKundennummer;
		protected TextBoxKontakt TextBoxKundennummerVon;
		protected TextBoxKontakt TextBoxKundennummerNach;
		protected Label LabelKundeninfoVon;
		protected Label LabelKopfzeilenart;
		protected Label LabelKundeninfoNach;
		private Label LabelKopierenNach;
		protected Label LabelNeueKopfzeilennummer;
		protected Label LabelNeueNummer;
		protected CheckBox CheckBoxVomArchiv;
		protected Label LabelMatchcode;
		protected TextBoxKontakt TextBoxMatchcodeVon;
		protected TextBoxKopfzeile TextBoxKopfzeile;
		protected Label LabelMatchcode1;
		protected TextBoxKontakt TextBoxMatchcodeNach;
		protected Label LabelArchivierteAufträge;
		protected Label LabelArchivierteAufträge1;
		
		protected JoinedKontaktTextBoxes KontaktTextBoxesVon;
		protected JoinedKontaktTextBoxes KontaktTextBoxesNach;
		
		/// <summary>
		/// Selects which view list is loaded and which archive kind Copy reads from. Only Auftrag
		/// and Angebot have switch cases, so any other kind leaves the header box with a null list.
		/// </summary>
		private Kopfzeilenart _Kopfzeilenart;
		
		/// <summary>
		/// This constructor is for the designer only. It has no company data, and neither the menu
		/// items nor the joined contact boxes are set up.
		/// </summary>
		public KopfzeileKopierenControl() : base(null) {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		
		/// <summary>
		/// The parameter has the same name as the field, so the assignment needs the this.
		/// qualifier.
		/// </summary>
		public KopfzeileKopierenControl(FirmenDaten fd, Kopfzeilenart _Kopfzeilenart) : base(fd) {
			this._Kopfzeilenart = _Kopfzeilenart;
			
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// The pairs are built after InitializeComponent because the boxes and labels they join
			// exist only once it has run.
			KontaktTextBoxesVon = new JoinedKontaktTextBoxes(TextBoxKundennummerVon, TextBoxMatchcodeVon, LabelKundeninfoVon);
			KontaktTextBoxesNach = new JoinedKontaktTextBoxes(TextBoxKundennummerNach, TextBoxMatchcodeNach, LabelKundeninfoNach);
			
			AddMenuItem("Kopieren", new EventHandler(Copy), Shortcut.AltF2);
			AddMenuItem("Archivieren", new EventHandler(Archivieren), Shortcut.F6);
			
			// This default is the value Copy checks to tell that no customer was chosen.
			KontaktTextBoxesVon.DefaultValue = KontaktItemView.KeineAdresse;
			KontaktTextBoxesNach.DefaultValue = KontaktItemView.KeineAdresse;
			// Only the source pair is watched, because only the source customer decides which
			// headers are listed.
			KontaktTextBoxesVon.KontaktChanged += new EventHandler(KontaktTextBoxesVon_KontaktChanged);
		}

		public override void InitViewLists()
		{
			// In the designer there is no company data to read the lists from.
			if (DesignMode) return;
			
			KontaktTextBoxesVon.KontaktViewList = _FirmenDaten.KundenViewList;
			KontaktTextBoxesNach.KontaktViewList = _FirmenDaten.KundenViewList;
			
			KopfzeileViewList kzvl = null;
			
			switch (_Kopfzeilenart)
			{
				case Kopfzeilenart.Auftrag:
					// The list starts with headers of all customers. Choosing a source customer
					// narrows it in UpdateKopfzeilen.
					kzvl = _FirmenDaten.AuftragViewList(KontaktItemView.AlleAdressen, CheckBoxVomArchiv.Checked);
					break;
				case Kopfzeilenart.Angebot:
					kzvl = _FirmenDaten.AngebotViewList(KontaktItemView.AlleAdressen, CheckBoxVomArchiv.Checked);
					break;
			}
			this.TextBoxKopfzeile.KopfzeileViewList = kzvl;
		}
		
		private void InitializeComponent() {
			this.TextBoxKopfzeile = new TextBoxKopfzeile();
			this.TextBoxKundennummerVon = new TextBoxKontakt();
			this.LabelLabelKundennummer = new System.Windows.Forms.Label();
			this.LabelKopfzeilenart = new System.Windows.Forms.Label();
			Panel = new Teslab.AutoScalePanel.AutoScalePanel();
			this.LabelArchivierteAufträge = new System.Windows.Forms.Label();
			this.LabelArchivierteAufträge1 = new System.Windows.Forms.Label();
			this.LabelKundeninfoNach = new System.Windows.Forms.Label();
			this.CheckBoxVomArchiv = new System.Windows.Forms.CheckBox();
			this.LabelKundeninfoVon = new System.Windows.Forms.Label();
			this.LabelKopierenNach = new System.Windows.Forms.Label();
			this.LabelKundennummer1 = new System.Windows.Forms.Label();
			this.TextBoxKundennummerNach = new TextBoxKontakt();
			this.LabelNeueKopfzeilennummer = new System.Windows.Forms.Label();
			this.LabelNeueNummer = new System.Windows.Forms.Label();
			this.TextBoxMatchcodeVon = new TextBoxKontakt();
			this.LabelMatchcode = new System.Windows.Forms.Label();
			this.LabelMatchcode1 = new System.Windows.Forms.Label();
			this.TextBoxMatchcodeNach = new TextBoxKontakt();
			Panel.SuspendLayout();
			this.SuspendLayout();
			//
			// TextBoxKopfzeile
			//
			this.TextBoxKopfzeile.KopfzeileItemView = null;
			this.TextBoxKopfzeile.Location = new System.Drawing.Point(200, 56);
			this.TextBoxKopfzeile.MaxLength = 6;
			this.TextBoxKopfzeile.Name = "TextBoxKopfzeile";
			this.TextBoxKopfzeile.Size = new System.Drawing.Size(152, 22);
			this.TextBoxKopfzeile.TabIndex = 3;
			this.TextBoxKopfzeile.Text = "0";
			this.TextBoxKopfzeile.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TextBoxKopfzeile.Verwaltungsnummer = 0;
			this.TextBoxKopfzeile.KopfzeileChanged += new EventHandler(TextBoxKopfzeile_KopfzeileChanged);
			//
			// TextBoxKundennummerVon
			//
			this.TextBoxKundennummerVon.DefaultValue = null;
			this.TextBoxKundennummerVon.KontaktView = null;
			this.TextBoxKundennummerVon.Location = new System.Drawing.Point(200, 8);
			this.TextBoxKundennummerVon.MaxLength = 6;
			this.TextBoxKundennummerVon.Name = "TextBoxKundennummerVon";
			this.TextBoxKundennummerVon.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.Nummer;
			this.TextBoxKundennummerVon.Size = new System.Drawing.Size(152, 22);
			this.TextBoxKundennummerVon.TabIndex = 1;
			this.TextBoxKundennummerVon.Text = "";
			this.TextBoxKundennummerVon.TextAlign = HorizontalAlignment.Right;
			//
			// LabelLabelKundennummer
			//
			this.LabelLabelKundennummer.Location = new System.Drawing.Point(8, 8);
			this.LabelLabelKundennummer.Name = "LabelLabelKundennummer";
			this.LabelLabelKundennummer.Size = new System.Drawing.Size(152, 21);
			this.LabelLabelKundennummer.TabIndex = 4;
			this.LabelLabelKundennummer.Text = "Kundennummer";
			//
			// LabelKopfzeilenart
			//
			this.LabelKopfzeilenart.Location = new System.Drawing.Point(8, 56);
			this.LabelKopfzeilenart.Name = "LabelKopfzeilenart";
			this.LabelKopfzeilenart.Size = new System.Drawing.Size(152, 21);
			this.LabelKopfzeilenart.TabIndex = 4;
			this.LabelKopfzeilenart.Text = "Kopfzeile";
			//
			// Panel
			//
			Panel.Controls.AddRange(new Control[]{
				LabelArchivierteAufträge,
				LabelArchivierteAufträge1,
				LabelKundeninfoNach,
				CheckBoxVomArchiv,
				LabelKundeninfoVon,
				LabelKopierenNach,
				this.TextBoxKopfzeile,
				this.TextBoxKundennummerVon,
				this.LabelLabelKundennummer,
				this.LabelKopfzeilenart,
				LabelKundennummer1,
				this.TextBoxKundennummerNach,
				this.LabelNeueKopfzeilennummer,
				this.LabelNeueNummer,
				this.TextBoxMatchcodeVon,
				this.LabelMatchcode,
				this.LabelMatchcode1,
				this.TextBoxMatchcodeNach
			});
			Panel.Dock = DockStyle.Fill;
			Panel.Name = "Panel";
			Panel.Size = new System.Drawing.Size(880, 240);
			Panel.TabIndex = 0;
			//
			// LabelArchivierteAufträge
			//
			this.LabelArchivierteAufträge.Location = new System.Drawing.Point(280, 208);
			this.LabelArchivierteAufträge.Name = "LabelArchivierteAufträge";
			this.LabelArchivierteAufträge.Size = new System.Drawing.Size(72, 23);
			this.LabelArchivierteAufträge.TabIndex = 12;
			this.LabelArchivierteAufträge.Text = "0";
			this.LabelArchivierteAufträge.TextAlign = System.Drawing.ContentAlignment.TopRight;
			//
			// LabelArchivierteAufträge1
			//
			this.LabelArchivierteAufträge1.Location = new System.Drawing.Point(8, 208);
			this.LabelArchivierteAufträge1.Name = "LabelArchivierteAufträge1";
			this.LabelArchivierteAufträge1.Size = new System.Drawing.Size(248, 23);
			this.LabelArchivierteAufträge1.TabIndex = 11;
			this.LabelArchivierteAufträge1.Text = "Archivierte Aufträge";
			//
			// LabelKundeninfoNach
			//
			this.LabelKundeninfoNach.Location = new System.Drawing.Point(376, 128);
			this.LabelKundeninfoNach.Name = "LabelKundeninfoNach";
			this.LabelKundeninfoNach.Size = new System.Drawing.Size(496, 48);
			this.LabelKundeninfoNach.TabIndex = 8;
			this.LabelKundeninfoNach.Text = "Kundeninfo";
			//
			// CheckBoxVomArchiv
			//
			this.CheckBoxVomArchiv.Location = new System.Drawing.Point(376, 56);
			this.CheckBoxVomArchiv.Name = "CheckBoxVomArchiv";
			this.CheckBoxVomArchiv.Size = new System.Drawing.Size(496, 24);
			this.CheckBoxVomArchiv.TabIndex = 6;
			this.CheckBoxVomArchiv.Text = "Vom Archiv kopieren";
			this.CheckBoxVomArchiv.CheckedChanged += new System.EventHandler(this.CheckBoxVomArchiv_CheckedChanged);
			//
			// LabelKundeninfoVon
			//
			this.LabelKundeninfoVon.Location = new System.Drawing.Point(376, 8);
			this.LabelKundeninfoVon.Name = "LabelKundeninfoVon";
			this.LabelKundeninfoVon.Size = new System.Drawing.Size(496, 48);
			this.LabelKundeninfoVon.TabIndex = 8;
			this.LabelKundeninfoVon.Text = "Kundeninfo";
			//
			// LabelKopierenNach
			//
			this.LabelKopierenNach.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.LabelKopierenNach.Location = new System.Drawing.Point(8, 104);
			this.LabelKopierenNach.Name = "LabelKopierenNach";
			this.LabelKopierenNach.Size = new System.Drawing.Size(344, 23);
			this.LabelKopierenNach.TabIndex = 7;
			this.LabelKopierenNach.Text = "Kopieren nach";
			//
			// LabelKundennummer1
			//
			this.LabelKundennummer1.Location = new System.Drawing.Point(8, 128);
			this.LabelKundennummer1.Name = "LabelKundennummer1";
			this.LabelKundennummer1.Size = new System.Drawing.Size(152, 21);
			this.LabelKundennummer1.TabIndex = 4;
			this.LabelKundennummer1.Text = "Kundennummer";
			//
			// TextBoxKundennummerNach
			//
			this.TextBoxKundennummerNach.DefaultValue = null;
			this.TextBoxKundennummerNach.KontaktView = null;
			this.TextBoxKundennummerNach.Location = new System.Drawing.Point(200, 128);
			this.TextBoxKundennummerNach.MaxLength = 6;
			this.TextBoxKundennummerNach.Name = "TextBoxKundennummerNach";
			this.TextBoxKundennummerNach.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.Nummer;
			this.TextBoxKundennummerNach.Size = new System.Drawing.Size(152, 22);
			this.TextBoxKundennummerNach.TabIndex = 4;
			this.TextBoxKundennummerNach.Text = "";
			this.TextBoxKundennummerNach.TextAlign = HorizontalAlignment.Right;
			//
			// LabelNeueKopfzeilennummer
			//
			this.LabelNeueKopfzeilennummer.Location = new System.Drawing.Point(8, 176);
			this.LabelNeueKopfzeilennummer.Name = "LabelNeueKopfzeilennummer";
			this.LabelNeueKopfzeilennummer.Size = new System.Drawing.Size(248, 21);
			this.LabelNeueKopfzeilennummer.TabIndex = 4;
			this.LabelNeueKopfzeilennummer.Text = "Neue Kopfzeilennummer";
			//
			// LabelNeueNummer
			//
			this.LabelNeueNummer.Location = new System.Drawing.Point(280, 176);
			this.LabelNeueNummer.Name = "LabelNeueNummer";
			this.LabelNeueNummer.Size = new System.Drawing.Size(72, 21);
			this.LabelNeueNummer.TabIndex = 4;
			this.LabelNeueNummer.Text = "0";
			this.LabelNeueNummer.TextAlign = System.Drawing.ContentAlignment.TopRight;
			//
			// TextBoxMatchcodeVon
			//
			this.TextBoxMatchcodeVon.CharacterCasing = CharacterCasing.Upper;
			this.TextBoxMatchcodeVon.DefaultValue = null;
			this.TextBoxMatchcodeVon.KontaktView = null;
			this.TextBoxMatchcodeVon.Location = new System.Drawing.Point(200, 32);
			this.TextBoxMatchcodeVon.MaxLength = 10;
			this.TextBoxMatchcodeVon.Name = "TextBoxMatchcodeVon";
			this.TextBoxMatchcodeVon.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.Matchcode;
			this.TextBoxMatchcodeVon.Size = new System.Drawing.Size(152, 22);
			this.TextBoxMatchcodeVon.TabIndex = 2;
			this.TextBoxMatchcodeVon.Text = "";
			//
			// LabelMatchcode
			//
			this.LabelMatchcode.Location = new System.Drawing.Point(8, 32);
			this.LabelMatchcode.Name = "LabelMatchcode";
			this.LabelMatchcode.Size = new System.Drawing.Size(152, 21);
			this.LabelMatchcode.TabIndex = 4;
			this.LabelMatchcode.Text = "Matchcode";
			//
			// LabelMatchcode1
			//
			this.LabelMatchcode1.Location = new System.Drawing.Point(8, 152);
			this.LabelMatchcode1.Name = "LabelMatchcode1";
			this.LabelMatchcode1.Size = new System.Drawing.Size(152, 21);
			this.LabelMatchcode1.TabIndex = 4;
			this.LabelMatchcode1.Text = "Matchcode";
			//
			// TextBoxMatchcodeNach
			//
			this.TextBoxMatchcodeNach.CharacterCasing = CharacterCasing.Upper;
			this.TextBoxMatchcodeNach.DefaultValue = null;
			this.TextBoxMatchcodeNach.KontaktView = null;
			this.TextBoxMatchcodeNach.Location = new System.Drawing.Point(200, 152);
			this.TextBoxMatchcodeNach.MaxLength = 10;
			this.TextBoxMatchcodeNach.Name = "TextBoxMatchcodeNach";
			this.TextBoxMatchcodeNach.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.Matchcode;
			this.TextBoxMatchcodeNach.Size = new System.Drawing.Size(152, 22);
			this.TextBoxMatchcodeNach.TabIndex = 5;
			this.TextBoxMatchcodeNach.Text = "";
			//
			// KopfzeileKopierenControl
			//
			this.Controls.AddRange(new Control[]{
				Panel
			});
			this.HeaderText = "Kopfzeile kopieren";
			this.Name = "KopfzeileKopierenControl";
			this.Size = new System.Drawing.Size(880, 240);
			Panel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void TextBoxKopfzeile_KopfzeileChanged(object sender, System.EventArgs e)
		{
			KopfzeileItemView kziv = this.TextBoxKopfzeile.KopfzeileItemView;
			if (kziv == null) return;
			
			// Picking a header sets the source customer to the customer that header belongs to.
			int i = this.KontaktTextBoxesVon.KontaktViewList.IndexOf(KontaktViewListSortColumns.Nummer, kziv.Kundennummer, true);
			// The customer is looked up by number in the source pair's list, which InitViewLists
			// fills from the customer view list.
			this.KontaktTextBoxesVon.KontaktView = (KontaktItemView)this.KontaktTextBoxesVon.KontaktViewList[i];
		}

		private void UpdateKopfzeilen() {
			KopfzeileViewList kzvl = null;
			
			switch (_Kopfzeilenart)
			{
				case Kopfzeilenart.Auftrag:
					// Unlike InitViewLists, which lists all customers, this filters by the source
					// number box's contact. For example, with a customer chosen and the archive
					// box checked, only that customer's archived orders are listed.
					kzvl = _FirmenDaten.AuftragViewList(this.TextBoxKundennummerVon.KontaktView, CheckBoxVomArchiv.Checked);
					break;
				case Kopfzeilenart.Angebot:
					kzvl = _FirmenDaten.AngebotViewList(this.TextBoxKundennummerVon.KontaktView, CheckBoxVomArchiv.Checked);
					break;
			}
			this.TextBoxKopfzeile.KopfzeileViewList = kzvl;
		}

		private void KontaktTextBoxesVon_KontaktChanged(object sender, System.EventArgs e)
		{
			// Clear the selection first so a header of the previous customer is not kept.
			this.TextBoxKopfzeile.KopfzeileItemView = null;
			UpdateKopfzeilen();
		}

		private void CheckBoxVomArchiv_CheckedChanged(object sender, System.EventArgs e)
		{
			// Toggling switches between the live and archived headers of the current source
			// customer.
			UpdateKopfzeilen();
		}
		
		private void Copy(object sender, System.EventArgs e)
		{
			if (TextBoxKopfzeile.KopfzeileItemView == null) return;
			// KeineAdresse is the default of both contact pairs, so if no source or target
			// customer is chosen nothing is copied.
			if (KontaktTextBoxesVon.KontaktView == KontaktItemView.KeineAdresse) return;
			if (KontaktTextBoxesNach.KontaktView == KontaktItemView.KeineAdresse) return;
			
			// Both kinds start as the control's kind. For an Angebot control with the archive box
			// checked, the copy reads from ArchivAngebot and creates an Angebot.
			Kopfzeilenart kzartVon = _Kopfzeilenart;
			Kopfzeilenart kzartNach = _Kopfzeilenart;
			
			// Only the source kind switches to the archive. The copy is always created as a live
			// header of this control's kind.
			if (CheckBoxVomArchiv.Checked && _Kopfzeilenart == Kopfzeilenart.Angebot)
				kzartVon = Kopfzeilenart.ArchivAngebot;
			if (CheckBoxVomArchiv.Checked && _Kopfzeilenart == Kopfzeilenart.Auftrag)
				kzartVon = Kopfzeilenart.ArchivAuftrag;
			
			// The target customer comes from the number box of the target pair. The returned item
			// view, or null, decides the label text below.
			KopfzeileItemView kziv = Kopfzeile.Copy(_FirmenDaten, TextBoxKopfzeile.KopfzeileItemView, kzartVon, TextBoxKundennummerNach.KontaktView, kzartNach, false);

			// Reload the lists so the new header can be picked.
			InitViewLists();
			
			// "0" means no copy was made, matching the label's initial text.
			LabelNeueNummer.Text = (kziv != null)?kziv.Verwaltungsnummer.ToString():"0";
		}
		
		private void Archivieren(object sender, System.EventArgs e)
		{
			// Only live headers are archived. With the box checked, the selection comes from the
			// archive.
			if (CheckBoxVomArchiv.Checked) return;
			if (TextBoxKopfzeile.KopfzeileItemView == null) return;
			
			// Archiving runs on the company data's server connection and table names. The label
			// shows the value returned by the latest call, not a running total.
			LabelArchivierteAufträge.Text =
				Kopfzeile.Archivieren(_FirmenDaten.Database.ServerConnection, _FirmenDaten.Tabellennamen, TextBoxKopfzeile.KopfzeileItemView, _Kopfzeilenart).ToString();
		}
	}
}
