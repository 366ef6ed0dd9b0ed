/*
 * Shows one text box bound to the Kürzel of the current contact's Mitarbeiterzusatzdaten. The
 * constructor that takes a KontakteControl keeps it as the source of the current contact and
 * merges menus with it.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Stammdaten;

namespace DAL.Kontakt.Forms
{
	public class KontaktMitarbeiterzusatzdatenControl : ControlBase
	{
    KontakteControl _KontakteControl = null;
		private System.Windows.Forms.Label LabelMitarbeiterKürzel;
		private System.Windows.Forms.TextBox TextBoxMitarbeiterKürzel;
    #region "STANDARD"
    public KontaktMitarbeiterzusatzdatenControl()
		{
			InitializeComponent();
		}
    public KontaktMitarbeiterzusatzdatenControl(KontakteControl _KontakteControl)
    {
      this._KontakteControl = _KontakteControl;
      this.MergeMenu(_KontakteControl);
      InitializeComponent();
    }
    #endregion
    public override bool BindToData()
    {
      // Works only with the KontakteControl constructor and a current contact; otherwise
      // _KontakteControl or _AktuellerKontakt is null here.
      MitarbeiterzusatzdatenItem DALItem = _KontakteControl._AktuellerKontakt.Mitarbeiterzusatzdaten;
      // Call once per control, because Windows Forms rejects a second binding to the same Text
      // property.
      this.TextBoxMitarbeiterKürzel.DataBindings.Add("Text",DALItem,"Kürzel");
      return true;
    }
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.LabelMitarbeiterKürzel = new System.Windows.Forms.Label();
			this.TextBoxMitarbeiterKürzel = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// LabelMitarbeiterKürzel
			// 
			this.LabelMitarbeiterKürzel.Name = "LabelMitarbeiterKürzel";
			this.LabelMitarbeiterKürzel.TabIndex = 7;
			this.LabelMitarbeiterKürzel.Text = "Kürzel";
			// 
			// TextBoxMitarbeiterKürzel
			// 
			this.TextBoxMitarbeiterKürzel.Location = new System.Drawing.Point(104, 0);
			this.TextBoxMitarbeiterKürzel.MaxLength = 10;
			this.TextBoxMitarbeiterKürzel.Name = "TextBoxMitarbeiterKürzel";
			this.TextBoxMitarbeiterKürzel.Size = new System.Drawing.Size(96, 22);
			this.TextBoxMitarbeiterKürzel.TabIndex = 0;
			this.TextBoxMitarbeiterKürzel.Text = "";
			// 
			// KontaktMitarbeiterzusatzdatenControl
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                    this.TextBoxMitarbeiterKürzel,
                                                                    this.LabelMitarbeiterKürzel});
			this.Name = "KontaktMitarbeiterzusatzdatenControl";
			this.Size = new System.Drawing.Size(208, 32);
			this.ResumeLayout(false);

    }
		#endregion

	}
}
