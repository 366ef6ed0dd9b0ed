-- Export of the articles' further data in the layout of Export.Export_ArtikelZusatzdaten
SELECT a.ID, a.Artikelnummer, NULL, a.Verrechnungsmenge, NULL, a.Nachkommastellen, NULL, NULL, NULL, a.Verpackungsmenge, NULL
FROM $ARTIKEL$ AS a
WHERE CASE WHEN a.Artikelnummer ~ '^[0-9]{1,18}$' THEN CAST(a.Artikelnummer AS bigint) END BETWEEN @Von AND @Bis
ORDER BY a.Artikelnummer
