-- Tables of GalleLin (PostgreSQL 15). Each company's tables carry its prefix (company 1: f1_);
-- Tabellennamen resolves the $NAME$ placeholders of the SQL to them. ID columns are uuid; a
-- reference to nothing is the zero uuid.

CREATE TABLE f1_konstanten (
	ID uuid PRIMARY KEY,
	Kennung integer NOT NULL,          -- DAL.Konstante.KonstanteKennung
	Nummer integer NOT NULL,
	Bezeichnung text NOT NULL,
	Wert text NOT NULL DEFAULT ''
);

CREATE TABLE f1_adressen (
	ID uuid PRIMARY KEY,
	Nummer integer NOT NULL,
	Matchcode text NOT NULL,
	Gruppe text NOT NULL DEFAULT '',
	Gelöscht boolean NOT NULL DEFAULT false,
	Anrede text NOT NULL DEFAULT '', Zuname text NOT NULL DEFAULT '', Vorname text NOT NULL DEFAULT '',
	Name2 text NOT NULL DEFAULT '', Name3 text NOT NULL DEFAULT '', Strasse text NOT NULL DEFAULT '',
	Land text NOT NULL DEFAULT '', PLZ text NOT NULL DEFAULT '', Ort text NOT NULL DEFAULT '', UID_Nr text NOT NULL DEFAULT '',
	Postfach text NOT NULL DEFAULT '', Telefon text NOT NULL DEFAULT '', Telefax text NOT NULL DEFAULT '', Email text NOT NULL DEFAULT '',
	Internet text NOT NULL DEFAULT ''
);

CREATE TABLE f1_kunden (
	ID uuid PRIMARY KEY REFERENCES f1_adressen,
	Vertreter1 uuid NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	Vertreter2 uuid NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	Währung uuid,
	Branche uuid, Kundengruppe uuid, Verkaufsgebiet uuid,
	Dauerauftrag boolean NOT NULL DEFAULT false,
	Sonderrabattsatz double precision NOT NULL DEFAULT 0,
	BLZ text NOT NULL DEFAULT ''
);

CREATE TABLE f1_lieferanten (
	ID uuid PRIMARY KEY REFERENCES f1_adressen,
	Wareneingangskontogruppe uuid NOT NULL
);

CREATE TABLE f1_rechnungsanschriften (
	ID uuid PRIMARY KEY,
	Anrede text NOT NULL, Zuname text NOT NULL, Vorname text NOT NULL, Name2 text NOT NULL, Name3 text NOT NULL,
	Strasse text NOT NULL, Land text NOT NULL, PLZ text NOT NULL, Ort text NOT NULL, UID_Nr text NOT NULL
);

CREATE TABLE f1_textbausteine (
	ID uuid PRIMARY KEY,
	Kennung text NOT NULL,
	Text text NOT NULL,
	Mengeneinheit uuid NOT NULL, Warengruppe uuid NOT NULL, Umsatzsteuerschlüssel uuid NOT NULL, Erlöskonto uuid NOT NULL
);

CREATE TABLE f1_artikel (
	ID uuid PRIMARY KEY,
	Artikelnummer text NOT NULL UNIQUE,
	Bezeichnung text NOT NULL,
	MatchCode text NOT NULL DEFAULT '',
	Teilenummer text NOT NULL DEFAULT '',
	Lagerplatz text NOT NULL DEFAULT '',
	Lager uuid NOT NULL, Warengruppe uuid NOT NULL, Preiscode uuid NOT NULL, Umsatzsteuerschlüssel uuid NOT NULL,
	Erlöskonto uuid NOT NULL, Wareneinkaufskonto uuid NOT NULL, Währung uuid NOT NULL,
	VerrechnungsmengeEinheit uuid NOT NULL, Verrechnungsmenge integer NOT NULL DEFAULT 1,
	VerpackungsmengeEinheit uuid NOT NULL, Verpackungsmenge integer NOT NULL DEFAULT 1,
	Text uuid NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	Rabatt boolean NOT NULL DEFAULT true,
	Nachkommastellen integer NOT NULL DEFAULT 0,
	Lagerartikel boolean NOT NULL DEFAULT true,
	Biersteuer double precision NOT NULL DEFAULT 0,
	Einkaufspreis double precision NOT NULL DEFAULT 0,
	Verkaufspreis double precision NOT NULL DEFAULT 0,
	Einstandspreis double precision NOT NULL DEFAULT 0,     -- weighted cost price of the stock
	Nettopreis double precision NOT NULL DEFAULT 0,
	Mindestbestellmenge integer NOT NULL DEFAULT 0         -- the order proposal fills the stock up to it; 0: none
);

