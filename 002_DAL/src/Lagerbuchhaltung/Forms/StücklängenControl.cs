using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Lagerbuchhaltung.Forms
{
	/// <summary>
	/// The piece lengths screen (Stücklängen.Bearbeitung); it comes with a later issue.
	/// </summary>
	public class StücklängenControl : ControlBaseFirmenDaten
	{
		public StücklängenControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Stücklängen";
		}
	}
}
