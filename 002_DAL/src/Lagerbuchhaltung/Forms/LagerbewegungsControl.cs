using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Lagerbuchhaltung.Forms
{
	/// <summary>
	/// The stock movements screen (Lagerbuchhaltung.Erfassen); it comes with a later issue.
	/// </summary>
	public class LagerbewegungsControl : ControlBaseFirmenDaten
	{
		public LagerbewegungsControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Lagerbewegungen";
		}
	}
}