CREATE TABLE f1_einkaufspreise (
	ID uuid PRIMARY KEY,
	ArtikelID uuid NOT NULL REFERENCES f1_artikel,
	LieferantID uuid NOT NULL,
	Lieferant_Bezeichnung text NOT NULL,
	Lieferant_Artikelnummer text NOT NULL,
	Einkaufspreis double precision NOT NULL,
	Einkaufsfaktor double precision NOT NULL,
	Währung uuid NOT NULL,
	Menge double precision NOT NULL,
	VerrechnungsmengeEinheit uuid NOT NULL,
	Verrechnungsmenge integer NOT NULL,
	Datum timestamp NOT NULL
);

-- Conditions of an article: the rows of the latest GültigAb that has begun are in force, one per
-- quantity break (AbMenge).
CREATE TABLE f1_verkaufskonditionen (ID uuid PRIMARY KEY, ArtikelID uuid NOT NULL REFERENCES f1_artikel, GültigAb timestamp NOT NULL,
	AbMenge double precision NOT NULL, Verkaufspreis double precision NOT NULL, Rabatt double precision NOT NULL);
CREATE TABLE f1_einkaufskonditionen (ID uuid PRIMARY KEY, ArtikelID uuid NOT NULL REFERENCES f1_artikel, GültigAb timestamp NOT NULL,
	AbMenge double precision NOT NULL, Einkaufspreis double precision NOT NULL, Rabatt double precision NOT NULL);
CREATE TABLE f1_vertreterprovisionen (ID uuid PRIMARY KEY, ArtikelID uuid NOT NULL REFERENCES f1_artikel, GültigAb timestamp NOT NULL,
	AbMenge double precision NOT NULL, Provision double precision NOT NULL);
CREATE TABLE f1_preislisten (ID uuid PRIMARY KEY, ArtikelID uuid NOT NULL REFERENCES f1_artikel, GültigAb timestamp NOT NULL,
	Verkaufspreis double precision NOT NULL);

CREATE TABLE f1_lagerbewegungen (
	ID uuid PRIMARY KEY,
	Satzart uuid NOT NULL,             -- constant of kind Zugangsgrund
	Datum timestamp NOT NULL,
	Lager uuid NOT NULL,
	ZusatzID text NOT NULL,
	Lagerplatz text NOT NULL,
	LieferantID uuid NOT NULL,
	Menge double precision NOT NULL,
	EK_Preis double precision NOT NULL,
	EK_Faktor double precision NOT NULL,
	Nachschlag double precision NOT NULL,
	Zuschlag double precision NOT NULL,
	Wareneinkaufskonto integer NOT NULL,
	VK_Preis double precision NOT NULL,
	Konditionenrabatt double precision NOT NULL,
	Sonderrabatt double precision NOT NULL,
	Kundenauftrag integer NOT NULL,
	Auftragsnummer integer NOT NULL,
	Warengruppe uuid NOT NULL,
	ArtikelID uuid NOT NULL REFERENCES f1_artikel,
	Artikelnummer text,                -- set from the article when the movement is stored
	ArtikelBezeichnung text NOT NULL,
	Teilenummer text NOT NULL,
	Währungskurs text NOT NULL,
	VerrechnungsmengeEinheit uuid NOT NULL,
	Verrechnungsmenge integer NOT NULL
);

