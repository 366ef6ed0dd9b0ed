-- Export of the suppliers' data in the layout of Export.Export_Lieferantenzusatzdaten
SELECT l.ID, a.Nummer, NULL, NULL, NULL, NULL, NULL, NULL, NULL, a.Nummer, NULL, NULL, NULL, NULL, NULL
FROM $LIEFERANTEN$ AS l
JOIN $ADRESSEN$ AS a ON a.ID = l.ID
WHERE a.Nummer BETWEEN @Von AND @Bis
ORDER BY a.Nummer
