// Stand-in for the outside widget library Teslab.BlinkLabel, written from its callers.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Teslab.BlinkLabel
{
	/// <summary>
	/// Label, das blinkt: solange <see cref="Blinken"/> true ist, wechselt die Schriftfarbe alle 500 ms
	/// zwischen der eingestellten <see cref="Control.ForeColor"/> und <see cref="BlinkFarbe"/>.
	/// </summary>
	public class BlinkLabel : Label
	{
		private readonly Timer timer;
		private bool blinkPhase;
		private Color _BlinkFarbe = Color.Red;

		/// <summary>
		/// Legt den Blinktakt (500 ms) an; das Label blinkt noch nicht.
		/// </summary>
		public BlinkLabel()
		{
			timer = new Timer();
			timer.Interval = 500;
			timer.Tick += new EventHandler(timer_Tick);
		}

		/// <summary>
		/// Die zweite Farbe des Blinkens.
		/// </summary>
		public Color BlinkFarbe
		{
			get { return _BlinkFarbe; }
			set
			{
				_BlinkFarbe = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Ob das Label blinkt. Ausschalten stellt die eingestellte Schriftfarbe wieder her.
		/// </summary>
		[DefaultValue(false)]
		public bool Blinken
		{
			get { return timer.Enabled; }
			set
			{
				timer.Enabled = value;
				if (!value && blinkPhase)
				{
					blinkPhase = false;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Die gerade gezeigte Schriftfarbe: in der Blinkphase <see cref="BlinkFarbe"/>, sonst die eingestellte.
		/// Setzen stellt die Grundfarbe ein.
		/// </summary>
		public override Color ForeColor
		{
			get { return blinkPhase ? _BlinkFarbe : base.ForeColor; }
			set { base.ForeColor = value; }
		}

		/// <summary>
		/// Hält den Takt an und gibt ihn frei.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				timer.Dispose();
			}
			base.Dispose(disposing);
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			blinkPhase = !blinkPhase;
			Invalidate();
		}
	}
}
