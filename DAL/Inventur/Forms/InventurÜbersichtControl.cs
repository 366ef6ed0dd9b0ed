using System;
using DAL.Firmendaten;

namespace DAL.Inventur.Forms
{
	/// <summary>
	/// The stocktaking overview (Übersicht.Inventur): the rows of the stocktaking, sorted by a click
	/// on a column header.
	/// </summary>
	public class InventurÜbersichtControl : InventurControlBase
	{
		public InventurÜbersichtControl(FirmenDaten fd) : base(fd, "Übersicht Inventur", new InventurzeileListView())
		{
		}
	}
}
