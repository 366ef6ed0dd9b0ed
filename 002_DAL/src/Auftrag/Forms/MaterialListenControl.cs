using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Auftrag.Forms
{
	/// <summary>
	/// The material slip lists printout (Materialerfassung.Listendruck); it comes with a later issue.
	/// </summary>
	public class MaterialListenControl : ControlBaseFirmenDaten
	{
		public MaterialListenControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Materiallisten";
		}
	}
}
