-- Export of the contacts in the layout of Export.Export_Kontakt; the last column holds the contact groups
SELECT a.ID, a.Nummer, a.Matchcode, a.Gelöscht, b.Bezeichnung, a.UID_Nr, NULL, NULL, w.Bezeichnung, a.Land, a.PLZ, a.Ort,
	NULL, NULL, a.Postfach, a.Telefon, a.Telefax, NULL, a.Email, a.Internet, a.Anrede, a.Zuname, a.Vorname, a.Gruppe
FROM $ADRESSEN$ AS a
LEFT JOIN $KUNDEN$ AS k ON k.ID = a.ID
LEFT JOIN $KONSTANTEN$ AS b ON b.ID = k.Branche
LEFT JOIN $KONSTANTEN$ AS w ON w.ID = k.Währung
WHERE a.Nummer BETWEEN @Von AND @Bis
ORDER BY a.Nummer
