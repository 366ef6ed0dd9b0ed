using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Aktivität.Forms
{
	public delegate void AktivitätSelectedEventHandler(object sender, EventArgs e);

	/// <summary>
	/// The activities screen (Aktivitätenverwaltung); it comes with a later issue. It raises
	/// AktivitätSelected with AktivitätEventArgs.
	/// </summary>
	public class AktivitätenControl : ControlBaseFirmenDaten
	{
		public event AktivitätSelectedEventHandler AktivitätSelected;

		public AktivitätenControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Aktivitäten";
		}

		public void ExternForwardActivity_Click(object sender, EventArgs e)
		{
		}

		public void ExternBackwardActivity_Click(object sender, EventArgs e)
		{
		}
	}
}
