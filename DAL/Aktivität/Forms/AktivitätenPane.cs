using System;
using System.Windows.Forms;

namespace DAL.Aktivität.Forms
{
	/// <summary>
	/// The contacts screen's pane with one activity at a time; its step buttons ask the
	/// activities screen for the next or previous one (ForwardActivity, BackwardActivity).
	/// </summary>
	public class AktivitätenPane : UserControl
	{
		public event EventHandler ForwardActivity;
		public event EventHandler BackwardActivity;

		private readonly Label LabelKopf = new Label();
		private readonly TextBox TextBoxText = new TextBox();
		private readonly Button ButtonZurück = new Button();
		private readonly Button ButtonVor = new Button();

		public AktivitätenPane()
		{
			ButtonZurück.Text = "<";
			ButtonZurück.Dock = DockStyle.Left;
			ButtonZurück.Width = 30;
			ButtonZurück.Click += new EventHandler(ButtonZurück_Click);
			ButtonVor.Text = ">";
			ButtonVor.Dock = DockStyle.Right;
			ButtonVor.Width = 30;
			ButtonVor.Click += new EventHandler(ButtonVor_Click);
			LabelKopf.Dock = DockStyle.Top;
			TextBoxText.Multiline = true;
			TextBoxText.ReadOnly = true;
			TextBoxText.Dock = DockStyle.Fill;
			Controls.AddRange(new Control[] { TextBoxText, LabelKopf, ButtonZurück, ButtonVor });
			Height = 80;
		}

		/// <summary> Shows the activity; null empties the pane </summary>
		public void Anzeigen(AktivitätEventArgs Aktivität)
		{
			LabelKopf.Text = Aktivität == null ? "" : Aktivität.Datum.ToShortDateString() + "  " + Aktivität.Benutzer;
			TextBoxText.Text = Aktivität == null ? "" : Aktivität.Text;
		}

		private void ButtonVor_Click(object sender, EventArgs e)
		{
			if(ForwardActivity != null)
				ForwardActivity(this, e);
		}

		private void ButtonZurück_Click(object sender, EventArgs e)
		{
			if(BackwardActivity != null)
				BackwardActivity(this, e);
		}
	}
}
