using System;
using System.Data;
using DAL.Common.DBAL;

namespace DAL.Common
{
	/// <summary>
	/// A record that is edited on its own: it holds the current row (_DALItem) of its table, is
	/// Empty while no row is attached, and writes the row back with Update.
	/// </summary>
	public class DALItem : DALItemBase
	{
		protected DALItemDataAdapter da;
		protected DALItemRow _DALItem = null;
		private DataTable _DefaultTable = new DataTable();

		protected DALItem(DALItemDataAdapter da)
		{
			this.da = da;
		}

		public bool Empty
		{
			get { return _DALItem == null; }
		}

		/// <summary> Whether the record is new, changed or unchanged </summary>
		public DALItemState ItemState
		{
			get { return _DALItem.ItemState; }
		}

		public DataTable DefaultTable
		{
			get { return _DefaultTable; }
		}

		/// <summary> Drops the current row and every row read so far </summary>
		public void Clear()
		{
			_DALItem = null;
			_DefaultTable = new DataTable();
		}

		/// <summary> Reads the columns of the table, so that DefaultTable.NewRow gives a full row </summary>
		public void FillSchema()
		{
			da.FillSchema(_DefaultTable);
		}

		public void Attach(DALItemRow Item)
		{
			_DALItem = Item;
		}

		/// <summary> Reads the record with this ID; returns its row, or null if there is none </summary>
		protected DataRow Load(Guid ID)
		{
			Clear();
			da.Fill(_DefaultTable, ID);
			return _DefaultTable.Rows.Count == 0 ? null : _DefaultTable.Rows[0];
		}

		/// <summary> A new row of the table with a new ID and every other column at its type's empty value (dates: today) </summary>
		protected static DataRow NeueZeile(DataTable Tabelle)
		{
			DataRow dr = Tabelle.NewRow();
			foreach(DataColumn c in Tabelle.Columns)
				dr[c] = c.DataType == typeof(string) ? "" : c.DataType == typeof(DateTime) ? DateTime.Today : Activator.CreateInstance(c.DataType);
			dr["ID"] = Guid.NewGuid();
			return dr;
		}

		/// <summary> Inserts the current row if it is new, else writes its changes </summary>
		public virtual void Update()
		{
			if(Empty)
				return;
			if(_DALItem.Row.RowState == DataRowState.Detached)
				_DefaultTable.Rows.Add(_DALItem.Row);
			da.Update(_DefaultTable);
			_DALItem.AcceptChanges();
		}
	}
}
