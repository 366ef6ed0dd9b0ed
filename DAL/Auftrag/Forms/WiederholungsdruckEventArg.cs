using System;

namespace DAL.Auftrag.Forms
{
	/// <summary>
	/// Tells the reprint screen which kind of document the menu item (Angebote, Aufträge or
	/// Bestellwesen.Wiederholungsdruck) asked for.
	/// </summary>
	public class WiederholungsdruckEventArg : EventArgs
	{
		public readonly DAL.Konfiguration.Belegart Belegart;

		public WiederholungsdruckEventArg(DAL.Konfiguration.Belegart Belegart)
		{
			this.Belegart = Belegart;
		}
	}
}
