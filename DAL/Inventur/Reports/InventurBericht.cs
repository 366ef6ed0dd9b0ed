using System;
using System.Collections;
using DAL.Common.Reports;

namespace DAL.Inventur.Reports
{
	/// <summary>
	/// The shape of the article stock list and the stocktaking list: a line per article of the
	/// list, its number and name, then the figures of the report (Zahlen), and below the list the
	/// total of the value in the last column (Wert).
	/// </summary>
	public class InventurBericht : MLReportInterne
	{
		private readonly ArrayList Einträge = new ArrayList();

		protected InventurBericht(string Überschrift, InventurViewList Liste, Spalte[] Zahlen) : base(Drucker.Laser)
		{
			this.Überschrift = Überschrift;
			Listenbeschreibung = "Lager, Warengruppe, Lagerplatz und Artikel";
			foreach(InventurItemView v in Liste)
				Einträge.Add(v);
			Spalten = new Spalte[Zahlen.Length + 3];
			Spalten[0] = new Spalte("Artikel", 20, false, sfRight);
			Spalten[1] = new Spalte("", 4, false, sfLeftTrim);
			Spalten[2] = new Spalte("Bezeichnung", 0, true, sfLeftTrim);
			Zahlen.CopyTo(Spalten, 3);
		}

		/// <summary> The figures of the article's line </summary>
		protected virtual object[] Zahlen(InventurItemView v)
		{
			return new object[0];
		}

		/// <summary> The value of the article, its last figure </summary>
		protected virtual double Wert(InventurItemView v)
		{
			return 0;
		}

		protected override bool Print(int Pagenumber)
		{
			if(Pagenumber == 1)
				iIndex = 0;
			float Y = Margins.Top;
			Y = Pagenumber == 1 ? DrawReportHeader(Y) : DrawPageHeader(Y);
			for(; iIndex < Einträge.Count; iIndex++)
			{
				if(Y + TextHeight(StandardFont) > Margins.Bottom - 1)
					return true;
				InventurItemView v = (InventurItemView)Einträge[iIndex];
				object[] Zeile = new object[Spalten.Length];
				Zeile[0] = v.Artikelnummer;
				Zeile[2] = v.Bezeichnung;
				Zahlen(v).CopyTo(Zeile, 3);
				Y = DrawItemsLine(Zeile, StandardFont, Y);
			}
			if(Y + TextHeight(StandardFont) * 2 > Margins.Bottom)
				return true;
			double Summe = 0;
			foreach(InventurItemView v in Einträge)
				Summe += Wert(v);
			object[] Summenzeile = new object[Spalten.Length];
			Summenzeile[Spalten.Length - 1] = BetragString(Summe);
			Y = DrawHorizontalLine(Y);
			DrawTextLine("Summe:", StandardFontBold, Y);
			Y = DrawItemsLine(Summenzeile, StandardFontBold, Y);
			return DrawReportFooter(Y);
		}
	}
}
