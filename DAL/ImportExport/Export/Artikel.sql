-- Export of the articles in the layout of Export.Export_Artikel
SELECT a.ID, a.Artikelnummer, a.Bezeichnung, false, a.MatchCode, NULL, t.Text, NULL, NULL, NULL, NULL, a.Mindestbestellmenge,
	NULL, NULL, false, a.Einkaufspreis, NULL, NULL, NULL, NULL, NULL, false, false, false, false, false, false, NULL,
	false, false, a.Verkaufspreis, a.Währung, NULL, true, NULL, a.Einkaufspreis, NULL, NULL, false, false,
	a.Teilenummer, NULL, NULL, false
FROM $ARTIKEL$ AS a
LEFT JOIN $TEXTBAUSTEINE$ AS t ON t.ID = a.Text
WHERE CASE WHEN a.Artikelnummer ~ '^[0-9]{1,18}$' THEN CAST(a.Artikelnummer AS bigint) END BETWEEN @Von AND @Bis
ORDER BY a.Artikelnummer
