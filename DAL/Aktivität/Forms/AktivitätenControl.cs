using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Firmendaten;
using DAL.Kontakt;
using DAL.Kontakt.Forms;

namespace DAL.Aktivität.Forms
{
	public delegate void AktivitätSelectedEventHandler(object sender, EventArgs e);

	/// <summary>
	/// The activities screen (Aktivitätenverwaltung): the activities of the company's filter
	/// (Benutzerfilter) as a list, and the chosen one to edit. Choosing an activity raises
	/// AktivitätSelected with AktivitätEventArgs.
	/// </summary>
	public class AktivitätenControl : ControlBaseFirmenDaten
	{
		public event AktivitätSelectedEventHandler AktivitätSelected;

		private System.Windows.Forms.Panel Panel;
		private System.Windows.Forms.Label LabelDatum;
		private System.Windows.Forms.Label LabelKontakt;
		private System.Windows.Forms.Label LabelText;
		private System.Windows.Forms.DateTimePicker DateTimePickerDatum;
		private DAL.Kontakt.Forms.TextBoxKontakt TextBoxKontakt;
		private System.Windows.Forms.TextBox TextBoxText;
		private DAL.Aktivität.Forms.AktivitätListView ListViewAktivitäten;

		/// <summary> The activity being edited; Empty when none is chosen or new </summary>
		private Aktivität _Aktivität = null;
		private AktivitätViewList _AktivitätViewList = null;
		/// <summary> The position of the chosen activity in the list; -1 for none </summary>
		private int _Index = -1;
		/// <summary> Set while the screen selects a row itself, so the list's selection event is ignored </summary>
		private bool _Auswahl = false;

		public AktivitätenControl() : base(null)
		{
			InitializeComponent();
		}

		public AktivitätenControl(FirmenDaten fd) : base(fd)
		{
			InitializeComponent();
			_Aktivität = new Aktivität(fd.Database.ServerConnection, fd.Tabellennamen);
			AddMenuItem("Neue Aktivität", new EventHandler(New_Click), Shortcut.F2);
			AddMenuItem("Speichern", new EventHandler(Save_Click), Shortcut.CtrlS);
			AddMenuItem("Löschen", new EventHandler(Delete_Click), Shortcut.F7);
		}

