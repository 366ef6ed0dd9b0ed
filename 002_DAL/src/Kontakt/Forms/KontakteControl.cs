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

		/// <summary> The embedded activity pane of the contact </summary>
		public DAL.Aktivität.Forms.AktivitätenPane AktivitätenControl;

		public KontakteControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Kontakte";
			AktivitätenControl = new DAL.Aktivität.Forms.AktivitätenPane();
		}

		/// <summary> Called when an activity is chosen in the activities screen </summary>
		public void AktivitätSelected(object sender, EventArgs e)
		{
		}
	}
}
