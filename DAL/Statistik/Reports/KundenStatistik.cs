/*
 * Builds and prints a customer sales statistic for the years of DatumBis and the year before it.
 * The constructor reads rows through KundenStatistikSQLCommand and fills the shared list data with
 * StatistikreportData rows. It merges rows per customer and product group, or keeps one row per
 * invoice. Each row sums four amounts: the current month, the current period, the same period last
 * year, and the whole prior year. Print then walks that list across pages, resuming at iIndex. It
 * keeps running customer subtotals and grand totals in fields. These totals are emitted as group
 * footer and report footer lines.
 */
using System;
using System.Collections;
using DAL.Common.Reports;
using DAL.Statistik.DBAL;

namespace DAL.Statistik.Reports
{
	public class KundenStatistik: StatistikReport
	{
		/// <summary>
		/// Kriterien must be stored before InitSpalten runs at the end, because the column headers
		/// are built from its dates and flags.
		/// </summary>
		public KundenStatistik(DAL.Firmendaten.FirmenDaten fd, ReportRestrictions Kriterien)
			: base(fd)
		{
			this.Kriterien = Kriterien;

			data = new ArrayList();
			// Only rows whose Jahr equals iCurYear or iPrevYear reach any sum. Rows of other years
			// still produce report rows, but with all amounts zero.
			int iCurYear = Kriterien.DatumBis.Year;
			int iPrevYear = iCurYear - 1;
			int iPrevKundenNummer = 0;
			int iPrevWgrpNummer = 0;
			
			// In both compacting modes a row carries customer and product group. Merging by
			// customer alone is done later in Print through group footers. Otherwise the else
			// branch lists single invoices.
			if (Kriterien.KdNrVerdichten || Kriterien.WarengruppeVerdichten)
			{
				KundenStatistikSQLCommand cmdGetKDNr = new KundenStatistikSQLCommand(
					fd.Database.ServerConnection,
					fd.Tabellennamen, Kriterien);

				System.Data.IDataReader rdrKdNr = cmdGetKDNr.ExecuteReader();

				StatistikreportData RepData = new StatistikreportData();

				while (rdrKdNr.Read())
				{
					if (Kriterien.WarengruppeVerdichten)
					{
						// Only adjacent reader rows with the same customer and group number are
						// merged. A pair that reappears after a different one starts a second
						// report row, so the reader must deliver the rows grouped.
						if (iPrevKundenNummer != Convert.ToInt32(rdrKdNr["Kundennummer"]) ||
							iPrevWgrpNummer != Convert.ToInt32(rdrKdNr["Warengruppenummer"]))
						{
							RepData = new StatistikreportData();

							RepData.Kundennummer = Convert.ToInt32(rdrKdNr["Kundennummer"]);
							RepData.Name = Convert.ToString(rdrKdNr["Vorname"]) + " " + Convert.ToString(rdrKdNr["Zuname"]);
							RepData.Warengruppenummer = Convert.ToInt32(rdrKdNr["Warengruppenummer"]);
							RepData.Warengruppebezeichnung = Convert.ToString(rdrKdNr["Warengruppebezeichnung"]);

							data.Add(RepData);
						}
					}
					else
					{
						// Without product-group compaction every reader row becomes its own report
						// row. Customer compaction then relies entirely on Print summing
						// consecutive rows of the same customer.
						RepData = new StatistikreportData();
						data.Add(RepData);
						RepData.Kundennummer = Convert.ToInt32(rdrKdNr["Kundennummer"]);
						RepData.Name = Convert.ToString(rdrKdNr["Vorname"]) + " " + Convert.ToString(rdrKdNr["Zuname"]);
						RepData.Warengruppenummer = Convert.ToInt32(rdrKdNr["Warengruppenummer"]);
						RepData.Warengruppebezeichnung = Convert.ToString(rdrKdNr["Warengruppebezeichnung"]);
					}

					// The line value is delegated to Position.Positionswert from price, ordered
					// and billed quantity, the two discounts and the beer tax. Each reader row is
					// one order line here, unlike the invoice branch, which uses a ready
					// Auftragswert.
					double dblPositionswert =
						DAL.Auftrag.Position.Positionswert(
						Convert.ToDouble(rdrKdNr["Preis"]),
						Convert.ToDouble(rdrKdNr["Bestellmenge"]),
						Convert.ToInt32(rdrKdNr["Verrechnungsmenge"]),
						Convert.ToDouble(rdrKdNr["Konditionenrabatt"]),
						Convert.ToDouble(rdrKdNr["Sonderrabatt"]),
						Convert.ToDouble(rdrKdNr["Biersteuer"]));

					// Any Auftragsart above 10 subtracts instead of adds. For example, a line
					// worth 100 with Auftragsart 12 lowers every sum it reaches by 100.
					if (Convert.ToInt32(rdrKdNr["Auftragsart"]) > 10)
						dblPositionswert = dblPositionswert * -1;

					// A prior-year line always counts toward Vorjahresumsatz. It counts toward
					// Vorjahresvergleich only if its month lies between the months of DatumVon and
					// DatumBis. With months 3 and 5, a prior-year line in month 4 adds to both
					// sums, and one in month 8 adds only to Vorjahresumsatz.
					if (Convert.ToInt32(rdrKdNr["Jahr"]) == iPrevYear)
					{
						RepData.Vorjahresumsatz += dblPositionswert;
						int iPMonat = Convert.ToInt32(rdrKdNr["Monat"]);
						if (iPMonat >= Kriterien.DatumVon.Month && iPMonat <= Kriterien.DatumBis.Month)
							RepData.Vorjahresvergleich += dblPositionswert;
					}
					else if (Convert.ToInt32(rdrKdNr["Jahr"]) == iCurYear)
					{
						// A current-year line in month 5, with the range 3 to 5, adds to
						// laufendesJahr and, being the month of DatumBis, also to laufenderMonat.
						// A line in month 4 adds only to laufendesJahr.
						int iCMonat = Convert.ToInt32(rdrKdNr["Monat"]);
						if (iCMonat >= Kriterien.DatumVon.Month && iCMonat <= Kriterien.DatumBis.Month)
							RepData.laufendesJahr += dblPositionswert;

						if (Convert.ToInt32(rdrKdNr["Monat"]) == Kriterien.DatumBis.Month)
							RepData.laufenderMonat += dblPositionswert;
					}

					// The previous keys are updated after every row, so the next iteration
					// compares against the row just read.
					iPrevKundenNummer = Convert.ToInt32(rdrKdNr["Kundennummer"]);
					iPrevWgrpNummer = Convert.ToInt32(rdrKdNr["Warengruppenummer"]);
				}

				rdrKdNr.Close();
			}
			else // Einzelrechnungsausdruck
			{
				KundenStatistikSQLCommand cmdGetEinzelRg = new KundenStatistikSQLCommand(
					fd.Database.ServerConnection,
					fd.Tabellennamen, Kriterien);

				System.Data.IDataReader rdrEinzelRg = cmdGetEinzelRg.ExecuteReader();

				StatistikreportData RepData;

				while (rdrEinzelRg.Read())
				{
					// In invoice mode the group fields are reused. Warengruppenummer holds the
					// invoice number and Warengruppebezeichnung the invoice date as short text,
					// matching the BelNr and BelDatum columns chosen in InitSpalten.
					RepData = new StatistikreportData();

					RepData.Kundennummer = Convert.ToInt32(rdrEinzelRg["Kundennummer"]);
					RepData.Name = Convert.ToString(rdrEinzelRg["Vorname"]) + " " + Convert.ToString(rdrEinzelRg["Zuname"]);
					RepData.Warengruppenummer = Convert.ToInt32(rdrEinzelRg["Rechnungsnummer"]);
					DateTime dateRgdat = Convert.ToDateTime(rdrEinzelRg["Rechnungsdatum"]);
					RepData.Warengruppebezeichnung = dateRgdat.ToShortDateString();

					double dblAuftragswert = Convert.ToDouble(rdrEinzelRg["Auftragswert"]);

					if (Convert.ToInt32(rdrEinzelRg["Auftragsart"]) > 10)
						dblAuftragswert = dblAuftragswert * -1;

					if (Convert.ToInt32(rdrEinzelRg["Jahr"]) == iPrevYear)
					{
						RepData.Vorjahresumsatz += dblAuftragswert;
						int iPMonat = Convert.ToInt32(rdrEinzelRg["Monat"]);
						if (iPMonat >= Kriterien.DatumVon.Month && iPMonat <= Kriterien.DatumBis.Month)
							RepData.Vorjahresvergleich += dblAuftragswert;
					}
					else if (Convert.ToInt32(rdrEinzelRg["Jahr"]) == iCurYear)
					{
						int iCMonat = Convert.ToInt32(rdrEinzelRg["Monat"]);
						if (iCMonat >= Kriterien.DatumVon.Month && iCMonat <= Kriterien.DatumBis.Month)
							RepData.laufendesJahr += dblAuftragswert;

						if (Convert.ToInt32(rdrEinzelRg["Monat"]) == Kriterien.DatumBis.Month)
							RepData.laufenderMonat += dblAuftragswert;
					}

					data.Add(RepData);
				}

				rdrEinzelRg.Close();
			}

			this.Überschrift = "Kunden - Statistik vom "+DateTime.Today.ToShortDateString();
			this.ListenbeschreibungText = "Zeitraum vom: ";
			this.Listenbeschreibung = Kriterien.DatumVon.ToShortDateString()+" - "
				+Kriterien.DatumBis.ToShortDateString()+ " per "+Kriterien.DatumBis.ToShortDateString();

			// Spalten is set last, after all data is read, and defines the eight columns that
			// every Daten array in Print and the footers fills.
			this.Spalten = InitSpalten();
		}


