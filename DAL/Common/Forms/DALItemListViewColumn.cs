using System;
using System.Reflection;
using System.Windows.Forms;

namespace DAL.Common.Forms
{
	/// <summary>
	/// A column of a DALItemListView: its header and width, the sort column of the list a click
	/// on it sorts by, and the field or property of the item view it shows.
	/// </summary>
	public class DALItemListViewColumn
	{
		public readonly string Header;
		public readonly int Width;
		public readonly object SortColumn;
		public readonly HorizontalAlignment Alignment;
		private readonly FieldInfo Feld;
		private readonly PropertyInfo Eigenschaft;

		public DALItemListViewColumn(string Header, int Width, object SortColumn, Type ItemViewType, string Member)
			: this(Header, Width, SortColumn, HorizontalAlignment.Left, ItemViewType, Member)
		{
		}

		public DALItemListViewColumn(string Header, int Width, object SortColumn, HorizontalAlignment Alignment, Type ItemViewType, string Member)
		{
			this.Header = Header;
			this.Width = Width;
			this.SortColumn = SortColumn;
			this.Alignment = Alignment;
			Feld = ItemViewType.GetField(Member);
			if(Feld == null)
				Eigenschaft = ItemViewType.GetProperty(Member);
		}

		/// <summary> The value the item view holds for this column </summary>
		public object Wert(object ItemView)
		{
			return Feld != null ? Feld.GetValue(ItemView) : Eigenschaft.GetValue(ItemView, null);
		}

		/// <summary> The value as the column shows it </summary>
		public string Text(object ItemView)
		{
			object Wert = this.Wert(ItemView);
			if(Wert is DateTime)
				return (DateTime)Wert == DateTime.MinValue ? "" : ((DateTime)Wert).ToShortDateString();
			if(Wert is double)
				return ((double)Wert).ToString("N2");
			return Wert == null ? "" : Wert.ToString();
		}
	}
}
