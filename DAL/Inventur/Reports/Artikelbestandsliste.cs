using System;
using DAL.Common.Reports;
using DAL.Firmendaten;

namespace DAL.Inventur.Reports
{
	/// <summary>
	/// The article stock list: per stock article its stock, cost price and the value of the
	/// stock, and the total value.
	/// </summary>
	public class Artikelbestandsliste : InventurBericht
	{
		public Artikelbestandsliste(FirmenDaten fd)
			: base("Artikelbestandsliste", new InventurViewList(fd.Database.ServerConnection, fd.Tabellennamen), new Spalte[] {
				new Spalte("Bestand", 25, false, sfRight), new Spalte("Einstandspreis", 28, false, sfRight), new Spalte("Wert", 28, false, sfRight) })
		{
		}

		protected override object[] Zahlen(InventurItemView v)
		{
			return new object[] { MengenString(v.Bestand, 2), BetragString(v.Einstandspreis), BetragString(v.Bestandswert) };
		}

		protected override double Wert(InventurItemView v)
		{
			return v.Bestandswert;
		}
	}
}