		#region Print-Methode
		/// <summary>
		/// Returns true while more pages follow and false once the report footer is printed.
		/// Progress is carried between calls in iIndex, the previous-customer fields and the sum
		/// fields, so pages must be requested in order starting at 1.
		/// </summary>
		protected override bool Print(int Pagenumber)
		{
			float	CurrY = Margins.Top;

			if (Pagenumber == 1)
			{
				// Seeding iPrevKunden with the first row's customer stops the loop from drawing an
				// empty group footer before the first row.
				iIndex = 0;
				if (iIndex < data.Count)
				{	iPrevKunden = ((StatistikreportData)(data[iIndex])).Kundennummer;
					sPrevKundenname = ((StatistikreportData)(data[iIndex])).Name;
				}
				CurrY = DrawReportHeader(CurrY);
			}

			// With a Kopfblatt, page 1 holds only the criteria sheet and returns true. The data
			// then starts on page 2 with iIndex still at 0.
			if (Pagenumber == 1 && Kriterien.Kopfblatt)	// Kopfblatt drucken
			{
				CurrY = DrawHorizontalLine(CurrY);
				CurrY = DrawKopfblatt(CurrY);
				return true;
			}

			CurrY = DrawPageHeader(CurrY);

			while (iIndex < data.Count)
			{
				// If the next line would pass the bottom margin, the page ends without advancing
				// iIndex, so the same row is the first one drawn on the next page.
				if (CurrY + TextHeight(MLReport.StandardFont) > Margins.Bottom)
				{
					CurrY = DrawHorizontalLine(CurrY);
					return true;
				}

				// A change of customer number closes the previous customer's group before this row
				// is added. The group sums are zeroed only after the footer has printed them.
				if (iPrevKunden != ((StatistikreportData)(data[iIndex])).Kundennummer)
				{
					CurrY = DrawGroupFooter(CurrY);
					CurrY += 2;

					dblGruppeMonat = 0;
					dblGruppeJahr = 0;
					dblGruppeVorjahrmonat = 0;
					dblGruppeVorjahr = 0;
				}

				StatistikreportData RepData = (StatistikreportData)(data[iIndex]);
				// These are updated after the footer check, so a compacted footer still shows the
				// number and name of the customer whose sums it prints.
				iPrevKunden = RepData.Kundennummer;
				sPrevKundenname = RepData.Name;

				object[] Daten = new object[8];
				Daten[0] = RepData.Kundennummer;
				Daten[1] = RepData.Name.Trim();
				Daten[2] = RepData.Warengruppenummer;
				Daten[3] = RepData.Warengruppebezeichnung;
				Daten[4] = RepData.laufenderMonat.ToString("#,##0.00");
				Daten[5] = RepData.laufendesJahr.ToString("#,##0.00");
				Daten[6] = RepData.Vorjahresvergleich.ToString("#,##0.00");
				Daten[7] = RepData.Vorjahresumsatz.ToString("#,##0.00");

				dblGruppeMonat += RepData.laufenderMonat;
				dblGruppeJahr += RepData.laufendesJahr;
				dblGruppeVorjahrmonat += RepData.Vorjahresvergleich;
				dblGruppeVorjahr += RepData.Vorjahresumsatz;

				// Grand totals grow with every row, independent of group breaks, and are printed
				// only by DrawReportFooter.
				dblGesamtMonat += RepData.laufenderMonat;
				dblGesamtJahr += RepData.laufendesJahr;
				dblGesamtVorjahrmonat += RepData.Vorjahresvergleich;
				dblGesamtVorjahr += RepData.Vorjahresumsatz;

				// With customer compaction no detail lines are drawn. Each customer appears only
				// as the single line written by DrawGroupFooter.
				if (!Kriterien.KdNrVerdichten)
					CurrY = DrawItemsLine(Daten, MLReport.StandardFont, CurrY);

				iIndex++;
			}

			// The last customer's group never sees a customer change, so its footer is drawn here.
			// Skipping it on an empty list avoids a footer of zeros for customer 0.
			if (data.Count > 0)
				CurrY = DrawGroupFooter(CurrY);

			CurrY += 5;

			CurrY = DrawHorizontalLine(CurrY);
			DrawReportFooter(CurrY);

			CurrY = Margins.Bottom-TextHeight(MLReport.StandardFont);

			// All sums are cleared after the final page, so printing the same report again starts
			// from zero instead of adding to the previous run.
			dblGruppeMonat = 0;
			dblGruppeJahr = 0;
			dblGruppeVorjahrmonat = 0;
			dblGruppeVorjahr = 0;
			dblGesamtMonat = 0;
			dblGesamtJahr = 0;
			dblGesamtVorjahrmonat = 0;
			dblGesamtVorjahr = 0;

			return false;
		}	// Print
		#endregion

