using System;
using System.IO;
using System.Windows.Forms;

namespace WashGUI_ArcMap10.Forms
{
    /// <summary>
    /// Asks for the path of a file: typed in the box or chosen with Browse. OK returns the path in
    /// FileName; it is not checked for existence.
    /// </summary>
    public partial class frmFileDialog : Form
    {
        private string _BrowseDialogText = "Select File";

        public frmFileDialog()
        {
            InitializeComponent();
        }

        public string FileName
        {
            get { return txtFileName.Text; }
            set { txtFileName.Text = value; }
        }

        public string LabelText
        {
            get { return lblInfo.Text; }
            set { lblInfo.Text = value; }
        }

        /// <summary>
        /// Title of the browse dialog.
        /// </summary>
        public string BrowseDialogText
        {
            get { return _BrowseDialogText; }
            set { _BrowseDialogText = value; }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                using (OpenFileDialog dlg = new OpenFileDialog())
                {
                    dlg.Title = BrowseDialogText;
                    // The browser starts in the folder of the current path when that folder exists.
                    string current = txtFileName.Text.Trim();
                    string folder = (current.Length > 0) ? Path.GetDirectoryName(current) : null;
                    if (!string.IsNullOrEmpty(folder) && Directory.Exists(folder))
                    {
                        dlg.InitialDirectory = folder;
                        dlg.FileName = Path.GetFileName(current);
                    }

                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        txtFileName.Text = dlg.FileName;
                    }
                }
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in frmFileDialog.btnBrowse_Click", ex);
            }
        }
    }
}
