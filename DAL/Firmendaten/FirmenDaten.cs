using System;
using DAL.Auftrag;
using DAL.Berechtigung;
using DAL.Common;
using DAL.Konstante;
using DAL.Kontakt;
using DAL.Masterdaten;
using DAL.Rechnungsjournal;
using DAL.Stammdaten;

namespace DAL.Firmendaten
{
	/// <summary>
	/// A company as the screens work with it: its master data and the lists they show.
	/// </summary>
	public class FirmenDaten : FirmenStammdaten
	{
		/// <summary> The company's logo for the documents; "" for none </summary>
		public string FirmenLogoDatei = "";

		public readonly string Bezeichnung = "";
		public readonly Benutzerrolle Benutzerrolle = Benutzerrolle.Sachbearbeiter;
		public readonly Lizenz Lizenz = new Lizenz("");
		/// <summary> The user's own contact in the company </summary>
		public readonly KontaktItemView Benutzer = KontaktItemView.KeineAdresse;
		/// <summary> Whose activities are shown: the user's (Benutzer) or those of every address (AlleAdressen) </summary>
		public KontaktItemView Benutzerfilter = KontaktItemView.KeineAdresse;

		public FirmenDaten(global::DBAL.Database Database, Tabellennamen Tabellennamen) : base(Database, Tabellennamen)
		{
		}

		/// <summary> The company as the user works in it: with the user's role and own contact </summary>
		public FirmenDaten(global::DBAL.Database Database, FirmaItemView Firma, Tabellennamen Tabellennamen, MasterDaten MasterDaten, string Benutzername)
			: this(Database, Tabellennamen)
		{
			Bezeichnung = Firma.Bezeichnung;
			Benutzerrolle = MasterDaten.Benutzerrolle(Firma, Benutzername);
			Lizenz = new Lizenz(Firma.Bezeichnung);
			Benutzer = KontaktViewList[MasterDaten.Kontakt(Firma, Benutzername)];
			Benutzerfilter = Benutzer;
		}

		/// <summary> Whether the company has the feature switched on </summary>
		public bool Projektschalter(ProjektschalterID Schalter)
		{
			return Konstanten.Konstante(KonstanteKennung.Projektschalter, (int)Schalter).Wert == "1";
		}

		/// <summary> All contacts of the company </summary>
		public KontaktViewList KontaktViewList
		{
			get { return new KontaktViewList(Database.ServerConnection, Tabellennamen); }
		}

		/// <summary> The contacts that are the company's employees, its sales reps among them </summary>
		public KontaktViewList VertreterViewList
		{
			get { return new KontaktViewList(Database.ServerConnection, Tabellennamen, "$MITARBEITER$"); }
		}

		/// <summary> The headers of the kind, of every customer </summary>
		public KopfzeileViewList KopfzeileViewList(Kopfzeilenart Kopfzeilenart)
		{
			return new KopfzeileViewList(Database.ServerConnection, Tabellennamen, Kopfzeilenart, Guid.Empty, Guid.Empty);
		}

		/// <summary> The orders, or the archived ones, of the customer; of every customer for AlleAdressen or KeineAdresse </summary>
		public KopfzeileViewList AuftragViewList(KontaktItemView Kunde, bool VomArchiv)
		{
			return Kopfzeilen(VomArchiv ? Kopfzeilenart.ArchivAuftrag : Kopfzeilenart.Auftrag, Kunde);
		}

		/// <summary> The offers, or the archived ones, of the customer; of every customer for AlleAdressen or KeineAdresse </summary>
		public KopfzeileViewList AngebotViewList(KontaktItemView Kunde, bool VomArchiv)
		{
			return Kopfzeilen(VomArchiv ? Kopfzeilenart.ArchivAngebot : Kopfzeilenart.Angebot, Kunde);
		}

		private KopfzeileViewList Kopfzeilen(Kopfzeilenart Kopfzeilenart, KontaktItemView Kunde)
		{
			return new KopfzeileViewList(Database.ServerConnection, Tabellennamen, Kopfzeilenart, Kunde == KontaktItemView.AlleAdressen ? Guid.Empty : Kunde.ID, Guid.Empty);
		}

		public RechnungsjournalViewList RechnungsjournalViewList()
		{
			return new RechnungsjournalViewList(Database.ServerConnection, Tabellennamen);
		}

		public RechnungsjournalViewList RechnungsjournalViewList(int Von, int Bis, RechnungsjournalVariante Variante)
		{
			return new RechnungsjournalViewList(Database.ServerConnection, Tabellennamen, Von, Bis, Variante);
		}

		public OffenePostenViewList OffenePostenViewList(bool Alle, KontaktItemView Kontakt)
		{
			return new OffenePostenViewList(Database.ServerConnection, Tabellennamen, Alle, Kontakt);
		}

		/// <summary> The customer's invoiced positions </summary>
		public KundeninfoViewList Kundeninformationen(KontaktItemView Kunde)
		{
			return new KundeninfoViewList(Database.ServerConnection, Tabellennamen, Kunde);
		}

		public ProvisionViewList ProvisionViewList
		{
			get { return new ProvisionViewList(Database.ServerConnection, Tabellennamen); }
		}

		/// <summary> The commissions of the invoices dated from the day Von to the day Bis, by sales rep </summary>
		public ProvisionViewList Provisionen(DateTime Von, DateTime Bis)
		{
			return new ProvisionViewList(Database.ServerConnection, Tabellennamen, Von, Bis);
		}

		/// <summary> The lines of every customer account </summary>
		public KundenKontoViewList KundenKontoViewList
		{
			get { return new KundenKontoViewList(Database.ServerConnection, Tabellennamen); }
		}
	}
}
