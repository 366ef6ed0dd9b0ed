namespace DAL.Common
{
	/// <summary>
	/// Whether a record is new, changed since it was loaded or saved, or unchanged.
	/// </summary>
	public enum DALItemState { Unchanged, Modified, Insert }
}