		#region DrawGroupFooter
		/// <summary>
		/// Prints the current customer subtotal from the dblGruppe fields. Resetting those fields
		/// is left to the caller.
		/// </summary>
		private float DrawGroupFooter(float CurrY)
		{
			object[] Daten = new object[8];

			if (!Kriterien.KdNrVerdichten)
			{
				Daten[0] = "";
				Daten[1] = "";
				Daten[2] = "";
				Daten[3] = "";
				Daten[4] = dblGruppeMonat.ToString("#,##0.00");
				Daten[5] = dblGruppeJahr.ToString("#,##0.00");
				Daten[6] = dblGruppeVorjahrmonat.ToString("#,##0.00");
				Daten[7] = dblGruppeVorjahr.ToString("#,##0.00");

				CurrY = DrawHorizontalLine(CurrY);
				float	SummenY = CurrY;

				// The sums row is drawn first, and the label is then written at the saved SummenY.
				// It therefore lands on the same line, in the first columns, which are left empty.
				CurrY = DrawItemsLine(Daten, MLReport.StandardFont, CurrY);

				CurrY = DrawTextLine("Summe Kunde ", MLReport.StandardFont, SummenY, MLReport.sfLeft);

				CurrY = DrawHorizontalLine(CurrY);
			}
			else	// nur Kundennummer verdichten
			{
				// In compacted mode the footer is the customer's only line, so it carries the
				// customer number and name and has no separating rules.
				Daten[0] = iPrevKunden;
				Daten[1] = sPrevKundenname;

				Daten[2] = "";
				Daten[3] = "";
				Daten[4] = dblGruppeMonat.ToString("#,##0.00");
				Daten[5] = dblGruppeJahr.ToString("#,##0.00");
				Daten[6] = dblGruppeVorjahrmonat.ToString("#,##0.00");
				Daten[7] = dblGruppeVorjahr.ToString("#,##0.00");

				CurrY = DrawItemsLine(Daten, MLReport.StandardFont, CurrY);
			}

			return CurrY;
		}	// DrawGroupFooter
		#endregion

