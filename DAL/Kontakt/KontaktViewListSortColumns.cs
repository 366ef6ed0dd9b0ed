namespace DAL.Kontakt
{
	/// <summary>
	/// Columns a contact list is sorted and searched by.
	/// </summary>
	public enum KontaktViewListSortColumns { Nummer, Matchcode, KontaktGruppe, PLZ, Ort, PersonVorname, PersonZuname }
}
