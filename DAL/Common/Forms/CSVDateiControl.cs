using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace DAL.Common.Forms
{
	/// <summary>
	/// The name of a text file to write, typed or chosen in a save dialog, and the writing of rows
	/// into it: a header line and one line per row, the fields separated by ';', in UTF-8 with
	/// byte order mark (which word processors and spreadsheets recognise).
	/// </summary>
	public class CSVDateiControl : UserControl
	{
		private const char Trennzeichen = ';';

		private Label LabelDatei;
		private TextBox TextBoxDatei;
		private Button ButtonDatei;

		public CSVDateiControl()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.LabelDatei = new Label();
			this.TextBoxDatei = new TextBox();
			this.ButtonDatei = new Button();
			this.SuspendLayout();
			this.LabelDatei.Location = new Point(8, 11);
			this.LabelDatei.Size = new Size(100, 23);
			this.LabelDatei.Text = "Datei";
			this.TextBoxDatei.Location = new Point(110, 8);
			this.TextBoxDatei.Size = new Size(400, 20);
			this.ButtonDatei.Location = new Point(516, 7);
			this.ButtonDatei.Size = new Size(30, 22);
			this.ButtonDatei.Text = "...";
			this.ButtonDatei.Click += new EventHandler(ButtonDatei_Click);
			this.Controls.Add(this.LabelDatei);
			this.Controls.Add(this.TextBoxDatei);
			this.Controls.Add(this.ButtonDatei);
			this.Size = new Size(560, 36);
			this.ResumeLayout(false);
		}

		/// <summary> The name of the file to write </summary>
		public string Dateiname
		{
			get { return TextBoxDatei.Text.Trim(); }
			set { TextBoxDatei.Text = value; }
		}

		private void ButtonDatei_Click(object sender, EventArgs e)
		{
			SaveFileDialog sfd = new SaveFileDialog();
			sfd.Filter = "CSV-Dateien (*.csv)|*.csv|Textdateien (*.txt)|*.txt|Alle Dateien (*.*)|*.*";
			sfd.FileName = Dateiname;
			if(sfd.ShowDialog() == DialogResult.OK)
				Dateiname = sfd.FileName;
		}

		/// <summary>
		/// Writes the header and the rows (each a string[] of the fields) to the file, replacing it,
		/// with Windows line ends; a field that holds the separator, a quote or a line break is put
		/// in quotes. Tells how many rows it wrote, or why the file could not be written.
		/// </summary>
		public void Schreiben(string[] Kopfzeile, ArrayList Zeilen, string Titel)
		{
			if(Dateiname == "")
			{
				MessageBox.Show("Bitte den Namen der Datei angeben.", Titel);
				return;
			}
			try
			{
				using(StreamWriter sw = new StreamWriter(Dateiname, false, new UTF8Encoding(true)))
				{
					sw.NewLine = "\r\n";
					sw.WriteLine(Zeile(Kopfzeile));
					foreach(string[] Felder in Zeilen)
						sw.WriteLine(Zeile(Felder));
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show("Die Datei " + Dateiname + " kann nicht geschrieben werden:\n" + ex.Message, Titel);
				return;
			}
			MessageBox.Show(Zeilen.Count + " Zeilen in die Datei " + Dateiname + " geschrieben.", Titel);
		}

		/// <summary> The fields as one line </summary>
		private static string Zeile(string[] Felder)
		{
			StringBuilder sb = new StringBuilder();
			for(int i = 0; i < Felder.Length; i++)
			{
				string s = Felder[i] == null ? "" : Felder[i];
				if(s.IndexOfAny(new char[] { Trennzeichen, '"', '\r', '\n' }) >= 0)
					s = "\"" + s.Replace("\"", "\"\"") + "\"";
				if(i > 0)
					sb.Append(Trennzeichen);
				sb.Append(s);
			}
			return sb.ToString();
		}
	}
}
