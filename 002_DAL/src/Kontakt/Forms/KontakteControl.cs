using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Kontakt.Forms
{
	/// <summary>
	/// The contacts screen; the panes of a contact (invoice history, employee data) show
	/// _AktuellerKontakt.
	/// </summary>
	public class KontakteControl : ControlBaseFirmenDaten
	{
		public Kontakt _AktuellerKontakt = null;

		public KontakteControl(FirmenDaten fd) : base(fd)
		{
		}
	}
}
