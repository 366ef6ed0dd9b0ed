using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Inventur.Forms
{
	/// <summary>
	/// The article stock screen (Inventur.Artikelbestand); it comes with a later issue.
	/// </summary>
	public class ArtikelbestandControl : ControlBaseFirmenDaten
	{
		public ArtikelbestandControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Artikelbestand";
		}
	}
}
