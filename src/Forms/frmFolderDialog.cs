using System;
using System.IO;
using System.Windows.Forms;

namespace WashGUI_ArcMap10.Forms
{
    /// <summary>
    /// Asks for the path of a folder: typed in the box or chosen with Browse. OK returns the path in
    /// FolderPath.
    /// </summary>
    public partial class frmFolderDialog : Form
    {
        public frmFolderDialog()
        {
            InitializeComponent();
        }

        public string FolderPath
        {
            get { return txtFolderPath.Text; }
            set { txtFolderPath.Text = value; }
        }

        public string LabelText
        {
            get { return lblInfo.Text; }
            set { lblInfo.Text = value; }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                using (FolderBrowserDialog dlg = new FolderBrowserDialog())
                {
                    // The browser starts at the current path when that folder exists.
                    if (Directory.Exists(txtFolderPath.Text.Trim()))
                    {
                        dlg.SelectedPath = txtFolderPath.Text.Trim();
                    }

                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        txtFolderPath.Text = dlg.SelectedPath;
                    }
                }
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in frmFolderDialog.btnBrowse_Click", ex);
            }
        }
    }
}
