using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Inventur.Forms
{
	/// <summary>
	/// The stocktaking overview (Übersicht.Inventur); it comes with a later issue.
	/// </summary>
	public class InventurÜbersichtControl : ControlBaseFirmenDaten
	{
		public InventurÜbersichtControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Übersicht Inventur";
		}
	}
}
