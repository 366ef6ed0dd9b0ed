-- Export of the activities in the layout of Export.Export_Aktivität
SELECT t.ID, t.Datum, a.Nummer, t.Zeichen, t.Termin, t.Nummer1, t.Nummer2, t.Arbeitsschritt, t.Text
FROM $AKTIVITÄTEN$ AS t
LEFT JOIN $ADRESSEN$ AS a ON a.ID = t.KontaktID
ORDER BY t.Datum
