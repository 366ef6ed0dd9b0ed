/*
 * Supplies the contact list. The static table maps each sort key to its ORDER BY columns. The
 * constructor sets the select on the address table, narrowed to the IDs found in an extra table
 * when one is given. Placeholders such as $ADRESSEN$ are replaced through Tabellennamen.
 */
using System;
using System.Collections;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;

namespace DAL.Kontakt.DBAL
{
	/// <summary>
	/// Reads a company's contacts, all or those with a row in a table of extra data.
	/// </summary>
	public class KontaktViewDataAdapter : DALItemViewDataAdapter
	{
		public static readonly SortedList SortColumns = new SortedList();

		static KontaktViewDataAdapter()
		{
			// Every sort except Nummer ends with Nummer, so equal keys come in number order: two
			// contacts with the same PLZ are listed by number.
			SortColumns.Add(KontaktViewListSortColumns.Nummer, "Nummer");
			SortColumns.Add(KontaktViewListSortColumns.Matchcode, "Matchcode, Nummer");
			SortColumns.Add(KontaktViewListSortColumns.KontaktGruppe, "Gruppe, Nummer");
			SortColumns.Add(KontaktViewListSortColumns.PLZ, "PLZ, Nummer");
			SortColumns.Add(KontaktViewListSortColumns.Ort, "Ort, Nummer");
			SortColumns.Add(KontaktViewListSortColumns.PersonVorname, "Vorname, Zuname, Nummer");
			SortColumns.Add(KontaktViewListSortColumns.PersonZuname, "Zuname, Vorname, Nummer");
		}

		/// <param name="Zusatztabelle">e.g. $KUNDEN$; "" for all contacts</param>
		public KontaktViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen, string Zusatztabelle)
			: base(DbConnection, Tabellennamen.ReplaceTablenames("$ADRESSEN$"), SortColumns)
		{
			// With "" the select has no WHERE; otherwise only addresses whose ID is in the extra
			// table are read. ReplaceTablenames runs over the whole string, so a placeholder
			// passed in as Zusatztabelle is replaced as well.
			da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames("SELECT ID, Nummer, Matchcode, Gruppe, Vorname, Zuname, PLZ, Ort, Gelöscht FROM $ADRESSEN$" +
				(Zusatztabelle == "" ? "" : " WHERE ID IN (SELECT ID FROM " + Zusatztabelle + ")"));
		}
	}
}
