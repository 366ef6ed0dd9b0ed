using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Rechnungsanschrift.Forms
{
	/// <summary>
	/// The billing addresses screen (Stammdaten.Rechnungsanschriften); it comes with a later issue.
	/// </summary>
	public class RechnungsanschriftControl : ControlBaseFirmenDaten
	{
		public RechnungsanschriftControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Rechnungsanschriften";
		}
	}
}