CREATE TABLE f1_stücklängen (
	ID uuid PRIMARY KEY,
	ArtikelID uuid NOT NULL REFERENCES f1_artikel,
	Nummer integer NOT NULL,
	Bezeichnung text NOT NULL,
	Stueck1 integer NOT NULL DEFAULT 0, Menge1 double precision NOT NULL DEFAULT 0,
	Stueck2 integer NOT NULL DEFAULT 0, Menge2 double precision NOT NULL DEFAULT 0,
	Stueck3 integer NOT NULL DEFAULT 0, Menge3 double precision NOT NULL DEFAULT 0,
	Stueck4 integer NOT NULL DEFAULT 0, Menge4 double precision NOT NULL DEFAULT 0,
	Stueck5 integer NOT NULL DEFAULT 0, Menge5 double precision NOT NULL DEFAULT 0,
	Stueck6 integer NOT NULL DEFAULT 0, Menge6 double precision NOT NULL DEFAULT 0,
	Stueck7 integer NOT NULL DEFAULT 0, Menge7 double precision NOT NULL DEFAULT 0,
	Stueck8 integer NOT NULL DEFAULT 0, Menge8 double precision NOT NULL DEFAULT 0,
	Stueck9 integer NOT NULL DEFAULT 0, Menge9 double precision NOT NULL DEFAULT 0,
	Stueck10 integer NOT NULL DEFAULT 0, Menge10 double precision NOT NULL DEFAULT 0,
	Stueck11 integer NOT NULL DEFAULT 0, Menge11 double precision NOT NULL DEFAULT 0,
	Stueck12 integer NOT NULL DEFAULT 0, Menge12 double precision NOT NULL DEFAULT 0,
	Stueck13 integer NOT NULL DEFAULT 0, Menge13 double precision NOT NULL DEFAULT 0,
	Stueck14 integer NOT NULL DEFAULT 0, Menge14 double precision NOT NULL DEFAULT 0,
	Stueck15 integer NOT NULL DEFAULT 0, Menge15 double precision NOT NULL DEFAULT 0,
	Gewicht double precision NOT NULL DEFAULT 0
);

-- The stocktaking: each stock article's stock and cost price as taken over (Inventur.Artikelbestand),
-- the quantity counted (NULL until counted) and the write-down of its value in percent.
CREATE TABLE f1_inventur (
	ID uuid PRIMARY KEY,
	ArtikelID uuid NOT NULL,
	Lager integer NOT NULL, Warengruppe integer NOT NULL, Lagerplatz text NOT NULL,
	Artikelnummer text NOT NULL, Bezeichnung text NOT NULL,
	Bestand double precision NOT NULL, Einstandspreis double precision NOT NULL,
	Zählmenge double precision,
	Abwertung double precision NOT NULL DEFAULT 0
);

