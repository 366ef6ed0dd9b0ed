// Stand-in for the outside widget library Teslab.VSNetToolBar, written from its callers.
using System;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using System.Xml;

namespace Teslab.VSNetToolBar
{
	/// <summary>
	/// Menüeintrag mit der ID aus der Menü-XML und den Rollenkürzeln (<see cref="Security"/>),
	/// die ihn sehen dürfen.
	/// </summary>
	public class VSNetMenuItem : MenuItem
	{
		/// <summary>
		/// ID des Eintrags (Attribut "ID"), z. B. "Datei.Drucken".
		/// </summary>
		public string ID = "";

		/// <summary>
		/// Rollenkürzel, die den Eintrag sehen (Attribut "Security", z. B. "DAU"); leer heißt: alle.
		/// </summary>
		public string Security = "";
	}

	/// <summary>
	/// Werkzeugleiste, die aus einer Menü-XML (&lt;Menu&gt; mit verschachtelten &lt;Item&gt;) ein
	/// <see cref="MainMenu"/> baut; Einträge mit Toolbar="true" bekommen zusätzlich einen Knopf.
	/// </summary>
	public class VSNetToolBar : ToolBar
	{
		private readonly MainMenu hauptmenü;
		private readonly ResourceManager icons;
		private readonly EventHandler klick;

		/// <summary>
		/// Baut Menü und Knöpfe aus <paramref name="MenuXML"/>. Blätter rufen <paramref name="Click"/>
		/// mit dem <see cref="VSNetMenuItem"/> als Sender auf.
		/// </summary>
		public VSNetToolBar(XmlDocument MenuXML, ResourceManager Icons, EventHandler Click)
		{
			icons = Icons;
			klick = Click;
			hauptmenü = new MainMenu();
			ImageList = new ImageList();
			Appearance = ToolBarAppearance.Flat;
			Dock = DockStyle.Top;
			ShowToolTips = true;
			ButtonClick += new ToolBarButtonClickEventHandler(Knopf_Click);

			if (MenuXML != null && MenuXML.DocumentElement != null)
				EinträgeLesen(MenuXML.DocumentElement, hauptmenü.MenuItems);
		}

		/// <summary>
		/// Das aus der XML gebaute Hauptmenü.
		/// </summary>
		public MainMenu MainMenu
		{
			get { return hauptmenü; }
		}

		/// <summary>
		/// Der <see cref="VSNetMenuItem"/> mit dieser ID irgendwo im Menü, sonst null.
		/// </summary>
		public object FindItem(string ID)
		{
			return Suchen(hauptmenü.MenuItems, ID);
		}

		/// <summary>
		/// Zeigt nur die Einträge (und Knöpfe), deren Security das Kürzel <paramref name="Code"/>
		/// enthält oder leer ist.
		/// </summary>
		public void ApplySecurity(string Code)
		{
			Sichtbarkeit(hauptmenü.MenuItems, Code == null ? "" : Code);
		}

		private void EinträgeLesen(XmlElement Element, Menu.MenuItemCollection Ziel)
		{
			foreach (XmlNode Knoten in Element.ChildNodes)
			{
				XmlElement e = Knoten as XmlElement;
				if (e == null || e.Name != "Item")
					continue;

				VSNetMenuItem mi = new VSNetMenuItem();
				mi.ID = e.GetAttribute("ID");
				mi.Security = e.GetAttribute("Security");
				mi.Text = e.GetAttribute("Text");
				if (e.GetAttribute("Shortcut") != "")
					mi.Shortcut = (Shortcut)Enum.Parse(typeof(Shortcut), e.GetAttribute("Shortcut"), true);
				if (String.Compare(e.GetAttribute("Checked"), "true", true) == 0)
					mi.Checked = true;
				Ziel.Add(mi);

				EinträgeLesen(e, mi.MenuItems);
				if (mi.MenuItems.Count == 0 && klick != null)
					mi.Click += klick;

				if (String.Compare(e.GetAttribute("Toolbar"), "true", true) == 0)
					KnopfAnlegen(mi, e.GetAttribute("Icon"));
			}
		}

		private void KnopfAnlegen(VSNetMenuItem mi, string Symbol)
		{
			ToolBarButton Knopf = new ToolBarButton();
			Knopf.Text = mi.Text.Replace("&", "");
			Knopf.ToolTipText = Knopf.Text;
			Knopf.Tag = mi;

			if (Symbol != "" && icons != null)
			{
				try
				{
					object o = icons.GetObject(Symbol);
					Image Bild = o as Image;
					if (o is byte[])
						Bild = new Bitmap(new MemoryStream((byte[])o));
					if (Bild != null)
					{
						ImageList.Images.Add(Bild);
						Knopf.ImageIndex = ImageList.Images.Count - 1;
					}
				}
				catch (Exception)
				{
					// Fehlende Ressource: Knopf ohne Bild.
				}
			}
			Buttons.Add(Knopf);
		}

		private void Knopf_Click(object sender, ToolBarButtonClickEventArgs e)
		{
			VSNetMenuItem mi = e.Button.Tag as VSNetMenuItem;
			if (mi != null && mi.Enabled && mi.Visible)
				mi.PerformClick();
		}

		private static object Suchen(Menu.MenuItemCollection Einträge, string ID)
		{
			foreach (MenuItem m in Einträge)
			{
				VSNetMenuItem mi = m as VSNetMenuItem;
				if (mi != null && mi.ID == ID)
					return mi;
				object Gefunden = Suchen(m.MenuItems, ID);
				if (Gefunden != null)
					return Gefunden;
			}
			return null;
		}

		private void Sichtbarkeit(Menu.MenuItemCollection Einträge, string Code)
		{
			foreach (MenuItem m in Einträge)
			{
				VSNetMenuItem mi = m as VSNetMenuItem;
				if (mi != null)
				{
					mi.Visible = mi.Security == null || mi.Security == "" || mi.Security.IndexOf(Code) >= 0;
					foreach (ToolBarButton Knopf in Buttons)
					{
						if (Knopf.Tag == mi)
							Knopf.Visible = mi.Visible;
					}
				}
				Sichtbarkeit(m.MenuItems, Code);
			}
		}
	}
}
