/*
 * Builds the list query for document headers, which joins the header table with addresses and two
 * constant lookups and can be narrowed by optional customer and invoice-type filters. The static
 * constructor fills the sort map before any instance exists, so the base constructor receives it
 * complete. The instance constructor then writes the SQL, resolves table placeholders for the
 * given Kopfzeilenart and sets Tabellenname by kind. Its last step substitutes $FILTEREXPRESSION$.
 */
using System;
using System.Data;
using System.Collections;

using DAL.Common;
using DAL.Common.DBAL;

namespace DAL.Auftrag.DBAL
{
	public class KopfzeileViewDataAdapter : DALItemViewDataAdapter
	{
		/// <summary>
		/// Hides the base field of the same name and maps each sort key to an ORDER BY column list;
		/// most lists end in Verwaltungsnummer, so rows with equal values still come back in a
		/// fixed order.
		/// </summary>
		protected static new readonly SortedList SortColumns;

		static KopfzeileViewDataAdapter()
		{
			SortColumns = new SortedList();
			
			SortColumns.Add(KopfzeileViewListSortColumns.Kundennummer, "Kontaktnummer, Verwaltungsnummer");
			SortColumns.Add(KopfzeileViewListSortColumns.Verwaltungsnummer, "Verwaltungsnummer");
			SortColumns.Add(KopfzeileViewListSortColumns.Auftragsart, "Auftragsart, Kontaktnummer, Verwaltungsnummer");
			SortColumns.Add(KopfzeileViewListSortColumns.Zuname, "Zuname, Vorname, Verwaltungsnummer");
			SortColumns.Add(KopfzeileViewListSortColumns.Vorname, "Vorname, Zuname,  Verwaltungsnummer");
			SortColumns.Add(KopfzeileViewListSortColumns.Auftragsdatum, "Auftragsdatum, Verwaltungsnummer");
			SortColumns.Add(KopfzeileViewListSortColumns.Status, "Status, Kontaktnummer, Verwaltungsnummer");
			SortColumns.Add(KopfzeileViewListSortColumns.Lieferdatum, "Lieferdatum, Verwaltungsnummer");
			SortColumns.Add(KopfzeileViewListSortColumns.Auftragswert, "Auftragswert, Kontaktnummer, Verwaltungsnummer");
			SortColumns.Add(KopfzeileViewListSortColumns.Rechnungsnummer, "Rechnungsnummer");
		}
		public KopfzeileViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen, Kopfzeilenart _Kopfzeilenart, Guid KundeID, Guid RechnungsartID)
			: base(DbConnection, Tabellennamen.Aufträge, SortColumns)
		{
			da.SelectCommand.CommandText = "SELECT a.ID, a.Verwaltungsnummer, a.Rechnungsnummer, k.Nummer as Kontaktnummer, aa.Bezeichnung as Auftragsart, a.Zuname, a.Vorname, a.Auftragsdatum, s.Bezeichnung as Status, a.Preisliste, a.Lieferdatum, a.PLZ, a.Auftragswert, a.Rechnungsdatum, a.Valutadatum " +
				"FROM $AUFTRÄGE$ as a, $ADRESSEN$ as k, $KONSTANTEN$ as aa, $KONSTANTEN$ as s " +
				"WHERE a.KundenID = k.ID AND a.Auftragsart = aa.ID AND a.Status = s.ID $FILTEREXPRESSION$";

			da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames(da.SelectCommand.CommandText, _Kopfzeilenart);

			// Kinds not listed here leave Tabellenname unchanged.
			switch(_Kopfzeilenart)
			{
				case Kopfzeilenart.Bestellung:
					Tabellenname = Tabellennamen.Bestellungen;
					break;
				case Kopfzeilenart.Angebot:
					Tabellenname = Tabellennamen.Angebote;
					break;
				case Kopfzeilenart.ArchivAngebot:
					Tabellenname = Tabellennamen.ArchivAngebote;
					break;
				case Kopfzeilenart.Auftrag:
					Tabellenname = Tabellennamen.Aufträge;
					break;
				case Kopfzeilenart.ArchivAuftrag:
					Tabellenname = Tabellennamen.ArchivAufträge;
					break;
				case Kopfzeilenart.Materialschein:
					Tabellenname = Tabellennamen.Material;
					break;
            }
            // Each filter part begins with AND because it is appended after the fixed join
            // conditions; with both IDs empty the placeholder becomes an empty string and only the
            // joins filter.
            string FilterExpression = "";

            if (KundeID != Guid.Empty)
            FilterExpression = "AND a.KundenID = '"+KundeID.ToString()+"'";

            // Unlike the customer ID, the invoice type ID is written in braces; the leading space
            // keeps it separated when no customer filter comes before it.
            if (RechnungsartID != Guid.Empty)
                FilterExpression += " AND a.Rechnungsart = '{" + RechnungsartID.ToString() + "}'";

            da.SelectCommand.CommandText = da.SelectCommand.CommandText.Replace("$FILTEREXPRESSION$", FilterExpression);
		}
	}
}
