using System;
using System.Collections;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;

namespace DAL.Artikel
{
	/// <summary>
	/// The articles, ordered by number.
	/// </summary>
	public class ArtikelViewList : DALItemViewList
	{
		public ArtikelViewList(IDbConnection DbConnection, Tabellennamen Tabellennamen)
			: base(new DALItemViewReader(new DBAL.ArtikelViewDataAdapter(DbConnection, Tabellennamen)), typeof(ArtikelItemView))
		{
			Description = "Artikel";
			SortColumn = ArtikelViewListSortColumns.Nummer;
		}

		/// <summary> The article with this ID, or KeinArtikel </summary>
		public ArtikelItemView this[Guid ID]
		{
			get { return (ArtikelItemView)Find(ID, ArtikelItemView.KeinArtikel); }
		}
	}
}
