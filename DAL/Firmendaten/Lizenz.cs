using System;

namespace DAL.Firmendaten
{
	/// <summary>
	/// The licence of a company's copy of the program. No licence key exists for this copy, so
	/// it runs unlicensed: the documents carry the watermark and the licence message says so.
	/// </summary>
	public class Lizenz
	{
		public readonly string Firmenbezeichnung;
		public readonly bool Lizensiert = false;
		public readonly string Lizenznehmer = "";

		public Lizenz(string Firmenbezeichnung)
		{
			this.Firmenbezeichnung = Firmenbezeichnung;
		}

		/// <summary> The text the title and the licence message show; "" for a licensed copy </summary>
		public string LizenzText
		{
			get { return Lizensiert ? "" : "Nicht lizenzierte Version"; }
		}
	}
}