		override public void InitViewLists()
		{
			if(DesignMode || _FirmenDaten == null)
				return;
			TextBoxKontakt.KontaktViewList = _FirmenDaten.KontaktViewList;
			ListeLaden(Guid.Empty);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support
		/// </summary>
		private void InitializeComponent()
		{
			this.Panel = new System.Windows.Forms.Panel();
			this.LabelDatum = new System.Windows.Forms.Label();
			this.LabelKontakt = new System.Windows.Forms.Label();
			this.LabelText = new System.Windows.Forms.Label();
			this.DateTimePickerDatum = new System.Windows.Forms.DateTimePicker();
			this.TextBoxKontakt = new DAL.Kontakt.Forms.TextBoxKontakt();
			this.TextBoxText = new System.Windows.Forms.TextBox();
			this.ListViewAktivitäten = new DAL.Aktivität.Forms.AktivitätListView();
			this.Panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// Panel
			// 
			this.Panel.Controls.AddRange(new System.Windows.Forms.Control[] {
																				this.LabelDatum,
																				this.DateTimePickerDatum,
																				this.LabelKontakt,
																				this.TextBoxKontakt,
																				this.LabelText,
																				this.TextBoxText});
			this.Panel.Dock = System.Windows.Forms.DockStyle.Top;
			this.Panel.Name = "Panel";
			this.Panel.Size = new System.Drawing.Size(640, 136);
			this.Panel.TabIndex = 0;
			// 
			// LabelDatum
			// 
			this.LabelDatum.Location = new System.Drawing.Point(8, 8);
			this.LabelDatum.Name = "LabelDatum";
			this.LabelDatum.Size = new System.Drawing.Size(80, 23);
			this.LabelDatum.TabIndex = 0;
			this.LabelDatum.Text = "Datum";
			// 
			// DateTimePickerDatum
			// 
			this.DateTimePickerDatum.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.DateTimePickerDatum.Location = new System.Drawing.Point(96, 8);
			this.DateTimePickerDatum.Name = "DateTimePickerDatum";
			this.DateTimePickerDatum.Size = new System.Drawing.Size(120, 22);
			this.DateTimePickerDatum.TabIndex = 1;
			// 
			// LabelKontakt
			// 
			this.LabelKontakt.Location = new System.Drawing.Point(232, 8);
			this.LabelKontakt.Name = "LabelKontakt";
			this.LabelKontakt.Size = new System.Drawing.Size(64, 23);
			this.LabelKontakt.TabIndex = 2;
			this.LabelKontakt.Text = "Kontakt";
			// 
			// TextBoxKontakt
			// 
			this.TextBoxKontakt.DefaultValue = null;
			this.TextBoxKontakt.Location = new System.Drawing.Point(304, 8);
			this.TextBoxKontakt.Name = "TextBoxKontakt";
			this.TextBoxKontakt.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.Nummer;
			this.TextBoxKontakt.Size = new System.Drawing.Size(96, 22);
			this.TextBoxKontakt.TabIndex = 3;
			this.TextBoxKontakt.Text = "";
			// 
			// LabelText
			// 
			this.LabelText.Location = new System.Drawing.Point(8, 40);
			this.LabelText.Name = "LabelText";
			this.LabelText.Size = new System.Drawing.Size(80, 23);
			this.LabelText.TabIndex = 4;
			this.LabelText.Text = "Text";
			// 
			// TextBoxText
			// 
			this.TextBoxText.Location = new System.Drawing.Point(96, 40);
			this.TextBoxText.Multiline = true;
			this.TextBoxText.Name = "TextBoxText";
			this.TextBoxText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.TextBoxText.Size = new System.Drawing.Size(536, 88);
			this.TextBoxText.TabIndex = 5;
			this.TextBoxText.Text = "";
			// 
			// ListViewAktivitäten
			// 
			this.ListViewAktivitäten.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ListViewAktivitäten.Name = "ListViewAktivitäten";
			this.ListViewAktivitäten.TabIndex = 6;
			this.ListViewAktivitäten.SelectedIndexChanged += new System.EventHandler(this.ListViewAktivitäten_SelectedIndexChanged);
			// 
			// AktivitätenControl
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.ListViewAktivitäten,
																		  this.Panel});
			this.HeaderText = "Aktivitäten";
			this.Name = "AktivitätenControl";
			this.Size = new System.Drawing.Size(640, 400);
			this.Panel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Liste

		/// <summary> Reads the activities of the company's filter again and chooses the one with this ID, if it is listed </summary>
		private void ListeLaden(Guid ID)
		{
			KontaktItemView Filter = _FirmenDaten.Benutzerfilter;
			_AktivitätViewList = new AktivitätViewList(_FirmenDaten.Database.ServerConnection, _FirmenDaten.Tabellennamen, Filter);
			_Auswahl = true;
			try { ListViewAktivitäten.AktivitätViewList = _AktivitätViewList; }
			finally { _Auswahl = false; }
			_Index = -1;
			int i = _AktivitätViewList.IndexOf(ID);
			if(i >= 0)
				Auswählen(i);
		}

		/// <summary> Chooses the activity at this position of the list, shows it and raises AktivitätSelected </summary>
		private void Auswählen(int Index)
		{
			if(_AktivitätViewList == null || Index < 0 || Index >= _AktivitätViewList.Count)
				return;
			_Index = Index;
			_Auswahl = true;
			try { ListViewAktivitäten.SelectedItem = Index; }
			finally { _Auswahl = false; }
			AktivitätItemView v = (AktivitätItemView)_AktivitätViewList[Index];
			_Aktivität.Refresh(v.ID);
			Anzeigen();
			if(AktivitätSelected != null)
				AktivitätSelected(this, new AktivitätEventArgs(v.KontaktID, v.Datum, v.BenutzerMatchcode, v.Text));
		}

