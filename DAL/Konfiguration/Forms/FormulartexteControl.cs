/*
 * Edits the printed text of one document kind at a time. The drop-down picks the Belegart and its
 * change handler loads the stored text into the box. Speichern writes the box back as a
 * Formulartext constant numbered by the Belegart. InitViewLists has to run first, because it makes
 * the first selection.
 */
using System;
using System.Windows.Forms;
using DAL.Common.Forms;
using DAL.Firmendaten;
using DAL.Konstante;

namespace DAL.Konfiguration.Forms
{
	/// <summary>
	/// The form texts settings (Stammdaten.Konfiguration.Programmeinstellungen.Formulartexte): the text
	/// each kind of document prints, a constant of kind Formulartext whose number is the Belegart.
	/// </summary>
	public class FormulartexteControl : ControlBaseFirmenDaten
	{
		/// <summary>
		/// Same order as the drop-down, so its SelectedIndex indexes this array.
		/// </summary>
		private static readonly Belegart[] Belegarten = { Belegart.Auftragsbestätigung, Belegart.Lieferschein, Belegart.Rechnung,
			Belegart.Rechnungsnachweis, Belegart.Angebot, Belegart.Bestellung };
		private readonly ComboBox ComboBoxBelegart = new ComboBox();
		private readonly TextBox TextBoxText = new TextBox();

		public FormulartexteControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Formulartexte";
			Label l = new Label();
			l.Text = "Beleg";
			l.Location = new System.Drawing.Point(8, 11);
			ComboBoxBelegart.Location = new System.Drawing.Point(110, 8);
			ComboBoxBelegart.Width = 200;
			ComboBoxBelegart.DropDownStyle = ComboBoxStyle.DropDownList;
			foreach(Belegart b in Belegarten)
				ComboBoxBelegart.Items.Add(Belegnummern.Name(b));
			ComboBoxBelegart.SelectedIndexChanged += new EventHandler(ComboBoxBelegart_SelectedIndexChanged);
			TextBoxText.Location = new System.Drawing.Point(110, 34);
			TextBoxText.Size = new System.Drawing.Size(400, 120);
			TextBoxText.Multiline = true;
			Controls.Add(l);
			Controls.Add(ComboBoxBelegart);
			Controls.Add(TextBoxText);
			AddMenuItem("Speichern", new EventHandler(Speichern_Click), Shortcut.CtrlS);
		}

		public override void InitViewLists()
		{
			if(ComboBoxBelegart.SelectedIndex < 0)
				ComboBoxBelegart.SelectedIndex = 0;
			// Loads the text even when the selection did not change and so raised no event.
			ComboBoxBelegart_SelectedIndexChanged(this, EventArgs.Empty);
		}

		private void ComboBoxBelegart_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Needs a selection; InitViewLists makes one before this runs.
			TextBoxText.Text = _FirmenDaten.Konfigurationen.Formulartext(Belegarten[ComboBoxBelegart.SelectedIndex]).Wert;
		}

		private void Speichern_Click(object sender, EventArgs e)
		{
			Belegart b = Belegarten[ComboBoxBelegart.SelectedIndex];
			// The constant's number is the Belegart's value and its name the kind's display name.
			new Konstante.Konstante(_FirmenDaten).WertSetzen(KonstanteKennung.Formulartext, (int)b, Belegnummern.Name(b), TextBoxText.Text);
		}
	}
}
