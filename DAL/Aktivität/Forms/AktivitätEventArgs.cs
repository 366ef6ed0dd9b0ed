using System;

namespace DAL.Aktivität.Forms
{
	/// <summary>
	/// An activity chosen in the activities screen, or shown in the contacts screen's pane.
	/// </summary>
	public class AktivitätEventArgs : EventArgs
	{
		public readonly Guid KontaktID;
		public readonly DateTime Datum;
		public readonly string Benutzer;
		public readonly string Text;

		public AktivitätEventArgs(Guid KontaktID, DateTime Datum, string Benutzer, string Text)
		{
			this.KontaktID = KontaktID;
			this.Datum = Datum;
			this.Benutzer = Benutzer;
			this.Text = Text;
		}
	}
}
