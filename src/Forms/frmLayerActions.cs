using System.Windows.Forms;

namespace WashGUI_ArcMap10.Forms
{
    /// <summary>
    /// Asks what to do with a layer that is already in the model. ShowDialog returns OK to toggle
    /// its visibility, Abort to remove it, Retry for btn3 (hidden until a caller shows and labels
    /// it) and Cancel to do nothing.
    /// </summary>
    public partial class frmLayerActions : Form
    {
        public frmLayerActions()
        {
            InitializeComponent();
        }
    }
}
