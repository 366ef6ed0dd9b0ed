using System;
using System.Collections;
using System.Resources;
using System.Windows.Forms;
using System.Xml;
using DAL.Common.Forms;
using DAL.Masterdaten;
using Teslab.Outlookbar;
using Teslab.VSNetToolBar;

namespace ApplicationBase
{
	/// <summary>
	/// The frame of the main window: menu bar and toolbar from MenuXML, the navigation bar with
	/// one band per company, and the screens of the companies in the rest of the window. The
	/// program's window derives from it, loads MenuXML and OutlookBarXML in its constructor and
	/// builds the screens of a company in InitializeApplicationControls; the frame builds
	/// everything when the window is loaded.
	/// </summary>
	public class MainWindowFrame : Form
	{
		protected global::DBAL.Database _Database;
		protected MasterDaten _MasterDaten;
		protected BenutzerItemView _BenutzerItemView;

		/// <summary> The screens of the company worked in </summary>
		protected ApplicationControls _AktuelleControls = null;
		/// <summary> The screens of each company, by its Bezeichnung </summary>
		protected SortedList FirmenControls = new SortedList();

		protected XmlDocument MenuXML = new XmlDocument();
		protected XmlDocument OutlookBarXML = new XmlDocument();
		protected ResourceManager IconResourceManager = null;
		protected ToolBar MainMenuToolBar = null;
		protected OutlookBar OutlookBar = new OutlookBar();

		private readonly Panel Arbeitsfläche = new Panel();
		private MenuItem Befehle = null;
		private bool KnotenGewählt = false;

		public MainWindowFrame()
		{
			Size = new System.Drawing.Size(1024, 740);
			Arbeitsfläche.Dock = DockStyle.Fill;
			OutlookBar.Dock = DockStyle.Left;
			OutlookBar.Width = 220;
		}

		public MainWindowFrame(global::DBAL.Database Database, MasterDaten MasterDaten, BenutzerItemView BenutzerItemView) : this()
		{
			_Database = Database;
			_MasterDaten = MasterDaten;
			_BenutzerItemView = BenutzerItemView;
		}

		/// <summary>
		/// Builds menu, toolbar, the screens of each company the user may open and the navigation
		/// bar, then opens the first company and the start screen.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			if(_Database != null)
			{
				VSNetToolBar ToolBar = new VSNetToolBar(MenuXML, IconResourceManager, new EventHandler(MenuItem_Click));
				MainMenuToolBar = ToolBar;
				Menu = ToolBar.MainMenu;
				Controls.Add(Arbeitsfläche);
				Controls.Add(OutlookBar);
				Controls.Add(ToolBar);

				foreach(FirmaItemView f in _MasterDaten.Firmen(_BenutzerItemView))
					InitializeApplicationControls(f);
				InitializeOutlookbar();
				OutlookBar.BandChanged += new EventHandler(OutlookBar_BandChanged);
				if(OutlookBar.Bands.Count > 0)
				{
					OutlookbarChanged(OutlookBar.Bands[OutlookBar.CurrentBand].Name);
					MenuItem_Click("MainWindow.Load", EventArgs.Empty);
				}
			}
			base.OnLoad(e);
		}

		private void OutlookBar_BandChanged(object sender, EventArgs e)
		{
			OutlookbarChanged(OutlookBar.Bands[OutlookBar.CurrentBand].Name);
		}

		/// <summary> The role code that filters menu and navigation tree for the company </summary>
		protected virtual string GetSecurity(ApplicationControls ac)
		{
			return "";
		}

		/// <summary> The window title for the screen </summary>
		protected virtual string GetHeaderText(ControlBase c)
		{
			return c.HeaderText;
		}

		/// <summary> Builds the screens of the company; called once per company the user may open </summary>
		protected virtual void InitializeApplicationControls(FirmaItemView f)
		{
		}

