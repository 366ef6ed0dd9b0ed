/*
 * Prints an order list in which each order's bold line is followed by its position lines, and ends
 * with the totals per currency. The constructor sets the headings and two column sets, then runs
 * the query. ReadKopfzeilen groups the rows: each order goes once into Aufträge, its value is
 * added once to Auftragssummen, and its position rows are kept in Positionen by order number.
 * Print is called once per page and picks up where it stopped, using iIndex and iPosition, which
 * persist between calls. Returning true asks for another page.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using DAL.Common.Reports;
using DAL.Auftrag.Reports.DBAL;
using DAL.Firmendaten;

namespace DAL.Auftrag.Reports
{
	/// <summary>
	/// The orders of the ranges, each followed by its positions, with the totals per currency;
	/// with EinzelneBlätter each order on a sheet of its own, with OhnePreise without prices and
	/// values of the positions.
	/// </summary>
	public class AuftragslisteEinzelposition : AUAGListeBase
	{
		private readonly bool OhnePreise;
		private readonly bool EinzelneBlätter;
		/// <summary>
		/// Maps each order number to an ArrayList of its position rows; ReadKopfzeilen fills it and
		/// Print reads it.
		/// </summary>
		private readonly Hashtable Positionen = new Hashtable();
		/// <summary> The columns of the position lines, under those of the orders </summary>
		private readonly Spalte[] Positionsspalten;
		/// <summary> The next position of the order at iIndex to print; -1 for the order's own line </summary>
		private int iPosition = -1;

		public AuftragslisteEinzelposition(FirmenDaten fd, int VerwaltungsnummerVon, int VerwaltungsnummerBis, int KontaktnummerVon, int KontaktnummerBis,
			int PLZVon, int PLZBis, DateTime DatumVon, DateTime DatumBis, bool bSortiertNachLieferdatum, bool OhnePreise, bool EinzelneBlätter)
			: base(VerwaltungsnummerVon, VerwaltungsnummerBis, KontaktnummerVon, KontaktnummerBis, DatumVon, DatumBis, bSortiertNachLieferdatum ? Sortierdatum.Lieferdatum : Sortierdatum.Auftragsdatum)
		{
			this.OhnePreise = OhnePreise;
			this.EinzelneBlätter = EinzelneBlätter;
			// The heading depends on the sheet mode and carries today's date in long form.
			Überschrift = (EinzelneBlätter ? "Auftragsblätter" : "Auftragsliste mit Einzelpositionen") + " vom " + DateTime.Today.ToLongDateString();
			// The range of postcodes is appended to the description the base class already holds.
			Listenbeschreibung += "\nPLZ von " + PLZVon.ToString() + " bis " + PLZBis.ToString();

			// These nine columns are for the order line and match the nine items Print fills.
			// Column 6 holds the currency and column 8 holds only the minus sign.
			Spalten = new Spalte[9];
			Spalten[0] = new Spalte(KopfzeileBezeichnung, 17, false, sfLeftTrim);
			Spalten[1] = new Spalte(Datumsbezeichnung, 25, false, sfRight);
			Spalten[2] = new Spalte("Status", 25, false, sfLeftTrim);
			Spalten[3] = new Spalte("Adr-Nr", 15, false, sfRight);
			Spalten[4] = new Spalte("Name", 70, true, sfLeftTrim);
			Spalten[5] = new Spalte("Ort", 70, true, sfLeftTrim);
			Spalten[6] = new Spalte("", 10, false, sfLeftTrim);
			Spalten[7] = new Spalte(KopfzeilewertBezeichnung, 25, false, sfRight);
			Spalten[8] = new Spalte("", 3, false, sfLeftTrim);
			// The first position column has no heading, so position lines are indented under the
			// order number. Print fills only indexes 1 to 6 for positions.
			Positionsspalten = new Spalte[] { new Spalte("", 17, false, sfLeftTrim), new Spalte("Menge", 20, false, sfRight), new Spalte("ME", 12, false, sfLeftTrim),
				new Spalte("Artikel", 18, false, sfLeftTrim), new Spalte("Text", 0, true, true, sfLeftTrim), new Spalte("Preis", 25, false, sfRight),
				new Spalte("Wert", 25, false, sfRight), new Spalte("", 3, false, sfLeftTrim) };

			AuftragslisteSQLCommand cmd = new AuftragslisteSQLCommand(fd.Database.ServerConnection, fd.Tabellennamen, VerwaltungsnummerVon, VerwaltungsnummerBis,
				KontaktnummerVon, KontaktnummerBis, PLZVon, PLZBis, DatumVon, DatumBis, bSortiertNachLieferdatum, true);
			ReadKopfzeilen(cmd.ExecuteReader());
		}

		/// <summary> One entry per order, its positions kept beside it </summary>
		protected override void ReadKopfzeilen(IDataReader rd)
		{
			try
			{
				while (rd.Read())
				{
					// Every row carries its order's fields, and rows of the same Auftragsnummer
					// repeat them. Only the first row of an order creates its list, adds its value
					// and joins Aufträge. For example, three rows of one EUR order worth 100 add
					// 100 to the EUR total, not 300.
					AuftraglisteEinzelpositionZeile zeile = new AuftraglisteEinzelpositionZeile(rd, Sortierdatum);
					ArrayList Zeilen = (ArrayList)Positionen[zeile.Auftragsnummer];
					if (Zeilen == null)
					{
						Positionen[zeile.Auftragsnummer] = Zeilen = new ArrayList();
						Auftragssummen[zeile.Währung] = (Auftragssummen.ContainsKey(zeile.Währung) ? (double)Auftragssummen[zeile.Währung] : 0) + zeile.Auftragswert;
						Aufträge.Add(zeile);
					}
					// An order row without a position (Empty) still creates the order but adds
					// nothing to its list, so that order prints only its own line.
					if (!zeile.Empty)
						Zeilen.Add(zeile);
				}
			}
			finally
			{
				// The reader is closed in finally, so it is closed even when building a row
				// throws.
				rd.Close();
			}
		}

		protected override bool Print(int Pagenumber)
		{
			// On page 1 the cursor is reset, so a second print or preview starts again from the
			// first order.
			if (Pagenumber == 1)
			{
				iIndex = 0;
				iPosition = -1;
				Scale(Positionsspalten);
			}
			float Y = Margins.Top;
			if (Pagenumber == 1)
				Y = DrawReportHeader(Y);
			Y = DrawPageHeader(Y);

			// After each order, iPosition goes back to -1, so the next order begins with its own
			// line.
			for (; iIndex < Aufträge.Count; iIndex++, iPosition = -1)
			{
				AuftraglistenZeile zeile = (AuftraglistenZeile)Aufträge[iIndex];
				ArrayList Zeilen = (ArrayList)Positionen[zeile.Auftragsnummer];
				// iPosition -1 draws the order line, and 0 to Count-1 draw its positions.
				for (; iPosition < Zeilen.Count; iPosition++)
				{
					object[] items = new object[9];
					Font font = StandardFont;
					Spalte[] spalten = Spalten;
					if (iPosition < 0)
					{
						items[0] = zeile.Auftragsnummer;
						items[1] = zeile.Datum.ToShortDateString();
						items[2] = zeile.Status;
						items[3] = zeile.Adressnummer;
						items[4] = zeile.Name;
						items[5] = zeile.Ort;
						items[6] = zeile.Währung;
						// The amount is printed unsigned, with the sign in column 8; -250 prints
						// as 250 followed by "-".
						items[7] = BetragString(Math.Abs(zeile.Auftragswert));
						items[8] = (zeile.Auftragswert < 0) ? "-" : "";
						font = StandardFontBold;
					}
					else
					{
						AuftraglisteEinzelpositionZeile pos = (AuftraglisteEinzelpositionZeile)Zeilen[iPosition];
						spalten = Positionsspalten;
						items[1] = MengenString(pos.Bestellmenge, pos.Nachkommastellen);
						items[2] = pos.Mengeneinheit;
						items[3] = DAL.Artikel.ArtikelnummerConverter.ToView(pos.Artikelnummer);
						items[4] = pos.Text;
						// With OhnePreise, items 5 and 6 stay null and the price columns print
						// empty.
						if (!OhnePreise)
						{
							items[5] = PreisString(pos.Preis, pos.Verrechnungsmenge);
							items[6] = BetragString(pos.Bestellwert);
						}
					}
					// The height is measured on column 4, which wraps; a null entry is measured as
					// one character, giving one line. If the line would cross the bottom margin,
					// Print returns before drawing it and leaves iPosition unchanged, so the next
					// page starts with that same line.
					if (Y + TextHeight((string)(items[4] ?? "X"), spalten[4].Width, font) > Margins.Bottom - 1)
						return true;
					Y = DrawItemsLine(spalten, items, font, Y);
				}
				// A small gap follows each order.
				Y += 2;
				// In sheet mode, the return skips the loop's own increment, so the next order is
				// set up here before ending the page. The totals are drawn only after the last
				// order.
				if (EinzelneBlätter && iIndex + 1 < Aufträge.Count)
				{
					iIndex++;
					iPosition = -1;
					return true;
				}
			}
			// Whether another page is needed is left to the totals drawing.
			return DrawAuftragssummen(Y);
		}
	}
}
