using System.Windows.Forms;

namespace WashGUI_ArcMap10.Forms
{
    /// <summary>
    /// Asks the user to pick one item of ddlField (strings or ValuePair). OK returns the choice in
    /// ddlField.SelectedItem; btnCancel (which callers relabel) returns Cancel. The same instance can
    /// be shown again after ddlField.Items.Clear().
    /// </summary>
    public partial class frmListDialog : Form
    {
        public frmListDialog()
        {
            InitializeComponent();
        }
    }
}
