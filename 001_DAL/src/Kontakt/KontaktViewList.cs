using System;
using System.Collections;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;

namespace DAL.Kontakt
{
	/// <summary>
	/// The contacts of a company, ordered by number.
	/// </summary>
	public class KontaktViewList : DALItemViewList
	{
		public KontaktViewList(IDbConnection DbConnection, Tabellennamen Tabellennamen)
			: base(new DALItemViewReader(new DBAL.KontaktViewDataAdapter(DbConnection, Tabellennamen)), typeof(KontaktItemView))
		{
			Description = "Kontakte";
		}

		/// <summary> The contact with this ID, or KeineAdresse </summary>
		public KontaktItemView this[Guid ID]
		{
			get { return (KontaktItemView)Find(ID, KontaktItemView.KeineAdresse); }
		}
	}
}
