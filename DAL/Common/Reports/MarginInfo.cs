namespace DAL.Common.Reports
{
	/// <summary>
	/// The unprintable margins of the printer, in the report's units.
	/// </summary>
	public struct MarginInfo
	{
		public float leftMargin;
		public float topMargin;
	}
}