		#region Draw Report Footer
		/// <summary>
		/// Uses the same overlay of label and sums row as the non-compacted group footer, but reads
		/// the dblGesamt totals. Its return value is not used by Print.
		/// </summary>
		protected override bool DrawReportFooter(float CurrY)
		{
			object[] Daten = new object[8];
			Daten[0] = "";
			Daten[1] = "";
			Daten[2] = "";
			Daten[3] = "";
			Daten[4] = dblGesamtMonat.ToString("#,##0.00");
			Daten[5] = dblGesamtJahr.ToString("#,##0.00");
			Daten[6] = dblGesamtVorjahrmonat.ToString("#,##0.00");
			Daten[7] = dblGesamtVorjahr.ToString("#,##0.00");

			CurrY = DrawHorizontalLine(CurrY);
			float	SummenY = CurrY;

			CurrY = DrawItemsLine(Daten, MLReport.StandardFont, CurrY);
			CurrY = DrawTextLine("Gesamtsumme ", MLReport.StandardFont, SummenY, MLReport.sfLeft);
			CurrY = DrawHorizontalLine(CurrY);

			return false;
		}	// DrawReportFooter
		#endregion

		#region Draw Kopfblatt
		/// <summary>
		/// Lays out the selection criteria as a five-column table: label, colon, from-value, "bis"
		/// or "(J/N)", and to-value. Each DrawTableLine call reuses the same Daten array after
		/// overwriting all five slots.
		/// </summary>
		private float DrawKopfblatt(float CurrY)
		{
			DAL.Common.Reports.Spalte[] Spalten	= new DAL.Common.Reports.Spalte[5];
			Spalten[0] = new DAL.Common.Reports.Spalte("", 40, false, MLReport.sfLeft);
			Spalten[1] = new DAL.Common.Reports.Spalte("", 2, false, MLReport.sfLeft);
			Spalten[2] = new DAL.Common.Reports.Spalte("", 30, false, MLReport.sfRight);
			Spalten[3] = new DAL.Common.Reports.Spalte("", 10, false, MLReport.sfLeft);
			Spalten[4] = new DAL.Common.Reports.Spalte("", 30, false, MLReport.sfRight);

			object[] Daten = new object[5];

			Daten[0] = "Von Kunde";
			Daten[1] = ":";
			Daten[2] = Kriterien.KundeVon;
			Daten[3] = "bis";
			Daten[4] = Kriterien.KundeBis;

			CurrY = DrawTableLine(Spalten, Daten, MLReport.StandardFont, CurrY);

			Daten[0] = "Von Vertreter";
			Daten[1] = ":";
			Daten[2] = Kriterien.VertreterVon;
			Daten[3] = "bis";
			Daten[4] = Kriterien.VertreterBis;

			CurrY = DrawTableLine(Spalten, Daten, MLReport.StandardFont, CurrY);

			Daten[0] = "Von Branche";
			Daten[1] = ":";
			Daten[2] = Kriterien.BrancheVon;
			Daten[3] = "bis";
			Daten[4] = Kriterien.BrancheBis;

			CurrY = DrawTableLine(Spalten, Daten, MLReport.StandardFont, CurrY);

			Daten[0] = "Von Kundengruppe";
			Daten[1] = ":";
			Daten[2] = Kriterien.KundengruppeVon;
			Daten[3] = "bis";
			Daten[4] = Kriterien.KundengruppeBis;

			CurrY = DrawTableLine(Spalten, Daten, MLReport.StandardFont, CurrY);

			Daten[0] = "Von Verkaufsgebiet";
			Daten[1] = ":";
			Daten[2] = Kriterien.VerkaufsgebietVon;
			Daten[3] = "bis";
			Daten[4] = Kriterien.VerkaufsgebietBis;

			CurrY = DrawTableLine(Spalten, Daten, MLReport.StandardFont, CurrY);

			Daten[0] = "Rohaufschlag drucken";
			Daten[1] = ":";

			if (Kriterien.Rohaufschlag)
				Daten[2] = "J";
			else
				Daten[2] = "N";

			Daten[3] = "(J/N)";
			Daten[4] = "";

			CurrY = DrawTableLine(Spalten, Daten, MLReport.StandardFont, CurrY);

			Daten[0] = "Von Auswertungsdatum";
			Daten[1] = ":";
			Daten[2] = Kriterien.DatumVon.ToShortDateString();
			Daten[3] = "bis";
			Daten[4] = Kriterien.DatumBis.ToShortDateString();

			CurrY = DrawTableLine(Spalten, Daten, MLReport.StandardFont, CurrY);

			Daten[0] = "Kopfblatt drucken";
			Daten[1] = ":";

			if (Kriterien.Kopfblatt)
				Daten[2] = "J";
			else
				Daten[2] = "N";

			Daten[3] = "(J/N)";
			Daten[4] = "";

			CurrY = DrawTableLine(Spalten, Daten, MLReport.StandardFont, CurrY);

			Daten[0] = "KDNR verdichten";
			Daten[1] = ":";
			if (Kriterien.KdNrVerdichten)
				Daten[2] = "J";
			else
				Daten[2] = "N";

			Daten[3] = "(J/N)";
			Daten[4] = "";

			CurrY = DrawTableLine(Spalten, Daten, MLReport.StandardFont, CurrY);

			Daten[0] = "WGRP verdichten";
			Daten[1] = ":";
			if (Kriterien.WarengruppeVerdichten)
				Daten[2] = "J";
			else
				Daten[2] = "N";

			Daten[3] = "(J/N)";
			Daten[4] = "";

			CurrY = DrawTableLine(Spalten, Daten, MLReport.StandardFont, CurrY);

			Daten[0] = "Einzelrechnungen ausdrucken";
			Daten[1] = ":";
			// This reports J exactly when neither compaction flag is set, which is the condition
			// under which the constructor lists single invoices.
			if (!Kriterien.WarengruppeVerdichten && !Kriterien.KdNrVerdichten)
				Daten[2] = "J";
			else
				Daten[2] = "N";

			Daten[3] = "(J/N)";
			Daten[4] = "";

			CurrY = DrawTableLine(Spalten, Daten, MLReport.StandardFont, CurrY);

			return CurrY;
		}	// DrawKopfblatt
		#endregion

