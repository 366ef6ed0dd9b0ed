/*
 * Derives a position-line control from PositionszeilenControl, adjusting inherited child controls
 * and adding its list view and panel during construction.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace DAL.Auftrag.Forms
{
    public class BestellPositionszeilenControl : PositionszeilenControl
    {
        #region Initialisierung
        /// <summary>
        /// Hides the sales rep and commission inputs, which purchase orders do not use.
        /// </summary>
        private void InitializeComponent()
        {
            Panel.SuspendLayout();
            PanelPositionsdaten.SuspendLayout();
            SuspendLayout();
            // 
            // LabelVertreternummer
            // 
            LabelVertreternummer.Visible = false;
            // 
            // LabelProvision
            // 
            LabelProvision.Visible = false;
            // 
            // TextBoxVertreter
            // 
            TextBoxVertreter.Visible = false;
            // 
            // TextBoxProvision
            // 
            TextBoxProvision.Visible = false;
            // 
            // ComboBoxMengeneinheit
            // 
            ComboBoxMengeneinheit.ItemHeight = 16;
			
            // 
            // PositionszeilenControl
            // 
            this.Controls.AddRange(new Control[] {
            this.PositionszeileListView,
            Panel});
            Name = "BestellPositionszeilenControl";
            Panel.ResumeLayout(false);
            PanelPositionsdaten.ResumeLayout(false);
            ResumeLayout(false);

        }
        public BestellPositionszeilenControl()
        {
            // The base constructor has already run here, so the inherited controls this method
            // changes must exist by then.
            InitializeComponent();
        }
        #endregion      
    }
}
