// Stand-in for the outside widget library Teslab.Outlookbar, written from its callers.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Teslab.Outlookbar
{
	/// <summary>
	/// Ein Band der Navigationsleiste: Name (Beschriftung des Kopfknopfs) und das Steuerelement,
	/// das gezeigt wird, solange das Band aktuell ist; das Rollenkürzel braucht der Ersatz nicht.
	/// </summary>
	public class OutlookBarBand
	{
		private readonly string name;
		private readonly Control childControl;

		public OutlookBarBand(string Name, string Security, Control ChildControl)
		{
			name = Name;
			childControl = ChildControl;
		}

		public string Name
		{
			get { return name; }
		}

		public Control ChildControl
		{
			get { return childControl; }
		}
	}

	/// <summary>
	/// Die Bänder einer <see cref="OutlookBar"/>; jede Änderung baut die Leiste neu auf.
	/// </summary>
	public class OutlookBarBandCollection
	{
		private readonly ArrayList liste = new ArrayList();
		private readonly OutlookBar besitzer;

		internal OutlookBarBandCollection(OutlookBar Besitzer)
		{
			besitzer = Besitzer;
		}

		public int Add(OutlookBarBand Band)
		{
			int Index = liste.Add(Band);
			besitzer.BänderGeändert();
			return Index;
		}

		public int Count
		{
			get { return liste.Count; }
		}

		public OutlookBarBand this[int Index]
		{
			get { return (OutlookBarBand)liste[Index]; }
		}

		public void Clear()
		{
			liste.Clear();
			besitzer.BänderGeändert();
		}
	}

	/// <summary>
	/// Navigationsleiste: ein Kopfknopf je Band untereinander (die Bänder bis zum aktuellen oben,
	/// die übrigen unten), dazwischen füllt das Steuerelement des aktuellen Bands den Rest.
	/// Ein Klick auf einen Kopfknopf macht sein Band aktuell.
	/// </summary>
	public class OutlookBar : Panel
	{
		private readonly OutlookBarBandCollection bänder;
		private readonly ArrayList knöpfe = new ArrayList();
		private readonly Panel inhalt;
		private int aktuell = -1;

		/// <summary>
		/// Wird ausgelöst, wenn das aktuelle Band durch Klick oder <see cref="SetCurrentBand"/> wechselt.
		/// </summary>
		public event EventHandler BandChanged;

		public OutlookBar()
		{
			bänder = new OutlookBarBandCollection(this);
			inhalt = new Panel();
			Controls.Add(inhalt);
		}

		public OutlookBarBandCollection Bands
		{
			get { return bänder; }
		}

		/// <summary>
		/// Index des aktuellen Bands; -1 ohne Bänder.
		/// </summary>
		public int CurrentBand
		{
			get { return aktuell; }
		}

		public int GetCurrentBand()
		{
			return aktuell;
		}

		/// <summary>
		/// Macht das Band <paramref name="Index"/> aktuell; nur bei einem Wechsel wird
		/// <see cref="BandChanged"/> ausgelöst.
		/// </summary>
		public void SetCurrentBand(int Index)
		{
			if (Index < 0 || Index >= bänder.Count)
				throw new ArgumentOutOfRangeException("Index");
			if (Index == aktuell)
				return;

			aktuell = Index;
			InhaltZeigen();
			PerformLayout();
			if (BandChanged != null)
				BandChanged(this, EventArgs.Empty);
		}

		internal void BänderGeändert()
		{
			foreach (Button Knopf in knöpfe)
				Controls.Remove(Knopf);
			knöpfe.Clear();
			inhalt.Controls.Clear();

			for (int i = 0; i < bänder.Count; i++)
			{
				Button Knopf = new Button();
				Knopf.Text = bänder[i].Name;
				Knopf.Tag = i;
				Knopf.Click += new EventHandler(Knopf_Click);
				knöpfe.Add(Knopf);
				Controls.Add(Knopf);
				if (bänder[i].ChildControl != null)
					inhalt.Controls.Add(bänder[i].ChildControl);
			}

			if (bänder.Count == 0)
				aktuell = -1;
			else if (aktuell < 0 || aktuell >= bänder.Count)
				aktuell = 0;
			InhaltZeigen();
			PerformLayout();
		}

		private void InhaltZeigen()
		{
			for (int i = 0; i < bänder.Count; i++)
			{
				if (bänder[i].ChildControl != null)
					bänder[i].ChildControl.Visible = i == aktuell;
			}
		}

		private void Knopf_Click(object sender, EventArgs e)
		{
			SetCurrentBand((int)((Button)sender).Tag);
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);

			Rectangle r = DisplayRectangle;
			int Höhe = Font.Height + 10;
			int Oben = r.Top;
			int Unten = r.Bottom;

			for (int i = 0; i < knöpfe.Count && i <= aktuell; i++)
			{
				((Button)knöpfe[i]).Bounds = new Rectangle(r.Left, Oben, r.Width, Höhe);
				Oben += Höhe;
			}
			for (int i = knöpfe.Count - 1; i > aktuell; i--)
			{
				Unten -= Höhe;
				((Button)knöpfe[i]).Bounds = new Rectangle(r.Left, Unten, r.Width, Höhe);
			}
			inhalt.Bounds = new Rectangle(r.Left, Oben, r.Width, Math.Max(0, Unten - Oben));
		}
	}
}