-- Document headers, one table per kind (Kopfzeilenart), and their positions.
CREATE TABLE f1_aufträge (
	ID uuid PRIMARY KEY,
	Verwaltungsnummer integer NOT NULL,
	KundenID uuid NOT NULL,
	Auftragsart uuid NOT NULL, Status uuid NOT NULL, Zahlungsbedingung uuid NOT NULL, Währung uuid NOT NULL,
	Umsatzsteuerbefreiungstext uuid NOT NULL, Erlöskontogruppe uuid NOT NULL, Umsatzsteuergruppe uuid NOT NULL,
	Rechnungsart uuid NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	Rechnungsempfänger uuid NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	Anrede text NOT NULL, Zuname text NOT NULL, Vorname text NOT NULL, Name2 text NOT NULL, Name3 text NOT NULL,
	Strasse text NOT NULL, Land text NOT NULL, PLZ text NOT NULL, Ort text NOT NULL, UID_Nr text NOT NULL,
	Preisliste text NOT NULL DEFAULT '',
	Auftragsdatum timestamp NOT NULL, Lieferdatum timestamp NOT NULL, Rechnungsdatum timestamp NOT NULL, Valutadatum timestamp NOT NULL,
	ValutadatumJN boolean NOT NULL DEFAULT false,
	Auftragsrabatt double precision NOT NULL DEFAULT 0,     -- > 0 an amount, < 0 a percentage
	Auftragswert double precision NOT NULL DEFAULT 0,       -- net value of the ordered quantities
	Auftragsbestätigungsnummer integer NOT NULL DEFAULT 0, Lieferscheinnummer integer NOT NULL DEFAULT 0, Rechnungsnummer integer NOT NULL DEFAULT 0,
	AB_Drucken boolean NOT NULL DEFAULT true, LS_Drucken boolean NOT NULL DEFAULT true, RE_Drucken boolean NOT NULL DEFAULT true,
	Anzahl_Angebote integer NOT NULL DEFAULT 1, Anzahl_Auftragsbest integer NOT NULL DEFAULT 1,
	Anzahl_Lieferscheine integer NOT NULL DEFAULT 1, Anzahl_Rechnungen integer NOT NULL DEFAULT 1
);
CREATE TABLE f1_auftragspositionen (
	ID uuid PRIMARY KEY,
	Auftrag uuid NOT NULL,
	Positionsnummer integer NOT NULL,
	LKZ uuid NOT NULL, VerrechnungsmengeEinheit uuid, Warengruppe uuid NOT NULL, Preiscode uuid NOT NULL,
	Textbaustein uuid NOT NULL, ArtikelID uuid NOT NULL, Vertreter1 uuid NOT NULL, Vertreter2 uuid NOT NULL,
	LieferantID uuid NOT NULL, Stücklängen uuid NOT NULL,
	Lagerartikel boolean NOT NULL, Rabattfähig boolean NOT NULL, RÜCK_ST boolean NOT NULL, Regieleistung boolean NOT NULL,
	Bestellmenge double precision NOT NULL, Liefermenge double precision NOT NULL, Rückstandsmenge double precision NOT NULL,
	Preis double precision NOT NULL, Einstandspreis double precision NOT NULL, Nettopreis double precision NOT NULL,
	Verrechnungsmenge integer NOT NULL, Konditionenrabatt double precision NOT NULL, Sonderrabatt double precision NOT NULL,
	Biersteuer double precision NOT NULL, Provision double precision NOT NULL, Umsatzsteuer double precision NOT NULL,
	Erlöskonto integer NOT NULL, MWST_BETR double precision NOT NULL, Nachkommastellen integer NOT NULL,
	Text text NOT NULL, Lagerplatz text NOT NULL, Teilprojekt text NOT NULL, Bemerkung text NOT NULL,
	Erfassungsdatum timestamp NOT NULL, Datum timestamp NOT NULL,
	Rechnungsnummer integer NOT NULL, Batchnummer integer NOT NULL
);
CREATE TABLE f1_angebote (LIKE f1_aufträge INCLUDING ALL);
CREATE TABLE f1_angebotspositionen (LIKE f1_auftragspositionen INCLUDING ALL);
CREATE TABLE f1_archivaufträge (LIKE f1_aufträge INCLUDING ALL);
CREATE TABLE f1_archivauftragspositionen (LIKE f1_auftragspositionen INCLUDING ALL);
CREATE TABLE f1_archivangebote (LIKE f1_aufträge INCLUDING ALL);
CREATE TABLE f1_archivangebotspositionen (LIKE f1_auftragspositionen INCLUDING ALL);
CREATE TABLE f1_bestellungen (LIKE f1_aufträge INCLUDING ALL);
CREATE TABLE f1_bestellpositionen (LIKE f1_auftragspositionen INCLUDING ALL);
CREATE TABLE f1_materialscheine (LIKE f1_aufträge INCLUDING ALL);
CREATE TABLE f1_materialpositionen (LIKE f1_auftragspositionen INCLUDING ALL);

