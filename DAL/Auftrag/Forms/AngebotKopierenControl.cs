/*
 * Adapts the inherited header-copy control to offers, passing the offer kind to the base and
 * relabeling its texts.
 */
using System.Windows.Forms;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Auftrag.Forms {
	public class AngebotKopierenControl : KopfzeileKopierenControl {
		public AngebotKopierenControl() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		
		public AngebotKopierenControl(FirmenDaten fd) : base(fd, Kopfzeilenart.Angebot) {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		
		/// <summary>
		/// Labels and Panel are inherited; only their texts change here.
		/// </summary>
		private void InitializeComponent() {
			this.Panel.SuspendLayout();
			this.SuspendLayout();
			//
			// LabelKopfzeilenart
			//
			this.LabelKopfzeilenart.Text = "Angebot Nr.";
			//
			// LabelNeueKopfzeilennummer
			//
			this.LabelNeueKopfzeilennummer.Text = "Neue Angebotsnummer";
			//
			// LabelArchivierteAufträge1
			//
			this.LabelArchivierteAufträge1.Text = "Archivierte Angebote";
			//
			// AngebotKopierenControl
			//
			this.Controls.AddRange(new Control[]{
				Panel
			});
			this.HeaderText = "Angebot kopieren";
			this.Name = "AngebotKopierenControl";
			this.Panel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
