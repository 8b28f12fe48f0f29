using System;
using System.Windows.Forms;

namespace WashGUI_ArcMap10.Forms
{
    /// <summary>
    /// Copies the active model to another folder under a new name and description, and makes the
    /// copy the active model.
    /// </summary>
    public partial class frmCopyModel : Form
    {
        public frmCopyModel()
        {
            InitializeComponent();

            this.txtModelName.Text = WashGUI.ActiveModel.ModelName;
            this.txtDescription.Text = WashGUI.ActiveModel.ModelDescription;
        }

        private void btnBrowseFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.Description = "Choose the folder of the copy";
            dlg.SelectedPath = this.txtFolder.Text;
            if (dlg.ShowDialog(this) == DialogResult.OK)
                this.txtFolder.Text = dlg.SelectedPath;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                string folder = this.txtFolder.Text.Trim();
                string name = this.txtModelName.Text.Trim();
                if (folder.Length == 0 || name.Length == 0)
                {
                    MessageBox.Show("Enter the destination folder and the new name.");
                    return;
                }

                WashGUI.MissingPaths.Clear();
                WashModel copy = WashGUI.ActiveModel.CopyModel(folder, name, this.txtDescription.Text, this.chkMergeLayers.Checked);
                // CopyModel reports its own errors and returns null.
                if (copy == null)
                    return;

                WashGUI.ActiveModel = copy;
                // The copied .cid still holds the old name and description; the copy writes its own.
                copy.WriteToXML();

                ModelMenu.OpenModelCmd.StartLog(copy.ModelFolder + "\\" + copy.ModelName + ".log");
                ModelMenu.OpenModelCmd.ShowLayers();

                Close();
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in frmCopyModel.btnOK_Click", ex);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
