/*
 * Main window of the program. It loads the menu and navigation-bar definitions from embedded
 * resources and builds one set of screen controls for each company, and it sends menu commands to
 * the matching screen of the company that is current. InitializeApplicationControls fills a
 * FirmaControls set for each company and stores it in FirmenControls under the company's
 * Bezeichnung. InitializeOutlookbar adds one navigation band for each stored set, so it relies on
 * FirmenControls being filled first. ChangeFirma makes one set current in _AktuelleControls, which
 * MenuItem_Click, GetHeaderText and the print commands all read. GetSecurity's one-letter code
 * filters both the toolbar and the band trees.
 */
#region Namespaces

using System;
using System.Collections;
using System.Resources;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Xml.XPath;

using ApplicationBase;
using Teslab.VSNetToolBar;
using Teslab.Outlookbar;

using DAL.Common;
using DAL.Common.Forms;
using DAL.Masterdaten;
using DAL.Stammdaten;
using DAL.Firmendaten;
using DAL.Kontakt.Forms;
using DAL.Artikel.Forms;
using DAL.Konstante.Forms;
using DAL.Textbaustein.Forms;
using DAL.Aktivität.Forms;
using DAL.Einkaufskondition.Forms;
using DAL.Verkaufskondition.Forms;
using DAL.Vertreterprovision.Forms;
using DAL.Rechnungsanschrift.Forms;
using DAL.Auftrag.Forms;
using DAL.Bestellwesen.Forms;
using DAL.Rechnungsjournal.Forms;
using DAL.ImportExport.Forms;
using DAL.Lagerbuchhaltung.Forms;
using DAL.Inventur.Forms;
using DAL.Konfiguration.Forms;
using DAL.Statistik.Forms;
using DAL.Verwaltung.Forms;
using DAL.Berechtigung.Forms;

using DAL.Common.Reports;
#endregion
namespace GalleLin
{
	/// <summary>
	/// The main frame window
	/// </summary>
	public class MainWindow : ApplicationBase.MainWindowFrame
	{
		#region Constructor

		/// <summary>
		/// Only passes through to the base frame. Unlike the other constructor, it loads no icon,
		/// menu or navigation-bar resources.
		/// </summary>
		public MainWindow () : base ()
		{}


		/// <summary>
		/// Hands database, master data and user view to the base frame, then loads the resources
		/// that the menu and the navigation bar are built from.
		/// </summary>
		public MainWindow (DBAL.Database Database, MasterDaten MasterDaten, BenutzerItemView BenutzerItemView) :
			base (Database, MasterDaten, BenutzerItemView)
		{
			string XMLResource = "ML_Soft.MainMenu.xml";
			string MenueIconResource = "ML_Soft.MenuIcons";
			string OutlookbarResource = "ML_Soft.Outlookbar.xml";

			// Icons are resolved against the entry assembly, while both XML streams come from the
			// executing assembly. These are different assemblies when this class is hosted by
			// another executable.
			IconResourceManager = new ResourceManager (MenueIconResource, System.Reflection.Assembly.GetEntryAssembly());
			// The resource names must match the embedded names exactly, including the namespace
			// prefix, or no stream is found.
			MenuXML.Load (System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(XMLResource));
			OutlookBarXML.Load (System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(OutlookbarResource));

		}
		#endregion

		#region Overrides

		/// <summary>
		/// Maps the company's user role to a one-letter code. Anwender gives "D", Adminstrator
		/// gives "A", Geschäftsführer gives "U", and every other role gives "X". The cast requires
		/// that ac is a FirmaControls. The code is given to ApplySecurity on the toolbar and to
		/// CreateTreeViewItems for the bands.
		/// </summary>
		protected override string GetSecurity (ApplicationControls ac)
		{
			FirmaControls Controls = (FirmaControls)ac;
			FirmenDaten fd = Controls.FirmenDaten;

			if (fd.Benutzerrolle == DAL.Berechtigung.Benutzerrolle.Anwender)
				return "D";
			else if (fd.Benutzerrolle == DAL.Berechtigung.Benutzerrolle.Adminstrator)
				return "A";
			else if (fd.Benutzerrolle == DAL.Berechtigung.Benutzerrolle.Geschäftsführer)
				return "U";
			else
				return "X";
		}

		/// <summary>
		/// Reads the company from _AktuelleControls rather than from c, so a current set must
		/// already exist. Example: with a base text "X", company "Nord" and an empty LizenzText,
		/// the result is "X - Nord " with a trailing space.
		/// </summary>
		protected override string GetHeaderText (ControlBase c)
		{
			FirmaControls Controls = (FirmaControls)_AktuelleControls;
			FirmenDaten fd = Controls.FirmenDaten;
			string Bezeichnung = base.GetHeaderText (c) + " - " + fd.Bezeichnung;

			Lizenz l = fd.Lizenz;
			Bezeichnung += " " + l.LizenzText; 

			return Bezeichnung;
		}

