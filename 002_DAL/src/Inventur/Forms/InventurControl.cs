using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Inventur.Forms
{
	/// <summary>
	/// The stocktaking entry screen (Inventur.Erfassung); it comes with a later issue.
	/// </summary>
	public class InventurControl : ControlBaseFirmenDaten
	{
		public InventurControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Inventurerfassung";
		}
	}
}
