namespace DAL.Common
{
	/// <summary>
	/// Kind of a document header; each kind has a table of its own (see Tabellennamen).
	/// </summary>
	public enum Kopfzeilenart { Angebot, Auftrag, Bestellung, Materialschein, ArchivAngebot, ArchivAuftrag }
}