-- The next number of each kind of document (Belegart)
CREATE TABLE f1_belegnummern (
	Belegart integer PRIMARY KEY,
	Nummer integer NOT NULL
);

-- Stored documents (offer, confirmation, delivery note, invoice, purchase order) as printed
CREATE TABLE f1_belege (
	ID uuid PRIMARY KEY,
	Belegart integer NOT NULL, Auftragsart uuid NOT NULL, Verwaltungsnummer integer NOT NULL, Belegnummer integer NOT NULL,
	Belegdatum timestamp NOT NULL,
	Anschrift text NOT NULL,          -- the recipient, in the envelope window
	Adresse text NOT NULL,            -- the other address, headed Adressbezeichnung
	Zusatztext text NOT NULL, Zusatzinformation text NOT NULL,
	LeerzeilenZwischenPositionen integer NOT NULL, MitPreis boolean NOT NULL,
	Bruttoauftragswert double precision NOT NULL, Auftragsrabatt double precision NOT NULL, USTBetrag double precision NOT NULL,
	Währung text NOT NULL, USTBefreiungstext text NOT NULL, USTPositionen text NOT NULL, BruttoAuftragswerte text NOT NULL,
	Überschrift text NOT NULL, Adressbezeichnung text NOT NULL, Betragbezeichnung text NOT NULL, Rabattbezeichnung text NOT NULL,
	Werbetext text NOT NULL, FensterkuvertPosX double precision NOT NULL, FensterkuvertPosY double precision NOT NULL,
	AbstandVorÜberschrift double precision NOT NULL
);
CREATE TABLE f1_belegpositionen (
	BelegID uuid NOT NULL REFERENCES f1_belege ON DELETE CASCADE,
	Nr integer NOT NULL,
	Artikelnummer text NOT NULL, Text text NOT NULL, Menge double precision NOT NULL, Nachkommastellen integer NOT NULL,
	Mengeneinheit text NOT NULL, Preis double precision NOT NULL, Positionspreis double precision NOT NULL,
	Verrechnungsmenge integer NOT NULL, Zusatztext text NOT NULL, Sonderrabatt double precision NOT NULL,
	SonderrabattWert double precision NOT NULL, Konditionenrabatt double precision NOT NULL,
	KonditionenrabattWert double precision NOT NULL, Stücklängen text NOT NULL, Biersteuer double precision NOT NULL,
	Warengruppe text NOT NULL,
	PRIMARY KEY (BelegID, Nr)
);

-- Ledger of the invoices: lines per customer, open items, customer accounts, the invoice journal
-- (Status '' new, 'T' in a daily journal, 'A' in a complete journal) and the sales reps' commissions.
CREATE TABLE f1_kundeninfo (
	ID uuid PRIMARY KEY, KundenID uuid NOT NULL, AuftragID uuid NOT NULL, Rechnungsnummer integer NOT NULL, Rechnungsdatum timestamp,
	Positionsnummer integer NOT NULL, Artikelnummer text NOT NULL, Bezeichnung text NOT NULL, Menge double precision NOT NULL,
	Währung text NOT NULL, Preis double precision NOT NULL, Positionswert double precision NOT NULL
);
CREATE TABLE f1_offeneposten (
	ID uuid PRIMARY KEY, KundenID uuid NOT NULL, Konto integer NOT NULL, Beleg_Datum timestamp, Beleg_Nummer integer NOT NULL,
	Auftragsart text NOT NULL, Text text NOT NULL, Währung text NOT NULL, Auftragswert double precision NOT NULL,
	Kurs double precision NOT NULL, Soll double precision NOT NULL, Haben double precision NOT NULL, Bezahlt timestamp,
	Zahlung double precision NOT NULL, Mahnzahl integer NOT NULL, Fällig timestamp NOT NULL
);
CREATE TABLE f1_kundenkonten (
	ID uuid PRIMARY KEY, KundenID uuid NOT NULL, Konto integer NOT NULL, Beleg_Datum timestamp, Beleg_Nummer integer NOT NULL,
	Text text NOT NULL, Soll double precision NOT NULL, Haben double precision NOT NULL
);
CREATE TABLE f1_rechnungsjournal (
	Rechnungsnummer integer NOT NULL, AuftragID uuid NOT NULL, KundenID uuid NOT NULL, Kundennummer integer NOT NULL,
	Rechnungsart text NOT NULL, Zuname text NOT NULL, Vorname text NOT NULL, Rechnungsdatum timestamp NOT NULL,
	Währung text NOT NULL, Bruttowert double precision NOT NULL, USTBetrag double precision NOT NULL,
	BezahltAm timestamp, Zahlung double precision NOT NULL DEFAULT 0, Status char(1) NOT NULL DEFAULT ' ',
	PRIMARY KEY (Rechnungsnummer, AuftragID)
);
CREATE TABLE f1_provisionen (
	ID uuid PRIMARY KEY, VertreterID uuid NOT NULL, Vertreter text NOT NULL, Kunde text NOT NULL, Rechnungsnummer integer NOT NULL,
	Rechnungsdatum timestamp NOT NULL, Provision double precision NOT NULL, Positionswert double precision NOT NULL, Währung text NOT NULL
);

