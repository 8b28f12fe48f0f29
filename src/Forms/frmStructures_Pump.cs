/*
 * Edits one pump structure whose data is split across a feature holding the name and the upstream
 * and downstream segment IDs, and a row holding the pump flags, rates and a copy of the name. The
 * constructor copies both into the controls and enables each rate box and its pair of criteria
 * buttons only when the matching flag is "Y". The checkboxes keep those controls in step, and each
 * criteria button opens a modal elevation form on the same row. Save validates, writes flags and
 * rates to the row, writes a changed name to both records, and stores them. Swap writes to the
 * feature immediately.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geoprocessing;

namespace WashGUI_ArcMap10.Forms
{
    public partial class frmStructures_Pump : Form
    {
        /// <summary>
        /// Feature holding the name and segment IDs; Swap and a name change store it directly.
        /// </summary>
        private IFeature StructFeat;
        /// <summary>
        /// Row holding the pump flags, rates and name copy; it is also handed to every elevation
        /// form this form opens.
        /// </summary>
        private IRow StructRow;

        /// <summary>
        /// Any exception is reported instead of thrown, so the form can still open with only some
        /// fields filled.
        /// </summary>
        public frmStructures_Pump(IFeature feat, IRow row)
        {
            try
            {
                InitializeComponent();

                StructFeat = feat;
                StructRow = row;

                //set values
                txtName.Text = StructFeat.get_Value(StructFeat.Fields.FindField("STRUCT_NAME")).ToString();
                // The placeholder name is shown blank so the user has to type a real one; IsValid
                // also rejects it if typed back.
                if (txtName.Text == "TempStructureName")
                {
                    txtName.Text = "";
                }

                txtUpstream.Text = StructFeat.get_Value(StructFeat.Fields.FindField("UPSTREAM_SEG_ID")).ToString();
                txtDownStream.Text = StructFeat.get_Value(StructFeat.Fields.FindField("DOWNSTREAM_SEG_ID")).ToString();
                txtUpstreamCFS.Text = StructRow.get_Value(StructRow.Fields.FindField("UP_PUMP_RATE")).ToString();
                txtDownstreamCFS.Text = StructRow.get_Value(StructRow.Fields.FindField("DOWN_PUMP_RATE")).ToString();

                // Only an exact "Y" turns the flag on; any other value, including an empty one,
                // leaves the designer defaults of unchecked, read-only and disabled.
                if (StructRow.get_Value(StructRow.Fields.FindField("IS_UP_PUMP_RATE")).ToString() == "Y")
                {
                    chkUpstream.Checked = true;
                    txtUpstreamCFS.ReadOnly = false;
                    cmdSetUpUp.Enabled = true;
                    cmdSetUpDown.Enabled = true;
                }

                if (StructRow.get_Value(StructRow.Fields.FindField("IS_DOWN_PUMP_RATE")).ToString() == "Y")
                {
                    chkDownstream.Checked = true;
                    txtDownstreamCFS.ReadOnly = false;
                    cmdSetDownDown.Enabled = true;
                    cmdSetDownUp.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in frmStructures_Pump.Load", ex);
            }
        }

        private void cmdSwap_Click(object sender, EventArgs e)
        {
            // Values come from the feature, not the text boxes, and both must convert to integers.
            int oldDown = Convert.ToInt32(StructFeat.get_Value(StructFeat.Fields.FindField("DOWNSTREAM_SEG_ID")));
            int oldUp = Convert.ToInt32(StructFeat.get_Value(StructFeat.Fields.FindField("UPSTREAM_SEG_ID")));

            this.StructFeat.set_Value(this.StructFeat.Fields.FindField("DOWNSTREAM_SEG_ID"), oldUp);
            this.StructFeat.set_Value(this.StructFeat.Fields.FindField("UPSTREAM_SEG_ID"), oldDown);
            // Storing here commits the swap at once, so Cancel does not undo it.
            this.StructFeat.Store();

            // With upstream 5 and downstream 7, the boxes now show upstream 7 and downstream 5.
            this.txtUpstream.Text = oldDown.ToString();
            this.txtDownStream.Text = oldUp.ToString();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            // Re-shows the owning form, so this form needs an owner when opened.
            Owner.Show();
            Close();
        }

        private void cmdSave_Click(object sender, EventArgs e)
        {
            try
            {
                // On failure ep1 shows the error markers and nothing is written to either record.
                if (!IsValid()) { return; }

                if (chkUpstream.Checked)
                {
                    StructRow.set_Value(StructRow.Fields.FindField("IS_UP_PUMP_RATE"), "Y");
                }
                else
                {
                    StructRow.set_Value(StructRow.Fields.FindField("IS_UP_PUMP_RATE"), "N");
                }

                if (chkDownstream.Checked)
                {
                    StructRow.set_Value(StructRow.Fields.FindField("IS_DOWN_PUMP_RATE"), "Y");
                }
                else
                {
                    StructRow.set_Value(StructRow.Fields.FindField("IS_DOWN_PUMP_RATE"), "N");
                }

                // Both rates are written whatever the checkbox states, each parsed from its box
                // text.
                StructRow.set_Value(StructRow.Fields.FindField("UP_PUMP_RATE"), Util.ParseNumber(txtUpstreamCFS.Text));
                StructRow.set_Value(StructRow.Fields.FindField("DOWN_PUMP_RATE"), Util.ParseNumber(txtDownstreamCFS.Text));


                // The comparison ignores case, so a change only in letter case is not saved.
                if (!txtName.Text.Trim().Equals(StructFeat.get_Value(StructFeat.Fields.FindField("STRUCT_NAME")).ToString(), StringComparison.CurrentCultureIgnoreCase))
                {
                    StructRow.set_Value(StructRow.Fields.FindField("STRUCT_NAME"), txtName.Text.Trim());
                    StructFeat.set_Value(StructFeat.Fields.FindField("STRUCT_NAME"), txtName.Text.Trim());
                    StructFeat.Store();
                }

                // The row is stored last, after the feature when the name changed.
                StructRow.Store();
                Close();
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in frmStructures_Pump.cmdSave_Click", ex);
            }
            
        }

        /// <summary>
        /// Mirrors the constructor's enabling so the rate box and both criteria buttons follow the
        /// checkbox.
        /// </summary>
        private void chkUpstream_CheckedChanged(object sender, EventArgs e)
        {
            if (chkUpstream.Checked)
            {
                txtUpstreamCFS.ReadOnly = false;
                cmdSetUpUp.Enabled = true;
                cmdSetUpDown.Enabled = true;
            }
            else
            {
                txtUpstreamCFS.ReadOnly = true;
                cmdSetUpUp.Enabled = false;
                cmdSetUpDown.Enabled = false;
            }
        }

        /// <summary>
        /// Same rule as the upstream handler, applied to the downstream controls.
        /// </summary>
        private void chkDownstream_CheckedChanged(object sender, EventArgs e)
        {
            if (chkDownstream.Checked)
            {
                txtDownstreamCFS.ReadOnly = false;
                cmdSetDownDown.Enabled = true;
                cmdSetDownUp.Enabled = true;
            }
            else
            {
                txtDownstreamCFS.ReadOnly = true;
                cmdSetDownDown.Enabled = false;
                cmdSetDownUp.Enabled = false;
            }
        }

        /// <summary>
        /// The four criteria handlers differ only in the caption text passed with the shared row.
        /// </summary>
        private void cmdSetUpUp_Click(object sender, EventArgs e)
        {
            frmStructures_Elevations newFrm = new frmStructures_Elevations("Upstream - Upstream Elevation", this.StructRow);
            newFrm.ShowDialog(this);          
        }

        private void cmdSetUpDown_Click(object sender, EventArgs e)
        {
            frmStructures_Elevations newFrm = new frmStructures_Elevations("Upstream - Downstream Elevation", this.StructRow);
            newFrm.ShowDialog(this);
        }

        private void cmdSetDownUp_Click(object sender, EventArgs e)
        {
            frmStructures_Elevations newFrm = new frmStructures_Elevations("Downstream - Upstream Elevation", this.StructRow);
            newFrm.ShowDialog(this);
        }

        private void cmdSetDownDown_Click(object sender, EventArgs e)
        {
            frmStructures_Elevations newFrm = new frmStructures_Elevations("Downstream - Downstream Elevation", this.StructRow);
            newFrm.ShowDialog(this);
        }

        /// <summary>
        /// Checks every field rather than stopping at the first failure, so each bad field gets its
        /// own marker; clearing first removes markers from an earlier attempt.
        /// </summary>
        private bool IsValid()
        {
            ep1.Clear();
            bool isValid = true;

            //check the pump rates if needed
            if (chkUpstream.Checked)
            {
                // A rate is checked only while its checkbox is on, and its error is placed on the
                // units label beside the box.
                if (!Util.isValidDouble(txtUpstreamCFS.Text, true))
                {
                    ep1.SetError(lblUpstreamUnits, "Please enter a numeric value");
                    isValid = false;
                }
            }

            if (chkDownstream.Checked)
            {
                if (!Util.isValidDouble(txtDownstreamCFS.Text, true))
                {
                    ep1.SetError(lblDownstreamUnits, "Please enter a numeric value");
                    isValid = false;
                }
            }

            //check the struct name
            if (txtName.Text.Trim().Length < 2)
            {
                ep1.SetError(this.txtName, "Please enter a valid name");
                isValid = false;
            }
            else if (txtName.Text.Trim() == "TempStructureName")
            {
                ep1.SetError(this.txtName, "Please enter a different name");
                isValid = false;
            }
            else if (!txtName.Text.Trim().Equals(StructFeat.get_Value(StructFeat.Fields.FindField("STRUCT_NAME")).ToString(),StringComparison.CurrentCultureIgnoreCase))
            {
                //not the same name, check for another structure with the same name
                IQueryFilter qf = new QueryFilterClass();
                // Single quotes are doubled so the name stays inside the SQL literal, e.g. O'Neil
                // becomes 'O''Neil'.
                qf.WhereClause = "STRUCT_NAME = '" + txtName.Text.Trim().Replace("'", "''") + "'";

                // The query runs only when the name differs from the stored one, so this
                // structure's own record is not counted as a duplicate.
                if (StructFeat.Table.RowCount(qf) > 0)
                {
                    ep1.SetError(this.txtName, "Another structure has that name. Please select a unique name.");
                    isValid = false;
                }
            }

            return isValid;
        }

        /// <summary>
        /// The marker is cleared and reset without touching e.Cancel, so focus can still leave the
        /// box; Save rechecks through IsValid.
        /// </summary>
        private void txtUpstreamCFS_Validating(object sender, CancelEventArgs e)
        {
            ep1.SetError(lblUpstreamUnits, "");
            if (!Util.isValidDouble(txtUpstreamCFS.Text, true))
            {
                ep1.SetError(lblUpstreamUnits, "Please enter a numeric value");
            }
        }

        private void txtDownstreamCFS_Validating(object sender, CancelEventArgs e)
        {
            ep1.SetError(lblDownstreamUnits, "");
            if (!Util.isValidDouble(txtDownstreamCFS.Text, true))
            {
                ep1.SetError(lblDownstreamUnits, "Please enter a numeric value");
            }
        }

        /// <summary>
        /// Repeats the length and placeholder checks of IsValid but not the uniqueness query, which
        /// runs only on Save.
        /// </summary>
        private void txtName_Validating(object sender, CancelEventArgs e)
        {
            ep1.SetError(txtName, "");
            if (txtName.Text.Trim().Length < 2)
            {
                ep1.SetError(this.txtName, "Please enter a valid name");
            }
            else if (txtName.Text.Trim() == "TempStructureName")
            {
                ep1.SetError(this.txtName, "Please enter a different name");
            }
        }
    }
}
