// Stand-in for the outside widget library Teslab.YesNoControl, written from its callers.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Teslab.YesNoControl
{
	/// <summary>
	/// Zwei nebeneinander liegende Radiobuttons (Vorgabe "Ja"/"Nein"); <see cref="Value"/> ist true,
	/// wenn der erste gewählt ist. Bindbar über "Value" (<see cref="ValueChanged"/>).
	/// </summary>
	public class YesNoControl : UserControl
	{
		private readonly RadioButton rbAuswahl1;
		private readonly RadioButton rbAuswahl2;

		/// <summary>
		/// Wird ausgelöst, wenn sich <see cref="Value"/> ändert.
		/// </summary>
		public event EventHandler ValueChanged;

		/// <summary>
		/// Legt die beiden Radiobuttons an; gewählt ist der erste.
		/// </summary>
		public YesNoControl()
		{
			rbAuswahl1 = new RadioButton();
			rbAuswahl1.Text = "Ja";
			rbAuswahl1.Checked = true;
			rbAuswahl1.Dock = DockStyle.Left;
			rbAuswahl1.CheckedChanged += new EventHandler(rbAuswahl1_CheckedChanged);
			rbAuswahl2 = new RadioButton();
			rbAuswahl2.Text = "Nein";
			rbAuswahl2.Dock = DockStyle.Fill;
			Controls.Add(rbAuswahl2);
			Controls.Add(rbAuswahl1);
			Size = new System.Drawing.Size(120, 24);
		}

		/// <summary>
		/// Beschriftung des ersten Radiobuttons (Vorgabe "Ja").
		/// </summary>
		[DefaultValue("Ja")]
		public string Auswahl1
		{
			get { return rbAuswahl1.Text; }
			set { rbAuswahl1.Text = value; }
		}

		/// <summary>
		/// Beschriftung des zweiten Radiobuttons (Vorgabe "Nein").
		/// </summary>
		[DefaultValue("Nein")]
		public string Auswahl2
		{
			get { return rbAuswahl2.Text; }
			set { rbAuswahl2.Text = value; }
		}

		/// <summary>
		/// true, wenn der erste Radiobutton gewählt ist, sonst false.
		/// </summary>
		[Bindable(true), DefaultValue(true)]
		public bool Value
		{
			get { return rbAuswahl1.Checked; }
			set
			{
				rbAuswahl1.Checked = value;
				rbAuswahl2.Checked = !value;
			}
		}

		/// <summary>
		/// Löst <see cref="ValueChanged"/> aus.
		/// </summary>
		protected virtual void OnValueChanged(EventArgs e)
		{
			if (ValueChanged != null)
			{
				ValueChanged(this, e);
			}
		}

		/// <summary>
		/// Teilt die Breite zwischen den beiden Radiobuttons auf.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			rbAuswahl1.Width = ClientSize.Width / 2;
			base.OnResize(e);
		}

		private void rbAuswahl1_CheckedChanged(object sender, EventArgs e)
		{
			OnValueChanged(EventArgs.Empty);
		}
	}
}