		/// <summary>
		/// Builds every screen for company f on the same FirmenDaten and registers the set. For the
		/// Sachbearbeiter role it returns before anything is stored, so that company gets no band
		/// in InitializeOutlookbar and ChangeFirma never finds it.
		/// </summary>
		protected override void InitializeApplicationControls (FirmaItemView f)
		{
			FirmaControls Controls = new FirmaControls ();

			// The company's own table prefix and table names go into FirmenDaten, so all data
			// access for this set uses that company's tables.
			DAL.Common.Tabellennamen tn = new DAL.Common.Tabellennamen (f.TabellenPräfix, f.Adresstabelle,
				f.Artikeltabelle, f.Konstantentabelle, f.Textbausteintabelle);
			Controls.FirmenDaten = new FirmenDaten(_Database, f, tn, _MasterDaten, _BenutzerItemView.Benutzername);

			if (Controls.FirmenDaten.Benutzerrolle == DAL.Berechtigung.Benutzerrolle.Sachbearbeiter)
				return;

			// Runs before any screen is created and may show message boxes during startup, once
			// for each company that has pending orders.
			DatenbankBereinigen (Controls.FirmenDaten);

			// Each key gets its own instance. AuftragControl is created four times, with Angebot,
			// Auftrag, Materialschein and Bestellung as the header type, so one class serves four
			// separate screens.
			Controls[FirmaControl.Kontakte] = new KontakteControl (Controls.FirmenDaten);
			Controls[FirmaControl.Konstanten] = new KonstanteControl (Controls.FirmenDaten);
			Controls[FirmaControl.Konstantenliste] = new KonstanteDruckControl (Controls.FirmenDaten);
			Controls[FirmaControl.Berechtigungen] = new BerechtigungenControl (Controls.FirmenDaten);
			Controls[FirmaControl.Textbausteine] = new TextbausteinControl (Controls.FirmenDaten); 
			Controls[FirmaControl.Artikel] = new ArtikelControl (Controls.FirmenDaten);
			Controls[FirmaControl.Aktivitäten] = new AktivitätenControl (Controls.FirmenDaten);
			Controls[FirmaControl.Einkaufskonditionen] = new EinkaufskonditionControl (Controls.FirmenDaten);
			Controls[FirmaControl.Verkaufskonditionen] = new VerkaufskonditionControl (Controls.FirmenDaten);
			Controls[FirmaControl.Vertreterprovisionen] = new VertreterprovisionControl (Controls.FirmenDaten);
			Controls[FirmaControl.Rechnungsanschriften] = new RechnungsanschriftControl (Controls.FirmenDaten);
			Controls[FirmaControl.Angebotsbearbeitung] = new AuftragControl (Controls.FirmenDaten, Kopfzeilenart.Angebot);
			Controls[FirmaControl.Angebotkopieren] = new AngebotKopierenControl (Controls.FirmenDaten);
			Controls[FirmaControl.Angebotslisten] = new AngebotsListenControl (Controls.FirmenDaten);
			Controls[FirmaControl.Auftragserstellung] = new AngebotAuftragserstellungControl (Controls.FirmenDaten);
			Controls[FirmaControl.Auftragsbearbeitung] = new AuftragControl (Controls.FirmenDaten, Kopfzeilenart.Auftrag);
			Controls[FirmaControl.Auftragkopieren] = new AuftragKopierenControl (Controls.FirmenDaten);
			Controls[FirmaControl.Fakturierungsfreigabe] = new FakturierungsfreigabeControl (Controls.FirmenDaten);
			Controls[FirmaControl.Materialerfassung_Bearbeiten] = new AuftragControl (Controls.FirmenDaten, Kopfzeilenart.Materialschein);
			Controls[FirmaControl.Materialerfassung_PreiseAktualisieren] = new MaterialPreiseAktualisierenControl (Controls.FirmenDaten);
			Controls[FirmaControl.Materialerfassung_Auftragserstellung] = new MaterialscheinAuftragserstellungControl (Controls.FirmenDaten);
			Controls[FirmaControl.Materialerfassung_Drucken] = new MaterialListenControl (Controls.FirmenDaten);
			Controls[FirmaControl.Bestellinformationen] = new ArtikelinfoControl (Controls.FirmenDaten);
			Controls[FirmaControl.Bestelllisten] = new BestellListenControl (Controls.FirmenDaten);
			Controls[FirmaControl.Bestellvorschlag] = new BestellvorschlagControl (Controls.FirmenDaten);
			Controls[FirmaControl.Bestellbearbeitung] = new AuftragControl (Controls.FirmenDaten, Kopfzeilenart.Bestellung);
			Controls[FirmaControl.Rechnungsjournal] = new RechnungsjournalControl (Controls.FirmenDaten);
			// DAL.Auftragsbearbeitung is not among the imported namespaces, so these two types are
			// written out in full.
			Controls[FirmaControl.OffenePosten] = new DAL.Auftragsbearbeitung.OffenePostenControl (Controls.FirmenDaten);
			Controls[FirmaControl.Mahnungsdruck] = new DAL.Auftragsbearbeitung.MahnungDruckControl (Controls.FirmenDaten);
			Controls[FirmaControl.Auftragslisten] = new AuftragsListenControl (Controls.FirmenDaten);
			// Two different classes are named TagesabschlussControl, one here and one in
			// DAL.Konfiguration.Forms further down, so both are written out in full to tell them
			// apart.
			Controls[FirmaControl.Tagesabschluss] = new DAL.Auftrag.Forms.TagesabschlussControl (Controls.FirmenDaten);
			Controls[FirmaControl.Export] = new ExportControl (Controls.FirmenDaten);
			Controls[FirmaControl.ExportSerienbriefdatei] = new ExportSerienbriefControl (Controls.FirmenDaten);
			Controls[FirmaControl.Import] = new ImportControl (Controls.FirmenDaten);
			Controls[FirmaControl.Wiederholungsdruck] = new WiederholungsdruckControl (Controls.FirmenDaten);
			Controls[FirmaControl.Stapeldruck] = new StapeldruckControl (Controls.FirmenDaten);
			Controls[FirmaControl.Lagerbewegungen] = new LagerbewegungsControl (Controls.FirmenDaten);
			Controls[FirmaControl.Stücklängen] = new StücklängenControl (Controls.FirmenDaten);
			Controls[FirmaControl.Inventur_Artikelbestand] = new ArtikelbestandControl (Controls.FirmenDaten);
			Controls[FirmaControl.Inventur_Erfassung] = new InventurControl (Controls.FirmenDaten);
			Controls[FirmaControl.Inventur_Artikelbestandliste] = new ArtikelbestandlisteControl (Controls.FirmenDaten);
			Controls[FirmaControl.Inventur_Inventurliste] = new InventurlisteControl (Controls.FirmenDaten);
			Controls[FirmaControl.Inventur_Abwertung] = new InventurAbwertungControl (Controls.FirmenDaten);
			Controls[FirmaControl.Inventur_Löschen] = new InventurLöschenControl (Controls.FirmenDaten);
			Controls[FirmaControl.BelegnummernEinstellungen] = new Belegnummern (Controls.FirmenDaten);
			Controls[FirmaControl.BelegdruckEinstellungen] = new Belegdruck (Controls.FirmenDaten);
			Controls[FirmaControl.AuftragsbearbeitungEinstellungen] = new Auftragsbearbeitung (Controls.FirmenDaten);
			Controls[FirmaControl.FormulartexteEinstellungen] = new FormulartexteControl (Controls.FirmenDaten);
			Controls[FirmaControl.TagesabschlussEinstellungen] = new DAL.Konfiguration.Forms.TagesabschlussControl (Controls.FirmenDaten);
			Controls[FirmaControl.ÜbersichtRechnungsjournal] = new RechnungsjournalÜbersichtControl (Controls.FirmenDaten);
			Controls[FirmaControl.ÜbersichtKundenkonten] = new KundenkontenÜbersichtControl (Controls.FirmenDaten);
			Controls[FirmaControl.ÜbersichtOffenePosten] = new OffenePostenÜbersichtControl (Controls.FirmenDaten);
			Controls[FirmaControl.ÜbersichtProvisionen] = new ProvisionenÜbersichtControl (Controls.FirmenDaten);
			Controls[FirmaControl.ÜbersichtLagerbewegungen] = new LagerbewegungenÜbersichtControl (Controls.FirmenDaten);
			Controls[FirmaControl.ÜbersichtInventur] = new InventurÜbersichtControl (Controls.FirmenDaten);
			Controls[FirmaControl.Provisionsabrechnung] = new ProvisionsabrechnungControl (Controls.FirmenDaten);
			Controls[FirmaControl.Verwaltung_CheckDatabase] = new CheckDatabaseControl (Controls.FirmenDaten);
			Controls[FirmaControl.Statistik_Export] = new CSVExportControl (Controls.FirmenDaten);
			Controls[FirmaControl.Kundenstatistik] = new Kundenstatistik (Controls.FirmenDaten);

			// This is the key that ChangeFirma switches to the first time the company is selected,
			// so every company opens on the contacts screen.
			Controls.CurrentActiveControlKey = FirmaControl.Kontakte;

			// Every control in the set goes through the base frame's setup before it can be shown.
			foreach (ControlBase c in Controls.AllControls) 
				SetupControl (c);

			// Spezielle Behandlung, um in den Aktivitäten wieder zu den Kontakten zurückgehen zu können
			AktivitätenControl av = (AktivitätenControl)Controls[FirmaControl.Aktivitäten];
			// Both casts depend on the types assigned to these keys above, so changing either
			// assignment breaks them.
			KontakteControl ak = (KontakteControl)Controls[FirmaControl.Kontakte];

			// Selecting an activity in the activities screen is reported to the contacts screen,
			// and the forward and back buttons of the activity panel inside the contacts screen
			// step the main activities screen. The wiring is done once for each company set.
			av.AktivitätSelected += ak.AktivitätSelected;
			ak.AktivitätenControl.ForwardActivity += av.ExternForwardActivity_Click;
			ak.AktivitätenControl.BackwardActivity += av.ExternBackwardActivity_Click;

			// The set is stored under the company's Bezeichnung, which is the key that ChangeFirma
			// and the band names match against.
			FirmenControls[f.Bezeichnung] = Controls;
		}

