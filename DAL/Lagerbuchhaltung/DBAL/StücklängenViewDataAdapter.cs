using System;
using System.Collections;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;

namespace DAL.Lagerbuchhaltung.DBAL
{
	/// <summary>
	/// Lists cut-length records with their article, total quantity and weight, filtered by article
	/// and/or by whether any order position references the record.
	/// </summary>
	public class StücklängenViewDataAdapter : DAL.Common.DBAL.DALItemViewDataAdapter
	{
		#region Public Static Readonly Fields
		/// <summary>
		/// Contains dataset columnnames
		/// </summary>
		public static readonly SortedList ColumnNames = new SortedList();


		/// <summary>
		/// Contains SQL sort expressions
		/// </summary>
		public static readonly SortedList SortColumns = new SortedList();
		#endregion Public Static Readonly Fields


		#region Static Constructor
		/// <summary>
		/// Initializes the static instance of an object of this class
		/// </summary>
		static StücklängenViewDataAdapter()
		{
			ColumnNames.Add(StücklängenViewListSortColumns.Artikelnummer, "Artikelnummer");
			ColumnNames.Add(StücklängenViewListSortColumns.Bezeichnung, "Bezeichnung");
			ColumnNames.Add(StücklängenViewListSortColumns.Nummer, "Nummer");
			ColumnNames.Add(StücklängenViewListSortColumns.Artikelbezeichnung, "Artikelbezeichnung");
			ColumnNames.Add(StücklängenViewListSortColumns.Gesamtmenge, "Gesamtmenge");
			ColumnNames.Add(StücklängenViewListSortColumns.Gewicht, "Gewicht");

			// Each sort expression ends with Nummer and Bezeichnung as tie-breakers, so rows with
			// equal primary values keep a stable order.
			SortColumns.Add(StücklängenViewListSortColumns.Artikelnummer, "Artikelnummer, Nummer, Bezeichnung");
			SortColumns.Add(StücklängenViewListSortColumns.Bezeichnung, "Bezeichnung, Nummer");
			SortColumns.Add(StücklängenViewListSortColumns.Nummer, "Nummer, Bezeichnung");
			SortColumns.Add(StücklängenViewListSortColumns.Artikelbezeichnung, "Artikelbezeichnung, Nummer, Bezeichnung");
			SortColumns.Add(StücklängenViewListSortColumns.Gesamtmenge, "Gesamtmenge, Nummer, Bezeichnung");
			SortColumns.Add(StücklängenViewListSortColumns.Gewicht, "Gewicht, Nummer, Bezeichnung");
		}
		#endregion Static Constructor


		#region Public Constructors
		/// <summary>
		/// Initializes a new instance of an object of this class
		/// </summary>
		/// <param name="DbConnection">SQL server connection</param>
		/// <param name="ArtikelID">Id of an Artikel</param>
		/// <param name="UnusedOnly">true if just unused Stücklängen are required</param>
		public StücklängenViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen, Guid ArtikelID, bool UnusedOnly) : base(DbConnection, Tabellennamen.Stücklängen, SortColumns)
		{
			// GesamtMenge sums Stueck times Menge over all fifteen slot pairs; e.g. Stueck1=3,
			// Menge1=2.5 and Stueck2=1, Menge2=4 with the rest zero give 11.5.
			// DISTINCT lists a record once however many order positions take it.
			da.SelectCommand.CommandText = @"SELECT DISTINCT sl.ID, a.Artikelnummer, a.Bezeichnung as Artikelbezeichnung, sl.Nummer, sl.Bezeichnung, (sl.Stueck1 * sl.Menge1 + sl.Stueck2 * sl.Menge2 + sl.Stueck3 * sl.Menge3 + sl.Stueck4 * sl.Menge4 + sl.Stueck5 * sl.Menge5 + sl.Stueck6 * sl.Menge6 + sl.Stueck7 * sl.Menge7 + sl.Stueck8 * sl.Menge8 + sl.Stueck9 * sl.Menge9 + sl.Stueck10 * sl.Menge10 + sl.Stueck11 * sl.Menge11 + sl.Stueck12 * sl.Menge12 + sl.Stueck13 * sl.Menge13 + sl.Stueck14 * sl.Menge14 + sl.Stueck15 * sl.Menge15) as GesamtMenge, Gewicht
FROM $STÜCKLÄNGEN$ as sl
JOIN $ARTIKEL$ as a ON sl.ArtikelID = a.ID
LEFT JOIN $AUFTRAGSPOSITIONEN$ as ap ON ap.Stücklängen = sl.ID
$FILTEREXPRESSION$";

			// Table placeholders must be resolved before the filter is inserted; the filter text
			// itself contains no placeholders.
			da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames(da.SelectCommand.CommandText);

			string filter = "";

			// The three branches are mutually exclusive, so at most one WHERE clause is appended;
			// with an empty ArtikelID and UnusedOnly false the filter stays empty and all records
			// are listed.
			if ((ArtikelID != Guid.Empty))
			{
				if (UnusedOnly)
				{
					// The LEFT JOIN leaves ap.ID null only when no order position references the
					// record, which is what marks it as unused.
					filter = filter + "WHERE (a.ID = '" + ArtikelID + "') AND (ap.ID is null)";
				}
			}

			if ((ArtikelID == Guid.Empty))
			{
				if (UnusedOnly)
					filter = filter + "WHERE (ap.ID is null)";
			}

			if ((ArtikelID != Guid.Empty) && (!UnusedOnly))
			{
				filter = filter + "WHERE (a.ID = '" + ArtikelID + "')";
			}

			da.SelectCommand.CommandText = da.SelectCommand.CommandText.Replace("$FILTEREXPRESSION$", filter); 
		}
		#endregion Public Constructors
	}
}
