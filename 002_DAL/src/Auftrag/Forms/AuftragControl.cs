using System;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Auftrag.Forms
{
	/// <summary>
	/// The document editing screen for one Kopfzeilenart (Angebote.Bearbeitung,
	/// Aufträge.Bearbeitung, Materialerfassung.Bearbeitung, Bestellwesen.Bearbeitung); it comes
	/// with a later issue.
	/// </summary>
	public class AuftragControl : ControlBaseFirmenDaten
	{
		public AuftragControl(FirmenDaten fd, Kopfzeilenart Kopfzeilenart) : base(fd)
		{
			HeaderText = Kopfzeilenart.ToString();
		}
	}
}
