using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Rechnungsjournal.Forms
{
	/// <summary>
	/// The customer accounts overview (Übersicht.Kundenkonten); it comes with a later issue.
	/// </summary>
	public class KundenkontenÜbersichtControl : ControlBaseFirmenDaten
	{
		public KundenkontenÜbersichtControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Übersicht Kundenkonten";
		}
	}
}
