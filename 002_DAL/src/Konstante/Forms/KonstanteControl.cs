using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Konstante.Forms
{
	/// <summary>
	/// The constants screen (Stammdaten.Konfiguration.Konstanten); it comes with a later issue.
	/// </summary>
	public class KonstanteControl : ControlBaseFirmenDaten
	{
		public KonstanteControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Konstanten";
		}
	}
}
