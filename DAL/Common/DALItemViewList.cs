using System;
using System.Collections;
using System.Data;

namespace DAL.Common
{
	/// <summary>
	/// A list of record views, one per row its reader returns. The view type is built from each
	/// row through its constructor that takes a DataRow. Setting SortColumn reads the list again
	/// in that order.
	/// </summary>
	public class DALItemViewList : IEnumerable
	{
		private readonly DALItemViewReader _Reader;
		private readonly Type _ItemViewType;
		private ArrayList _Items;
		private object _SortColumn = null;
		public string Description = "";

		public DALItemViewList(DALItemViewReader Reader, Type ItemViewType)
		{
			_Reader = Reader;
			_ItemViewType = ItemViewType;
			Refresh();
		}

		/// <summary> Reads the list again </summary>
		public void Refresh()
		{
			_Items = new ArrayList();
			foreach(DataRow r in _Reader.Read(_SortColumn))
				_Items.Add(Activator.CreateInstance(_ItemViewType, new object[] { r }));
		}

		public object SortColumn
		{
			get { return _SortColumn; }
			set { _SortColumn = value; Refresh(); }
		}

		public int Count
		{
			get { return _Items.Count; }
		}

		public object this[int Index]
		{
			get { return _Items[Index]; }
		}

		/// <summary> The view of the record with this ID, or Kein if the list has none </summary>
		protected DALItemView Find(Guid ID, DALItemView Kein)
		{
			foreach(DALItemView v in _Items)
				if(v.ID == ID)
					return v;
			return Kein;
		}

		public IEnumerator GetEnumerator()
		{
			return _Items.GetEnumerator();
		}
	}
}
