namespace DAL.Common
{
	/// <summary>
	/// Whether a record is new, changed since it was loaded or saved, or unchanged. The masks name
	/// a new record FreshNew, NewItem or ChildInserted.
	/// </summary>
	public enum DALItemState { Unchanged, Modified, Insert, FreshNew = Insert, NewItem = Insert, ChildInserted = Insert }
}
