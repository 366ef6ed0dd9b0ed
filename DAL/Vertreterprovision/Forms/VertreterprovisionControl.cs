using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Vertreterprovision.Forms
{
	/// <summary>
	/// The screen of the Vertreterprovisionen (Stammdaten.Vertreterprovisionen): the tiers per article, by GültigAb and AbMenge.
	/// </summary>
	public class VertreterprovisionControl : KonditionenControlBase
	{
		private static readonly string[] Wertspalten = { "Provision" };

		public VertreterprovisionControl(FirmenDaten fd) : base(fd, "Vertreterprovisionen", "$VERTRETERPROVISIONEN$", Wertspalten)
		{
		}
	}
}