		/// <summary> Fills the navigation bar; called after every company is built </summary>
		protected virtual void InitializeOutlookbar()
		{
			OutlookBar.Bands.Clear();
		}

		/// <summary> Called when the user chooses another band, and for the first band at the start </summary>
		protected virtual void OutlookbarChanged(string BandName)
		{
		}

		/// <summary> Every menu item, toolbar button and navigation node comes here by its ID </summary>
		protected virtual void MenuItem_Click(string ID, EventArgs e)
		{
			if(ID == "Datei.Beenden")
				Close();
		}

		/// <summary> The click of a menu item or toolbar button </summary>
		protected void MenuItem_Click(object sender, EventArgs e)
		{
			MenuItem_Click(((VSNetMenuItem)sender).ID, e);
		}

		/// <summary> A node chosen in the navigation tree opens its ID </summary>
		protected void TreeViewTreeViewAfterSelectHandler(object sender, TreeViewEventArgs e)
		{
			KnotenGewählt = true;
			MenuItem_Click((string)e.Node.Tag, e);
		}

		/// <summary> A click on the node that is already chosen opens it again </summary>
		protected void TreeViewClickHandler(object sender, EventArgs e)
		{
			TreeView tv = (TreeView)sender;
			if(!KnotenGewählt && tv.SelectedNode != null)
				MenuItem_Click((string)tv.SelectedNode.Tag, e);
			KnotenGewählt = false;
		}

		/// <summary> Called after every switch of the screen </summary>
		protected virtual void UpdateMenuBarView(ControlBase CurrentActiveControl)
		{
		}

		/// <summary> Called when the focus enters a screen </summary>
		protected virtual void UpdateStatusToolBar(object sender, EventArgs e)
		{
		}

		/// <summary> Puts a screen of a company into the window, hidden until it is switched to </summary>
		protected void SetupControl(ControlBase c)
		{
			c.Visible = false;
			c.Dock = DockStyle.Fill;
			Arbeitsfläche.Controls.Add(c);
			c.Enter += new EventHandler(UpdateStatusToolBar);
		}

		/// <summary>
		/// Shows the screen Key of the company ac: reads its lists, sets the title, and puts its
		/// commands into the menu bar as "Befehle".
		/// </summary>
		protected void SwitchTo(ApplicationControls ac, object Key, EventArgs e)
		{
			ControlBase c = ac[Key];
			ac.CurrentActiveControlKey = Key;
			ac.CurrentActiveControl = c;
			// the reprint screen shows the kind of document its menu entry names
			if(c is DAL.Auftrag.Forms.WiederholungsdruckControl && e is DAL.Auftrag.Forms.WiederholungsdruckEventArg)
				((DAL.Auftrag.Forms.WiederholungsdruckControl)c).Belegart = ((DAL.Auftrag.Forms.WiederholungsdruckEventArg)e).Belegart;
			c.InitViewLists();
			foreach(Control Screen in Arbeitsfläche.Controls)
				Screen.Visible = Screen == c;
			Text = GetHeaderText(c);
			UpdateMenuBarView(c);

			if(Befehle != null)
				Menu.MenuItems.Remove(Befehle);
			Befehle = null;
			if(c.ContextMenu != null)
			{
				Befehle = new MenuItem("&Befehle");
				Befehle.Tag = c;
				Befehle.Popup += new EventHandler(Befehle_Popup);
				Befehle_Popup(Befehle, EventArgs.Empty);
				Menu.MenuItems.Add(Befehle);
			}
			UpdateStatusToolBar(c, e);
		}

		/// <summary> The commands of the screen as they are now; a screen's mask may bring its own </summary>
		private void Befehle_Popup(object sender, EventArgs e)
		{
			Befehle.MenuItems.Clear();
			foreach(MenuItem m in ((ControlBase)Befehle.Tag).ContextMenu.MenuItems)
				Befehle.MenuItems.Add(m.CloneMenu());
		}
	}
}
