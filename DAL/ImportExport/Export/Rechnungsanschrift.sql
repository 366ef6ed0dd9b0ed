-- Export of the invoice addresses, kept per recipient, in the layout of Export.Export_Rechnungsanschrift
SELECT r.ID, NULL, a.Nummer, r.Zuname, r.Vorname, r.Strasse, NULL, NULL, NULL, r.Land, r.PLZ, r.Ort, NULL
FROM $RECHNUNGSANSCHRIFTEN$ AS r
JOIN $ADRESSEN$ AS a ON a.ID = r.ID
WHERE a.Nummer BETWEEN @Von AND @Bis
ORDER BY a.Nummer
