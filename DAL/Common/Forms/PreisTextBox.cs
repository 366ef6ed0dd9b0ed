using System;
using System.Windows.Forms;

namespace DAL.Common.Forms
{
	/// <summary>
	/// A box for a price: a number with two decimal places, right-aligned. Bindable as "Value".
	/// </summary>
	public class PreisTextBox : Teslab.DoubleTextBox.DoubleTextBox
	{
		public PreisTextBox()
		{
			Decimal = 2;
			TextAlign = HorizontalAlignment.Right;
		}
	}
}
