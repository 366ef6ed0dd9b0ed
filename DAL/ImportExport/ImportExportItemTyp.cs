namespace DAL.ImportExport
{
	/// <summary>
	/// The kinds of data that are exported and imported, each to and from its own file.
	/// </summary>
	public enum ImportExportItemTyp
	{
		Artikel,
		Internetartikel,
		Artikelzusatzdaten,
		Einkaufskondition,
		Einkaufspreis,
		Konstante,
		Kontakt,
		Kundendaten,
		Lieferantendaten,
		Preisliste,
		Verkaufskondition,
		Vertreterprovision,
		Textbaustein,
		Rechnungsanschrift,
		Aktivität,
		Kundeninfo
	}
}
