using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Rechnungsjournal.Forms
{
	/// <summary>
	/// The commission statement screen (Statistik.Provisionsabrechnung); it comes with a later issue.
	/// </summary>
	public class ProvisionsabrechnungControl : ControlBaseFirmenDaten
	{
		public ProvisionsabrechnungControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Provisionsabrechnung";
		}
	}
}
