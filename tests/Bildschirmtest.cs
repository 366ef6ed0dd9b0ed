using System;
using System.Windows.Forms;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace GalleLin.Tests
{
	/// <summary>
	/// A test that shows screens of the test company, one at a time, in a window of its own.
	/// </summary>
	public abstract class Bildschirmtest : IDisposable
	{
		protected readonly FirmenDaten fd = Testdatenbank.Firma();
		protected readonly Form Fenster = new Form();

		public void Dispose()
		{
			Fenster.Dispose();
		}

		/// <summary> Shows the screen in the window in place of the one before and reads its lists </summary>
		protected T Zeigen<T>(T c) where T : ControlBaseFirmenDaten
		{
			Fenster.Controls.Clear();
			c.Dock = DockStyle.Fill;
			Fenster.Controls.Add(c);
			Fenster.Show();
			c.InitViewLists();
			return c;
		}
	}
}
