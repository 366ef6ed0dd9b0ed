using System;
using System.Data;
using DAL.Common.DBAL;

namespace DAL.Common
{
	/// <summary>
	/// Reads the rows of a list from its data adapter.
	/// </summary>
	public class DALItemViewReader
	{
		private readonly DALItemViewDataAdapter da;

		public DALItemViewReader(DALItemViewDataAdapter da)
		{
			this.da = da;
		}

		public DataRowCollection Read(object SortColumn)
		{
			return da.Fill(SortColumn).Rows;
		}
	}
}
