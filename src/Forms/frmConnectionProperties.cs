using System;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;

namespace WashGUI_ArcMap10.Forms
{
    /// <summary>
    /// Shows a reservoir connection (its type, owning reservoir and target) and edits its other
    /// editable fields. Save stores the feature. Shown modeless by frmReservoirParameters.
    /// </summary>
    public partial class frmConnectionProperties : Form
    {
        // Set by frmReservoirParameters when the connection is made; shown, not edited here.
        private static readonly string[] FixedFields = { "CONNECTION_ID", "CONNECTION_TYPE_ID", "CONNECTION_TYPE", "RES_ID", "RES_ID2", "SEG_ID" };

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

                IFields fields = Connection.Fields;
                for (int i = 0; i < fields.FieldCount; i++)
                {
                    IField field = fields.get_Field(i);
                    if (!Util.IsEditableField(field) || Array.IndexOf(FixedFields, field.Name.ToUpper()) >= 0)
                        continue;
                    int rowIndex = dgFields.Rows.Add(field.Name, Connection.get_Value(i).ToString());
                    dgFields.Rows[rowIndex].Tag = i;
                }
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in frmConnectionProperties.frmConnectionProperties", ex);
            }
        }

        private string GetValue(string fieldName)
        {
            int index = Connection.Fields.FindField(fieldName);
            return (index < 0) ? "" : Connection.get_Value(index).ToString();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                dgFields.EndEdit();
                // Every value is checked against its field type before anything is written; a
                // blank value is stored as null.
                object[] values = new object[dgFields.Rows.Count];
                bool isValid = true;
                for (int r = 0; r < dgFields.Rows.Count; r++)
                {
                    DataGridViewRow row = dgFields.Rows[r];
                    IField field = Connection.Fields.get_Field((int)row.Tag);
                    string text = Convert.ToString(row.Cells[1].Value);
                    row.Cells[1].ErrorText = "";
                    switch (field.Type)
                    {
                        case esriFieldType.esriFieldTypeSmallInteger:
                        case esriFieldType.esriFieldTypeInteger:
                            isValid &= SetError(row, Util.isValidInteger(text, false), "Please enter a whole number");
                            values[r] = Util.ParseNumber(text);
                            break;
                        case esriFieldType.esriFieldTypeSingle:
                        case esriFieldType.esriFieldTypeDouble:
                            isValid &= SetError(row, Util.isValidDouble(text, false), "Please enter a numeric value");
                            values[r] = Util.ParseNumber(text);
                            break;
                        case esriFieldType.esriFieldTypeDate:
                            DateTime date;
                            bool isDate = DateTime.TryParse(text, out date);
                            isValid &= SetError(row, isDate || string.IsNullOrWhiteSpace(text), "Please enter a date");
                            values[r] = isDate ? (object)date : DBNull.Value;
                            break;
                        default:
                            values[r] = text;
                            break;
                    }
                }
                if (!isValid) { return; }

                for (int r = 0; r < dgFields.Rows.Count; r++)
                {
                    Connection.set_Value((int)dgFields.Rows[r].Tag, values[r]);
                }
                Connection.Store();
                Close();
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in frmConnectionProperties.btnSave_Click", ex);
            }
        }

        private static bool SetError(DataGridViewRow row, bool isValid, string message)
        {
            if (!isValid)
                row.Cells[1].ErrorText = message;
            return isValid;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
