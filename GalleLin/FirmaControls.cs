using System;
using ApplicationBase;
using DAL.Firmendaten;

namespace GalleLin
{
	/// <summary>
	/// The screens of one company (by FirmaControl) and its data.
	/// </summary>
	public class FirmaControls : ApplicationControls
	{
		public FirmenDaten FirmenDaten;
	}
}
