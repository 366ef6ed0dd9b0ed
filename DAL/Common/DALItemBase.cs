namespace DAL.Common
{
	/// <summary>
	/// Root of the records that are edited on their own (DALItem).
	/// </summary>
	public class DALItemBase
	{
	}
}
