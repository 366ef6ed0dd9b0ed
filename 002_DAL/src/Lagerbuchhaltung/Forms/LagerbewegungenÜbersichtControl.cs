using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Lagerbuchhaltung.Forms
{
	/// <summary>
	/// The stock movements overview (Übersicht.Lagerbewegungen); it comes with a later issue.
	/// </summary>
	public class LagerbewegungenÜbersichtControl : ControlBaseFirmenDaten
	{
		public LagerbewegungenÜbersichtControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Übersicht Lagerbewegungen";
		}
	}
}
