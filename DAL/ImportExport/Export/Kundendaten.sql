-- Export of the customers' data in the layout of Export.Export_Kundenzusatzdaten
SELECT k.ID, a.Nummer, NULL, NULL, NULL, NULL, NULL, NULL, NULL, k.Währung, NULL, NULL, NULL, NULL,
	NULL, NULL, a.Nummer, NULL, NULL, NULL, NULL, NULL, v.Nummer, NULL, NULL, NULL, NULL
FROM $KUNDEN$ AS k
JOIN $ADRESSEN$ AS a ON a.ID = k.ID
LEFT JOIN $ADRESSEN$ AS v ON v.ID = k.Vertreter1
WHERE a.Nummer BETWEEN @Von AND @Bis
ORDER BY a.Nummer
