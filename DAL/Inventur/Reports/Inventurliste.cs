using System;
using DAL.Common.Reports;
using DAL.Firmendaten;

namespace DAL.Inventur.Reports
{
	/// <summary>
	/// The stocktaking list: per article the stock taken over, the quantity counted, the
	/// difference, the cost price, the write-down and the value of the quantity counted after it
	/// (none while not counted), and the total value.
	/// </summary>
	public class Inventurliste : InventurBericht
	{
		public Inventurliste(FirmenDaten fd)
			: base("Inventurliste", new Inventur(fd).Zeilen, new Spalte[] {
				new Spalte("Bestand", 20, false, sfRight), new Spalte("Gezählt", 20, false, sfRight), new Spalte("Differenz", 20, false, sfRight),
				new Spalte("Einst.-Preis", 22, false, sfRight), new Spalte("Abw. %", 14, false, sfRight), new Spalte("Wert", 25, false, sfRight) })
		{
		}

		protected override object[] Zahlen(InventurItemView v)
		{
			InventurzeileItemView z = (InventurzeileItemView)v;
			return new object[] { MengenString(z.Bestand, 2), z.Gezählt ? MengenString((double)z.Zählmenge, 2) : "",
				z.Gezählt ? MengenString((double)z.Differenz, 2) : "", BetragString(z.Einstandspreis), z.Abwertung.ToString("0.##"), BetragString(z.Inventurwert) };
		}

		protected override double Wert(InventurItemView v)
		{
			return ((InventurzeileItemView)v).Inventurwert;
		}
	}
}
