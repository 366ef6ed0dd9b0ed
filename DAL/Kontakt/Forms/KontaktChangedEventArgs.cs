using System;

namespace DAL.Kontakt.Forms
{
	/// <summary>
	/// The contact a contact box changed to, or the number typed for a new contact.
	/// </summary>
	public class KontaktChangedEventArgs : EventArgs
	{
		public readonly KontaktItemView KontaktView;
		public readonly int Kontaktnummer;

		public KontaktChangedEventArgs(KontaktItemView KontaktView)
		{
			this.KontaktView = KontaktView;
			Kontaktnummer = KontaktView == null ? 0 : KontaktView.Nummer;
		}

		public KontaktChangedEventArgs(int Kontaktnummer)
		{
			this.Kontaktnummer = Kontaktnummer;
		}
	}
}
