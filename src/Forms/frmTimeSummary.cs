using System;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;

namespace WashGUI_ArcMap10.Forms
{
    public partial class frmTimeSummary : Form
    {
        public frmTimeSummary()
        {
            InitializeComponent();

            WashModel model = WashGUI.ActiveModel;
            // MinValue means no date has been saved, so the picker keeps its own default and never
            // goes below its 1900 minimum.
            if (model.StartDate != DateTime.MinValue)
            {
                this.dpStartDate.Value = model.StartDate;
            }
            if (model.EndDate != DateTime.MinValue)
            {
                this.dpEndDate.Value = model.EndDate;
            }

            // get and display the file report from the exporter class
            this.txtSummary.Text = ModelExporter.GetTimeSeriesFileReport();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Equal dates are rejected too, so a run must span at least one day; only the dates
                // are compared, as only they are stored.
                if (dpStartDate.Value.Date >= dpEndDate.Value.Date)
                {
                    MessageBox.Show("The start date needs to be before the end date.");
                    return;
                }
                // store the dates in the model
                WashModel model = WashGUI.ActiveModel;
                // The .cid and the table below store the date only, without the time of day.
                model.StartDate = dpStartDate.Value.Date;
                model.EndDate = dpEndDate.Value.Date;

                // write any new parameters to the xml file
                model.WriteToXML();

                // now store them into the model-wide parameters table
                ITable modelParams = Util.GetWashModelTable(WashTable.ModelWide_Parameters);
                // Only the first row of the model-wide table is used, and one is created if the
                // table is empty.
                ICursor cursor = modelParams.Search(null, false);
                IRow row = cursor.NextRow();
                Util.ReleaseComObject(cursor);
                if (row == null)
                {
                    row = modelParams.CreateRow();
                }

                // store the dates into the model-wide table
                row.Value[modelParams.FindField("Start_Date")] = dpStartDate.Value.Date;
                row.Value[modelParams.FindField("End_Date")] = dpEndDate.Value.Date;
                row.Store();
                
                // The form closes only after both the .cid and the table have been saved.
                Close();
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in frmTimeSummary.btnOK_Click", ex);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
