using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Inventur.Forms
{
	/// <summary>
	/// The stocktaking list printout (Inventur.Druck.Inventurliste); it comes with a later issue.
	/// </summary>
	public class InventurlisteControl : ControlBaseFirmenDaten
	{
		public InventurlisteControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Inventurliste";
		}
	}
}
