using System;
using System.Data;
using DAL.Common;
using DAL.Kontakt;

namespace DAL.Aktivität
{
	/// <summary>
	/// The activities the filter lets through, ordered by date: all of them for
	/// KontaktItemView.AlleAdressen, else those the filter's contact entered as user.
	/// </summary>
	public class AktivitätViewList : DALItemViewList
	{
		public AktivitätViewList(IDbConnection DbConnection, Tabellennamen Tabellennamen, KontaktItemView Filter)
			: base(new DALItemViewReader(new DBAL.AktivitätViewDataAdapter(DbConnection, Tabellennamen, Filter == KontaktItemView.AlleAdressen ? (object)null : (object)Filter.ID)), typeof(AktivitätItemView))
		{
			Description = "Aktivitäten";
		}

		/// <summary> The position of the activity with this ID in the list, or -1 </summary>
		public int IndexOf(Guid ID)
		{
			for(int i = 0; i < Count; i++)
				if(((AktivitätItemView)this[i]).ID == ID)
					return i;
			return -1;
		}
	}
}
