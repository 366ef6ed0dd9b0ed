using System;
using System.Collections;
using System.Windows.Forms;
using DAL.Firmendaten;
using DAL.Konstante;

namespace DAL.Inventur.Forms
{
	/// <summary>
	/// The stocktaking devaluation screen (Inventur.Abwertung): writes the value of the articles
	/// chosen in the list, or of all articles of the goods group chosen, down by a percentage.
	/// </summary>
	public class InventurAbwertungControl : InventurControlBase
	{
		private readonly TextBox TextBoxProzent = new TextBox();
		private readonly ComboBox ComboBoxWarengruppe = new ComboBox();

		public InventurAbwertungControl(FirmenDaten fd) : base(fd, "Inventurabwertung", new InventurzeileListView())
		{
			Feld("Abwertung in %", TextBoxProzent);
			Feld("Warengruppe", ComboBoxWarengruppe);
			ComboBoxWarengruppe.DropDownStyle = ComboBoxStyle.DropDownList;
			Liste.MultiSelect = true;
			AddMenuItem("Abwerten", new EventHandler(Abwerten_Click), Shortcut.CtrlS);
		}

		/// <summary> Reads the stocktaking and the goods groups; none chosen means the articles chosen in the list </summary>
		public override void InitViewLists()
		{
			base.InitViewLists();
			ComboBoxWarengruppe.Items.Clear();
			ComboBoxWarengruppe.Items.Add("");
			foreach(KonstanteItemView k in new KonstanteViewList(_FirmenDaten.Database.ServerConnection, _FirmenDaten.Tabellennamen, KonstanteKennung.StandardWarengruppe))
				ComboBoxWarengruppe.Items.Add(k);
			ComboBoxWarengruppe.SelectedIndex = 0;
		}

		private void Abwerten_Click(object sender, EventArgs e)
		{
			double Prozent;
			if(!double.TryParse(TextBoxProzent.Text.Trim(), out Prozent) || Prozent < 0 || Prozent > 100)
			{
				MessageBox.Show("Bitte die Abwertung als Zahl von 0 bis 100 eingeben.", HeaderText);
				return;
			}
			KonstanteItemView Warengruppe = ComboBoxWarengruppe.SelectedItem as KonstanteItemView;
			ArrayList IDs = new ArrayList();
			foreach(ListViewItem lvi in Liste.Items)
			{
				InventurItemView v = (InventurItemView)lvi.Tag;
				if(Warengruppe == null ? lvi.Selected : v.Warengruppe == Warengruppe.Nummer)
					IDs.Add(v.ID);
			}
			if(IDs.Count == 0)
			{
				MessageBox.Show("Bitte Artikel in der Liste oder eine Warengruppe wählen.", HeaderText);
				return;
			}
			Inventur.Abwerten(IDs, Prozent);
			InitViewLists();
		}
	}
}
