using System;
using System.Data;
using DAL.Common;

namespace DAL.Konstante
{
	/// <summary>
	/// The constants of one kind, or all constants, ordered by number.
	/// </summary>
	public class KonstanteViewList : DALItemViewList
	{
		public KonstanteViewList(IDbConnection DbConnection, Tabellennamen Tabellennamen)
			: base(new DALItemViewReader(new DBAL.KonstanteViewDataAdapter(DbConnection, Tabellennamen, null)), typeof(KonstanteItemView))
		{
			Description = "Konstanten";
		}

		public KonstanteViewList(IDbConnection DbConnection, Tabellennamen Tabellennamen, KonstanteKennung Kennung)
			: base(new DALItemViewReader(new DBAL.KonstanteViewDataAdapter(DbConnection, Tabellennamen, Kennung)), typeof(KonstanteItemView))
		{
			Description = "Konstanten - " + Kennung;
		}

		/// <summary> The constant with this ID, or Leer if the list has none </summary>
		public KonstanteItemView this[Guid ID]
		{
			get { return (KonstanteItemView)Find(ID, KonstanteItemView.Leer); }
		}
	}
}
