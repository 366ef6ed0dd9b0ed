using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Einkaufskondition.Forms
{
	/// <summary>
	/// The purchase terms screen (Stammdaten.Einkaufskonditionen); it comes with a later issue.
	/// </summary>
	public class EinkaufskonditionControl : ControlBaseFirmenDaten
	{
		public EinkaufskonditionControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Einkaufskonditionen";
		}
	}
}
