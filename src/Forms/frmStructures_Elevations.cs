/*
 * Loads one elevation group of a Structure_Pump row into a constant box and twelve month boxes,
 * and writes it back on Save. The constructor derives the field prefix from the title, reads each
 * field by name through GetValue, sets the flag and then SetReadOnly so that only the boxes of the
 * chosen mode can be edited. cmdSave_Click checks the boxes in use, then writes the flag, the
 * constant and all twelve months, stores the row and closes with OK. Errors in loading or saving
 * are reported and leave the form open.
 */
using System;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;

namespace WashGUI_ArcMap10.Forms
{
    /// <summary>
    /// Edits one elevation-criterion group of a Structure_Pump row: either one constant elevation
    /// or one elevation for each month. The title names the group, for example "Upstream -
    /// Downstream Elevation" edits IS_UP_DOWN_ELEV_CONSTANT, UP_DOWN_ELEV_CONSTANT and
    /// UP_DOWN_ELEV_JAN to UP_DOWN_ELEV_DEC.
    /// </summary>
    public partial class frmStructures_Elevations : Form
    {
        private static readonly string[] Months = { "JAN", "FEB", "MAR", "APR", "MAY", "JUN", "JUL", "AUG", "SEP", "OCT", "NOV", "DEC" };

        private IRow StructRow;
        private string FieldPrefix;
        private TextBox[] MonthBoxes;

        public frmStructures_Elevations(string title, IRow row)
        {
            try
            {
                InitializeComponent();

                StructRow = row;
                FieldPrefix = GetFieldPrefix(title);
                // Same order as Months, so index i pairs each box with its field suffix, e.g. i =
                // 0 gives txtJan and "_ELEV_JAN".
                MonthBoxes = new TextBox[] { txtJan, txtFeb, txtMar, txtApr, txtMay, txtJun, txtJul, txtAug, txtSep, txtOct, txtNov, txtDec };
                this.Text = title;
                lblTitle.Text = title;

                //set values
                txtConstant.Text = GetValue(FieldPrefix + "_ELEV_CONSTANT");
                for (int i = 0; i < Months.Length; i++)
                {
                    // With FieldPrefix "UP_DOWN" and i = 11 this reads UP_DOWN_ELEV_DEC.
                    MonthBoxes[i].Text = GetValue(FieldPrefix + "_ELEV_" + Months[i]);
                }
                // As in the export, only "Y" means constant; any other flag means monthly values.
                chkConstant.Checked = GetValue("IS_" + FieldPrefix + "_ELEV_CONSTANT").ToUpper() == "Y";
                SetReadOnly();
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in frmStructures_Elevations.Load", ex);
            }
        }

        /// <summary>
        /// The first word of each side of the dash gives one part: "Upstream - Downstream
        /// Elevation" gives "UP_DOWN".
        /// </summary>
        private static string GetFieldPrefix(string title)
        {
            string[] sides = title.Split('-');
            // A title without a dash has no second side and throws here, which the constructor
            // catches and reports.
            return SidePrefix(sides[0]) + "_" + SidePrefix(sides[1]);
        }

        private static string SidePrefix(string side)
        {
            // Any side not starting with "Up", in any case, gives "DOWN", so "Downstream" and any
            // other word map alike.
            return side.Trim().StartsWith("Up", StringComparison.OrdinalIgnoreCase) ? "UP" : "DOWN";
        }

        private string GetValue(string fieldName)
        {
            // A null field value is DBNull, whose text is empty, so it shows as an empty box and
            // as a flag other than "Y".
            return StructRow.get_Value(StructRow.Fields.FindField(fieldName)).ToString();
        }

        private void SetValue(string fieldName, object value)
        {
            StructRow.set_Value(StructRow.Fields.FindField(fieldName), value);
        }

        private void SetReadOnly()
        {
            // The two modes exclude each other: the constant box is editable only when checked,
            // the month boxes only when not.
            txtConstant.ReadOnly = !chkConstant.Checked;
            foreach (TextBox box in MonthBoxes)
            {
                box.ReadOnly = chkConstant.Checked;
            }
        }

        private void chkConstant_CheckedChanged(object sender, EventArgs e)
        {
            SetReadOnly();
        }

        private void cmdSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the boxes in use must hold numbers; every check runs so all errors show.
                ep1.Clear();
                bool isValid = true;
                if (chkConstant.Checked)
                {
                    if (!Util.isValidDouble(txtConstant.Text, true))
                    {
                        ep1.SetError(txtConstant, "Please enter a numeric value");
                        isValid = false;
                    }
                }
                else
                {
                    foreach (TextBox box in MonthBoxes)
                    {
                        if (!Util.isValidDouble(box.Text, true))
                        {
                            ep1.SetError(box, "Please enter a numeric value");
                            isValid = false;
                        }
                    }
                }
                // On any invalid box nothing is written to the row and the form stays open with
                // the error marks.
                if (!isValid) { return; }

                SetValue("IS_" + FieldPrefix + "_ELEV_CONSTANT", chkConstant.Checked ? "Y" : "N");
                // Values of the mode not in use are written too, as their boxes stand.
                SetValue(FieldPrefix + "_ELEV_CONSTANT", Util.ParseNumber(txtConstant.Text));
                for (int i = 0; i < Months.Length; i++)
                {
                    SetValue(FieldPrefix + "_ELEV_" + Months[i], Util.ParseNumber(MonthBoxes[i].Text));
                }
                // All values set above reach the table only with this one Store call.
                StructRow.Store();

                // OK tells the caller that the row was changed and stored.
                this.DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in frmStructures_Elevations.cmdSave_Click", ex);
            }
        }
    }
}