		private void ListViewAktivitäten_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(_Auswahl || _AktivitätViewList == null)
				return;
			AktivitätItemView v = ListViewAktivitäten.SelectedAktivitätView;
			if(v != null)
				Auswählen(_AktivitätViewList.IndexOf(v.ID));
		}

		/// <summary> Chooses the next activity of the list (the first if none is chosen) </summary>
		public void ExternForwardActivity_Click(object sender, EventArgs e)
		{
			if(_AktivitätViewList == null)
				InitViewLists();
			if(_Index + 1 < _AktivitätViewList.Count)
				Auswählen(_Index + 1);
		}

		/// <summary> Chooses the previous activity of the list (the last if none is chosen) </summary>
		public void ExternBackwardActivity_Click(object sender, EventArgs e)
		{
			if(_AktivitätViewList == null)
				InitViewLists();
			if(_Index < 0)
				Auswählen(_AktivitätViewList.Count - 1);
			else if(_Index > 0)
				Auswählen(_Index - 1);
		}

		#endregion

		#region Bearbeiten

		/// <summary> Shows the activity being edited in the fields; empties them when there is none </summary>
		private void Anzeigen()
		{
			if(_Aktivität.Empty)
			{
				DateTimePickerDatum.Value = DateTime.Today;
				TextBoxKontakt.KontaktView = null;
				TextBoxText.Text = "";
				return;
			}
			AktivitätItem ai = (AktivitätItem)_Aktivität;
			DateTimePickerDatum.Value = ai.Datum;
			KontaktItemView Kontakt = null;
			if(ai.KontaktID != Guid.Empty && TextBoxKontakt.KontaktViewList != null)
			{
				Kontakt = TextBoxKontakt.KontaktViewList[ai.KontaktID];
				if(Kontakt == KontaktItemView.KeineAdresse)
					Kontakt = null;
			}
			TextBoxKontakt.KontaktView = Kontakt;
			TextBoxText.Text = ai.Text;
		}

		/// <summary> Starts a new activity of today, entered by the user </summary>
		private void New_Click(object sender, EventArgs e)
		{
			_Aktivität.New(Guid.Empty, _FirmenDaten.Benutzer.ID);
			_Index = -1;
			_Auswahl = true;
			try { ListViewAktivitäten.SelectedItem = -1; }
			finally { _Auswahl = false; }
			Anzeigen();
			TextBoxKontakt.Focus();
		}

		/// <summary> Saves the activity shown; a new one if none is chosen </summary>
		private void Save_Click(object sender, EventArgs e)
		{
			KontaktItemView Kontakt = TextBoxKontakt.KontaktView;
			if(Kontakt == null || Kontakt.ID == Guid.Empty || Kontakt == KontaktItemView.AlleAdressen)
			{
				MessageBox.Show("Bitte einen Kontakt angeben.", HeaderText);
				TextBoxKontakt.Focus();
				return;
			}
			if(_Aktivität.Empty)
				_Aktivität.New(Guid.Empty, _FirmenDaten.Benutzer.ID);
			AktivitätItem ai = (AktivitätItem)_Aktivität;
			if(ai.Datum != DateTimePickerDatum.Value.Date)
				ai.Datum = DateTimePickerDatum.Value.Date;
			if(ai.KontaktID != Kontakt.ID)
				ai.KontaktID = Kontakt.ID;
			if(ai.Text != TextBoxText.Text)
				ai.Text = TextBoxText.Text;
			_Aktivität.Update();
			ListeLaden(ai.ID);
		}

		/// <summary> Deletes the chosen activity after a question </summary>
		private void Delete_Click(object sender, EventArgs e)
		{
			if(_Aktivität.Empty)
			{
				MessageBox.Show("Bitte zuerst eine Aktivität wählen.", HeaderText);
				return;
			}
			if(MessageBox.Show("Aktivität vom " + DateTimePickerDatum.Value.ToShortDateString() + " löschen?", "Aktivität löschen",
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			_Aktivität.Delete();
			Anzeigen();
			ListeLaden(Guid.Empty);
		}

		#endregion
	}
}
