using System;
using System.Windows.Forms;
using DAL.Firmendaten;

namespace DAL.Inventur.Forms
{
	/// <summary>
	/// The stocktaking deletion screen (Inventur.Löschen): the stocktaking, deleted on confirmation
	/// with its quantities counted and write-downs.
	/// </summary>
	public class InventurLöschenControl : InventurControlBase
	{
		public InventurLöschenControl(FirmenDaten fd) : base(fd, "Inventur löschen", new InventurzeileListView())
		{
			AddMenuItem("Löschen", new EventHandler(Löschen_Click), Shortcut.F7);
		}

		private void Löschen_Click(object sender, EventArgs e)
		{
			if(!Inventur.Vorhanden)
			{
				MessageBox.Show("Es gibt keine Inventur.", HeaderText);
				return;
			}
			if(MessageBox.Show("Die Inventur mit allen gezählten Mengen und Abwertungen löschen?", HeaderText, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			Inventur.Löschen();
			InitViewLists();
		}
	}
}
