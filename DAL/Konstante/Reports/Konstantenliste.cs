/*
 * Report of every constant of the company, printed on the laser printer. The constructor reads all
 * constants once into Einträge and sets the columns. Print draws one page per call and returns
 * true while more pages follow.
 */
using System;
using System.Collections;
using DAL.Common.Reports;
using DAL.Firmendaten;

namespace DAL.Konstante.Reports
{
	/// <summary>
	/// The constants list: one line per constant of the company, by kind and number.
	/// </summary>
	public class Konstantenliste : MLReportInterne
	{
		private readonly ArrayList Einträge = new ArrayList();

		public Konstantenliste(FirmenDaten fd) : base(Drucker.Laser)
		{
			Überschrift = "Konstantenliste";
			Listenbeschreibung = "Art und Nummer";
			foreach(KonstanteItemView k in new KonstanteViewList(fd.Database.ServerConnection, fd.Tabellennamen))
				Einträge.Add(k);
			// The third column has an empty heading and gets "" on every line, a gap between
			// number and name.
			Spalten = new Spalte[] {
				new Spalte("Art", 45, false, sfLeftTrim), new Spalte("Nummer", 15, false, sfRight), new Spalte("", 5, false, sfLeftTrim),
				new Spalte("Bezeichnung", 50, false, sfLeftTrim), new Spalte("Wert", 0, true, sfLeftTrim) };
		}

		protected override bool Print(int Pagenumber)
		{
			// iIndex carries the position across pages; page 1 resets it, so a second print starts
			// at the top again.
			if(Pagenumber == 1)
				iIndex = 0;
			float Y = Margins.Top;
			Y = Pagenumber == 1 ? DrawReportHeader(Y) : DrawPageHeader(Y);
			for(; iIndex < Einträge.Count; iIndex++)
			{
				// Before each line, if the line would pass the bottom margin, return true so the
				// next page continues at the same iIndex.
				if(Y + TextHeight(StandardFont) > Margins.Bottom - 1)
					return true;
				KonstanteItemView k = (KonstanteItemView)Einträge[iIndex];
				Y = DrawItemsLine(new object[] { k.Kennung.ToString(), k.Nummer, "", k.Bezeichnung, k.Wert }, StandardFont, Y);
			}
			// Reached only when every entry is drawn; the footer's result decides whether another
			// page follows.
			return DrawReportFooter(Y);
		}
	}
}
