using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Auftrag.Forms
{
	/// <summary>
	/// The order creation from material slips screen (Materialerfassung.Auftragserstellung); it comes with a later issue.
	/// </summary>
	public class MaterialscheinAuftragserstellungControl : ControlBaseFirmenDaten
	{
		public MaterialscheinAuftragserstellungControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Auftragserstellung aus Materialscheinen";
		}
	}
}
