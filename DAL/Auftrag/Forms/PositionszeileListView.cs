using System;
using System.Collections;
using System.Windows.Forms;
using DAL.Common.Forms;

namespace DAL.Auftrag.Forms
{
	/// <summary>
	/// The positions of a document header as a list: number, article or text block, text,
	/// quantity, unit, price and value, and the date of the position if ViewDatum. It shows the
	/// PositionszeileItemView of PositionszeileList, one row each; the row's Tag is its view.
	/// </summary>
	public class PositionszeileListView : ListView
	{
		private static readonly DALItemListViewColumn[] Spalten = {
			new DALItemListViewColumn("Pos.", 45, null, HorizontalAlignment.Right, typeof(PositionszeileItemView), "Positionsnummer"),
			new DALItemListViewColumn("Artikel", 90, null, typeof(PositionszeileItemView), "Artikelnummer"),
			new DALItemListViewColumn("Text", 250, null, typeof(PositionszeileItemView), "Text"),
			new DALItemListViewColumn("Menge", 70, null, HorizontalAlignment.Right, typeof(PositionszeileItemView), "Bestellmenge"),
			new DALItemListViewColumn("Einheit", 60, null, typeof(PositionszeileItemView), "Mengeneinheit"),
			new DALItemListViewColumn("Preis", 80, null, HorizontalAlignment.Right, typeof(PositionszeileItemView), "Preis"),
			new DALItemListViewColumn("Wert", 90, null, HorizontalAlignment.Right, typeof(PositionszeileItemView), "Positionswert") };
		private static readonly DALItemListViewColumn SpalteDatum =
			new DALItemListViewColumn("Datum", 80, null, HorizontalAlignment.Right, typeof(PositionszeileItemView), "Datum");

		private ArrayList _PositionszeileList = null;
		private bool _ViewDatum = false;

		public PositionszeileListView()
		{
			View = View.Details;
			FullRowSelect = true;
			HideSelection = false;
			MultiSelect = false;
			Spaltenköpfe();
		}

		/// <summary> Whether the list shows the date of each position </summary>
		public bool ViewDatum
		{
			get { return _ViewDatum; }
			set
			{
				_ViewDatum = value;
				Spaltenköpfe();
				Füllen();
			}
		}

		/// <summary> The positions shown, an ArrayList of PositionszeileItemView; null empties the list </summary>
		public ArrayList PositionszeileList
		{
			get { return _PositionszeileList; }
			set
			{
				_PositionszeileList = value;
				Füllen();
			}
		}

		/// <summary> The view of the selected row, or null </summary>
		public PositionszeileItemView SelectedPositionszeileView
		{
			get { return SelectedItems.Count == 0 ? null : SelectedItems[0].Tag as PositionszeileItemView; }
		}

		/// <summary> Selects the row of the position with this ID, or none </summary>
		public void Markieren(Guid ID)
		{
			SelectedItems.Clear();
			foreach(ListViewItem Zeile in Items)
			{
				PositionszeileItemView v = Zeile.Tag as PositionszeileItemView;
				if(v != null && ID != Guid.Empty && v.ID == ID)
				{
					Zeile.Selected = true;
					Zeile.Focused = true;
					Zeile.EnsureVisible();
					return;
				}
			}
		}

		private void Spaltenköpfe()
		{
			Columns.Clear();
			foreach(DALItemListViewColumn c in Spalten)
				Columns.Add(c.Header, c.Width, c.Alignment);
			if(_ViewDatum)
				Columns.Add(SpalteDatum.Header, SpalteDatum.Width, SpalteDatum.Alignment);
		}

		private void Füllen()
		{
			BeginUpdate();
			Items.Clear();
			if(_PositionszeileList != null)
				foreach(PositionszeileItemView v in _PositionszeileList)
				{
					ListViewItem Zeile = new ListViewItem(Spalten[0].Text(v));
					for(int i = 1; i < Spalten.Length; i++)
						Zeile.SubItems.Add(Spalten[i].Text(v).Replace("\r", "").Replace("\n", " "));
					if(_ViewDatum)
						Zeile.SubItems.Add(SpalteDatum.Text(v));
					Zeile.Tag = v;
					Items.Add(Zeile);
				}
			EndUpdate();
		}
	}
}
