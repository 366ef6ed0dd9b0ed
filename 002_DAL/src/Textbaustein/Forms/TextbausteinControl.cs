using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Textbaustein.Forms
{
	/// <summary>
	/// The text blocks screen (Stammdaten.Textbausteine); it comes with a later issue.
	/// </summary>
	public class TextbausteinControl : ControlBaseFirmenDaten
	{
		public TextbausteinControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Textbausteine";
		}
	}
}
