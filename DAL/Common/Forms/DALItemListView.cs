using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace DAL.Common.Forms
{
	/// <summary>
	/// A list of record views, one row each, in the columns given. It shows a DALItemViewList or
	/// an ArrayList of views; a click on a column header sorts by that column. A double click
	/// raises DALItemDblClick.
	/// </summary>
	public class DALItemListView : ListView
	{
		private readonly DALItemListViewColumn[] Spalten;
		private DALItemViewList _DALItemViewList = null;
		private ArrayList _DALItemViewArrayList = null;
		private object _SortColumn = null;

		public event EventHandler DALItemDblClick;

		public DALItemListView(DALItemListViewColumn[] Spalten)
		{
			this.Spalten = Spalten;
			View = View.Details;
			FullRowSelect = true;
			HideSelection = false;
			MultiSelect = false;
			foreach(DALItemListViewColumn c in Spalten)
				Columns.Add(c.Header, c.Width, c.Alignment);
		}

		public DALItemViewList DALItemViewList
		{
			get { return _DALItemViewList; }
			set
			{
				_DALItemViewList = value;
				_DALItemViewArrayList = null;
				Füllen();
			}
		}

		public ArrayList DALItemViewArrayList
		{
			get { return _DALItemViewArrayList; }
			set
			{
				_DALItemViewArrayList = value;
				_DALItemViewList = null;
				Füllen();
			}
		}

		/// <summary> The view of the selected row, or null </summary>
		public DALItemView SelectedDALItemView
		{
			get { return SelectedItems.Count == 0 ? null : SelectedItems[0].Tag as DALItemView; }
		}

		/// <summary> The background colour; the alpha channel is not used </summary>
		public Color BkColor
		{
			set { BackColor = Color.FromArgb(255, value); }
		}

		/// <summary> The number of rows; 0 empties the list </summary>
		public int ItemCount
		{
			set
			{
				if(value == 0)
					Items.Clear();
			}
		}

		/// <summary> Selects the row with this index; -1 selects none </summary>
		public int SelectedItem
		{
			set
			{
				SelectedItems.Clear();
				if(value >= 0 && value < Items.Count)
				{
					Items[value].Selected = true;
					Items[value].EnsureVisible();
				}
			}
		}

		/// <summary> The sort column of the rows; null leaves them in the order given </summary>
		public object SortColumn
		{
			get { return _SortColumn; }
			set
			{
				_SortColumn = value;
				if(value == null)
					return;
				if(_DALItemViewList != null)
					_DALItemViewList.SortColumn = value;
				else if(_DALItemViewArrayList != null)
					foreach(DALItemListViewColumn c in Spalten)
						if(Equals(c.SortColumn, value))
						{
							_DALItemViewArrayList.Sort(new Vergleich(c));
							break;
						}
				Füllen();
			}
		}

		private class Vergleich : IComparer
		{
			private readonly DALItemListViewColumn Spalte;

			public Vergleich(DALItemListViewColumn Spalte)
			{
				this.Spalte = Spalte;
			}

			public int Compare(object x, object y)
			{
				return Comparer.Default.Compare(Spalte.Wert(x), Spalte.Wert(y));
			}
		}

		private void Füllen()
		{
			BeginUpdate();
			Items.Clear();
			IEnumerable Quelle = _DALItemViewList != null ? (IEnumerable)_DALItemViewList : _DALItemViewArrayList;
			if(Quelle != null)
				foreach(object View in Quelle)
				{
					ListViewItem Zeile = new ListViewItem(Spalten[0].Text(View));
					for(int i = 1; i < Spalten.Length; i++)
						Zeile.SubItems.Add(Spalten[i].Text(View));
					Zeile.Tag = View;
					Items.Add(Zeile);
				}
			EndUpdate();
		}

		protected override void OnColumnClick(ColumnClickEventArgs e)
		{
			base.OnColumnClick(e);
			SortColumn = Spalten[e.Column].SortColumn;
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			FireDALItemDblClick(e);
		}

		public virtual void FireDALItemDblClick(EventArgs e)
		{
			if(DALItemDblClick != null)
				DALItemDblClick(this, e);
		}
	}
}
