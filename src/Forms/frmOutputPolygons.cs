/*
 * Keeps a grid of output polygons in step with a polygon feature class of the active model: each
 * row wraps one feature, and edits to Name or Option are written to that feature at once. Opening
 * the form reads every existing feature into the BindingList behind the grid. Drawing with the
 * shared draw tool or importing from another polygon layer creates features, and deleting a row
 * deletes its feature. Moving the current row selects that row's feature on the map layer. The
 * feature class and layer are created on first access if the model lacks them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace WashGUI_ArcMap10.Forms
{
    public class frmOutputPolygons : Form, IUseSimpleDrawTool
    {
        /// <summary>
        /// Wraps one feature for grid binding; Name and Option read from and write straight to the
        /// feature, so each grid edit is stored as soon as it is committed.
        /// </summary>
        public class OutputPolygonItem
        {
            private IFeature _Feat;
            /// <summary>
            /// Field positions looked up once, when the feature is attached, and reused for every
            /// read and write.
            /// </summary>
            private int idxName;
            private int idxOption;

            public OutputPolygonItem(IFeature f)
            {
                Feat = f;
            }

            public IFeature Feat
            {
                get { return _Feat; }
                // Only the first assignment takes effect; later values are ignored, so the cached
                // field positions always belong to the attached feature.
                set
                {
                    if (_Feat != null) return;

                    _Feat = value;
                    idxName = _Feat.Fields.FindField("Output_Name");
                    idxOption = _Feat.Fields.FindField("Output_Option");
                }
            }

            public string Name
            {
                get 
                {
                    // With no feature the grid shows an empty name, and edits are dropped.
                    if (Feat == null) return "";
                    else return Feat.get_Value(idxName).ToString();
                }
                set 
                {
                    if (Feat == null) return;

                    // A name longer than the field (20 characters) is cut to fit it.
                    int length = Feat.Fields.get_Field(idxName).Length;
                    Feat.set_Value(idxName, value != null && value.Length > length ? value.Substring(0, length) : value);
                    // Stores on every assignment, so each grid edit or imported name is persisted
                    // on its own.
                    Feat.Store();
                }
            }

            public string Option
            {
                get 
                {
                    if (Feat == null) return "";
                    else
                    {
                        // A stored code other than 1, 2 or 3, or a value that is not a boxed int,
                        // becomes -1 and falls through to the repair below.
                        switch (Feat.get_Value(idxOption) as int? ?? -1)
                        {
                            case 1: return "Hydro";
                            case 2: return "Transport";
                            case 3: return "Hydro/Transport";
                        }

                        // Reading has a side effect: an unknown code is overwritten with 3 and
                        // stored, so a stored 0 is shown and saved as Hydro/Transport.
                        Feat.set_Value(idxOption, 3);
                        Feat.Store();
                        return "Hydro/Transport";
                    }
                }

                set
                {
                    if (Feat == null) return;

                    // The strings must match the combo column's items exactly; they map to codes
                    // 1, 2 and 3, the reverse of the getter.
                    if (value == "Hydro") Feat.set_Value(idxOption, 1);
                    else if (value == "Transport") Feat.set_Value(idxOption, 2);
                    else if (value == "Hydro/Transport") Feat.set_Value(idxOption, 3);
                    else
                    {
                        // Any other string is traced and shown, and nothing is written, so the
                        // feature keeps its old code.
                        Trace.WriteLine("OutputPolygonItem.Option: Invalid value received for Option: " + value);
                        Trace.Flush();
                        MessageBox.Show("Invalid value received for Option: " + value);
                        return;
                    }

                    Feat.Store();
                }
            }
        }

        private System.ComponentModel.IContainer components = null;
        private DataGridView gvOutputs;
        private Button btnImport;
        private CheckBox tbDraw;
        private Button btnClose;
        private Button btnShowHide;
        private DataGridViewTextBoxColumn colName;
        private DataGridViewComboBoxColumn colOptions;
        private DataGridViewButtonColumn colDelete;

        /// <summary>
        /// Data source of the grid; adding or removing items here adds or removes grid rows.
        /// </summary>
        public BindingList<OutputPolygonItem> OutputPolygons = new BindingList<OutputPolygonItem>();
        /// <summary>
        /// Target class for drawn and imported features; the OutputPolygonsWashLayer getter also
        /// assigns it when it has to create the class.
        /// </summary>
        private IFeatureClass OutputPolygonFeatureClass;
        private IFeatureSelection LayerSelection;
        /// <summary>
        /// Guard against re-entry while LayerSelectionChanged rebuilds the map selection.
        /// </summary>
        private bool LayerSelectionIsChanging = false;
        /// <summary>
        /// Shared by DrawToolIsActiveChanged and tbDraw_CheckedChanged so that while one runs, the
        /// other returns early instead of echoing the change back.
        /// </summary>
        private bool blnIgnoreIsActiveChange = false;
        
        public frmOutputPolygons()
        {
            try
            {
                InitializeComponent();

                // Only the designer columns bind, through their DataPropertyName of Name and
                // Option; otherwise the grid would add a column for Feat too.
                gvOutputs.AutoGenerateColumns = false;
                gvOutputs.DataSource = OutputPolygons;

                // Reading OutputPolygonsWashLayer may create the feature class and layer, so the
                // class exists before the search below.
                OutputPolygonFeatureClass = OutputPolygonsWashLayer.FeatureClass;
                LayerSelection = OutputPolygonsWashLayer.MapLayer as IFeatureSelection;

                // Populate our existing Output Polygons
                IFeatureCursor cursor = OutputPolygonFeatureClass.Search(null, false);
                IFeature feat = cursor.NextFeature();

                while (feat != null)
                {
                    OutputPolygons.Add(new OutputPolygonItem(feat));
                    feat = cursor.NextFeature();
                }
                Util.ReleaseComObject(cursor);

            }
            catch (Exception ex)
            {
                // On a failure the error is reported and the form still opens, possibly with only
                // part of the list.
                Util.ReportException("Error in frmOutputPolygons", ex);
            }
        }

        /// <summary>
        /// Builds the schema used when the output polygon class has to be created: a polygon Shape
        /// field in the default spatial reference, an Output_Name string field and an Output_Option
        /// integer field.
        /// </summary>
        public static IFields GetOuputPolygonFields()
        {
            try
            {
                IFieldsEdit fields = new FieldsClass();

                IFieldEdit shapeField = new FieldClass();
                shapeField.Name = "Shape";
                shapeField.Type = esriFieldType.esriFieldTypeGeometry;

                IGeometryDefEdit geometryDef = new GeometryDefClass();
                geometryDef.GeometryType_2 = esriGeometryType.esriGeometryPolygon;
                geometryDef.SpatialReference_2 = Util.DefaultSpatialReference;
                shapeField.GeometryDef_2 = geometryDef;

                fields.AddField(shapeField);
                fields.AddField(Util.CreateNewField("Output_Name", esriFieldType.esriFieldTypeString, 20));
                
                IFieldEdit fieldEdit = Util.CreateNewField("Output_Option", esriFieldType.esriFieldTypeInteger, 1, 0);
                fieldEdit.DefaultValue_2 = 3; // Hydro and Transport both
                fields.AddField(fieldEdit);

                return fields;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Error in frmOutputPolygons.GetOuputPolygonFields: " + WashGUI.GetError(ex));
                Trace.WriteLine(ex.StackTrace);
                Trace.Flush();
                // Traced with its stack and rethrown, so the OutputPolygonsWashLayer getter sees
                // the failure.
                throw;
            }
        }

        /// <summary>
        /// Fresh the active view
        /// </summary>
        private void RefreshMap(bool forceVisible = false)
        {
            // Redraws only when the layer is on at both the model and the map level; a hidden
            // layer is left alone unless forceVisible asks for it to be added to the map.
            if (OutputPolygonsWashLayer.IsVisible && OutputPolygonsWashLayer.MapLayer.Visible) 
            {
                ArcMap.Document.ActiveView.Refresh();
            }
            else if (forceVisible)
            {
                OutputPolygonsWashLayer.AddToMap();
            }
        }

        private void LayerSelectionChanged()
        {
            if (LayerSelectionIsChanging) return;
            LayerSelectionIsChanging = true;

            // The selection is rebuilt from scratch: it ends holding the current row's feature, or
            // nothing when there is no current row.
            LayerSelection.Clear();

            if (gvOutputs.CurrentRow != null)
            {
                OutputPolygonItem item = gvOutputs.CurrentRow.DataBoundItem as OutputPolygonItem;
                if (item != null)
                {
                    LayerSelection.Add(item.Feat);
                }
            }

            RefreshMap(false);

            LayerSelectionIsChanging = false;
        }

        private void gvOutputs_CurrentCellChanged(object sender, EventArgs e)
        {
            // The guard is reset first, so every current-cell change resyncs the map selection.
            LayerSelectionIsChanging = false;
            LayerSelectionChanged();
        }

        /// <summary>
        /// This event doesn't fire when you click on non-button cells
        /// </summary>
        private void gvOutputs_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only clicks on the Delete button column with a real row go on; a header click has
            // RowIndex -1.
            if (e.ColumnIndex != colDelete.Index || e.RowIndex < 0 || e.RowIndex >= gvOutputs.Rows.Count) return;
            
            DataGridViewRow row = gvOutputs.Rows[e.RowIndex];
            OutputPolygonItem item = row.DataBoundItem as OutputPolygonItem;
            if (item == null) return;

            if (MessageBox.Show("Are you sure you want to delete this Output Polygon?", "Confirm Delete", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // Removing the item from the bound list drops the grid row; the feature is then
                // deleted from the class.
                OutputPolygons.Remove(item);
                item.Feat.Delete();
                RefreshMap(false);
            }
        }

        /// <summary>
        /// This event is fired when the user clicks to delete a row
        /// </summary>
        private void gvOutputs_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            // Raised when the user deletes a selected row; the grid itself removes the row and its
            // item from the bound list unless Cancel is set, so only the feature is deleted here.
            OutputPolygonItem item = e.Row.DataBoundItem as OutputPolygonItem;
            if (item == null) return;

            if (MessageBox.Show("Are you sure you want to delete this Output Polygon?", "Confirm Delete", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                item.Feat.Delete();
                RefreshMap(false);
            }
            else e.Cancel = true;
        }

        private void gvOutputs_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= gvOutputs.Rows.Count) return;

            DataGridViewRow row = gvOutputs.Rows[e.RowIndex];
            foreach (DataGridViewCell cell in row.Cells)
            {
                // Old errors are cleared first so a corrected cell loses its mark.
                cell.ErrorText = "";
            }

            // Edited values, not yet committed to the item, are checked so an empty name or option
            // blocks leaving the row before it reaches the feature; cells are taken by position,
            // name first and option second.
            string name = row.Cells[0].EditedFormattedValue.ToString();
            string option = row.Cells[1].EditedFormattedValue.ToString();

            // Both checks always run, so both cells can be flagged at once.
            if (string.IsNullOrWhiteSpace(name))
            {
                row.Cells[0].ErrorText = "You must enter a Name.";
                // Cancel keeps the user on the row until it is valid.
                e.Cancel = true;
            }

            if (string.IsNullOrWhiteSpace(option))
            {
                row.Cells[1].ErrorText = "You must select an Output Option.";
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Returns the WashLayer for Output Polygons, creating it if needed
        /// </summary>
        public WashLayer OutputPolygonsWashLayer
        {
            get
            {
                // When the model has no output polygon layer, the feature class is created from
                // GetOuputPolygonFields and a layer is registered for it, so any access of this
                // property can create both.
                if (!WashGUI.ActiveModel.Layers.Contains(WashLayerType.OutputPolygons))
                {
                    OutputPolygonFeatureClass = Util.CreateWashModelFeatureClass(
                        WashLayer.GetLayerName(WashLayerType.OutputPolygons),
                        GetOuputPolygonFields());
                    WashLayer nl = WashGUI.ActiveModel.Layers.AddNewLayer(WashLayerType.OutputPolygons, "WashModel",
                        WashGUI.mySettings.ModelMDBPath, WashLayer.GetLayerName(WashLayerType.OutputPolygons), new FieldNameCollection());
                    nl.FeatureClass = OutputPolygonFeatureClass;
                }
                return WashGUI.ActiveModel.Layers[WashLayerType.OutputPolygons];
            }
        }

        #region IUseSimpleDrawTool Members

        public bool DigitizeEnabled
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Called with each drawn shape: the shape is projected in place to the default spatial
        /// reference, stored as a new feature with default field values, and appended to the list.
        /// </summary>
        public void AddShape(IGeometry shape)
        {
            try
            {
                IFeature newFeat = OutputPolygonFeatureClass.CreateFeature();
                shape.Project(Util.DefaultSpatialReference);
                newFeat.Shape = shape;
                newFeat.Store();
                OutputPolygons.Add(new OutputPolygonItem(newFeat));
                // Making the new last row current raises CurrentCellChanged, which selects the new
                // feature on the map.
                gvOutputs.CurrentCell = gvOutputs.Rows[gvOutputs.Rows.Count - 1].Cells[0];

                // forceVisible adds the layer to the map if it is hidden, so the new polygon can
                // be seen.
                RefreshMap(true);
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in frmOutputPolygons.AddShape", ex);
            }
        }

        /// <summary>
        /// OutputPolygonFeatureClass geometry type
        /// </summary>
        public esriGeometryType SelectedGeometryType
        {
            get { return esriGeometryType.esriGeometryPolygon; }
        }

        public void DrawToolIsActiveChanged(bool IsActive)
        {
            // Setting tbDraw.Checked raises tbDraw_CheckedChanged, which returns at once while the
            // flag is set instead of pushing the state back to the tool.
            if (blnIgnoreIsActiveChange) return;
            blnIgnoreIsActiveChange = true;
            tbDraw.Checked = IsActive;
            blnIgnoreIsActiveChange = false;
        }
        #endregion

        private void tbDraw_CheckedChanged(object sender, EventArgs e)
        {
            if (blnIgnoreIsActiveChange) return;
            blnIgnoreIsActiveChange = true;
            SimpleDrawTool.IsActive = tbDraw.Checked;
            blnIgnoreIsActiveChange = false;
        }

        private void btnShowHide_Click(object sender, EventArgs e)
        {
            // Reading the property may create the layer before its visibility is toggled.
            OutputPolygonsWashLayer.ToggleVisible();
        }

        /// <summary>
        /// Imports in two dialog steps, a source layer and then an optional name field; only
        /// features touching the model grid's area of interest are copied into new output polygons.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            using (frmListDialog dlgList = new frmListDialog())
            {
                dlgList.lblInfo.Text = "Select which layer you want to import";

                IMap focusMap = ArcMap.Document.FocusMap;
                IFeatureLayer theLayer = null;

                // Offered layers are polygon feature layers in the focus map that are not part of
                // the wash model.
                for (int i = 0; i < focusMap.LayerCount; i++)
                {
                    theLayer = focusMap.get_Layer(i) as IFeatureLayer;
                    if (theLayer != null && theLayer.FeatureClass.ShapeType == esriGeometryType.esriGeometryPolygon
                        && !Util.IsWashModelLayer(theLayer))
                    {
                        dlgList.ddlField.Items.Add(theLayer.Name);
                    }
                }

                if (dlgList.ddlField.Items.Count < 1)
                {
                    MessageBox.Show("No importable layers found in map");
                    return;
                }

                if (dlgList.ShowDialog() != DialogResult.OK) return;

                // The choice comes back as a name, so the layer is looked up again; the first
                // feature layer with that name wins, and theLayer is reset on each miss so it ends
                // null when none matches.
                for (int i = 0; i < focusMap.LayerCount; i++)
                {
                    theLayer = focusMap.get_Layer(i) as IFeatureLayer;
                    if (theLayer != null && theLayer.Name == dlgList.ddlField.SelectedItem.ToString())
                    {
                        break;
                    }
                    theLayer = null;
                }

                if (theLayer == null)
                {
                    MessageBox.Show("Couldn't find the selected layer in the map. Did you remove it?");
                    return;
                }

                IFeatureClass sourceFC = theLayer.FeatureClass;
                IFields sourceFields = sourceFC.Fields;

                IGeometryDef theGeoDef;
                // Sources with Z or M values are refused; an error while reading the geometry
                // definition is swallowed and the import goes on without this check.
                try
                {
                    theGeoDef = sourceFields.get_Field(sourceFields.FindField(sourceFC.ShapeFieldName)).GeometryDef;
                    if (theGeoDef.HasZ || theGeoDef.HasM)
                    {
                        MessageBox.Show("Can not import from the selected layer because it has Z or M values.", "Error Importing");
                        return;
                    }
                }
                catch { }

                IFeatureSelection theSelSet = theLayer as IFeatureSelection;
                bool userOnlySelected = false;

                // The selected-only question is asked only when the source layer has a selection;
                // otherwise all features in the area are imported.
                if (theSelSet.SelectionSet.Count > 0)
                {
                    if (MessageBox.Show("Do you want to only import selected features?", "Selected Features", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        userOnlySelected = true;
                }

                dlgList.lblInfo.Text = "(Optional) Select the Field you want to use for the Output Polygon Names";
                dlgList.btnCancel.Text = "Skip";
                dlgList.ddlField.Items.Clear();
                // Numeric, string and date fields can supply names; the value is turned into text,
                // so a value of 42 becomes the name "42".
                for (int i = 0; i < sourceFields.FieldCount; i++)
                {
                    switch (sourceFields.get_Field(i).Type)
                    {
                        case esriFieldType.esriFieldTypeSmallInteger:
                        case esriFieldType.esriFieldTypeInteger:
                        case esriFieldType.esriFieldTypeSingle:
                        case esriFieldType.esriFieldTypeDouble:
                        case esriFieldType.esriFieldTypeString:
                        case esriFieldType.esriFieldTypeDate:
                            dlgList.ddlField.Items.Add(sourceFields.get_Field(i).Name);
                            break;
                        default:
                            break;
                    }
                }

                int idxNameField = -1;

                // With no eligible fields the second dialog is skipped; choosing Skip leaves
                // idxNameField at -1 as well, so no names are set.
                if (dlgList.ddlField.Items.Count > 0 && dlgList.ShowDialog() == DialogResult.OK)
                {
                    idxNameField = sourceFields.FindField(dlgList.ddlField.SelectedItem.ToString());
                }

                OutputPolygonItem op;
                IFeature sourceFeat;
                IGeometry shape;
                // The envelope of the grid layer's area of interest decides which source features
                // are copied.
                IEnvelope AOI = WashGUI.ActiveModel.TheWashGrid.MapLayer.AreaOfInterest;

                if (userOnlySelected)
                {
                    IRelationalOperator relOp = AOI as IRelationalOperator;
                    IEnumIDs selIDs = theSelSet.SelectionSet.IDs;

                    int id = selIDs.Next();
                    while (id >= 0)
                    {
                        sourceFeat = sourceFC.GetFeature(id);
                        shape = sourceFeat.ShapeCopy;
                        // The copy is projected to the envelope's spatial reference for the
                        // disjoint test, then projected again to the default reference before it
                        // is stored.
                        shape.Project(AOI.SpatialReference);
                        if (!relOp.Disjoint(shape))
                        {
                            op = new OutputPolygonItem(OutputPolygonFeatureClass.CreateFeature());
                            shape.Project(Util.DefaultSpatialReference);
                            op.Feat.Shape = shape;
                            // Setting Name stores the feature along with its shape, so Store is
                            // called directly only when no name field was chosen.
                            if (idxNameField >= 0)
                            {
                                op.Name = sourceFeat.get_Value(idxNameField).ToString();
                            }
                            else
                            {
                                op.Feat.Store();
                            }
                            OutputPolygons.Add(op);
                        }

                        id = selIDs.Next();
                    }
                }
                else
                {
                    // Without a selection, a spatial filter keeps the source features that
                    // intersect the area-of-interest envelope.
                    ISpatialFilter sf = new SpatialFilterClass();
                    sf.SpatialRel = esriSpatialRelEnum.esriSpatialRelIntersects;
                    sf.Geometry = AOI;

                    IFeatureCursor cursor = sourceFC.Search(sf, false);
                    sourceFeat = cursor.NextFeature();
                    while (sourceFeat != null)
                    {
                        op = new OutputPolygonItem(OutputPolygonFeatureClass.CreateFeature());
                        shape = sourceFeat.ShapeCopy;
                        shape.Project(Util.DefaultSpatialReference);
                        op.Feat.Shape = shape;
                        if (idxNameField >= 0)
                        {
                            op.Name = sourceFeat.get_Value(idxNameField).ToString();
                        }
                        else
                        {
                            op.Feat.Store();
                        }
                        OutputPolygons.Add(op);
                        sourceFeat = cursor.NextFeature();
                    }
                    Util.ReleaseComObject(cursor);
                }
                // Imported items are already in the grid; the map is redrawn only if the layer is
                // visible.
                RefreshMap(false);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void frmOutputPolygons_Load(object sender, EventArgs e)
        {
            // Like the other drawing forms: the draw tool's user while open.
            SimpleDrawTool.RegisterActiveUser(this);
        }

        private void frmOutputPolygons_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Undoes the registration from Load when the form closes.
            SimpleDrawTool.UnregisterActiveUser(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the Name and Options columns bind to the item properties of those
        /// names, the combo items must equal the strings Option accepts and returns, and the Delete
        /// button column is handled in gvOutputs_CellContentClick.
        /// </summary>
        private void InitializeComponent()
        {
            this.gvOutputs = new System.Windows.Forms.DataGridView();
            this.btnImport = new System.Windows.Forms.Button();
            this.tbDraw = new System.Windows.Forms.CheckBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnShowHide = new System.Windows.Forms.Button();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOptions = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colDelete = new System.Windows.Forms.DataGridViewButtonColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gvOutputs)).BeginInit();
            this.SuspendLayout();
            // 
            // gvOutputs
            // 
            this.gvOutputs.AllowUserToAddRows = false;
            this.gvOutputs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gvOutputs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gvOutputs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colName,
            this.colOptions,
            this.colDelete});
            this.gvOutputs.Location = new System.Drawing.Point(12, 12);
            this.gvOutputs.MultiSelect = false;
            this.gvOutputs.Name = "gvOutputs";
            this.gvOutputs.RowHeadersWidth = 20;
            this.gvOutputs.Size = new System.Drawing.Size(360, 250);
            this.gvOutputs.TabIndex = 1;
            this.gvOutputs.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gvOutputs_CellContentClick);
            this.gvOutputs.CurrentCellChanged += new System.EventHandler(this.gvOutputs_CurrentCellChanged);
            this.gvOutputs.RowValidating += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.gvOutputs_RowValidating);
            this.gvOutputs.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.gvOutputs_UserDeletingRow);
            // 
            // btnImport
            // 
            this.btnImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnImport.Location = new System.Drawing.Point(246, 268);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(60, 23);
            this.btnImport.TabIndex = 2;
            this.btnImport.Text = "Import";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // tbDraw
            // 
            this.tbDraw.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tbDraw.Appearance = System.Windows.Forms.Appearance.Button;
            this.tbDraw.Location = new System.Drawing.Point(123, 268);
            this.tbDraw.Name = "tbDraw";
            this.tbDraw.Size = new System.Drawing.Size(117, 23);
            this.tbDraw.TabIndex = 3;
            this.tbDraw.Text = "Draw New Polygon";
            this.tbDraw.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.tbDraw.UseVisualStyleBackColor = true;
            this.tbDraw.CheckedChanged += new System.EventHandler(this.tbDraw_CheckedChanged);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(312, 268);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(60, 23);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "Finish";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnShowHide
            // 
            this.btnShowHide.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnShowHide.Location = new System.Drawing.Point(12, 268);
            this.btnShowHide.Name = "btnShowHide";
            this.btnShowHide.Size = new System.Drawing.Size(105, 23);
            this.btnShowHide.TabIndex = 5;
            this.btnShowHide.Text = "Show/Hide Layer";
            this.btnShowHide.UseVisualStyleBackColor = true;
            this.btnShowHide.Click += new System.EventHandler(this.btnShowHide_Click);
            // 
            // colName
            // 
            this.colName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colName.DataPropertyName = "Name";
            this.colName.FillWeight = 110F;
            this.colName.HeaderText = "Name";
            this.colName.Name = "colName";
            // 
            // colOptions
            // 
            this.colOptions.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colOptions.DataPropertyName = "Option";
            this.colOptions.HeaderText = "Options";
            this.colOptions.Items.AddRange(new object[] {
            "Hydro",
            "Transport",
            "Hydro/Transport"});
            this.colOptions.Name = "colOptions";
            this.colOptions.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colOptions.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // colDelete
            // 
            this.colDelete.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colDelete.HeaderText = "";
            this.colDelete.Name = "colDelete";
            this.colDelete.Text = "Delete";
            this.colDelete.UseColumnTextForButtonValue = true;
            this.colDelete.Width = 75;
            // 
            // frmOutputPolygons
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 303);
            this.Controls.Add(this.btnShowHide);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.tbDraw);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.gvOutputs);
            this.Name = "frmOutputPolygons";
            this.Text = "Output Polyons";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmOutputPolygons_FormClosing);
            this.Load += new System.EventHandler(this.frmOutputPolygons_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gvOutputs)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
