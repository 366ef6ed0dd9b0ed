using System;
using System.Data;

namespace DAL.Common
{
	/// <summary>
	/// Read-only view of a record, as lists and references show it. Two views are equal when
	/// they show the same record.
	/// </summary>
	public class DALItemView
	{
		private readonly Guid _ID;

		public DALItemView(Guid ID)
		{
			_ID = ID;
		}

		public DALItemView(DataRow Row)
		{
			_ID = (Guid)Row["ID"];
		}

		public Guid ID
		{
			get { return _ID; }
		}

		public static bool operator ==(DALItemView a, DALItemView b)
		{
			if((object)a == null || (object)b == null)
				return (object)a == (object)b;
			return a._ID == b._ID;
		}

		public static bool operator !=(DALItemView a, DALItemView b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return this == obj as DALItemView;
		}

		public override int GetHashCode()
		{
			return _ID.GetHashCode();
		}
	}
}
