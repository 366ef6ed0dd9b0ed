using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Inventur.Forms
{
	/// <summary>
	/// The stocktaking devaluation screen (Inventur.Abwertung); it comes with a later issue.
	/// </summary>
	public class InventurAbwertungControl : ControlBaseFirmenDaten
	{
		public InventurAbwertungControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Inventurabwertung";
		}
	}
}
