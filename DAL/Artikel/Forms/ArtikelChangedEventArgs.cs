using System;

namespace DAL.Artikel.Forms
{
	/// <summary>
	/// The article a list or box changed to; null for none.
	/// </summary>
	public class ArtikelChangedEventArgs : EventArgs
	{
		public readonly ArtikelItemView ArtikelView;

		public ArtikelChangedEventArgs(ArtikelItemView ArtikelView)
		{
			this.ArtikelView = ArtikelView;
		}
	}
}
