using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Konfiguration.Forms
{
	/// <summary>
	/// The form texts settings (Stammdaten.Konfiguration.Programmeinstellungen.Formulartexte); it comes with a later issue.
	/// </summary>
	public class FormulartexteControl : ControlBaseFirmenDaten
	{
		public FormulartexteControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Formulartexte";
		}
	}
}