		#region Init Spalten

		/// <summary>
		/// Builds the eight columns in the order Print fills Daten. Columns 2 and 3 change meaning
		/// with the compaction flags, in step with the constructor.
		/// </summary>
		private DAL.Common.Reports.Spalte[] InitSpalten()
		{
			DAL.Common.Reports.Spalte[] Sp
				= new DAL.Common.Reports.Spalte[8];

			Sp[0] = new DAL.Common.Reports.Spalte("KDNr.",
				15, false, MLReport.sfRight);

			Sp[1] = new DAL.Common.Reports.Spalte("Name", 0, true, false,
				MLReport.sfLeftTrim);

			if (Kriterien.KdNrVerdichten || Kriterien.WarengruppeVerdichten)
			{
				Sp[2] = new DAL.Common.Reports.Spalte("WGRP", 15, false,
					MLReport.sfRight);
				Sp[3] = new DAL.Common.Reports.Spalte("Bezeichnung", 0, true, false,
					MLReport.sfLeftTrim);
			}
			else
			{
				Sp[2] = new DAL.Common.Reports.Spalte("BelNr", 20, false,
					MLReport.sfRight);
				Sp[3] = new DAL.Common.Reports.Spalte("BelDatum", 20, false,
					MLReport.sfRight);
			}

			// The header shows the DatumBis month as MM/yy, the month summed into laufenderMonat.
			Sp[4] = new DAL.Common.Reports.Spalte("lfd-Monat\n"
				+ Kriterien.DatumBis.ToString("MM")+"/"+Kriterien.DatumBis.ToString("yy"), 25, false, true,
				MLReport.sfRight);

			// The period header runs from the month of DatumVon to the month of DatumBis. With
			// months 03 and 05 of year YY it reads 03/YY-05/YY.
			Sp[5] = new DAL.Common.Reports.Spalte("lfd-Jahr\n"
				+Kriterien.DatumVon.ToString("MM")+"/"+Kriterien.DatumVon.ToString("yy")+"-"
				+Kriterien.DatumBis.ToString("MM")+"/"+Kriterien.DatumBis.ToString("yy"), 25, false, true,
				MLReport.sfRight);

			// The comparison header repeats the same months with both years moved back by one,
			// mirroring the prior-year month filter in the constructor.
			Sp[6] = new DAL.Common.Reports.Spalte("VJ-Vergleich\n" + Kriterien.DatumVon.ToString("MM") + "/"
				+ Kriterien.DatumVon.AddYears(-1).ToString("yy")+ "-"
				+ Kriterien.DatumBis.ToString("MM") + "/"
				+ Kriterien.DatumBis.AddYears(-1).ToString("yy"), 25, false, true,
				MLReport.sfRight);

			// The prior-year column spans months 01 to 12 of the year before DatumBis, the year
			// the constructor sums.
			Sp[7] = new DAL.Common.Reports.Spalte("VJ-Umsatz\n"
				+"01/"+Kriterien.DatumBis.AddYears(-1).ToString("yy")+"-"
				+ "12/" + Kriterien.DatumBis.AddYears(-1).ToString("yy"), 25, false, true,
				MLReport.sfRight);
			
			return Sp;
		}	// InitSpalten
		#endregion

