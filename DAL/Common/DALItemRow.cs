using System;
using System.Collections;
using System.Data;

namespace DAL.Common
{
	/// <summary>
	/// One record of a table. A column that refers to another record is set with that record's
	/// view: the row stores the view's ID, and the view object itself is kept and returned by the
	/// indexer. Before such a column is set, the indexer returns the stored value, with NULL read
	/// as Guid.Empty for ID columns.
	/// </summary>
	public class DALItemRow
	{
		private readonly DataRow _Row;
		private readonly Hashtable _Views = new Hashtable(StringComparer.OrdinalIgnoreCase);
		private bool _Geändert = false;
		protected bool SuspendEventStateChanged = false;

		/// <summary> Raised when a column is set </summary>
		public event EventHandler EventStateChanged;

		protected DALItemRow(DataRow Row)
		{
			_Row = Row;
			// A new record gets its ID here.
			if((Row.RowState == DataRowState.Detached || Row.RowState == DataRowState.Added) && Row["ID"] == DBNull.Value)
				Row["ID"] = Guid.NewGuid();
		}

		public DataRow Row
		{
			get { return _Row; }
		}

		public Guid ID
		{
			get { return (Guid)_Row["ID"]; }
		}

		public object this[string Spalte]
		{
			get
			{
				if(_Views.ContainsKey(Spalte))
					return _Views[Spalte];
				object Wert = _Row[Spalte];
				if(Wert == DBNull.Value && _Row.Table.Columns[Spalte].DataType == typeof(Guid))
					return Guid.Empty;
				return Wert;
			}
			set
			{
				DALItemView View = value as DALItemView;
				if(View != null)
				{
					_Views[Spalte] = View;
					_Row[Spalte] = View.ID;
				}
				else
				{
					_Views.Remove(Spalte);
					_Row[Spalte] = value == null ? DBNull.Value : value;
				}
				_Geändert = true;
				if(!SuspendEventStateChanged)
					RaiseEventStateChanged();
			}
		}

		public DALItemState ItemState
		{
			get
			{
				if(_Row.RowState == DataRowState.Detached || _Row.RowState == DataRowState.Added)
					return DALItemState.Insert;
				return _Geändert ? DALItemState.Modified : DALItemState.Unchanged;
			}
		}

		/// <summary>
		/// Takes the current values as the saved state. A new record stays new, so that it is
		/// still inserted when saved.
		/// </summary>
		public void AcceptChanges()
		{
			_Geändert = false;
			if(_Row.RowState == DataRowState.Modified)
				_Row.AcceptChanges();
		}

		protected void RaiseEventStateChanged()
		{
			if(EventStateChanged != null)
				EventStateChanged(this, EventArgs.Empty);
		}
	}
}
