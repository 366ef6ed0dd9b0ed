-- Seed data of GalleLin: a company's constants that the program asks for by kind and number (create.sh
-- loads it for each company), and a supplier, an article and its cut lengths to work with.

INSERT INTO f1_konstanten (ID, Kennung, Nummer, Bezeichnung, Wert) VALUES
	('00000001-0000-0000-0000-000000000001', 1, 1, 'EUR', 'EUR 1'),
	('00000002-0000-0000-0000-000000000001', 2, 1, 'Auftrag erfasst', ''),
	('00000002-0000-0000-0000-000000000002', 2, 2, 'Auftragsbestätigung gedruckt', ''),
	('00000002-0000-0000-0000-000000000003', 2, 3, 'Lieferschein gedruckt', ''),
	('00000002-0000-0000-0000-000000000004', 2, 4, 'Rechnung gedruckt', ''),
	('00000002-0000-0000-0000-000000000005', 2, 5, 'Rechnungsjournalsatz erstellt', ''),
	('00000003-0000-0000-0000-000000000001', 3, 1, 'Warenzugang', ''),
	('00000003-0000-0000-0000-000000000002', 3, 2, 'Warenabgang', ''),
	('00000003-0000-0000-0000-000000000003', 3, 3, 'Wareneinsatz', ''),
	('00000003-0000-0000-0000-000000000004', 3, 4, 'Fremdarbeiten', ''),
	('00000004-0000-0000-0000-000000000001', 4, 1, 'Hauptlager', ''),
	('00000005-0000-0000-0000-000000000001', 5, 1, 'Stahl', ''),
	('00000006-0000-0000-0000-000000000001', 6, 1, 'Stück', 'Stk'),
	('00000007-0000-0000-0000-000000000001', 7, 1, 'Preiscode 1', ''),
	('00000009-0000-0000-0000-000000000001', 9, 1, 'Wareneingang', '1=3400;2=3425'),
	('0000000a-0000-0000-0000-000000000001', 10, 1, 'Inland', '1'),
	('0000000b-0000-0000-0000-000000000001', 11, 1, 'Normal', 'Inland=19;EU=0'),
	('0000000b-0000-0000-0000-000000000002', 11, 2, 'Ermäßigt', 'Inland=7;EU=0'),
	('00000002-0000-0000-0000-000000000011', 2, 11, 'Angebot erfasst', ''),
	('00000002-0000-0000-0000-000000000012', 2, 12, 'Angebot gedruckt', ''),
	('00000002-0000-0000-0000-000000000021', 2, 21, 'Bestellung erfasst', ''),
	('00000002-0000-0000-0000-000000000022', 2, 22, 'Bestellung gedruckt', ''),
	('00000008-0000-0000-0000-000000000002', 8, 2, 'Auftragsbestätigung', 'Wir danken für Ihren Auftrag.'),
	('00000008-0000-0000-0000-000000000003', 8, 3, 'Lieferschein', 'Ware erhalten:'),
	('00000008-0000-0000-0000-000000000004', 8, 4, 'Rechnung', 'Zahlbar innerhalb von 30 Tagen ohne Abzug.'),
	('00000008-0000-0000-0000-000000000005', 8, 5, 'Rechnungsnachweis', 'Dieser Beleg ist keine Zahlungsaufforderung.'),
	('00000008-0000-0000-0000-000000000007', 8, 7, 'Angebot', 'Wir freuen uns auf Ihren Auftrag.'),
	('00000008-0000-0000-0000-000000000008', 8, 8, 'Bestellung', 'Bitte bestätigen Sie den Liefertermin.'),
	('0000000c-0000-0000-0000-000000000001', 12, 1, 'Auftrag', ''),
	('0000000c-0000-0000-0000-000000000004', 12, 4, 'Barverkauf', ''),
	('0000000c-0000-0000-0000-000000000005', 12, 5, 'Lieferung ohne Rechnung', ''),
	('0000000d-0000-0000-0000-000000000001', 13, 1, '30 Tage netto', 'Tage1=30'),
	('0000000e-0000-0000-0000-000000000001', 14, 1, 'Inland', '1'),
	('0000000e-0000-0000-0000-000000000002', 14, 2, 'EU', '2'),
	('0000000f-0000-0000-0000-000000000001', 15, 1, 'Inland', 'Inland'),
	('0000000f-0000-0000-0000-000000000002', 15, 2, 'EU', 'EU'),
	('00000010-0000-0000-0000-000000000001', 16, 1, 'keine', ''),
	('00000010-0000-0000-0000-000000000002', 16, 2, 'innergemeinschaftliche Lieferung', 'Steuerfreie innergemeinschaftliche Lieferung'),
	('00000011-0000-0000-0000-000000000001', 17, 1, 'Erlöse', '1=8400;2=8125'),
	('00000012-0000-0000-0000-000000000001', 18, 1, 'Metallbau', ''),
	('00000013-0000-0000-0000-000000000001', 19, 1, 'Handwerk', ''),
	('00000014-0000-0000-0000-000000000001', 20, 1, 'Süd', ''),
	-- the daily closing prints the journal and writes the FIBU files (ProjektschalterID 4, 5)
	('0000002a-0000-0000-0000-000000000004', 42, 4, 'Tagesabschluss_Rechnungsjournal', '1'),
	('0000002a-0000-0000-0000-000000000005', 42, 5, 'Tagesabschluss_FIBU_Export', '1');

