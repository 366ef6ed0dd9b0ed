/*
 * A settings screen of three order-processing switches, built entirely by ProjektschalterControl
 * from the IDs and texts given here.
 */
using System;
using DAL.Firmendaten;
using DAL.Konstante;

namespace DAL.Konfiguration.Forms
{
	/// <summary>
	/// The order processing settings (Stammdaten.Konfiguration.Programmeinstellungen.Auftragsbearbeitung):
	/// the company's order-processing switches.
	/// </summary>
	public class Auftragsbearbeitung : ProjektschalterControl
	{
		/// <summary>
		/// The two arrays pair by index, so each ID's check box text sits at the same position.
		/// </summary>
		public Auftragsbearbeitung(FirmenDaten fd) : base(fd, "Auftragsbearbeitung",
			new ProjektschalterID[] { ProjektschalterID.Auftragsbearbeitung_erweitert, ProjektschalterID.RechnungsadresseAufFormular, ProjektschalterID.ListePreisangaben },
			new string[] { "Erweiterte Auftragsbearbeitung", "Rechnungsadresse auf dem Formular", "Preisangaben in der Bestellung" })
		{
		}
	}
}
