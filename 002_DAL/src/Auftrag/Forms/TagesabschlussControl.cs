using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Auftrag.Forms
{
	/// <summary>
	/// The day-end closing screen (Aufträge.Tagesabschluss); it comes with a later issue.
	/// </summary>
	public class TagesabschlussControl : ControlBaseFirmenDaten
	{
		public TagesabschlussControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Tagesabschluss";
		}
	}
}
