using System;
using System.Windows.Forms;
using DAL.Common;
using DAL.Firmendaten;

namespace DAL.Inventur.Forms
{
	/// <summary>
	/// The stocktaking entry screen (Inventur.Erfassung): the quantity counted of an article of
	/// the stocktaking, by its number; the list shows the articles counted with their quantity.
	/// </summary>
	public class InventurControl : InventurControlBase
	{
		private readonly TextBox TextBoxArtikel = new TextBox();
		private readonly TextBox TextBoxZählmenge = new TextBox();

		public InventurControl(FirmenDaten fd) : base(fd, "Inventurerfassung", new InventurItemListView())
		{
			Feld("Artikel", TextBoxArtikel);
			Feld("Gezählte Menge", TextBoxZählmenge);
			Liste.Click += new EventHandler(Liste_Click);
			AddMenuItem("Speichern", new EventHandler(Speichern_Click), Shortcut.CtrlS);
		}

		protected override DALItemViewList Lesen()
		{
			return Inventur.Gezählte;
		}

		/// <summary> The article counted in the boxes, to correct its quantity </summary>
		private void Liste_Click(object sender, EventArgs e)
		{
			InventurItemView v = ((InventurItemListView)Liste).SelectedInventurItem;
			if(v == null)
				return;
			TextBoxArtikel.Text = v.Artikelnummer;
			TextBoxZählmenge.Text = v.Bestand.ToString();
		}

		private void Speichern_Click(object sender, EventArgs e)
		{
			double Menge;
			if(!double.TryParse(TextBoxZählmenge.Text.Trim(), out Menge))
			{
				MessageBox.Show("Bitte die gezählte Menge als Zahl eingeben.", HeaderText);
				return;
			}
			if(!Inventur.Zählen(TextBoxArtikel.Text, Menge))
			{
				MessageBox.Show("Der Artikel " + TextBoxArtikel.Text.Trim() + " ist nicht in der Inventur.", HeaderText);
				return;
			}
			TextBoxArtikel.Text = "";
			TextBoxZählmenge.Text = "";
			TextBoxArtikel.Focus();
			InitViewLists();
		}
	}
}
