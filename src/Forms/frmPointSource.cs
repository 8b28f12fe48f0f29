/*
 * Lets the user list, add, update and delete point-source records, each tying a grid cell or reach
 * to a file. The constructor loads every row of the model's PointSource table into the grid and
 * keeps each IRow in its grid row's Tag. Selecting a grid row loads it into the editors and puts
 * the form in Update mode; with no row selected the form is in Add mode. btnOK_Click writes the
 * editors back to the table and the grid. AddShape takes a point from the shared map draw tool,
 * which the form registers with on Load and leaves on FormClosing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Carto;

namespace WashGUI_ArcMap10.Forms
{
    public partial class frmPointSource : System.Windows.Forms.Form, IUseSimpleDrawTool
    {
        /// <summary>
        /// PointSource table of the active model, set once in the constructor; every read and write
        /// finds its columns by name through FindField.
        /// </summary>
        private ITable PtSourceTable = null;
        /// <summary>
        /// Row currently being loaded or written; handlers set it from a grid row's Tag and set it
        /// back to null, which stands for Add mode.
        /// </summary>
        private IRow PtSourceRow = null;

        public frmPointSource()
        {
            try
            {
                InitializeComponent();

                //load existing point sources
                PtSourceTable = Util.GetWashModelTable(WashTable.PointSource);
                // A non-recycling cursor (false) returns a separate row object for each record,
                // which is needed because each one is kept in a grid row's Tag after the loop.
                ICursor cur = PtSourceTable.Search(null, false);
                PtSourceRow = cur.NextRow();
                while (PtSourceRow != null)
                {
                    DataGridViewRow row = this.gvSources.Rows[this.gvSources.Rows.Add()];
                    row.Cells[0].Value = PtSourceRow.get_Value(PtSourceTable.FindField("Feature_Type"));
                    row.Cells[1].Value = PtSourceRow.get_Value(PtSourceTable.FindField("Feature_ID"));
                    row.Cells[2].Value = PtSourceRow.get_Value(PtSourceTable.FindField("FileName"));
                    // Holding the IRow lets selection, update and delete work on the table row
                    // without searching for it again.
                    row.Tag = PtSourceRow;
                    PtSourceRow = cur.NextRow();
                }//while
                Util.ReleaseComObject(cur);

                // Index 1 is "Reach", so without a Reaches layer the type list holds only "Grid"
                // and the Reach branches elsewhere are never reached.
                if (!WashGUI.ActiveModel.Layers.Contains(WashLayerType.Reaches))
                    this.ddlFeatureType.Items.RemoveAt(1);
            }
            catch (Exception ex)
            {
                // The exception is reported, not rethrown, so the form is still built, possibly
                // with only the rows read before the failure.
                Util.ReportException("Error in frmPointSource", ex); return;
            }
        }

        /// <summary>
        /// Switches the buttons and editors between Add mode (no selection) and Update mode (the
        /// selected row's values loaded).
        /// </summary>
        private void gvSources_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.gvSources.SelectedRows.Count < 1)
                { //nothing selected, new source
                    this.btnDelete.Visible = false;
                    this.btnCancel.Text = "Close";
                    this.btnOK.Text = "Add";
                    this.PtSourceRow = null;
                }
                else if (this.gvSources.SelectedRows[0].Tag != null)
                {
                    this.btnDelete.Visible = true;
                    this.btnCancel.Text = "Cancel";
                    this.btnOK.Text = "Update";

                    this.PtSourceRow = (IRow)this.gvSources.SelectedRows[0].Tag;
                    
                    // Setting SelectedItem fires ddlFeatureType_SelectedIndexChanged, which
                    // refills ddlFeatureID for that type, so the ID check below runs against the
                    // refilled list.
                    string val = this.PtSourceRow.get_Value(PtSourceTable.FindField("Feature_Type")).ToString();
                    if (this.ddlFeatureType.Items.Contains(val))
                        this.ddlFeatureType.SelectedItem = val;
                    else
                    {
                        // A stored type that is not offered, such as "Reach" when the Reaches
                        // layer was removed, causes the selected record to be deleted from both
                        // the table and the grid.
                        this.btnDelete_Click(null, null);
                        return;
                    }

                    val = this.PtSourceRow.get_Value(PtSourceTable.FindField("Feature_ID")).ToString();
                    if (this.ddlFeatureID.Items.Contains(val))
                        this.ddlFeatureID.SelectedItem = val;
                    else
                    {
                        // The same applies to a stored ID that is no longer among the cells or
                        // segments listed for its type.
                        this.btnDelete_Click(null, null);
                        return;
                    }

                    this.txtName.Text = this.PtSourceRow.get_Value(PtSourceTable.FindField("FileName")).ToString();

                }
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in frmPointSource.gvSources_SelectionChanged", ex); return;
            }
        }

        /// <summary>
        /// Deletes the selected record from the table and removes its grid row;
        /// gvSources_SelectionChanged also calls it with null arguments.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.gvSources.SelectedRows.Count > 0)
                {
                    DataGridViewRow row = this.gvSources.SelectedRows[0];
                    this.PtSourceRow = (IRow)row.Tag;
                    this.PtSourceRow.Delete();

                    // Deselecting before removal fires gvSources_SelectionChanged with nothing
                    // selected, which resets the buttons to Add mode.
                    row.Selected = false;
                    this.gvSources.Rows.Remove(row);

                    this.PtSourceRow = null;
                }
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in frmPointSource.btnDelete_Click", ex); return;
            }
        }

        /// <summary>
        /// Acts as Cancel while a row is selected, leaving edit mode; with nothing selected it
        /// closes the form.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.gvSources.SelectedRows.Count > 0)
                {
                    // Each pass deselects the first selected row, which shrinks SelectedRows, so
                    // the loop ends when nothing is selected.
                    while (this.gvSources.SelectedRows.Count > 0)
                        this.gvSources.SelectedRows[0].Selected = false;
                }
                else
                    this.Close();
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in frmPointSource.btnCancel_Click", ex); return;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                //validate
                bool valid = true;
                // Old error marks are cleared first, and all three checks run, so every invalid
                // field is marked at once.
                this.ep.Clear();
                if (this.ddlFeatureType.SelectedIndex < 0)
                {
                    this.ep.SetError(this.ddlFeatureType, "You must select a feature type"); valid = false;
                }
                if (this.ddlFeatureID.SelectedIndex < 0)
                {
                    this.ep.SetError(this.ddlFeatureID, "You must select a feature"); valid = false;
                }
                // An empty or mistyped path fails File.Exists, so only a file present on disk is
                // accepted.
                if (!System.IO.File.Exists(txtName.Text))
                {
                    this.ep.SetError(this.txtName, "You must select an existing file"); valid = false;
                }
                if (!valid) return;

                DataGridViewRow dgRow;
                // A selected grid row means Update; otherwise the record is added or, if one
                // already exists, merged.
                if (this.gvSources.SelectedRows.Count > 0)
                { //updating existing Point Source
                    dgRow = this.gvSources.SelectedRows[0];

                    this.PtSourceRow = (IRow)dgRow.Tag;
                    this.PtSourceRow.set_Value(this.PtSourceTable.FindField("Feature_Type"), this.ddlFeatureType.SelectedItem);
                    this.PtSourceRow.set_Value(this.PtSourceTable.FindField("Feature_ID"), this.ddlFeatureID.SelectedItem);
                    this.PtSourceRow.set_Value(this.PtSourceTable.FindField("FileName"), this.txtName.Text);
                    this.PtSourceRow.Store();

                    dgRow.Cells[0].Value = this.ddlFeatureType.SelectedItem;
                    dgRow.Cells[1].Value = this.ddlFeatureID.SelectedItem;
                    dgRow.Cells[2].Value = this.txtName.Text;

                    // Deselecting returns the form to Add mode; the type stays selected while the
                    // ID and file are cleared for the next entry.
                    dgRow.Selected = false;

                    this.ddlFeatureID.SelectedIndex = -1;
                    this.txtName.Text = "";
                }
                else
                { //new point source, may be for existing Feature: search first
                    // This keeps one record per type and ID: for example, type "Grid" and ID "A'B"
                    // give [Feature_Type] = 'Grid' AND [Feature_ID] = 'A''B'. Quotes are doubled,
                    // spaces in the type become underscores, and an existing match is overwritten
                    // instead of duplicated.
                    IQueryFilter qf = new QueryFilterClass();
                    qf.WhereClause = "[Feature_Type] = '" + this.ddlFeatureType.SelectedItem.ToString().Replace(" ", "_").Replace("'", "''") 
                        + "' AND [Feature_ID] = '" + this.ddlFeatureID.SelectedItem.ToString().Replace("'", "''") + "'";
                    ICursor cur = PtSourceTable.Search(qf, false);
                    this.PtSourceRow = cur.NextRow();
                    // Only the first match is used; the cursor is released right away.
                    Util.ReleaseComObject(cur);
                    dgRow = null;
                    if (this.PtSourceRow == null)
                    {
                        this.PtSourceRow = this.PtSourceTable.CreateRow();
                        dgRow = this.gvSources.Rows[this.gvSources.Rows.Add()];
                    }
                    else
                    { //find existing row in gvSources
                        // The grid row is matched on the text of its type and ID cells; if none
                        // matches, dgRow stays null and a row is added below.
                        for (int i = 0; i < this.gvSources.RowCount; i++)
                            if (this.gvSources.Rows[i].Cells[0].Value.Equals(this.ddlFeatureType.SelectedItem.ToString()) && this.gvSources.Rows[i].Cells[1].Value.Equals(this.ddlFeatureID.SelectedItem.ToString()))
                            {
                                dgRow = this.gvSources.Rows[i];
                                break;
                            }
                    }
                    // New and found rows get the same three values, and Store commits them to the
                    // table.
                    this.PtSourceRow.set_Value(this.PtSourceTable.FindField("Feature_Type"), this.ddlFeatureType.SelectedItem);
                    this.PtSourceRow.set_Value(this.PtSourceTable.FindField("Feature_ID"), this.ddlFeatureID.SelectedItem);
                    this.PtSourceRow.set_Value(this.PtSourceTable.FindField("FileName"), this.txtName.Text);
                    this.PtSourceRow.Store();

                    if (dgRow == null)
                        dgRow = this.gvSources.Rows[this.gvSources.Rows.Add()];
                    dgRow.Cells[0].Value = this.ddlFeatureType.SelectedItem;
                    dgRow.Cells[1].Value = this.ddlFeatureID.SelectedItem;
                    dgRow.Cells[2].Value = this.txtName.Text;
                    dgRow.Tag = this.PtSourceRow;
                    // The grid selects the first row added to it; deselecting it returns the editor
                    // to Add mode, so the next source is added instead of written over this one.
                    dgRow.Selected = false;

                    this.ddlFeatureID.SelectedIndex = -1;
                    this.txtName.Text = "";
                }

                this.PtSourceRow = null;
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in frmPointSource.btnOK_Click", ex); return;
            }
        }

        /// <summary>
        /// Called with the drawn geometry; picks the nearest feature of the chosen type and selects
        /// its ID if it is listed in ddlFeatureID. With no type selected, nothing happens.
        /// </summary>
        public void AddShape(IGeometry shape)
        {
            try
            {
                IFeature closestFeat;
                bool SelectedFeat = false;
                string featID;
                switch (this.ddlFeatureType.SelectedIndex)
                {
                    case 0: //Grid Cell
                        closestFeat = Util.GetFeatureClosestToShape(WashGUI.ActiveModel.TheWashGrid.FeatureClass, shape);
                        // With no nearby feature the method returns and the select tool stays on.
                        if (closestFeat == null) return;

                        featID = (closestFeat.get_Value(closestFeat.Fields.FindField("Row_Col"))).ToString();
                        if (this.ddlFeatureID.Items.Contains(featID))
                        {
                            this.ddlFeatureID.SelectedItem = featID;
                            SelectedFeat = true;
                        }
                        break;
                    case 1: //Reach
                        closestFeat = Util.GetFeatureClosestToShape(WashGUI.ActiveModel.Layers[WashLayerType.Reaches].FeatureClass, shape);
                        if (closestFeat == null) return;

                        featID = (closestFeat.get_Value(closestFeat.Fields.FindField("SEG_ID"))).ToString();
                        if (this.ddlFeatureID.Items.Contains(featID))
                        {
                            this.ddlFeatureID.SelectedItem = featID;
                            SelectedFeat = true;
                        }
                        break;
                }
                // A match turns the tool off and clears the grid selection, giving Add mode. That
                // deselection does not reset the dropdowns, so the picked ID stays selected.
                if (SelectedFeat)
                {
                    this.cbSelectTool.Checked = false;
                    while (this.gvSources.SelectedRows.Count > 0)
                        this.gvSources.SelectedRows[0].Selected = false;
                }
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in frmPointSource.drawTool_ShapeDrawn", ex); return;
            }
        }

        private void frmPointSource_Load(object sender, EventArgs e)
        {
            SimpleDrawTool.RegisterActiveUser(this);
        }

        private void frmPointSource_FormClosing(object sender, FormClosingEventArgs e)
        {
            SimpleDrawTool.UnregisterActiveUser(this);
        }

        /// <summary>
        /// Refills the ID list for the chosen type, using the Row_Col value of each grid cell or
        /// the SEG_ID of each reach.
        /// </summary>
        private void ddlFeatureType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                switch (this.ddlFeatureType.SelectedIndex)
                {
                    case 0: //Grid Cell
                        this.lblFeatureID.Text = "Cell ID";
                        this.ddlFeatureID.Items.Clear();
                        WashGridCellCollection cells = WashGUI.ActiveModel.TheWashGrid.Cells;
                        for (int i=0; i<cells.Count; i++)
                            this.ddlFeatureID.Items.Add(cells[i].GetValue("Row_Col").ToString());
                        break;
                    case 1: //Reach
                        this.lblFeatureID.Text = "Segment ID";
                        this.ddlFeatureID.Items.Clear();
                        IFeatureClass fc = WashGUI.ActiveModel.Layers[WashLayerType.Reaches].FeatureClass;
                        // A recycling cursor is enough here because each value is copied out as a
                        // string before the next feature is read.
                        IFeatureCursor fcur = fc.Search(null, true);
                        IFeature ft = fcur.NextFeature();
                        while (ft != null)
                        {
                            this.ddlFeatureID.Items.Add((ft.get_Value(fc.FindField("SEG_ID"))).ToString());
                            ft = fcur.NextFeature();
                        }
                        Util.ReleaseComObject(fcur);
                        break;
                }
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in frmOutputControl.ddlFeatureType_SelectedIndexChanged", ex); return;
            }
        }

        private void cbSelectTool_CheckedChanged(object sender, EventArgs e)
        {
            // The checkbox is the form's switch for the shared draw tool.
            SimpleDrawTool.IsActive = this.cbSelectTool.Checked;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            if (ofd.ShowDialog(WashGUI.ArcMapParent) == DialogResult.OK)
                this.txtName.Text = ofd.FileName;
            ofd.Dispose();
        }

        public bool DigitizeEnabled
        {
            get { return true; }
        }

        public esriGeometryType SelectedGeometryType
        {
            get { return esriGeometryType.esriGeometryPoint; }
        }

        /// <summary>
        /// Keeps the checkbox in step when the tool's state is changed from elsewhere.
        /// </summary>
        public void DrawToolIsActiveChanged(bool IsActive)
        {
            this.cbSelectTool.Checked = IsActive;
        }
    }//class frmPointSource
}//namespace
