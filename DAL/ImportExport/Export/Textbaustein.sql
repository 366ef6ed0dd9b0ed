-- Export of the text blocks in the layout of Export.Export_Textbaustein
SELECT t.ID, t.Kennung, NULL, NULL, NULL, NULL, NULL, NULL, t.Text
FROM $TEXTBAUSTEINE$ AS t
ORDER BY t.Kennung
