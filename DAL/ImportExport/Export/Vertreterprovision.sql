-- Export of the sales reps' commissions on articles in the layout of Export.Export_Vertreterprovision;
-- the commission holds for every rep and customer, so the contact range does not apply
SELECT p.ID, NULL, NULL, NULL, NULL, a.Artikelnummer, p.GültigAb, NULL, NULL, NULL, NULL, p.Provision, NULL,
	NULL, NULL, NULL, NULL, NULL
FROM $VERTRETERPROVISIONEN$ AS p
JOIN $ARTIKEL$ AS a ON a.ID = p.ArtikelID
ORDER BY a.Artikelnummer, p.GültigAb, p.AbMenge
