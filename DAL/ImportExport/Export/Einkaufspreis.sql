-- Export of the articles' purchase prices per supplier in the layout of Export.Export_ArtikelEinkaufspreis
SELECT e.ID, a.Artikelnummer, l.Nummer, e.Lieferant_Artikelnummer, e.Lieferant_Bezeichnung, NULL, e.Einkaufspreis, e.Währung,
	NULL, NULL, NULL, NULL, NULL, NULL, NULL
FROM $EINKAUFSPREISE$ AS e
JOIN $ARTIKEL$ AS a ON a.ID = e.ArtikelID
LEFT JOIN $ADRESSEN$ AS l ON l.ID = e.LieferantID
WHERE CASE WHEN a.Artikelnummer ~ '^[0-9]{1,18}$' THEN CAST(a.Artikelnummer AS bigint) END BETWEEN @Von AND @Bis
ORDER BY a.Artikelnummer, l.Nummer