		/// <summary>
		/// Finds orders whose status shows a printed invoice and completes them so that their
		/// invoice journal entries are created. When no order matches, no message appears and
		/// nothing is written.
		/// </summary>
		private void DatenbankBereinigen (DAL.Firmendaten.FirmenDaten fd)
		{
			ArrayList al = new ArrayList ();

			// Orders are matched by the label text of the Rechnung_gedruckt constant, so changing
			// that label changes which orders are picked up.
			string Status = fd.Programmsteuerkonstanten.Rechnung_gedruckt.Bezeichnung;

			// The orders are collected first, and the user is told the count before any order is
			// changed.
			foreach (DAL.Auftrag.KopfzeileItemView civ in fd.KopfzeileViewList (Kopfzeilenart.Auftrag)) {
				if (civ.Status == Status)
					al.Add (civ);
			}

			if (al.Count > 0) {
				MessageBox.Show ("Für " + al.Count + " Aufträge müssen die Rechnungsausgangsjournaleinträge erstellt werden.",
					"Bereinigung der Datenbank", MessageBoxButtons.OK , MessageBoxIcon.Information);
				
				// A single try wraps the whole loop. The first order that throws ends the cleanup
				// for all remaining orders, and a message tells the error. Those remaining orders
				// keep their status, so they are found again at the next start.
				try {
					foreach (DAL.Auftrag.KopfzeileItemView civ in al) {
						// A new header object is used for each order, so no state carries over
						// from one order to the next.
						DAL.Auftrag.AuftragKopfzeile AuftragKopfzeile = new DAL.Auftrag.AuftragKopfzeile (fd, false);
						// The header is loaded from the list entry first, then closed, and then
						// written back. Without Update the closing would not be stored, and the
						// order would be picked up again at the next start.
						AuftragKopfzeile.Refresh (civ, fd.Konstanten);
						AuftragKopfzeile.AuftragAbschluss();
						AuftragKopfzeile.Update();
					}
				} 
				catch (Exception ex) {
					// The warning shows only the exception message. The orders that were already
					// updated before the failure stay updated.
					MessageBox.Show (ex.Message, "Bereinigung der Datenbank", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}

		/// <summary>
		/// After the base setup, adds one band for each company set. Each band holds a tree built
		/// from the same navigation-bar XML, filtered by that company's access code.
		/// </summary>
		protected override void InitializeOutlookbar()
		{
			base.InitializeOutlookbar();
			EventHandler EH = new EventHandler(MenuItem_Click);

			foreach (FirmaControls fc in FirmenControls.Values)
			{
				// Create a treeview in each band
				TreeView tv = new System.Windows.Forms.TreeView();
				tv.BorderStyle = System.Windows.Forms.BorderStyle.None;
				tv.Dock = System.Windows.Forms.DockStyle.Fill;
				tv.ImageIndex = -1;
				tv.Name = "TreeView";
				tv.SelectedImageIndex = -1;
				// The fixed size is replaced by the docking, because Dock Fill makes the tree take
				// up the whole band.
				tv.Size = new System.Drawing.Size(292, 266);
				tv.TabIndex = 0;

				// This root node is passed to CreateTreeViewItems, and the tree receives the nodes
				// that call returns.
				TreeNode RootNode = new TreeNode("GALLELIN");
				RootNode.ImageIndex = 0;
				RootNode.SelectedImageIndex = 0;

				// The code is computed for each company, so users whose role differs between
				// companies see different items in each band.
				string Security = GetSecurity (fc);
				TreeNode[] tn = MenuReader.CreateTreeViewItems (RootNode, OutlookBarXML.DocumentElement, Security);
				tv.Nodes.AddRange (tn);

				// Selecting and clicking in the tree are handled by handlers from the base frame.
				tv.AfterSelect += new TreeViewEventHandler (TreeViewTreeViewAfterSelectHandler);
				tv.Click += new EventHandler (TreeViewClickHandler);
				tv.CollapseAll();

				// Create the band
				OutlookBarBand Band = new OutlookBarBand(fc.FirmenDaten.Bezeichnung, Security, tv);
				// The band carries the company's Bezeichnung as its first argument, and
				// ChangeFirma finds the band by comparing Name against that same Bezeichnung.
				OutlookBar.Bands.Add(Band);
			}
		}  

		#endregion

		#region Insert your event handler here

		/// <summary>
		/// Every case ends in return, so only IDs that match no case reach the base frame at the
		/// end. Almost every case calls SwitchTo with a FirmaControl key of the current company
		/// set.
		/// </summary>
		protected override void MenuItem_Click (string ID, EventArgs e)
		{
			MenuItem c;
			FirmenDaten Firmendaten;

			switch (ID) {
			// When the window loads, the contacts screen of the current company is shown.
			case "MainWindow.Load":
				SwitchTo (_AktuelleControls, FirmaControl.Kontakte, e);
				return;

			case "Datei.Drucken":
				// Printable is checked before the cast, and the cast assumes that every printable
				// control is a ControlPrint. The print preview case follows the same rule.
				if (_AktuelleControls.CurrentActiveControl.Printable)
					((ControlPrint)_AktuelleControls.CurrentActiveControl).Print (this, null);
				return;
			
			case "Datei.Seitenansicht":
				if (_AktuelleControls.CurrentActiveControl.Printable)
					((ControlPrint)_AktuelleControls.CurrentActiveControl).PrintPreview (this, null);
				return;
			
			case "Datei.Drucker":
				// The printer dialog is opened for the current company's name.
				string f = ((FirmaControls)_AktuelleControls).FirmenDaten.Bezeichnung;
				(new PrinterSelectDialog (f)).ShowDialog();
				return;
			
			case "Ansicht.Aktivitäten":
				// Toggles the check mark and sets the filter from it. Example: clicking the item
				// while it is unchecked checks it and sets the filter to AlleAdressen; clicking
				// again sets the filter back to the user. Only the current company's filter
				// changes.
				c = (MenuItem)((VSNetToolBar)MainMenuToolBar).FindItem (ID);
				c.Checked = !c.Checked;

				Firmendaten = ((FirmaControls)_AktuelleControls).FirmenDaten;
				Firmendaten.Benutzerfilter = (c.Checked ? DAL.Kontakt.KontaktItemView.AlleAdressen : Firmendaten.Benutzer);
				return;
			
			case "Ansicht.Navigationsleiste":
				// The navigation bar's visibility follows the new check state.
				c = (MenuItem)((VSNetToolBar)MainMenuToolBar).FindItem (ID);
				c.Checked = !c.Checked;
				OutlookBar.Visible = c.Checked;
				return;

			case "Stammdaten.Konfiguration.Berechtigungen":
				SwitchTo (_AktuelleControls, FirmaControl.Berechtigungen, e);
				return;

			case "Stammdaten.Konfiguration.Konstanten":
				SwitchTo (_AktuelleControls, FirmaControl.Konstanten, e);
				return;

			case "Stammdaten.Druck.Konstantenliste":
				SwitchTo (_AktuelleControls, FirmaControl.Konstantenliste, e);
				return;

			case "Stammdaten.Konfiguration.Programmeinstellungen.Auftragsbearbeitung":
				SwitchTo (_AktuelleControls, FirmaControl.AuftragsbearbeitungEinstellungen, e);
				return;

			case "Stammdaten.Konfiguration.Programmeinstellungen.Belegdruck":
				SwitchTo (_AktuelleControls, FirmaControl.BelegdruckEinstellungen, e);
				return;

			case "Stammdaten.Konfiguration.Programmeinstellungen.Belegnummern":
				SwitchTo (_AktuelleControls, FirmaControl.BelegnummernEinstellungen, e);
				return;

			case "Stammdaten.Konfiguration.Programmeinstellungen.Formulartexte":
				SwitchTo (_AktuelleControls, FirmaControl.FormulartexteEinstellungen, e);
				return;

			case "Stammdaten.Konfiguration.Programmeinstellungen.Tagesabschluss":
				SwitchTo (_AktuelleControls, FirmaControl.TagesabschlussEinstellungen, e);
				return;

			case "Stammdaten.Adressen":
				SwitchTo (_AktuelleControls, FirmaControl.Kontakte, e);
				return;

			case "Stammdaten.Artikel":
				SwitchTo (_AktuelleControls, FirmaControl.Artikel, e);
				return;

			case "Stammdaten.Textbausteine":
				SwitchTo (_AktuelleControls, FirmaControl.Textbausteine, e);
				return;

			case "Stammdaten.Einkaufskonditionen":
				SwitchTo (_AktuelleControls, FirmaControl.Einkaufskonditionen, e);
				return;

			case "Stammdaten.Verkaufskonditionen":
				SwitchTo (_AktuelleControls, FirmaControl.Verkaufskonditionen, e);
				return;

			case "Stammdaten.Vertreterprovisionen":
				SwitchTo (_AktuelleControls, FirmaControl.Vertreterprovisionen, e);
				return;

			case "Stammdaten.Rechnungsanschriften":
				SwitchTo (_AktuelleControls, FirmaControl.Rechnungsanschriften, e);
				return;

			case "Aktivitätenverwaltung":
				SwitchTo (_AktuelleControls, FirmaControl.Aktivitäten, e);
				return;

			// The top-level item and its Bearbeitung sub-item open the same screen. The Aufträge
			// items below follow the same pattern.
			case "Angebote":
				SwitchTo (_AktuelleControls, FirmaControl.Angebotsbearbeitung, e);
				return;

			case "Angebote.Bearbeitung":
				SwitchTo (_AktuelleControls, FirmaControl.Angebotsbearbeitung, e);
				return;

			case "Angebote.Kopieren":
				SwitchTo (_AktuelleControls, FirmaControl.Angebotkopieren, e);
				return;

			case "Angebote.Auftragserstellung":
				SwitchTo (_AktuelleControls, FirmaControl.Auftragserstellung, e);
				return;

			case "Angebote.Listendruck":
				SwitchTo (_AktuelleControls, FirmaControl.Angebotslisten, e);
				return;

			// Angebote and Aufträge share one Stapeldruck screen and pass the same event arguments
			// to it.
			case "Angebote.Stapeldruck":
				SwitchTo (_AktuelleControls, FirmaControl.Stapeldruck, e);
				return;

			case "Angebote.Wiederholungsdruck":
				// The shared Wiederholungsdruck screen receives a document type instead of e. The
				// Angebote, Aufträge and Bestellwesen items pass Angebot, Rechnung and Bestellung.
				SwitchTo (_AktuelleControls, FirmaControl.Wiederholungsdruck, new WiederholungsdruckEventArg (DAL.Konfiguration.Belegart.Angebot));
				return;

			case "Aufträge":
				SwitchTo (_AktuelleControls, FirmaControl.Auftragsbearbeitung, e);
				return;

			case "Aufträge.Bearbeitung":
				SwitchTo (_AktuelleControls, FirmaControl.Auftragsbearbeitung, e);
				return;

			case "Aufträge.Kopieren":
				SwitchTo (_AktuelleControls, FirmaControl.Auftragkopieren, e);
				return;

			case "Aufträge.Rechnungsjournal":
				SwitchTo (_AktuelleControls, FirmaControl.Rechnungsjournal, e);
				return;

			case "Aufträge.OffenePosten":
				SwitchTo (_AktuelleControls, FirmaControl.OffenePosten, e);
				return;

			case "Aufträge.Mahnungsdruck":
				SwitchTo (_AktuelleControls, FirmaControl.Mahnungsdruck, e);
				return;

			case "Aufträge.Listendruck":
				SwitchTo (_AktuelleControls, FirmaControl.Auftragslisten, e);
				return;

			case "Aufträge.Tagesabschluss":
				SwitchTo (_AktuelleControls, FirmaControl.Tagesabschluss, e);
				return;

			case "Aufträge.Stapeldruck":
				SwitchTo (_AktuelleControls, FirmaControl.Stapeldruck, e);
				return;

			case "Aufträge.Wiederholungsdruck":
				SwitchTo (_AktuelleControls, FirmaControl.Wiederholungsdruck, new WiederholungsdruckEventArg (DAL.Konfiguration.Belegart.Rechnung));
				return;

			case "Aufträge.Fakturierungsfreigabe":
				SwitchTo (_AktuelleControls, FirmaControl.Fakturierungsfreigabe, e);
				return;

			case "Materialerfassung.Bearbeitung":
				SwitchTo (_AktuelleControls, FirmaControl.Materialerfassung_Bearbeiten, e);
				return;

			case "Materialerfassung.PreiseAktualisieren":
				SwitchTo (_AktuelleControls, FirmaControl.Materialerfassung_PreiseAktualisieren, e);
				return;

			case "Materialerfassung.Auftragserstellung":
				SwitchTo (_AktuelleControls, FirmaControl.Materialerfassung_Auftragserstellung, e);
				return;

			case "Materialerfassung.Listendruck":
				SwitchTo (_AktuelleControls, FirmaControl.Materialerfassung_Drucken, e);
				return;

			case "Bestellwesen.Artikelinfo":
				SwitchTo (_AktuelleControls, FirmaControl.Bestellinformationen, e);
				return;

			case "Bestellwesen.Bestellvorschlag":
				SwitchTo (_AktuelleControls, FirmaControl.Bestellvorschlag, e);
				return;

			case "Bestellwesen.Bearbeitung":
				SwitchTo (_AktuelleControls, FirmaControl.Bestellbearbeitung, e);
				return;

			case "Bestellwesen.Listendruck":
				SwitchTo (_AktuelleControls, FirmaControl.Bestelllisten, e);
				return;

			case "Bestellwesen.Wiederholungsdruck":
				SwitchTo (_AktuelleControls, FirmaControl.Wiederholungsdruck, new WiederholungsdruckEventArg (DAL.Konfiguration.Belegart.Bestellung));
				return;

			case "Lagerbuchhaltung.Erfassen":
				SwitchTo (_AktuelleControls, FirmaControl.Lagerbewegungen, e);
				return;
			
			case "Stücklängen.Bearbeitung":
				SwitchTo (_AktuelleControls, FirmaControl.Stücklängen, e);
				return;

			case "Inventur.Artikelbestand":
				SwitchTo (_AktuelleControls, FirmaControl.Inventur_Artikelbestand, e);
				return;

			case "Inventur.Erfassung":
				SwitchTo (_AktuelleControls, FirmaControl.Inventur_Erfassung, e);
				return;
			
			case "Inventur.Abwertung":
				SwitchTo (_AktuelleControls, FirmaControl.Inventur_Abwertung, e);
				return;

			case "Inventur.Löschen":
				SwitchTo (_AktuelleControls, FirmaControl.Inventur_Löschen, e);
				return;

			case "Inventur.Druck.Artikelbestand":
				SwitchTo (_AktuelleControls, FirmaControl.Inventur_Artikelbestandliste, e);
				return;

			case "Inventur.Druck.Inventurliste":
				SwitchTo (_AktuelleControls, FirmaControl.Inventur_Inventurliste, e);
				return;

			case "Statistik.Provisionsabrechnung":
				SwitchTo (_AktuelleControls, FirmaControl.Provisionsabrechnung, e);
				return;

			case "Statistik.KundenStatistik":
				SwitchTo (_AktuelleControls, FirmaControl.Kundenstatistik, e);
				return;
			
			case "Statistik.Export":
				SwitchTo (_AktuelleControls, FirmaControl.Statistik_Export, e);
				return;

			case "Daten.Export":
				SwitchTo (_AktuelleControls, FirmaControl.Export, e);
				return;

			case "Daten.ExportSerienbriefdatei":
				SwitchTo (_AktuelleControls, FirmaControl.ExportSerienbriefdatei, e);
				return;

			case "Daten.Import":
				SwitchTo (_AktuelleControls, FirmaControl.Import, e);
				return;

			case "Übersicht.Rechnungsjournal":
				SwitchTo (_AktuelleControls, FirmaControl.ÜbersichtRechnungsjournal, e);
				return;

			case "Übersicht.Kundenkonten":
				SwitchTo (_AktuelleControls, FirmaControl.ÜbersichtKundenkonten, e);
				return;

			case "Übersicht.OffenePosten":
				SwitchTo (_AktuelleControls, FirmaControl.ÜbersichtOffenePosten, e);
				return;

			case "Übersicht.Provisionen":
				SwitchTo (_AktuelleControls, FirmaControl.ÜbersichtProvisionen, e);
				return;

			case "Übersicht.Lagerbewegungen":
				SwitchTo (_AktuelleControls, FirmaControl.ÜbersichtLagerbewegungen, e);
				return;

			case "Übersicht.Inventur":
				SwitchTo (_AktuelleControls, FirmaControl.ÜbersichtInventur, e);
				return;

			case "Verwaltung.CheckDatabase":
				SwitchTo (_AktuelleControls, FirmaControl.Verwaltung_CheckDatabase, e);
				return;

			}

			// Any ID that no case matched is handled by the base frame.
			base.MenuItem_Click (ID, e);
		}

		/// <summary>
		/// Switching bands selects the company whose Bezeichnung equals the band name.
		/// </summary>
		protected override void OutlookbarChanged (string BandName)
		{
			ChangeFirma (BandName);
		}

		/// <summary>
		/// Handles selection from a ComboBox and ignores any other sender. The selected item's text
		/// is used as the company name.
		/// </summary>
		private void ChangeFirma (object sender, EventArgs e)
		{
			ComboBox ComboBox = sender as ComboBox;
			if (ComboBox == null)
				return;
			ChangeFirma (ComboBox.SelectedItem.ToString());
		}

		/// <summary>
		/// Searches the stored sets for the given name. If no set matches, nothing changes. For a
		/// match, it updates the report header data, makes the set current, shows any licence note,
		/// applies the company's access code to the toolbar, shows its remembered screen and then
		/// brings the navigation bar to the matching band.
		/// </summary>
		public void ChangeFirma (string Bezeichnung)
		{
			foreach (FirmaControls AC in FirmenControls.Values) {
				if (AC.FirmenDaten.Bezeichnung != Bezeichnung)
					continue;

				// These report values are set before the switch, so anything printed afterwards
				// carries the selected company's name and licence data.
				MLReport.Firmenbezeichnung = AC.FirmenDaten.Bezeichnung;
				MLReport.Lizenznehmer = AC.FirmenDaten.Lizenz.Lizenznehmer;
				MLReport.Lizensiert = AC.FirmenDaten.Lizenz.Lizensiert;

				_AktuelleControls = AC;

				Lizenz l = AC.FirmenDaten.Lizenz;

				// The licence note appears on every switch to a company whose LizenzText is not
				// empty. An empty text shows nothing.
				if (l.LizenzText != "") {
					string lm = l.Firmenbezeichnung + "\n" + l.LizenzText;
					MessageBox.Show (lm, "Lizenzinformation", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}

				((VSNetToolBar)MainMenuToolBar).ApplySecurity (GetSecurity (_AktuelleControls));

				// Returns to the screen that was last active for this company, which is Kontakte
				// the first time. No event arguments are passed.
				SwitchTo (_AktuelleControls, _AktuelleControls.CurrentActiveControlKey, null);

				// When the band that is shown already has this name, no band switch is made.
				if (OutlookBar.Bands [OutlookBar.GetCurrentBand()].Name == Bezeichnung)
					return;

				// Searches the bands by name and selects the first one that matches. If none
				// matches, the shown band stays as it is.
				for (int i = 0; i < OutlookBar.Bands.Count; i++) {
					if (OutlookBar.Bands[i].Name != Bezeichnung)
						continue;

					OutlookBar.SetCurrentBand (i);
					break;
				}

			}
		}

		/// <summary>
		/// Printing and print preview are enabled only for printable controls, which matches the
		/// Printable check that MenuItem_Click makes before casting.
		/// </summary>
		protected override void UpdateMenuBarView (ControlBase CurrentActiveControl)
		{
			((MenuItem)((VSNetToolBar)MainMenuToolBar).FindItem ("Datei.Drucken")).Enabled = CurrentActiveControl.Printable;
			((MenuItem)((VSNetToolBar)MainMenuToolBar).FindItem ("Datei.Seitenansicht")).Enabled = CurrentActiveControl.Printable;
		}

		/// <summary>
		/// Walks from the sender up through its parents until a control with a context menu is
		/// found, and gives that menu to the current band's child. Example: a text box without a
		/// menu inside a panel with one yields the panel's menu. If no menu is found, null is
		/// assigned, which removes the band's menu.
		/// </summary>
		protected override void UpdateStatusToolBar (object sender, EventArgs e)
		{
			Control c = sender as Control;
			ContextMenu m = null;

			// The non-short-circuit & still works here because both operands are bools. The loop
			// stops once a menu is found or the top parent has been checked.
			for (; m == null & c != null; c = c.Parent) 
				m = c.ContextMenu;
			OutlookBar.Bands [OutlookBar.CurrentBand].ChildControl.ContextMenu = m;

			base.UpdateStatusToolBar (sender, e);
		}


		#endregion

	}
}
