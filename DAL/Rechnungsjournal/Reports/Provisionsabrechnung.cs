/*
 * Prints commission statements grouped by sales rep. The constructor gathers the
 * ProvisionItemViews per p.Vertreter in a SortedList, so reps come in key order. Print is called
 * once per page and keeps its place across calls in iVertreter, the current rep, and iIndex, the
 * next line of that rep. A rep's lines may run over several pages, his totals per currency follow
 * his last line, and the next rep always starts on a new page.
 */
using System;
using System.Collections;
using DAL.Common.Reports;

namespace DAL.Rechnungsjournal.Reports
{
	/// <summary>
	/// The commission statement of a period: per sales rep a page (or more) with his commissions,
	/// one line per invoiced position, and his totals per currency.
	/// </summary>
	public class Provisionsabrechnung : MLReportInterne
	{
		/// <summary> Per sales rep his commissions (ProvisionItemView) </summary>
		private readonly SortedList Vertreter = new SortedList();
		private int iVertreter = 0;

		public Provisionsabrechnung(ProvisionViewList Provisionen, DateTime Von, DateTime Bis) : base(Drucker.Laser)
		{
			Überschrift = "Provisionsabrechnung vom " + Von.ToShortDateString() + " bis " + Bis.ToShortDateString();
			ListenbeschreibungText = "Vertreter: ";
			foreach(ProvisionItemView p in Provisionen)
			{
				if(!Vertreter.ContainsKey(p.Vertreter))
					Vertreter.Add(p.Vertreter, new ArrayList());
				((ArrayList)Vertreter[p.Vertreter]).Add(p);
			}
			// Six columns; each DrawItemsLine below passes its values in this order, with the
			// currency in the unnamed fourth column.
			Spalten = new Spalte[] {
				new Spalte("Kunde", 0, true, sfLeftTrim), new Spalte("Rechnung", 20, false, sfRight), new Spalte("Datum", 25, false, sfRight),
				new Spalte("", 12, false, sfRight), new Spalte("Positionswert", 30, false, sfRight), new Spalte("Provision", 25, false, sfRight) };
		}

		protected override bool Print(int Pagenumber)
		{
			if(Pagenumber == 1)
			{
				// Both positions are reset on page 1, so a second print or preview of the same
				// report starts again at the first rep.
				iVertreter = 0;
				iIndex = 0;
			}
			ArrayList Zeilen = (ArrayList)Vertreter.GetByIndex(iVertreter);
			// The rep's key is set as the list description before the header is drawn.
			Listenbeschreibung = (string)Vertreter.GetKey(iVertreter);
			float Y = Margins.Top;
			// iIndex 0 means this is the rep's first page, which gets the full report header; his
			// further pages get only the page header.
			Y = iIndex == 0 ? DrawReportHeader(Y) : DrawPageHeader(Y);
			// per currency the rep's position values and commissions
			SortedList Summen = new SortedList();
			// The sums take all of the rep's lines on every page, not only those drawn on it, so
			// the totals are complete whichever page they land on.
			foreach(ProvisionItemView p in Zeilen)
			{
				if(!Summen.ContainsKey(p.Währung))
					Summen.Add(p.Währung, new double[2]);
				((double[])Summen[p.Währung])[0] += p.Positionswert;
				((double[])Summen[p.Währung])[1] += p.Provision;
			}
			for(; iIndex < Zeilen.Count; iIndex++)
			{
				// A line that would cross Margins.Bottom - 1 is left for the next page, which
				// resumes at this iIndex.
				if(Y + TextHeight(StandardFont) > Margins.Bottom - 1)
					return true;
				ProvisionItemView p = (ProvisionItemView)Zeilen[iIndex];
				Y = DrawItemsLine(new object[] { p.Kunde, p.Rechnungsnummer, p.Rechnungsdatum.ToShortDateString(), p.Währung,
					BetragString(p.Positionswert), BetragString(p.Provision) }, StandardFont, Y);
			}
			// The totals block needs a rule, the "Summe:" line and one line per currency. If it
			// does not fit, iIndex stays at Zeilen.Count and the next page prints only the header
			// and the totals.
			if(Y + TextHeight(StandardFont) * (Summen.Count + 2) > Margins.Bottom)
				return true;
			Y = DrawHorizontalLine(Y);
			// Y is not advanced, so "Summe:" shares its line with the first currency's totals.
			DrawTextLine("Summe:", StandardFontBold, Y);
			foreach(DictionaryEntry e in Summen)
				Y = DrawItemsLine(new object[] { "", "", "", e.Key, BetragString(((double[])e.Value)[0]), BetragString(((double[])e.Value)[1]) }, StandardFontBold, Y);
			DrawReportFooter(Y);
			// Moves on to the next rep from his first line. The report ends after the last rep.
			iVertreter++;
			iIndex = 0;
			return iVertreter < Vertreter.Count;
		}
	}
}
