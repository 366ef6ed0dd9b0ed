-- Seed data of GalleLin: company 1's constants that the program asks for by kind and number,
-- and a supplier, an article and its cut lengths to work with.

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
	('0000000b-0000-0000-0000-000000000001', 11, 1, 'Normal', 'Inland=19;EU=0');

INSERT INTO f1_adressen (ID, Nummer, Matchcode) VALUES
	('a0000000-0000-0000-0000-000000000001', 70001, 'Stahlhandel Nord');
INSERT INTO f1_lieferanten (ID, Wareneingangskontogruppe) VALUES
	('a0000000-0000-0000-0000-000000000001', '0000000a-0000-0000-0000-000000000001');

INSERT INTO f1_artikel (ID, Artikelnummer, Bezeichnung, Lager, Warengruppe, Preiscode, Umsatzsteuerschlüssel, Erlöskonto,
		Wareneinkaufskonto, Währung, VerrechnungsmengeEinheit, VerpackungsmengeEinheit, Nachkommastellen) VALUES
	('b0000000-0000-0000-0000-000000000001', '0000004711', 'Stahlrohr 40x2', '00000004-0000-0000-0000-000000000001',
		'00000005-0000-0000-0000-000000000001', '00000007-0000-0000-0000-000000000001', '0000000b-0000-0000-0000-000000000001',
		'00000000-0000-0000-0000-000000000000', '00000009-0000-0000-0000-000000000001', '00000001-0000-0000-0000-000000000001',
		'00000006-0000-0000-0000-000000000001', '00000006-0000-0000-0000-000000000001', 2);

INSERT INTO f1_stücklängen (ID, ArtikelID, Nummer, Bezeichnung, Stueck1, Menge1, Stueck2, Menge2, Gewicht) VALUES
	('c0000000-0000-0000-0000-000000000001', 'b0000000-0000-0000-0000-000000000001', 1, 'Zuschnitt A', 3, 2.5, 1, 4, 21.5),
	('c0000000-0000-0000-0000-000000000002', 'b0000000-0000-0000-0000-000000000001', 2, 'Zuschnitt B', 2, 6, 0, 0, 22.4);
-- Zuschnitt B is used by an order position.
INSERT INTO f1_auftragspositionen (ID, Stücklängen) VALUES
	('d0000000-0000-0000-0000-000000000001', 'c0000000-0000-0000-0000-000000000002');
