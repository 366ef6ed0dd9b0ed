using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Verkaufskondition.Forms
{
	/// <summary>
	/// The sales terms screen (Stammdaten.Verkaufskonditionen); it comes with a later issue.
	/// </summary>
	public class VerkaufskonditionControl : ControlBaseFirmenDaten
	{
		public VerkaufskonditionControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Verkaufskonditionen";
		}
	}
}
