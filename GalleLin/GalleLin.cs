/*
 * Declares a static Hashtable slot reachable from anywhere in the assembly, and an int-backed enum
 * whose members are numbered implicitly from zero.
 */
using System.Collections;

internal class SharedState {
	/// <summary>
	/// Unassigned here, so it is null until some code sets it; values come back as object and need
	/// casts.
	/// </summary>
	internal static Hashtable Items;
}

namespace GalleLin {
#region Enums

	/// <summary>
	/// No member has an explicit value, so each takes its position (Kontakte 0, Konstanten 2);
	/// inserting or reordering entries renumbers every later one.
	/// </summary>
	public enum FirmaControl : int { 
		Kontakte,
		Berechtigungen,
		Konstanten,
		Konstantenliste,

		BelegnummernEinstellungen,
		BelegdruckEinstellungen,
		FormulartexteEinstellungen,
		AuftragsbearbeitungEinstellungen,
		TagesabschlussEinstellungen,
		Textbausteine,

		Artikel,
		Aktivitäten,

		Einkaufskonditionen,
		Verkaufskonditionen,
		Vertreterprovisionen,
		Rechnungsanschriften,

		Angebotsbearbeitung,
		Angebotkopieren,

		Auftragserstellung,
		Auftragsbearbeitung,
		Auftragkopieren,
		Fakturierungsfreigabe,

		Materialerfassung_Bearbeiten,
		Materialerfassung_Auftragserstellung,
		Materialerfassung_PreiseAktualisieren,
		Materialerfassung_Drucken,

		Bestellinformationen,
		Bestelllisten,
		Bestellvorschlag,
		Bestellbearbeitung,

		Auftragslisten,
		Angebotslisten,
		Import,
		Export,
		ExportSerienbriefdatei,
		Rechnungsjournal,
		OffenePosten,
		Mahnungsdruck,
		Tagesabschluss,
		Wiederholungsdruck,
		Stapeldruck,
		ÜbersichtRechnungsjournal,
		ÜbersichtKundenkonten,
		ÜbersichtOffenePosten,
		ÜbersichtProvisionen,
		ÜbersichtLagerbewegungen,
		ÜbersichtInventur,
		Provisionsabrechnung,
		Lagerbewegungen,
		Stücklängen,

		Inventur_Artikelbestand,
		Inventur_Erfassung,
		Inventur_Artikelbestandliste,
		Inventur_Inventurliste,
		Inventur_Löschen,
		Inventur_Abwertung,

		Verwaltung_CheckDatabase,
		Statistik_Export,
		/// <summary>
		/// Appending new members after this one leaves existing numbers unchanged.
		/// </summary>
		Kundenstatistik
	}

#endregion
}
