-- Export of the constants: kind, number, name, value
SELECT k.ID, CAST(k.Kennung AS text), k.Nummer, k.Bezeichnung, k.Wert
FROM $KONSTANTEN$ AS k
WHERE k.Nummer BETWEEN @Von AND @Bis
ORDER BY k.Kennung, k.Nummer
