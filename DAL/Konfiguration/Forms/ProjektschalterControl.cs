/*
 * A generic screen with one check box per switch ID, labelled from the text at the same index.
 * InitViewLists loads each state from FirmenDaten. Speichern writes every box back as a
 * Projektschalter constant with "1" or "0".
 */
using System;
using System.Windows.Forms;
using DAL.Common.Forms;
using DAL.Firmendaten;
using DAL.Konstante;

namespace DAL.Konfiguration.Forms
{
	/// <summary>
	/// A settings screen of the company's switches (constants of kind Projektschalter): one check box each.
	/// </summary>
	public class ProjektschalterControl : ControlBaseFirmenDaten
	{
		private readonly ProjektschalterID[] _Schalter;
		private readonly CheckBox[] Felder;

		/// <summary>
		/// Texte needs at least as many entries as Schalter, or the loop below runs out of range.
		/// </summary>
		public ProjektschalterControl(FirmenDaten fd, string HeaderText, ProjektschalterID[] Schalter, string[] Texte) : base(fd)
		{
			this.HeaderText = HeaderText;
			_Schalter = Schalter;
			Felder = new CheckBox[Schalter.Length];
			for(int i = 0; i < Schalter.Length; i++)
			{
				Felder[i] = new CheckBox();
				Felder[i].Text = Texte[i];
				Felder[i].Location = new System.Drawing.Point(8, 8 + 26 * i);
				Felder[i].Width = 400;
				Controls.Add(Felder[i]);
			}
			AddMenuItem("Speichern", new EventHandler(Speichern_Click), Shortcut.CtrlS);
		}

		public override void InitViewLists()
		{
			for(int i = 0; i < _Schalter.Length; i++)
				Felder[i].Checked = _FirmenDaten.Projektschalter(_Schalter[i]);
		}

		private void Speichern_Click(object sender, EventArgs e)
		{
			// Every switch is written, changed or not; the number is the ID's value and the name
			// is its enum name.
			for(int i = 0; i < _Schalter.Length; i++)
				new Konstante.Konstante(_FirmenDaten).WertSetzen(KonstanteKennung.Projektschalter, (int)_Schalter[i], _Schalter[i].ToString(), Felder[i].Checked ? "1" : "0");
		}
	}
}
