using System;
using DAL.Common.Reports;
using DAL.Firmendaten;
using DAL.Inventur.Reports;

namespace DAL.Inventur.Forms
{
	/// <summary>
	/// The article stock list printout (Inventur.Druck.Artikelbestand): the stock of the stock
	/// articles with its value at the cost price, and the total.
	/// </summary>
	public class ArtikelbestandlisteControl : InventurDruckControlBase
	{
		public ArtikelbestandlisteControl(FirmenDaten fd)
			: base(fd, "Artikelbestandsliste", "Druckt den Bestand der Lagerartikel mit seinem Wert zum Einstandspreis.")
		{
		}

		protected override MLReport Bericht()
		{
			return new Artikelbestandsliste(_FirmenDaten);
		}
	}
}
