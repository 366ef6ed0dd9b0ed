using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.ImportExport.Forms
{
	/// <summary>
	/// The data import screen (Daten.Import); it comes with a later issue.
	/// </summary>
	public class ImportControl : ControlBaseFirmenDaten
	{
		public ImportControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Import";
		}
	}
}
