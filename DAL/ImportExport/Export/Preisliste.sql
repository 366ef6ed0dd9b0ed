-- Export of the articles' price lists in the layout of Export.Export_ArtikelPreisliste
SELECT p.ID, a.Artikelnummer, NULL, p.GültigAb, NULL, NULL, p.Verkaufspreis
FROM $PREISLISTEN$ AS p
JOIN $ARTIKEL$ AS a ON a.ID = p.ArtikelID
WHERE CASE WHEN a.Artikelnummer ~ '^[0-9]{1,18}$' THEN CAST(a.Artikelnummer AS bigint) END BETWEEN @Von AND @Bis
ORDER BY a.Artikelnummer, p.GültigAb
