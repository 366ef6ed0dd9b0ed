using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Inventur.Forms
{
	/// <summary>
	/// The article stock list printout (Inventur.Druck.Artikelbestand); it comes with a later issue.
	/// </summary>
	public class ArtikelbestandlisteControl : ControlBaseFirmenDaten
	{
		public ArtikelbestandlisteControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Artikelbestandsliste";
		}
	}
}
