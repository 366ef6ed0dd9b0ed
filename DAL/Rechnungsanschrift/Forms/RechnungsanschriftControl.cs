/*
 * Edits the separate invoice addresses, one per customer. The customer box supplies the ID, and
 * that ID is also the address's own ID, so Refresh by a customer ID finds that customer's address.
 * Felder names both the captions and the keys into RechnungsanschriftItem, and Boxen holds the
 * matching text box for each index. _Rechnungsanschrift is the record Speichern and Löschen act
 * on, and it is switched only by Anzeigen. Changes to the database are followed by InitViewLists,
 * which reloads both the customer list and the address list.
 */
using System;
using System.Windows.Forms;
using DAL.Common.Forms;
using DAL.Firmendaten;
using DAL.Kontakt.Forms;

namespace DAL.Rechnungsanschrift.Forms
{
	/// <summary>
	/// The invoice addresses screen (Stammdaten.Rechnungsanschriften): the separate invoice
	/// addresses of the customers, kept per recipient; list, create, edit, delete.
	/// </summary>
	public class RechnungsanschriftControl : ControlBaseFirmenDaten
	{
		/// <summary>
		/// No sort key is given for any column, so the list keeps the order the query reads.
		/// </summary>
		private static readonly DALItemListViewColumn[] Spalten = {
			new DALItemListViewColumn("Nummer", 70, null, HorizontalAlignment.Right, typeof(RechnungsanschriftItemView), "Nummer"),
			new DALItemListViewColumn("Matchcode", 140, null, typeof(RechnungsanschriftItemView), "MatchCode"),
			new DALItemListViewColumn("Zuname", 140, null, typeof(RechnungsanschriftItemView), "Zuname"),
			new DALItemListViewColumn("Vorname", 100, null, typeof(RechnungsanschriftItemView), "Vorname"),
			new DALItemListViewColumn("PLZ", 60, null, typeof(RechnungsanschriftItemView), "PLZ"),
			new DALItemListViewColumn("Ort", 120, null, typeof(RechnungsanschriftItemView), "Ort") };
		/// <summary>
		/// Each name is both the key into RechnungsanschriftItem and, with "_" shown as "-", its
		/// caption; "UID_Nr" is captioned "UID-Nr".
		/// </summary>
		private static readonly string[] Felder = { "Anrede", "Zuname", "Vorname", "Name2", "Name3", "Strasse", "Land", "PLZ", "Ort", "UID_Nr" };

		private readonly TextBoxKontakt TextBoxKunde = new TextBoxKontakt();
		private readonly DALItemListView Liste = new DALItemListView(Spalten);
		private readonly TextBox[] Boxen = new TextBox[Felder.Length];
		private Rechnungsanschrift _Rechnungsanschrift;

		public RechnungsanschriftControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Rechnungsanschriften";
			Label LabelKunde = new Label();
			LabelKunde.Text = "Kunde";
			LabelKunde.Location = new System.Drawing.Point(8, 11);
			TextBoxKunde.Location = new System.Drawing.Point(110, 8);
			Controls.Add(LabelKunde);
			Controls.Add(TextBoxKunde);
			// Rows are 26 pixels apart, starting at y 40, with each caption 3 pixels lower than
			// its box.
			for(int i = 0; i < Felder.Length; i++)
			{
				Label l = new Label();
				l.Text = Felder[i].Replace("_", "-");
				l.Location = new System.Drawing.Point(8, 43 + 26 * i);
				Boxen[i] = new TextBox();
				Boxen[i].Location = new System.Drawing.Point(110, 40 + 26 * i);
				Boxen[i].Width = 240;
				Controls.Add(l);
				Controls.Add(Boxen[i]);
			}
			Liste.Location = new System.Drawing.Point(370, 8);
			Liste.Size = new System.Drawing.Size(640, 400);
			Liste.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			Liste.Click += new EventHandler(Liste_Click);
			Controls.Add(Liste);

			AddMenuItem("Neu", new EventHandler(Neu_Click), Shortcut.F2);
			AddMenuItem("Speichern", new EventHandler(Speichern_Click), Shortcut.CtrlS);
			AddMenuItem("Löschen", new EventHandler(Löschen_Click), Shortcut.F7);
		}

		public override void InitViewLists()
		{
			TextBoxKunde.KontaktViewList = _FirmenDaten.KundenViewList;
			Liste.DALItemViewList = new RechnungsanschriftViewList(_FirmenDaten.Database.ServerConnection, _FirmenDaten.Tabellennamen);
		}

		/// <summary> Shows the invoice address in the boxes; null empties them </summary>
		private void Anzeigen(Rechnungsanschrift ra)
		{
			_Rechnungsanschrift = ra;
			for(int i = 0; i < Felder.Length; i++)
				Boxen[i].Text = ra == null ? "" : (string)((RechnungsanschriftItem)ra)[Felder[i]];
		}

		private void Liste_Click(object sender, EventArgs e)
		{
			if(Liste.SelectedDALItemView == null)
				return;
			Rechnungsanschrift ra = new Rechnungsanschrift(_FirmenDaten.Database.ServerConnection, _FirmenDaten.Tabellennamen);
			ra.Refresh(Liste.SelectedDALItemView.ID);
			// The list row's ID is used as the customer ID because both IDs are the same. When the
			// address cannot be read, Guid.Empty is looked up instead.
			TextBoxKunde.KontaktView = _FirmenDaten.KundenViewList[ra.Empty ? Guid.Empty : Liste.SelectedDALItemView.ID];
			Anzeigen(ra);
		}

		/// <summary> A new invoice address for the customer in the box, who must not have one yet </summary>
		private void Neu_Click(object sender, EventArgs e)
		{
			if(TextBoxKunde.KontaktView == null || TextBoxKunde.KontaktView.ID == Guid.Empty)
			{
				MessageBox.Show("Bitte zuerst den Kunden wählen.", HeaderText);
				return;
			}
			Rechnungsanschrift ra = new Rechnungsanschrift(_FirmenDaten.Database.ServerConnection, _FirmenDaten.Tabellennamen);
			// Checks for an existing address first, since a customer can have only one.
			ra.Refresh(TextBoxKunde.KontaktView.ID);
			// When one exists it is loaded and shown instead, so the user edits it rather than
			// creating a second.
			if(!ra.Empty)
				MessageBox.Show("Der Kunde hat schon eine Rechnungsanschrift.", HeaderText);
			else
				ra.New(TextBoxKunde.KontaktView.ID);
			Anzeigen(ra);
		}

		private void Speichern_Click(object sender, EventArgs e)
		{
			if(_Rechnungsanschrift == null || _Rechnungsanschrift.Empty)
				return;
			for(int i = 0; i < Felder.Length; i++)
				((RechnungsanschriftItem)_Rechnungsanschrift)[Felder[i]] = Boxen[i].Text;
			_Rechnungsanschrift.Update();
			// Only the lists are reloaded; the record stays in the boxes and can be saved again.
			InitViewLists();
		}

		private void Löschen_Click(object sender, EventArgs e)
		{
			if(_Rechnungsanschrift == null || _Rechnungsanschrift.Empty)
				return;
			if(MessageBox.Show("Rechnungsanschrift löschen?", HeaderText, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			_Rechnungsanschrift.Delete();
			Anzeigen(null);
			InitViewLists();
		}
	}
}
