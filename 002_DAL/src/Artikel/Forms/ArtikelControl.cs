using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Artikel.Forms
{
	/// <summary>
	/// The articles screen (Stammdaten.Artikel); it comes with a later issue.
	/// </summary>
	public class ArtikelControl : ControlBaseFirmenDaten
	{
		public ArtikelControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Artikel";
		}
	}
}
