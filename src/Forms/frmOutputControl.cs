/*
 * Shows, adds, updates and deletes the rows of the wash model's output-control table, where each
 * row pairs a feature (grid cell, reach segment or reservoir outflow) and its ID with an output
 * option and an output name. The constructor loads every table row into the grid and tags each
 * grid row with its IRow. Selecting a grid row puts the form in Update mode and fills the inputs
 * from that IRow; clearing the selection returns it to Add mode. btnOK_Click writes the inputs to
 * both the table and the grid, and the feature-type dropdown decides which IDs fill ddlFeatureID.
 * The map draw tool is registered on load and unregistered on closing, and a point clicked on the
 * map picks an ID through AddShape.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Controls;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace WashGUI_ArcMap10.Forms {
    public partial class frmOutputControl : Form, IUseSimpleDrawTool {
        /// <summary>
        /// Fetched once in the constructor; every read, search, create and store in this form goes
        /// through it.
        /// </summary>
        private ITable OutputTable;
        /// <summary>
        /// The table row being edited. It is null in Add mode, and the constructor also uses it as
        /// its cursor loop variable.
        /// </summary>
        private IRow OutputRow;

        public frmOutputControl()
        {
            try
            {
                InitializeComponent();

                OutputTable = Util.GetWashModelTable(WashTable.OutputControl);
                ICursor tempcursor = OutputTable.Search(null, false);
                OutputRow = tempcursor.NextRow();
                while (OutputRow != null)
                {
                    DataGridViewRow r = gvOutputs.Rows[gvOutputs.Rows.Add()];
                    // Feature types are stored with underscores and shown with spaces, so a stored
                    // "Reach_Segment" becomes "Reach Segment" and matches the ddlFeatureType item
                    // text.
                    r.Cells[0].Value = OutputRow.get_Value(OutputTable.FindField("Feature_Type")).ToString().Replace("_", " ");
                    r.Cells[1].Value = OutputRow.get_Value(OutputTable.FindField("Feature_ID"));
                    
                    // Output_Option codes 1, 2 and 3 map in order to the three ddlOptions items.
                    // Any other value leaves the Options cell empty.
                    if(OutputRow.get_Value(OutputTable.FindField("Output_Option")).ToString() == "1")
                        r.Cells[2].Value = "Hydro";
                    else if(OutputRow.get_Value(OutputTable.FindField("Output_Option")).ToString() == "2")
                        r.Cells[2].Value = "Transport";
                    else if (OutputRow.get_Value(OutputTable.FindField("Output_Option")).ToString() == "3")
                        r.Cells[2].Value = "Hydro/Transport";
                    r.Cells[3].Value = OutputRow.get_Value(OutputTable.FindField("Output_Name"));
                    // The tag lets selection, update and delete reach the table row directly,
                    // without searching the table again.
                    r.Tag = OutputRow;

                    OutputRow = tempcursor.NextRow();
                }
                Util.ReleaseComObject(tempcursor);

                // Index 2 is removed before index 1 so both indices still refer to the original
                // items. Done the other way round, removing item 1 first would leave no item at
                // index 2. "Grid Cell" is never removed, so index 0 always means a grid cell
                // elsewhere in this form.
                if (!WashGUI.ActiveModel.Layers.Contains(WashLayerType.Reservoirs))
                    ddlFeatureType.Items.RemoveAt(2);
                if (!WashGUI.ActiveModel.Layers.Contains(WashLayerType.Reaches))
                    ddlFeatureType.Items.RemoveAt(1);
            }
            catch (Exception ex)
            {
                // The error is reported, not rethrown, so the form can still open with a partly
                // filled grid.
                Util.ReportException("Error in frmOutputControl", ex);
            }
        }

        private void frmOutputControl_Load(object sender, EventArgs e)
        {
            try
            {
                // Clears any row the grid selected when it was shown, so the form starts in Add
                // mode.
                while (gvOutputs.SelectedRows.Count > 0)
                    gvOutputs.SelectedRows[0].Selected = false;

                // Raises ddlFeatureType_SelectedIndexChanged, which fills ddlFeatureID with grid
                // cell IDs.
                ddlFeatureType.SelectedIndex = 0;

                // Registers the form with the draw tool, which then reaches it through AddShape
                // and DrawToolIsActiveChanged.
                SimpleDrawTool.RegisterActiveUser(this);
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in frmOutputControl_Load", ex);
            }
        }

        private void gvOutputs_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // With no selection, the form goes to Add mode and the inputs are reset. The
                // feature type is kept, so its ID list stays filled.
                if (gvOutputs.SelectedRows.Count < 1)
                {
                    btnDelete.Visible = false;
                    btnCancel.Text = "Close";
                    btnOK.Text = "Add";
                    OutputRow = null;
                    ddlFeatureID.SelectedIndex = -1;
                    ddlOptions.SelectedIndex = -1;
                    txtName.Text = "";
                }
                else if (gvOutputs.SelectedRows[0].Tag != null)
                {
                    btnDelete.Visible = true;
                    btnCancel.Text = "Cancel";
                    btnOK.Text = "Update";
                    OutputRow = (IRow)gvOutputs.SelectedRows[0].Tag;

                    // Setting SelectedItem raises ddlFeatureType_SelectedIndexChanged, which
                    // rebuilds ddlFeatureID. That has to happen before the feature ID is looked up
                    // below.
                    string fType = OutputRow.get_Value(OutputRow.Fields.FindField("Feature_Type")).ToString().Replace("_", " ");
                    if (ddlFeatureType.Items.Contains(fType))
                         ddlFeatureType.SelectedItem = fType;
                    else 
                    {
                        // A stored type that is no longer offered, for example because its layer
                        // is absent from the model, causes the selected entry to be deleted from
                        // both the table and the grid.
                        btnDelete_Click(null, null);
                        MessageBox.Show("Selected feature does not exist in the current model.\n This output control will be deleted.");
                        return;
                    }
                    

                    if(ddlFeatureType.SelectedIndex > -1) {
                        // The ID is compared as text against the list the type change just built;
                        // an ID missing from that list also deletes the entry.
                        string fID = OutputRow.get_Value(OutputRow.Fields.FindField("Feature_ID")).ToString();
                        if (ddlFeatureID.Items.Contains(fID))
                            ddlFeatureID.SelectedItem = fID;
                        else 
                        {
                            btnDelete_Click(null,null);
                            MessageBox.Show("Selected feature does not exist in the current model.\n This output control will be deleted.");
                            return;
                        }

                        // Inverse of the SelectedIndex + 1 used when saving: code 2 selects index
                        // 1, "Transport".
                        if (OutputRow.get_Value(OutputTable.FindField("Output_Option")).ToString() == "1")
                            ddlOptions.SelectedIndex = 0;
                        else if (OutputRow.get_Value(OutputTable.FindField("Output_Option")).ToString() == "2")
                            ddlOptions.SelectedIndex = 1;
                        else if (OutputRow.get_Value(OutputTable.FindField("Output_Option")).ToString() == "3")
                            ddlOptions.SelectedIndex = 2;

                        txtName.Text = OutputRow.get_Value(OutputRow.Fields.FindField("Output_Name")).ToString();
                    }
       
                }

            }
            catch (Exception ex)
            {
                Util.ReportException("Error in frmOutputControl.gvOutputs_SelectionChanged", ex);
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                if (gvOutputs.SelectedRows.Count > 0)
                {
                    DataGridViewRow r = gvOutputs.SelectedRows[0];
                    OutputRow = (IRow)r.Tag;
                    // The table row is deleted first; the grid row is removed only if that call
                    // does not throw.
                    OutputRow.Delete();
                    // Deselecting before removal leaves no row selected, so the form falls back to
                    // Add mode.
                    r.Selected = false;
                    gvOutputs.Rows.Remove(r);
                    OutputRow = null;
                }
            }
            catch (System.Exception ex)
            {
                Util.ReportException("Error in frmOutputControl.btnDelete_Click", ex);
            }

        }

        /// <summary>
        /// This is the form's CancelButton and the form has no control box. With a row selected it
        /// only leaves Update mode; otherwise it closes the form.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                if (gvOutputs.SelectedRows.Count > 0)
                {
                    while (gvOutputs.SelectedRows.Count > 0)
                        gvOutputs.SelectedRows[0].Selected = false;
                }
                else
                    this.Close();
            }
            catch (System.Exception ex)
            {
                Util.ReportException("Error in frmOutputControl.btnCancel_Click", ex);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                bool valid = true;
                // Old error icons are cleared first. All four checks run, so every missing input
                // is flagged at once rather than only the first.
                ep.Clear();
                if (ddlFeatureType.SelectedIndex < 0)
                {
                    ep.SetError(ddlFeatureType, "You must select a feature type");
                    valid = false;
                }
                if (ddlFeatureID.SelectedIndex < 0)
                {
                    ep.SetError(ddlFeatureID, "You must select a feature");
                    valid = false;
                }
                if (ddlOptions.SelectedIndex < 0)
                {
                    ep.SetError(ddlOptions, "You must select the output options");
                    valid = false;
                }
                if (txtName.Text.Length < 1)
                {
                    ep.SetError(txtName, "You must provide a valid output name");
                    valid = false;
                }
                if (!valid)
                    return;

                DataGridViewRow r;
                // A selected row means Update mode: the tagged IRow is overwritten in place.
                if (gvOutputs.SelectedRows.Count > 0)
                {
                    r = gvOutputs.SelectedRows[0];
                    OutputRow = (IRow)r.Tag;

                    OutputRow.set_Value(OutputTable.FindField("Feature_Type"), ddlFeatureType.SelectedItem.ToString().Replace(" ", "_"));
                    OutputRow.set_Value(OutputTable.FindField("Feature_ID"), ddlFeatureID.SelectedItem);
                    // Stored as a 1-based code, so "Hydro/Transport" at index 2 is saved as 3.
                    OutputRow.set_Value(OutputTable.FindField("Output_Option"), ddlOptions.SelectedIndex + 1);
                    OutputRow.set_Value(OutputTable.FindField("Output_Name"), txtName.Text);
                    OutputRow.Store();

                    r.Cells[0].Value = ddlFeatureType.SelectedItem;
                    r.Cells[1].Value = ddlFeatureID.SelectedItem;
                    r.Cells[2].Value = ddlOptions.SelectedItem;
                    r.Cells[3].Value = txtName.Text;
                    // Deselecting after the update returns the form to Add mode.
                    r.Selected = false;
                }
                else
                {
                    // In Add mode, an existing table row with the same type and ID is reused, so
                    // the same feature is never stored twice. Single quotes are doubled to keep
                    // the SQL literal intact; for example, O'B becomes O''B.
                    IQueryFilter qf = new QueryFilterClass();
                    qf.WhereClause = "[Feature_Type] = '" + ddlFeatureType.SelectedItem.ToString().Replace(" ", "_").Replace("'", "''") + "' AND [Feature_ID] = '" + ddlFeatureID.SelectedItem.ToString().Replace("'", "''") + "'";
                    ICursor cursor = OutputTable.Search(qf, false);
                    OutputRow = cursor.NextRow();
                    // Only the first matching row is used; the cursor is released right after.
                    Util.ReleaseComObject(cursor);
                    r = null;

                    if (OutputRow == null)
                    {
                        OutputRow = OutputTable.CreateRow();
                        r = gvOutputs.Rows[gvOutputs.Rows.Add()];
                    }
                    else
                    {
                        // Finds the grid row showing the same type and ID by comparing cell text.
                        // If no row matches, a new grid row is added.
                        for (int n = 0; n < gvOutputs.RowCount; n++)
                        {
                            if (gvOutputs.Rows[n].Cells[0].Value.Equals(ddlFeatureType.SelectedItem.ToString()) && gvOutputs.Rows[n].Cells[1].Value.Equals(ddlFeatureID.SelectedItem.ToString()))
                            {
                                r = gvOutputs.Rows[n];
                                break;
                            }
                        }
                        if (r == null)
                            r = gvOutputs.Rows[gvOutputs.Rows.Add()];
                    }



                    OutputRow.set_Value(OutputTable.FindField("Feature_Type"), ddlFeatureType.SelectedItem.ToString().Replace(" ", "_"));
                    OutputRow.set_Value(OutputTable.FindField("Feature_ID"), ddlFeatureID.SelectedItem);
                    OutputRow.set_Value(OutputTable.FindField("Output_Option"), ddlOptions.SelectedIndex + 1);
                    OutputRow.set_Value(OutputTable.FindField("Output_Name"), txtName.Text);
                    OutputRow.Store();

                    r.Cells[0].Value = ddlFeatureType.SelectedItem;
                    r.Cells[1].Value = ddlFeatureID.SelectedItem;
                    r.Cells[2].Value = ddlOptions.SelectedItem;
                    r.Cells[3].Value = txtName.Text;
                    r.Tag = OutputRow;
                    // The grid selects the first row added to it; deselecting it returns the form
                    // to Add mode, so the next entry is added instead of written over this one.
                    r.Selected = false;
                    // Clears the edit target so that a later Add starts from a fresh search.
                    OutputRow = null;
                }
            }
            catch (System.Exception ex)
            {
                Util.ReportException("Error in frmOutputControl.btnOK_Click", ex);
            }
        }

        #region IUseSimpleDrawTool Members

        /// <summary>
        /// Called by the draw tool with the drawn geometry. The feature closest to it, of the
        /// chosen type, supplies the ID, and IDs absent from ddlFeatureID are ignored.
        /// </summary>
        public void AddShape(IGeometry shape)
        {
            try
            {
                IFeature f;
                bool ret = false;
                string fID;
                // Index 0 is always "Grid Cell", because the constructor never removes it.
                if (ddlFeatureType.SelectedIndex == 0)
                {
                    // Cell
                    f = Util.GetFeatureClosestToShape(WashGUI.ActiveModel.TheWashGrid.FeatureClass, shape);
                    if (f == null)
                        return;
                    // Row_Col is the same field ddlFeatureType_SelectedIndexChanged uses to list
                    // cell IDs, so a picked cell's ID can match an item.
                    fID = f.get_Value(f.Fields.FindField("Row_Col")).ToString();
                    if (ddlFeatureID.Items.Contains(fID)) {
                        ddlFeatureID.SelectedItem = fID;
                        ret = true;
                    }
                }
                else if(ddlFeatureType.SelectedItem.ToString() == "Reach Segment")
                {
                    // Reach Segment
                    f = Util.GetFeatureClosestToShape(WashGUI.ActiveModel.Layers[WashLayerType.Reaches].FeatureClass, shape);
                    if (f == null)
                        return;
                    fID = f.get_Value(f.Fields.FindField("SEG_ID")).ToString();
                    if (ddlFeatureID.Items.Contains(fID)) {
                        ddlFeatureID.SelectedItem = fID;
                        ret = true;
                    }

                }
                else if (ddlFeatureType.SelectedItem.ToString() == "Reservoir Outflow")
                {
                    // Reservoir Outflow Link
                    f = Util.GetFeatureClosestToShape(WashGUI.ActiveModel.Layers[WashLayerType.Reservoirs].FeatureClass, shape);
                    if (f == null)
                        return;
                    fID = f.get_Value(f.Fields.FindField("RES_ID")).ToString();
                    if (ddlFeatureID.Items.Contains(fID)) {
                        ddlFeatureID.SelectedItem = fID;
                        ret = true;
                    }

                }

                // After a successful pick, the map tool is turned off. Any grid selection is
                // cleared so that btnOK adds a new entry rather than updating the selected one;
                // clearing it empties ddlFeatureID, so the picked ID is chosen again after it.
                if (ret) {
                    // Unchecking also turns the tool off through cbSelectTool_CheckedChanged.
                    cbSelectTool.Checked = false;
                    object picked = ddlFeatureID.SelectedItem;
                    while (gvOutputs.SelectedRows.Count > 0)
                        gvOutputs.SelectedRows[0].Selected = false;
                    ddlFeatureID.SelectedItem = picked;
                }

            }
            catch (System.Exception ex)
            {
                // Errors are reported and the pick is dropped; the form stays open.
                Util.ReportException("Error in frmOutputControl.drawTool_ShapeDrawn", ex);
            }
        }

        #endregion
        /// <summary>
        /// Unregisters so the draw tool stops calling this form after it closes.
        /// </summary>
        private void frmOutputControl_FormClosing(object sender, FormClosingEventArgs e)
        {
            SimpleDrawTool.UnregisterActiveUser(this);
        }

        /// <summary>
        /// Rebuilds ddlFeatureID and relabels it for the chosen feature type. Each branch clears
        /// the list before refilling it. With no type selected, nothing changes.
        /// </summary>
        private void ddlFeatureType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (ddlFeatureType.SelectedIndex == 0)
                {
                    lblFeatureID.Text = "Cell ID";
                    ddlFeatureID.Items.Clear();
                    WashGridCell c;
                    // Cell IDs come from the model's cell list rather than from a feature-class
                    // search.
                    for (int n = 0; n < WashGUI.ActiveModel.TheWashGrid.Cells.Count; n++)
                    {
                        c = WashGUI.ActiveModel.TheWashGrid.Cells[n];
                        ddlFeatureID.Items.Add(c.GetValue("Row_Col").ToString());
                    }
                }
                else if (ddlFeatureType.SelectedIndex > -1)
                {
                    if (ddlFeatureType.SelectedItem.ToString() == "Reach Segment")
                    {
                        lblFeatureID.Text = "Segment ID";
                        ddlFeatureID.Items.Clear();
                        IFeatureClass fc = WashGUI.ActiveModel.Layers[WashLayerType.Reaches].FeatureClass;
                        // A recycling cursor reuses one feature object, which is fine here because
                        // each value is read before the next row is fetched.
                        IFeatureCursor c = fc.Search(null, true);
                        IFeature f = c.NextFeature();
                        while (f != null)
                        {
                            ddlFeatureID.Items.Add(f.get_Value(fc.FindField("SEG_ID")).ToString());
                            f = c.NextFeature();
                        }
                        Util.ReleaseComObject(c);
                    }
                    else if (ddlFeatureType.SelectedItem.ToString() == "Reservoir Outflow")
                    {
                        lblFeatureID.Text = "Reservoir ID";
                        ddlFeatureID.Items.Clear();
                        IFeatureClass fc = WashGUI.ActiveModel.Layers[WashLayerType.Reservoirs].FeatureClass;
                        IFeatureCursor c = fc.Search(null, true);
                        IFeature f = c.NextFeature();
                        while (f != null)
                        {
                            ddlFeatureID.Items.Add(f.get_Value(fc.FindField("RES_ID")).ToString());
                            f = c.NextFeature();
                        }
                        Util.ReleaseComObject(c);
                    }
                }
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in frmOutputControl.ddlFeatureType_SelectedIndexChanged", ex);
            }
        }

        /// <summary>
        /// Always reports digitizing as enabled while the form is registered.
        /// </summary>
        public bool DigitizeEnabled
        {
            get { return true; }
        }

        /// <summary>
        /// Tells the draw tool that this form works with point geometry.
        /// </summary>
        public esriGeometryType SelectedGeometryType
        {
            get { return esriGeometryType.esriGeometryPoint; }
        }

        #region IUseSimpleDrawTool Members


        /// <summary>
        /// Keeps the check box in step when the tool is switched on or off elsewhere. Setting
        /// Checked raises cbSelectTool_CheckedChanged, which writes the same state back to the
        /// tool.
        /// </summary>
        public void DrawToolIsActiveChanged(bool IsActive)
        {
            cbSelectTool.Checked = IsActive;
        }
        #endregion

        /// <summary>
        /// Toggling the button-style check box turns the map selection tool on or off.
        /// </summary>
        private void cbSelectTool_CheckedChanged(object sender, EventArgs e)
        {
            SimpleDrawTool.IsActive = cbSelectTool.Checked;
        }

    }
}
