/*
 * Edits tide and transport boundary settings for each outflow segment, stored one row per SEG_ID
 * in the Transport table. The constructor fills the list with SEG_ID values of reach end points
 * whose Status is 'outflow', and reads the model-wide transport option to decide whether the
 * transport group is shown. TransportRow is the shared state: on each selection change, the form's
 * current control values are written back to that row, and then it is replaced by the new
 * segment's row, which is created if missing. OK writes the current row the same way before
 * closing. Cancel closes without writing the current controls.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using ESRI.ArcGIS.Geodatabase;

namespace WashGUI_ArcMap10.Forms
{
    public partial class frmBoundary_DownTransBC : Form
    {
        /// <summary>
        /// -1 means no usable segment is selected; the selection handler sets it and stops early
        /// while it is negative.
        /// </summary>
        private int SegID;
        /// <summary>
        /// Stays None unless the model-wide TransportOption text exactly matches one of three
        /// strings; None hides the transport group.
        /// </summary>
        private TransportOption TransportType;
        /// <summary>
        /// Row of the segment currently shown, kept across selection changes so its edits can be
        /// saved before switching; also passed to the transport values dialog.
        /// </summary>
        private IRow TransportRow;

        public frmBoundary_DownTransBC()
        {
            SegID = -1;
            TransportType = TransportOption.None;

            try
            {
                InitializeComponent();

                WashGUI.ActiveModel.Layers[WashLayerType.Reaches].AddToMap();
                WashGUI.ActiveModel.Layers[WashLayerType.ReachEndPoints].AddToMap();

                IFeatureClass fc = WashGUI.ActiveModel.Layers[WashLayerType.ReachEndPoints].FeatureClass;
                IQueryFilter filter = new QueryFilterClass();
                filter.WhereClause = "Status = 'outflow'";
                IFeatureCursor cur = fc.Search(filter, true);
                IFeature f = cur.NextFeature();
                while (f != null)
                {
                    // The raw field value is listed; the selection handler parses its string form
                    // back to an int, so a value that is not an integer gives SegID -1 and that
                    // entry is ignored.
                    lstSegments.Items.Add(f.get_Value(fc.FindField("SEG_ID")));
                    f = cur.NextFeature();
                }
                Util.ReleaseComObject(cur);

                ITable mwp = Util.GetWashModelTable(WashTable.ModelWide_Parameters);
                int indxTransOp = mwp.FindField("TransportOption");
                // Only the first row of the model-wide table is read; an empty table or a missing
                // TransportOption field leaves TransportType as None.
                ICursor mwpCursor = mwp.Search(null, true);
                IRow r = mwpCursor.NextRow();
                if (r != null && indxTransOp >= 0)
                {
                    string to = r.get_Value(indxTransOp).ToString();
                    // Comparisons are exact, so any other text leaves TransportType None, although
                    // the label still shows that text.
                    if (to == "Basic")
                    {
                        TransportType = TransportOption.Basic;
                    }
                    else if (to == "Advanced: Single Layer")
                    {
                        TransportType = TransportOption.Advanced_Single;
                    }
                    else if (to == "Advanced: Multiple Layers")
                    {
                        TransportType = TransportOption.Advanced_Multiple;
                    }
                    lblTransOption.Text = "Current Transport Option: " + to;
                }
                Util.ReleaseComObject(mwpCursor);
                // The tide group ends at y=197, so a window height of 230 cuts off the hidden
                // transport area below it.
                if (TransportType == TransportOption.None)
                {
                    gbTransport.Visible = false;
                    Height = 230;
                }
            }
            catch (Exception ex)
            {
                // Constructor errors are reported, not rethrown, so the form can still open with a
                // partial or empty list.
                Util.ReportException("Error in frmBoundary_DownTransBC.frmBoundry_DownTransBC", ex);
            }
        }

        private void frmBoundary_DownTransBC_Load(object sender, EventArgs e)
        {
            try
            {
                // With an empty list the form closes at once; otherwise selecting index 0 raises
                // SelectedIndexChanged, which loads the first segment's row.
                if (lstSegments.Items.Count < 1)
                {
                    MessageBox.Show("There are no outflow points on the Reach network. Please go through the Reach Flow Analysis.");
                    Close();
                    return;
                }
                lstSegments.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in frmBoundary_DownTransBC.frmBoundary_DownTransBC_Load", ex);
            }
        }

        private void lstSegments_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // An unparsable or missing selection returns before any save, so TransportRow
                // keeps the previous segment and its edits stay unwritten until the next valid
                // selection or OK.
                if (lstSegments.SelectedIndex < 0)
                {
                    SegID = -1;
                }
                else if (!int.TryParse(lstSegments.SelectedItem.ToString(), out SegID))
                {
                    SegID = -1;
                }
                if (SegID < 0) return;

                // Writes the previous segment's edits before TransportRow is replaced; without
                // this, switching segments would drop them. When neither radio button of a pair is
                // checked, that option field is left as stored.
                if (TransportRow != null)
                {
                    TransportRow.set_Value(TransportRow.Fields.FindField("Tide_Constant"), Util.ParseNumber(txtTideConstant.Text));
                    TransportRow.set_Value(TransportRow.Fields.FindField("Tide_Filename"), txtTideFile.Text);
                    TransportRow.set_Value(TransportRow.Fields.FindField("Transport_Filename"), txtTransFile.Text);
                    if (optTideConstant.Checked)
                    {
                        TransportRow.set_Value(TransportRow.Fields.FindField("TideOpt"), "C");
                    }
                    else if (optTideFilename.Checked)
                    {
                        TransportRow.set_Value(TransportRow.Fields.FindField("TideOpt"), "F");
                    }
                    if (optTransConstant.Checked)
                    {
                        TransportRow.set_Value(TransportRow.Fields.FindField("TransOpt"), "C");
                    }
                    else if (optTransFilename.Checked)
                    {
                        TransportRow.set_Value(TransportRow.Fields.FindField("TransOpt"), "F");
                    }
                    TransportRow.Store();
                }

                ITable table = Util.GetWashModelTable(WashTable.Transport);
                IQueryFilter filter = new QueryFilterClass();
                filter.WhereClause = "SEG_ID = " + SegID.ToString();
                // A non-recycling cursor is used so the fetched row stays usable as TransportRow
                // after the cursor is released; only the first match for SEG_ID is used.
                ICursor cursor = table.Search(filter, false);
                TransportRow = cursor.NextRow();
                Util.ReleaseComObject(cursor);
                if (TransportRow == null)
                {
                    // A missing segment gets a new row stored at once with only SEG_ID, so just
                    // selecting a segment creates its record even if the dialog is later
                    // cancelled. The controls are cleared so the previous segment's values do not
                    // carry over.
                    TransportRow = table.CreateRow();
                    TransportRow.set_Value(table.FindField("SEG_ID"), SegID);
                    TransportRow.Store();
                    txtTideConstant.Text = "";
                    txtTideFile.Text = "";
                    txtTransFile.Text = "";
                    optTideConstant.Checked = false;
                    optTideFilename.Checked = false;
                    optTransConstant.Checked = false;
                    optTransFilename.Checked = false;
                }
                else
                {
                    // Radio buttons are cleared first, so a blank or unknown option code leaves
                    // none checked instead of the previous segment's choice.
                    string s = TransportRow.get_Value(table.FindField("TideOpt")).ToString();
                    optTideConstant.Checked = false;
                    optTideFilename.Checked = false;
                    if (s == "C")
                    {
                        optTideConstant.Checked = true;
                    }
                    else if (s == "F")
                    {
                        optTideFilename.Checked = true;
                    }
                    txtTideFile.Text = TransportRow.get_Value(table.FindField("Tide_Filename")).ToString();
                    double d;
                    // A stored 2.5 shows as "2.5"; a null value gives empty text, TryParse fails,
                    // and the box is blanked.
                    if (double.TryParse(TransportRow.get_Value(table.FindField("Tide_Constant")).ToString(), out d))
                    {
                        txtTideConstant.Text = d.ToString();
                    }
                    else
                    {
                        txtTideConstant.Text = "";
                    }

                    s = TransportRow.get_Value(table.FindField("TransOpt")).ToString();
                    optTransConstant.Checked = false;
                    optTransFilename.Checked = false;
                    if (s == "C")
                    {
                        optTransConstant.Checked = true;
                    }
                    else if (s == "F")
                    {
                        optTransFilename.Checked = true;
                    }
                    txtTransFile.Text = TransportRow.get_Value(table.FindField("Transport_Filename")).ToString();
                }
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in frmBoundary_DownTransBC.lstSegments_SelectedIndexChanged", ex);
            }
        }

        private void btnBrowseTide_Click(object sender, EventArgs e)
        {
            try
            {
                // Choosing a file also selects the file option; cancelling the dialog leaves both
                // the text and the option unchanged.
                OpenFileDialog dia = new OpenFileDialog();
                if (dia.ShowDialog(this) == DialogResult.OK)
                {
                    txtTideFile.Text = dia.FileName;
                    optTideFilename.Checked = true;
                }
                dia.Dispose();
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in frmBoundary_DownTransBC.btnBrowseTide_Click", ex);
            }
        }

        private void btnBrowseTrans_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog dia = new OpenFileDialog();
                if (dia.ShowDialog(this) == DialogResult.OK)
                {
                    txtTransFile.Text = dia.FileName;
                    optTransFilename.Checked = true;
                }
                dia.Dispose();
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in frmBoundary_DownTransBC.btnBrowseTrans_Click", ex);
            }
        }

        private void btnTransValues_Click(object sender, EventArgs e)
        {
            try
            {
                // TransportRow is still null until a valid segment has been loaded, so the button
                // does nothing before then.
                if (TransportRow == null)
                {
                    return;
                }
                // The sub-dialog works on the same row and transport option; a DialogResult of OK
                // from it only switches this form to the constant option.
                frmBoundary_TransValues dia = new frmBoundary_TransValues(TransportType, TransportRow);
                if (dia.ShowDialog(this) == DialogResult.OK)
                {
                    optTransConstant.Checked = true;
                }
                dia.Dispose();
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in frmBoundary_DownTransBC.btnTransValues_Click", ex);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // This is the same write-back as on a selection change, here applied to the
                // segment shown when OK is pressed; Store commits it to the table.
                if (TransportRow != null)
                {
                    TransportRow.set_Value(TransportRow.Fields.FindField("Tide_Constant"), Util.ParseNumber(txtTideConstant.Text));
                    TransportRow.set_Value(TransportRow.Fields.FindField("Tide_Filename"), txtTideFile.Text);
                    TransportRow.set_Value(TransportRow.Fields.FindField("Transport_Filename"), txtTransFile.Text);
                    if (optTideConstant.Checked)
                    {
                        TransportRow.set_Value(TransportRow.Fields.FindField("TideOpt"), "C");
                    }
                    else if (optTideFilename.Checked)
                    {
                        TransportRow.set_Value(TransportRow.Fields.FindField("TideOpt"), "F");
                    }
                    if (optTransConstant.Checked)
                    {
                        TransportRow.set_Value(TransportRow.Fields.FindField("TransOpt"), "C");
                    }
                    else if (optTransFilename.Checked)
                    {
                        TransportRow.set_Value(TransportRow.Fields.FindField("TransOpt"), "F");
                    }
                    TransportRow.Store();
                }

                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in frmBoundary_DownTransBC.btnOK_Click", ex);
            }
        }

        private void txtTideConstant_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Entering any text selects the constant option when focus leaves the box; validation
            // is never cancelled, so text that is not a number is still accepted here.
            if (txtTideConstant.Text.Length > 0)
            {
                optTideConstant.Checked = true;
            }
        }

        /// <summary>
        /// Nothing from the current controls is written, but rows already stored during selection
        /// changes or row creation remain stored.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
