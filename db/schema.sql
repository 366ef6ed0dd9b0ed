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
	Matchcode text NOT NULL
);

CREATE TABLE f1_kunden (
	ID uuid PRIMARY KEY REFERENCES f1_adressen,
	Vertreter1 uuid NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	Vertreter2 uuid NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000'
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
	Verkauf boolean NOT NULL DEFAULT true,
	Biersteuer double precision NOT NULL DEFAULT 0,
	Einkaufspreis double precision NOT NULL DEFAULT 0,
	Verkaufspreis double precision NOT NULL DEFAULT 0,
	Einstandspreis double precision NOT NULL DEFAULT 0,     -- weighted cost price of the stock
	Nettopreis double precision NOT NULL DEFAULT 0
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

CREATE TABLE f1_auftragspositionen (
	ID uuid PRIMARY KEY,
	Stücklängen uuid
);

-- Settings of a kind of document (Belegart) for an order type; Auftragsart NULL: for every order type.
CREATE TABLE f1_belegkonfiguration (
	ID uuid PRIMARY KEY,
	Belegart integer NOT NULL,
	Auftragsart uuid,
	LeerzeilenZwischenPositionen integer NOT NULL DEFAULT 0,
	AuftragsnummerJN boolean NOT NULL DEFAULT true,
	AuftragsdatumJN boolean NOT NULL DEFAULT true,
	BestelldatumJN boolean NOT NULL DEFAULT false,
	LieferdatumJN boolean NOT NULL DEFAULT true
);