		#region DrawPositions
		private float DrawPositions(float CurrY)
		{
			return CurrY;
		}	// DrawPositions
		#endregion

		#region Vars

		/// <summary>
		/// The dblGesamt fields hold report-wide totals, and the dblGruppe fields hold the running
		/// subtotal of the current customer. All persist across Print calls, so page breaks do not
		/// lose them.
		/// </summary>
		double dblGesamtMonat	= 0,
			dblGesamtJahr		= 0,
			dblGesamtVorjahrmonat	= 0,
			dblGesamtVorjahr		= 0,
			dblGruppeMonat	= 0,
			dblGruppeJahr		= 0,
			dblGruppeVorjahrmonat	= 0,
			dblGruppeVorjahr		= 0;

		ReportRestrictions Kriterien;

		/// <summary>
		/// Rows are kept in the order the constructor added them. Print relies on that order for
		/// both customer breaks and resuming at iIndex.
		/// </summary>
		protected System.Collections.ArrayList data;
		/// <summary>
		/// Customer number and name of the most recently printed row, used to detect customer
		/// changes and to label compacted footers.
		/// </summary>
		int iPrevKunden = 0;
		string sPrevKundenname = "";
		#endregion
	}	// KundenStatistik

	#region StatistikreportData
	/// <summary>
	/// One report line: a customer, a product group or, in invoice mode, an invoice number and
	/// date, and four amounts that the constructor adds to row by row.
	/// </summary>
	public class StatistikreportData
	{
		/// <summary>
		/// All amounts start at zero because the constructor only ever adds to them with +=.
		/// </summary>
		public StatistikreportData()
		{
			sp_kundennummer		= 0;
			sp_name				= "";
			sp_warengruppenummer	= 0;
			sp_warengruppebezeichnung = "";
			dbl_laufenderMonat		= 0;
			dbl_laufendesJahr		= 0;
			dbl_Vorjahresvergleich	= 0;
			dbl_Vorjahresumsatz		= 0;
			i_auftragsart			= 0;
		}