INSERT INTO f1_adressen (ID, Nummer, Matchcode, Anrede, Zuname, Vorname, Strasse, PLZ, Ort) VALUES
	('a0000000-0000-0000-0000-000000000001', 70001, 'Stahlhandel Nord', 'Firma', 'Stahlhandel Nord GmbH', '', 'Hafenstraße 4', '20457', 'Hamburg'),
	('a0000000-0000-0000-0000-000000000002', 10001, 'Schlosserei Berger', 'Firma', 'Schlosserei Berger', '', 'Am Anger 7', '80331', 'München'),
	('a0000000-0000-0000-0000-000000000003', 90001, 'Huber', 'Herr', 'Huber', 'Franz', 'Lindenweg 2', '85221', 'Dachau');
-- Schlosserei Berger is a customer; Herr Huber, an employee, is its sales rep.
INSERT INTO f1_mitarbeiter (ID, Kürzel) VALUES ('a0000000-0000-0000-0000-000000000003', 'HU');
INSERT INTO f1_kunden (ID, Vertreter1, Branche, Kundengruppe, Verkaufsgebiet) VALUES
	('a0000000-0000-0000-0000-000000000002', 'a0000000-0000-0000-0000-000000000003', '00000012-0000-0000-0000-000000000001',
		'00000013-0000-0000-0000-000000000001', '00000014-0000-0000-0000-000000000001');
INSERT INTO f1_lieferanten (ID, Wareneingangskontogruppe) VALUES
	('a0000000-0000-0000-0000-000000000001', '0000000a-0000-0000-0000-000000000001');

INSERT INTO f1_artikel (ID, Artikelnummer, Bezeichnung, Lager, Warengruppe, Preiscode, Umsatzsteuerschlüssel, Erlöskonto,
		Wareneinkaufskonto, Währung, VerrechnungsmengeEinheit, VerpackungsmengeEinheit, Nachkommastellen) VALUES
	('b0000000-0000-0000-0000-000000000001', '0000004711', 'Stahlrohr 40x2', '00000004-0000-0000-0000-000000000001',
		'00000005-0000-0000-0000-000000000001', '00000007-0000-0000-0000-000000000001', '0000000b-0000-0000-0000-000000000001',
		'00000011-0000-0000-0000-000000000001', '00000009-0000-0000-0000-000000000001', '00000001-0000-0000-0000-000000000001',
		'00000006-0000-0000-0000-000000000001', '00000006-0000-0000-0000-000000000001', 2);

INSERT INTO f1_stücklängen (ID, ArtikelID, Nummer, Bezeichnung, Stueck1, Menge1, Stueck2, Menge2, Gewicht) VALUES
	('c0000000-0000-0000-0000-000000000001', 'b0000000-0000-0000-0000-000000000001', 1, 'Zuschnitt A', 3, 2.5, 1, 4, 21.5),
	('c0000000-0000-0000-0000-000000000002', 'b0000000-0000-0000-0000-000000000001', 2, 'Zuschnitt B', 2, 6, 0, 0, 22.4);

INSERT INTO f1_textbausteine (ID, Kennung, Text, Mengeneinheit, Warengruppe, Umsatzsteuerschlüssel, Erlöskonto) VALUES
	('e0000000-0000-0000-0000-000000000001', 'MONTAGE', 'Montage vor Ort', '00000006-0000-0000-0000-000000000001',
		'00000005-0000-0000-0000-000000000001', '0000000b-0000-0000-0000-000000000001', '00000011-0000-0000-0000-000000000001');

-- The settings and layout of each kind of document (Belegart), for every order type
INSERT INTO f1_belegkonfiguration (ID, Belegart, Überschrift, Adressbezeichnung) VALUES
	('f0000000-0000-0000-0000-000000000002', 2, 'AUFTRAGSBESTÄTIGUNG', 'Lieferanschrift:'),
	('f0000000-0000-0000-0000-000000000003', 3, 'LIEFERSCHEIN', 'Rechnungsanschrift:'),
	('f0000000-0000-0000-0000-000000000004', 4, 'RECHNUNG', 'Lieferanschrift:'),
	('f0000000-0000-0000-0000-000000000007', 7, 'ANGEBOT', ''),
	('f0000000-0000-0000-0000-000000000008', 8, 'BESTELLUNG', '');

-- The last number drawn of each kind of document (Belegart)
INSERT INTO f1_belegnummern (Belegart, Nummer) VALUES (1, 1000), (2, 1000), (3, 1000), (4, 1000), (6, 5000), (7, 1000), (8, 1000);
