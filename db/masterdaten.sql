-- The data all companies share: the companies with their tables, the users, and each user's
-- role (DAL.Berechtigung.Benutzerrolle: 0 Sachbearbeiter, 1 Anwender, 2 Geschäftsführer,
-- 3 Adminstrator) and own contact in a company.
CREATE TABLE firmen (
	ID uuid PRIMARY KEY, Nummer integer NOT NULL, Bezeichnung text NOT NULL, TabellenPräfix text NOT NULL,
	Adresstabelle text NOT NULL, Artikeltabelle text NOT NULL, Konstantentabelle text NOT NULL, Textbausteintabelle text NOT NULL
);
CREATE TABLE benutzer (ID uuid PRIMARY KEY, Benutzername text NOT NULL UNIQUE);
CREATE TABLE berechtigungen (
	BenutzerID uuid NOT NULL REFERENCES benutzer, FirmaID uuid NOT NULL REFERENCES firmen, Benutzerrolle integer NOT NULL,
	KontaktID uuid NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000', PRIMARY KEY (BenutzerID, FirmaID)
);

-- Three companies; the user gallelin (Herr Huber) is Anwender in the first, Adminstrator in the
-- second and Sachbearbeiter in the third.
INSERT INTO firmen VALUES
	('10000000-0000-0000-0000-000000000001', 1, 'Metallbau Muster', 'f1_', 'f1_adressen', 'f1_artikel', 'f1_konstanten', 'f1_textbausteine'),
	('10000000-0000-0000-0000-000000000002', 2, 'Muster Handel', 'f2_', 'f2_adressen', 'f2_artikel', 'f2_konstanten', 'f2_textbausteine'),
	('10000000-0000-0000-0000-000000000003', 3, 'Muster Service', 'f3_', 'f3_adressen', 'f3_artikel', 'f3_konstanten', 'f3_textbausteine');
INSERT INTO benutzer VALUES ('20000000-0000-0000-0000-000000000001', 'gallelin');
INSERT INTO berechtigungen VALUES
	('20000000-0000-0000-0000-000000000001', '10000000-0000-0000-0000-000000000001', 1, 'a0000000-0000-0000-0000-000000000003'),
	('20000000-0000-0000-0000-000000000001', '10000000-0000-0000-0000-000000000002', 3, 'a0000000-0000-0000-0000-000000000003'),
	('20000000-0000-0000-0000-000000000001', '10000000-0000-0000-0000-000000000003', 0, 'a0000000-0000-0000-0000-000000000003');
