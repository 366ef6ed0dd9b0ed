using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Auftrag.Forms
{
	/// <summary>
	/// The invoicing release screen (Aufträge.Fakturierungsfreigabe); it comes with a later issue.
	/// </summary>
	public class FakturierungsfreigabeControl : ControlBaseFirmenDaten
	{
		public FakturierungsfreigabeControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Fakturierungsfreigabe";
		}
	}
}
