/*
 * Form that builds its designer layout: one black picture box filling the 800x600 client area.
 */
using System.Windows.Forms;

namespace HLSLBluePlanet {
	public partial class Viewport : Form {
		public Viewport() {
			InitializeComponent() ;
		}
	}
}
