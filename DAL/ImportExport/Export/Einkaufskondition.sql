-- Export of the articles' purchase conditions in the layout of Export.Export_Einkaufskondition; the discount of a
-- quantity break is its Staffelrabatt
SELECT k.ID, NULL, NULL, NULL, a.Artikelnummer, k.GültigAb, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL,
	NULL, NULL, NULL, k.Rabatt, NULL
FROM $EINKAUFSKONDITIONEN$ AS k
JOIN $ARTIKEL$ AS a ON a.ID = k.ArtikelID
WHERE CASE WHEN a.Artikelnummer ~ '^[0-9]{1,18}$' THEN CAST(a.Artikelnummer AS bigint) END BETWEEN @Von AND @Bis
ORDER BY a.Artikelnummer, k.GültigAb, k.AbMenge
