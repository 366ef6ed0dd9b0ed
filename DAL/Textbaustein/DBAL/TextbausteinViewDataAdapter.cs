/*
 * Sets the adapter's select to read only the ID and Kennung of every text block, sorted by
 * Kennung. It overwrites the command text after the base constructor has run.
 */
using System;
using System.Collections;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;

namespace DAL.Textbaustein.DBAL
{
	/// <summary>
	/// Reads the text blocks, ordered by their Kennung.
	/// </summary>
	public class TextbausteinViewDataAdapter : DALItemViewDataAdapter
	{
		public TextbausteinViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen)
			: base(DbConnection, Tabellennamen.ReplaceTablenames("$TEXTBAUSTEINE$"), new SortedList())
		{
			da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames("SELECT ID, Kennung FROM $TEXTBAUSTEINE$ ORDER BY Kennung");
		}
	}
}
