-- Export of what each customer bought, per article, in the layout of Export.Export_Kundeninfo; the
-- last purchase gives the last quantity, price and value
SELECT min(CAST(i.ID AS text)), a.Nummer,
	CASE WHEN i.Artikelnummer ~ '^[0-9]{1,18}$' THEN CAST(i.Artikelnummer AS bigint) ELSE 0 END, min(i.Rechnungsdatum), NULL, count(*),
	CAST((array_agg(i.Menge ORDER BY i.Rechnungsdatum DESC, i.Rechnungsnummer DESC))[1] AS text),
	(array_agg(i.Preis ORDER BY i.Rechnungsdatum DESC, i.Rechnungsnummer DESC))[1],
	(array_agg(i.Positionswert ORDER BY i.Rechnungsdatum DESC, i.Rechnungsnummer DESC))[1],
	(SELECT w.ID FROM $KONSTANTEN$ AS w WHERE w.Kennung = 1 AND w.Bezeichnung = min(i.Währung) ORDER BY w.Nummer LIMIT 1), false,
	min(i.Bezeichnung), sum(i.Menge), NULL, sum(i.Positionswert)
FROM $KUNDENINFO$ AS i
JOIN $ADRESSEN$ AS a ON a.ID = i.KundenID
WHERE a.Nummer BETWEEN @Von AND @Bis
GROUP BY a.Nummer, i.Artikelnummer
ORDER BY a.Nummer, i.Artikelnummer