-- Settings of a kind of document (Belegart) for an order type; Auftragsart NULL: for every order type.
CREATE TABLE f1_belegkonfiguration (
	ID uuid PRIMARY KEY,
	Belegart integer NOT NULL,
	Auftragsart uuid,
	LeerzeilenZwischenPositionen integer NOT NULL DEFAULT 0,
	Überschrift text NOT NULL, Adressbezeichnung text NOT NULL DEFAULT '', Betragbezeichnung text NOT NULL DEFAULT 'Betrag',
	Rabattbezeichnung text NOT NULL DEFAULT 'Rabatt', Werbetext text NOT NULL DEFAULT '',
	FensterkuvertPosX double precision NOT NULL DEFAULT 20, FensterkuvertPosY double precision NOT NULL DEFAULT 50,
	AbstandVorÜberschrift double precision NOT NULL DEFAULT 10,
	AuftragsnummerJN boolean NOT NULL DEFAULT true,
	AuftragsdatumJN boolean NOT NULL DEFAULT true,
	BestelldatumJN boolean NOT NULL DEFAULT false,
	LieferdatumJN boolean NOT NULL DEFAULT true,
	FirmenLogoDrucken boolean NOT NULL DEFAULT false,
	KundennummerDrucken boolean NOT NULL DEFAULT true,
	-- the last of several delivery-note copies as a document copy; invoices printed as copies after the original
	Auftragsbearbeitung_Faktura_FIBU_Lieferscheinkonfiguration_BelegkopieMit boolean NOT NULL DEFAULT false,
	Auftragsbearbeitung_Faktura_FIBU_RechnungMitEUBeschreibung boolean NOT NULL DEFAULT false,
	Layout text NOT NULL DEFAULT 'Standard'        -- Standard, Selsatro, SELLERO or Telrirex (ABRELI.Create)
);

-- Activities: what was done or is due with a contact
CREATE TABLE f1_aktivitäten (
	ID uuid PRIMARY KEY, Datum timestamp NOT NULL, KontaktID uuid NOT NULL, Zeichen text NOT NULL DEFAULT '',
	Termin timestamp, Nummer1 integer NOT NULL DEFAULT 0, Nummer2 integer NOT NULL DEFAULT 0,
	Arbeitsschritt integer NOT NULL DEFAULT 0, Text text NOT NULL DEFAULT '',
	BenutzerID uuid NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000'
);

-- What the company keeps of a contact that is its employee (sales reps among them)
CREATE TABLE f1_mitarbeiter (
	ID uuid PRIMARY KEY REFERENCES f1_adressen,
	Kürzel text NOT NULL DEFAULT ''
);
