using System;
using System.Windows.Forms;
using DAL.Auftrag;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Konfiguration.Forms
{
	/// <summary>
	/// The document numbers settings (Stammdaten.Konfiguration.Programmeinstellungen.Belegnummern):
	/// the number the next document of each kind gets.
	/// </summary>
	public class Belegnummern : ControlBaseFirmenDaten
	{
		/// <summary> The kinds of document that draw a number </summary>
		private static readonly Belegart[] Belegarten = { Belegart.Auftrag, Belegart.Auftragsbestätigung, Belegart.Lieferschein,
			Belegart.Rechnung, Belegart.Materialerfassung, Belegart.Angebot, Belegart.Bestellung };
		private readonly TextBox[] Nummern = new TextBox[Belegarten.Length];

		public Belegnummern(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Belegnummern";
			Label Kopf = new Label();
			Kopf.Text = "Nächste Nummer";
			Kopf.Location = new System.Drawing.Point(160, 8);
			Controls.Add(Kopf);
			for(int i = 0; i < Belegarten.Length; i++)
			{
				Label l = new Label();
				l.Text = Name(Belegarten[i]);
				l.Width = 150;
				l.Location = new System.Drawing.Point(8, 37 + 26 * i);
				Nummern[i] = new TextBox();
				Nummern[i].Location = new System.Drawing.Point(160, 34 + 26 * i);
				Nummern[i].TextAlign = HorizontalAlignment.Right;
				Controls.Add(l);
				Controls.Add(Nummern[i]);
			}
			AddMenuItem("Speichern", new EventHandler(Speichern_Click), Shortcut.CtrlS);
		}

		/// <summary> The name of the kind; Angebot_gedruckt shares the value of Angebot, so ToString may give either </summary>
		internal static string Name(Belegart Belegart)
		{
			return Belegart == Belegart.Angebot ? "Angebot" : Belegart.ToString();
		}

		public override void InitViewLists()
		{
			for(int i = 0; i < Belegarten.Length; i++)
				Nummern[i].Text = Kopfzeile.NächsteBelegnummer(_FirmenDaten, Belegarten[i]).ToString();
		}

		private void Speichern_Click(object sender, EventArgs e)
		{
			int[] Werte = new int[Belegarten.Length];
			for(int i = 0; i < Belegarten.Length; i++)
				if(!int.TryParse(Nummern[i].Text.Trim(), out Werte[i]) || Werte[i] < 1)
				{
					MessageBox.Show("Bitte für " + Name(Belegarten[i]) + " eine Nummer ab 1 eingeben.", HeaderText);
					Nummern[i].Focus();
					return;
				}
			for(int i = 0; i < Belegarten.Length; i++)
				Kopfzeile.SetBelegnummer(_FirmenDaten, Belegarten[i], Werte[i]);
			InitViewLists();
		}
	}
}
