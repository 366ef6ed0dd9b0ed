using System;
using System.Windows.Forms;
using DAL.Common.Reports;
using DAL.Firmendaten;
using DAL.Inventur.Reports;

namespace DAL.Inventur.Forms
{
	/// <summary>
	/// The stocktaking list printout (Inventur.Druck.Inventurliste): per article the stock taken
	/// over, the quantity counted, the difference and the value after the write-down, and the total.
	/// </summary>
	public class InventurlisteControl : InventurDruckControlBase
	{
		public InventurlisteControl(FirmenDaten fd)
			: base(fd, "Inventurliste", "Druckt die Inventur: Bestand, gezählte Menge, Differenz und Wert nach Abwertung.")
		{
		}

		protected override MLReport Bericht()
		{
			if(!new Inventur(_FirmenDaten).Vorhanden)
			{
				MessageBox.Show("Es gibt keine Inventur.", HeaderText);
				return null;
			}
			return new Inventurliste(_FirmenDaten);
		}
	}
}
