using System;
using System.Windows.Forms;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Firmendaten;
using DAL.Kontakt;
using DAL.Kontakt.Forms;

namespace DAL.Auftrag.Forms
{
	/// <summary>
	/// The document editing screen for one Kopfzeilenart (Angebote.Bearbeitung,
	/// Aufträge.Bearbeitung, Materialerfassung.Bearbeitung, Bestellwesen.Bearbeitung): the choice
	/// of customer (supplier for purchase orders) and header, or a new one (Maske3), then the
	/// header mask (Maske2) and the positions mask (Maske1) of the kind.
	/// </summary>
	public class AuftragControl : ControlBaseFirmenDaten
	{
		/// <summary> The header worked on; null before one is chosen </summary>
		public Kopfzeile _AktuelleKopfzeile = null;
		/// <summary> The currency of the collective invoice being built; Guid.Empty for none </summary>
		public Guid _AktuelleSammelrechnungWährungID = Guid.Empty;
		public readonly Kopfzeilenart Kopfzeilenart;

		private Control _CurrentMaskeControl = null;
		private readonly Panel Auswahl = new Panel();
		private readonly TextBoxKontakt TextBoxKunde = new TextBoxKontakt();
		private readonly KopfzeileListView Kopfzeilen = new KopfzeileListView();
		private readonly Kopfzeile2Control Kopfzeilenmaske = null;
		private readonly PositionszeilenControl Positionsmaske;

		public AuftragControl(FirmenDaten fd, Kopfzeilenart Kopfzeilenart) : base(fd)
		{
			this.Kopfzeilenart = Kopfzeilenart;
			switch(Kopfzeilenart)
			{
				case Kopfzeilenart.Angebot:
					HeaderText = "Angebote";
					Kopfzeilenmaske = new AngebotKopfzeile2Control();
					Positionsmaske = new AngebotsPositionszeilenControl();
					break;
				case Kopfzeilenart.Bestellung:
					HeaderText = "Bestellungen";
					Kopfzeilenmaske = new BestellKopfzeile2Control();
					Positionsmaske = new BestellPositionszeilenControl();
					break;
				case Kopfzeilenart.Materialschein:
					HeaderText = "Materialerfassung";
					Positionsmaske = new MaterialPositionszeilenControl();
					break;
				default:
					HeaderText = "Aufträge";
					Kopfzeilenmaske = new AuftragKopfzeile2Control();
					Positionsmaske = new AuftragsPositionszeilenControl();
					break;
			}

			Label LabelKunde = new Label();
			LabelKunde.Text = Kopfzeilenart == Kopfzeilenart.Bestellung ? "Lieferant" : "Kunde";
			LabelKunde.Location = new System.Drawing.Point(8, 11);
			TextBoxKunde.Location = new System.Drawing.Point(110, 8);
			TextBoxKunde.KontaktChanged += new EventHandler(Kunde_Changed);
			Kopfzeilen.Location = new System.Drawing.Point(8, 40);
			Kopfzeilen.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			Kopfzeilen.Size = new System.Drawing.Size(600, 400);
			Kopfzeilen.DALItemDblClick += new EventHandler(Kopfzeile_DblClick);
			Auswahl.Dock = DockStyle.Fill;
			Auswahl.Controls.AddRange(new Control[] { LabelKunde, TextBoxKunde, Kopfzeilen });
			Controls.Add(Auswahl);
			foreach(ControlBase Maske in new ControlBase[] { Kopfzeilenmaske, Positionsmaske })
				if(Maske != null)
				{
					Maske.Dock = DockStyle.Fill;
					Maske.Visible = false;
					Controls.Add(Maske);
				}
			if(Kopfzeilenmaske != null)
				Kopfzeilenmaske.Anmelden(this);
			Positionsmaske.Anmelden(this);
			_CurrentMaskeControl = Auswahl;

			AddMenuItem("Neu", new EventHandler(Neu_Click), Shortcut.F2);
			AddMenuItem("Bearbeiten", new EventHandler(Kopfzeile_DblClick), Shortcut.F3);
		}

