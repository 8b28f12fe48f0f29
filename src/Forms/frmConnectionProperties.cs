/*
 * Fills labels from the fields of one connection feature and writes that feature back on Save. An
 * error while filling is reported, and the labels not yet set keep their designer text.
 */
using System;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;

namespace WashGUI_ArcMap10.Forms
{
    /// <summary>
    /// Shows a reservoir connection (its type, owning reservoir and target). Save stores the
    /// feature. Shown modeless by frmReservoirParameters.
    /// </summary>
    public partial class frmConnectionProperties : Form
    {
        /// <summary>
        /// Assigned before any GetValue call, because GetValue reads through it; the assignment
        /// must stay ahead of the label lines.
        /// </summary>
        private IFeature Connection;

        public frmConnectionProperties(IFeature connection, ConnectionType type)
        {
            try
            {
                InitializeComponent();

                Connection = connection;
                lblType.Text = GetValue("CONNECTION_TYPE");
                lblReservoir.Text = "Reservoir " + GetValue("RES_ID");
                // Discharge targets another reservoir (RES_ID2); every other type targets a reach
                // segment (SEG_ID).
                if (type == ConnectionType.DischargeToReservoir)
                    lblTarget.Text = "Reservoir " + GetValue("RES_ID2");
                else
                    lblTarget.Text = "Reach Segment " + GetValue("SEG_ID");
                this.Text = "Connection " + GetValue("CONNECTION_ID");
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in frmConnectionProperties.frmConnectionProperties", ex);
            }
        }

        private string GetValue(string fieldName)
        {
            int index = Connection.Fields.FindField(fieldName);
            // A field the feature lacks yields an empty string, so a label then reads just
            // "Reservoir " instead of throwing.
            return (index < 0) ? "" : Connection.get_Value(index).ToString();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Close runs only when Store succeeds, so a failed save is reported and leaves the
                // form open.
                Connection.Store();
                Close();
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in frmConnectionProperties.btnSave_Click", ex);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
