using System;
using System.Data;
using DAL.Common;

namespace DAL.Auftrag
{
	/// <summary>
	/// The headers of one kind, of one customer or of all (KundeID Guid.Empty), and of one kind
	/// of invoice or of all (RechnungsartID Guid.Empty).
	/// </summary>
	public class KopfzeileViewList : DALItemViewList
	{
		public KopfzeileViewList(IDbConnection DbConnection, Tabellennamen Tabellennamen, Kopfzeilenart Kopfzeilenart, Guid KundeID, Guid RechnungsartID)
			: base(new DALItemViewReader(new DBAL.KopfzeileViewDataAdapter(DbConnection, Tabellennamen, Kopfzeilenart, KundeID, RechnungsartID)), typeof(KopfzeileItemView))
		{
			Description = Kopfzeilenart.ToString();
		}
	}
}