		/// <summary> The mask shown </summary>
		public Control CurrentMaskeControl
		{
			get { return _CurrentMaskeControl; }
		}

		public override void InitViewLists()
		{
			TextBoxKunde.KontaktViewList = Kopfzeilenart == Kopfzeilenart.Bestellung ? _FirmenDaten.LieferantenViewList : _FirmenDaten.KundenViewList;
			Kunde_Changed(this, EventArgs.Empty);
		}

		/// <summary> The headers of the chosen customer, of every customer while none is chosen </summary>
		private void Kunde_Changed(object sender, EventArgs e)
		{
			KontaktItemView Kunde = TextBoxKunde.KontaktView == null ? KontaktItemView.AlleAdressen : TextBoxKunde.KontaktView;
			Kopfzeilen.KopfzeileViewList = new KopfzeileViewList(_FirmenDaten.Database.ServerConnection, _FirmenDaten.Tabellennamen, Kopfzeilenart,
				Kunde == KontaktItemView.AlleAdressen ? Guid.Empty : Kunde.ID, Guid.Empty);
		}

		private Kopfzeile NeueKopfzeile()
		{
			switch(Kopfzeilenart)
			{
				case Kopfzeilenart.Angebot: return new AngebotKopfzeile(_FirmenDaten, false);
				case Kopfzeilenart.Bestellung: return new BestellKopfzeile(_FirmenDaten);
				case Kopfzeilenart.Materialschein: return new MaterialerfassungKopfzeile(_FirmenDaten);
				default: return new AuftragKopfzeile(_FirmenDaten, false);
			}
		}

		/// <summary> A new header for the chosen customer, saved at once, then its header mask </summary>
		private void Neu_Click(object sender, EventArgs e)
		{
			if(TextBoxKunde.KontaktView == null || TextBoxKunde.KontaktView.ID == Guid.Empty)
			{
				MessageBox.Show("Bitte zuerst den " + (Kopfzeilenart == Kopfzeilenart.Bestellung ? "Lieferanten" : "Kunden") + " wählen.", HeaderText);
				return;
			}
			Kontakt.Kontakt Kunde = new Kontakt.Kontakt(_FirmenDaten);
			Kunde.Refresh(TextBoxKunde.KontaktView.ID);
			_AktuelleKopfzeile = NeueKopfzeile();
			_AktuelleKopfzeile.New(Kunde);
			_AktuelleKopfzeile.Update();
			SwitchTo(Kopfzeilenmaske == null ? AuftragMaske.Maske1 : AuftragMaske.Maske2);
		}

		/// <summary> The chosen header in its header mask </summary>
		private void Kopfzeile_DblClick(object sender, EventArgs e)
		{
			if(Kopfzeilen.SelectedKopfzeileView == null)
				return;
			_AktuelleKopfzeile = NeueKopfzeile();
			_AktuelleKopfzeile.Refresh(Kopfzeilen.SelectedKopfzeileView, _FirmenDaten.Konstanten);
			SwitchTo(Kopfzeilenmaske == null ? AuftragMaske.Maske1 : AuftragMaske.Maske2);
		}

		/// <summary> Shows the mask; the choice of headers is read again </summary>
		public void SwitchTo(AuftragMaske Maske)
		{
			if(Maske == AuftragMaske.Maske1)
				_CurrentMaskeControl = Positionsmaske;
			else if(Maske == AuftragMaske.Maske2 && Kopfzeilenmaske != null)
				_CurrentMaskeControl = Kopfzeilenmaske;
			else
			{
				_CurrentMaskeControl = Auswahl;
				Kunde_Changed(this, EventArgs.Empty);
			}
			foreach(Control c in Controls)
				c.Visible = c == _CurrentMaskeControl;
			ControlBase Neu = _CurrentMaskeControl as ControlBase;
			if(Neu != null)
			{
				Neu.InitViewLists();
				Neu.BindToData();
				Neu.UpdateView();
			}
			MergeMenu(Neu);
		}
	}
}
