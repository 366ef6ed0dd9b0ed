using System;
using System.Collections;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;

namespace DAL.Textbaustein
{
	/// <summary>
	/// The text blocks, ordered by their Kennung.
	/// </summary>
	public class TextbausteinViewList : DALItemViewList
	{
		public TextbausteinViewList(IDbConnection DbConnection, Tabellennamen Tabellennamen)
			: base(new DALItemViewReader(new DBAL.TextbausteinViewDataAdapter(DbConnection, Tabellennamen)), typeof(TextbausteinItemView))
		{
			Description = "Textbausteine";
		}

		/// <summary> The text block with this ID, or KeinText </summary>
		public TextbausteinItemView this[Guid ID]
		{
			get { return (TextbausteinItemView)Find(ID, TextbausteinItemView.KeinText); }
		}
	}
}
