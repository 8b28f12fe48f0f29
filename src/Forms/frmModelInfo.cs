using System;
using System.Windows.Forms;

namespace WashGUI_ArcMap10.Forms
{
    /// <summary>
    /// Shows the settings of the active model, read-only.
    /// </summary>
    public partial class frmModelInfo : Form
    {
        public frmModelInfo()
        {
            InitializeComponent();

            WashModel model = WashGUI.ActiveModel;
            this.Text = model.ModelName + " Info";
            this.txtModelName.Text = model.ModelName;
            this.txtDescription.Text = model.ModelDescription;
            this.txtModelFolder.Text = model.ModelFolder;
            this.txtSeedFolder.Text = model.SeedFolder;
            this.txtCellSize.Text = model.CellSize.ToString();
            // DateTime.MinValue means the date was never set.
            this.txtStartDate.Text = (model.StartDate == DateTime.MinValue) ? "Not set" : model.StartDate.ToShortDateString();
            this.txtEndDate.Text = (model.EndDate == DateTime.MinValue) ? "Not set" : model.EndDate.ToShortDateString();
            // The option names are those of the rainfall settings form.
            this.txtRainfallOption.Text = (model.RainfallOption == 1) ? "Single Rainfall File" : "NexRad / GridIO (2x2)";
            this.txtRainfallFile.Text = model.RainfallFilePath;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
