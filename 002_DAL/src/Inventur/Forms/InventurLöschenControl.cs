using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Inventur.Forms
{
	/// <summary>
	/// The stocktaking deletion screen (Inventur.Löschen); it comes with a later issue.
	/// </summary>
	public class InventurLöschenControl : ControlBaseFirmenDaten
	{
		public InventurLöschenControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Inventur löschen";
		}
	}
}
