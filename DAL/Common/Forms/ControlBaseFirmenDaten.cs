using System;
using DAL.Firmendaten;

namespace DAL.Common.Forms
{
	/// <summary>
	/// A screen that works on the data of one company. FirmenDaten is null in the designer only.
	/// </summary>
	public class ControlBaseFirmenDaten : ControlBase
	{
		protected internal FirmenDaten _FirmenDaten;

		public ControlBaseFirmenDaten(FirmenDaten fd)
		{
			_FirmenDaten = fd;
		}
	}
}