		#region Properties
		public int Kundennummer
		{
			get { return sp_kundennummer; }
			set { sp_kundennummer = value; }
		}
		public string Name
		{
			get { return sp_name; }
			set { sp_name = value; }
		}
		public int Warengruppenummer
		{
			get { return sp_warengruppenummer; }
			set { sp_warengruppenummer = value; }
		}
		public string Warengruppebezeichnung
		{
			get { return sp_warengruppebezeichnung; }
			set { sp_warengruppebezeichnung = value; }
		}
		public double laufenderMonat
		{
			get { return dbl_laufenderMonat; }
			set { dbl_laufenderMonat = value; }
		}
		public double laufendesJahr
		{
			get { return dbl_laufendesJahr; }
			set { dbl_laufendesJahr = value; }
		}
		public double Vorjahresvergleich
		{
			get { return dbl_Vorjahresvergleich; }
			set { dbl_Vorjahresvergleich = value; }
		}
		public double Vorjahresumsatz
		{
			get { return dbl_Vorjahresumsatz; }
			set { dbl_Vorjahresumsatz = value; }
		}
		public int Auftragsart
		{
			get { return i_auftragsart; }
			set { i_auftragsart = value; }
		}
		#endregion

		#region Vars
		int sp_kundennummer, sp_warengruppenummer, i_auftragsart;
		string sp_name, sp_warengruppebezeichnung;
		double dbl_laufenderMonat, dbl_laufendesJahr, dbl_Vorjahresvergleich, dbl_Vorjahresumsatz;
		#endregion
	}	// StatistikreportData
	#endregion
}
