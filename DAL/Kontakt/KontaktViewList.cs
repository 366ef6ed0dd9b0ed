using System;
using System.Collections;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;

namespace DAL.Kontakt
{
	/// <summary>
	/// A company's contacts, or those of one kind (customers, suppliers, sales reps), sorted by
	/// a column and searched by it.
	/// </summary>
	public class KontaktViewList : DALItemViewList
	{
		public KontaktViewList(IDbConnection DbConnection, Tabellennamen Tabellennamen) : this(DbConnection, Tabellennamen, "")
		{
		}

		/// <summary> The contacts that have a row in the table of extra data Zusatztabelle (e.g. $KUNDEN$) </summary>
		public KontaktViewList(IDbConnection DbConnection, Tabellennamen Tabellennamen, string Zusatztabelle)
			: base(new DALItemViewReader(new DBAL.KontaktViewDataAdapter(DbConnection, Tabellennamen, Zusatztabelle)), typeof(KontaktItemView))
		{
			Description = "Kontakte";
			SortColumn = KontaktViewListSortColumns.Nummer;
		}

		/// <summary> The contact with this ID, or KeineAdresse </summary>
		public KontaktItemView this[Guid ID]
		{
			get { return (KontaktItemView)Find(ID, KontaktItemView.KeineAdresse); }
		}

		public int IndexOf(KontaktViewListSortColumns Spalte, object Wert)
		{
			return IndexOf(Spalte, Wert, true);
		}

		/// <summary>
		/// The index of the first contact whose column matches: the number itself, or a text that
		/// begins with Wert (case is ignored). Without Genau, failing that the first contact at
		/// or after Wert in the column's order. -1 if there is none.
		/// </summary>
		public int IndexOf(KontaktViewListSortColumns Spalte, object Wert, bool Genau)
		{
			Wert = Vergleichswert(Spalte, Wert);
			for(int i = 0; i < Count; i++)
				if(Passt(((KontaktItemView)this[i]).Wert(Spalte), Wert))
					return i;
			if(!Genau)
				for(int i = 0; i < Count; i++)
					if(Comparer.DefaultInvariant.Compare(((KontaktItemView)this[i]).Wert(Spalte), Wert) >= 0)
						return i;
			return -1;
		}

		/// <summary> Whether exactly one contact matches Wert in the column </summary>
		public bool IsUnique(KontaktViewListSortColumns Spalte, string Wert)
		{
			int Treffer = 0;
			foreach(KontaktItemView v in this)
				if(Passt(v.Wert(Spalte), Vergleichswert(Spalte, Wert)))
					Treffer++;
			return Treffer == 1;
		}

		/// <summary> A number for the number column (-1 for text that is none), else the text </summary>
		private static object Vergleichswert(KontaktViewListSortColumns Spalte, object Wert)
		{
			int n;
			if(Spalte != KontaktViewListSortColumns.Nummer || Wert is int)
				return Wert;
			return int.TryParse(Convert.ToString(Wert), out n) ? n : -1;
		}

		private static bool Passt(object Spaltenwert, object Wert)
		{
			if(Spaltenwert is int)
				return Spaltenwert.Equals(Wert);
			return ((string)Spaltenwert).StartsWith(Convert.ToString(Wert), StringComparison.OrdinalIgnoreCase);
		}
	}
}
