// Stand-in for the outside widget library Teslab.DoubleTextBox, written from its callers.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace Teslab.DoubleTextBox
{
	/// <summary>
	/// Textfeld für eine Zahl in der aktuellen Kultur; nimmt nur Tasten an, die zu einer Zahl gehören können.
	/// Bindbar über "Value" (<see cref="ValueChanged"/>).
	/// </summary>
	public class DoubleTextBox : TextBox
	{
		private byte _Decimal;

		/// <summary>
		/// Wird ausgelöst, wenn sich der Text und damit <see cref="Value"/> ändert.
		/// </summary>
		public event EventHandler ValueChanged;

		/// <summary>
		/// Ob ein führendes Minus eingegeben werden darf.
		/// </summary>
		[DefaultValue(false)]
		public bool AllowNegativeNumbers { get; set; }

		/// <summary>
		/// Anzahl der angezeigten Nachkommastellen.
		/// </summary>
		[DefaultValue((byte)0)]
		public byte Decimal
		{
			get { return _Decimal; }
			set { _Decimal = value; }
		}

		/// <summary>
		/// Die Zahl im Text; Text, der keine Zahl ist, gibt 0. Setzen zeigt sie mit <see cref="Decimal"/>
		/// Nachkommastellen in der aktuellen Kultur.
		/// </summary>
		[Bindable(true)]
		public double Value
		{
			get
			{
				double zahl;
				if (double.TryParse(Text, NumberStyles.Number, CultureInfo.CurrentCulture, out zahl))
				{
					return zahl;
				}
				return 0;
			}
			set { Text = value.ToString("F" + _Decimal.ToString(CultureInfo.InvariantCulture), CultureInfo.CurrentCulture); }
		}

		/// <summary>
		/// Löst nach der Textänderung <see cref="ValueChanged"/> aus.
		/// </summary>
		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (ValueChanged != null)
			{
				ValueChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Lässt nur Steuertasten, Ziffern, ein Dezimaltrennzeichen und (falls erlaubt) ein führendes Minus durch.
		/// </summary>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (e.Handled || char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar))
			{
				return;
			}
			NumberFormatInfo format = CultureInfo.CurrentCulture.NumberFormat;
			string rest = Text.Remove(SelectionStart, SelectionLength);
			string zeichen = e.KeyChar.ToString();
			if (zeichen == format.NumberDecimalSeparator && rest.IndexOf(zeichen, StringComparison.Ordinal) < 0)
			{
				return;
			}
			if (zeichen == format.NegativeSign && AllowNegativeNumbers && SelectionStart == 0
				&& !rest.StartsWith(zeichen, StringComparison.Ordinal))
			{
				return;
			}
			e.Handled = true;
		}
	}
}
