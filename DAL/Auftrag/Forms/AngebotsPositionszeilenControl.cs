/*
 * Hides the base control's LabelLiefermenge and TextBoxLiefermenge after base construction,
 * leaving the other fields visible.
 */
using System.Windows.Forms;

namespace DAL.Auftrag.Forms
{
    public class AngebotsPositionszeilenControl : PositionszeilenControl
    {
        public AngebotsPositionszeilenControl()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // LabelLiefermenge
            // 
            LabelLiefermenge.Visible = false;
            // 
            // TextBoxLiefermenge
            // 
            TextBoxLiefermenge.Visible = false;
            // 
            // AngebotsPositionszeilenControl
            // 
            Name = "Angebot2Control";
            ResumeLayout(false);

        }
    }
}
