using System;

namespace DAL.Common.Forms
{
	/// <summary>
	/// A screen that prints: the main window's print and preview commands call these.
	/// </summary>
	public interface ControlPrint
	{
		void Print(object sender, EventArgs e);
		void PrintPreview(object sender, EventArgs e);
	}
}
