using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Bestellwesen.Forms
{
	/// <summary>
	/// The article order information screen (Bestellwesen.Artikelinfo); it comes with a later issue.
	/// </summary>
	public class ArtikelinfoControl : ControlBaseFirmenDaten
	{
		public ArtikelinfoControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Artikelinfo";
		}
	}
}
