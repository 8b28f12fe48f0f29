/*
 * Shows the rows of a cell data table in an editable grid and keeps the grid's row selection in
 * step with the feature selection on the model's grid map layer, in both directions. The
 * constructor loads the table, fills the grid (which also creates indexLinker) and only then
 * subscribes to the layer's selection event, so the map-to-grid handler never runs before the
 * linker exists. GridView_SelectionChanged pushes grid selection to the map, ESRI_SelectionChanged
 * pulls map selection into the grid, and the shared flag blnIgnoreSelect stops each side from
 * echoing the other's change back. Cell edits, field-calculator updates and query results all
 * write to the same table and mark touched rows with isCustom = "Y". The static members build the
 * field schemas of the two cell data tables and fill a table from the grid features and a seed
 * table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;

namespace WashGUI_ArcMap10.Forms
{
    public partial class frmTableEditor : Form, ITableEditor
    {
        /// <summary>
        /// Join key shared by the cell data table and the grid feature class; PopulateTable, the
        /// index lookups and the first grid column all use this one name, so renaming it changes
        /// the join on both sides.
        /// </summary>
        public const string KeyFieldName = "Row_Col";

        /// <summary>
        /// Kept as a field so that the exact delegate added to the layer's selection event in the
        /// constructor can be removed again in FormClosing.
        /// </summary>
        public IFeatureLayerSelectionEvents_FeatureLayerSelectionChangedEventHandler ESRI_Handler = null;
        /// <summary>
        /// Fields shown as grid columns. The indexer value is used as the column name and passed to
        /// FindField, so it must be a table field name; the key is shown as the column tooltip and
        /// is what GetFields(false) removes by.
        /// </summary>
        FieldNameCollection ActiveFields;
        /// <summary>
        /// Backing table of the grid; every grid row's Tag holds the OID of its row here, which is
        /// how edits, updates and selections find the table row again.
        /// </summary>
        ITable CellDataTable;
        /// <summary>
        /// Re-entrancy guard shared by the selection handlers, ExecuteQuery and btnSelectAll_Click.
        /// Example: a grid click sets the layer selection, the layer raises
        /// FeatureLayerSelectionChanged, and ESRI_SelectionChanged returns at once because this
        /// flag is still true.
        /// </summary>
        bool blnIgnoreSelect = false;
        /// <summary>
        /// Set while btnUpdate_Click copies calculated values into cells, so those assignments skip
        /// validation and are not stored and marked custom a second time by
        /// GridView_CellValueChanged.
        /// </summary>
        bool blnIgnoreUpdate = false;
        /// <summary>
        /// Null until PopulateGridView finishes; the handlers refresh its feature or table side
        /// with PopulateFeatureIndices or PopulateTableIndices before each lookup, and a negative
        /// index from any lookup means no match.
        /// </summary>
        IndexLinker indexLinker;

        /// <summary>
        /// Order matters: InitializeComponent creates GridView and the key column, the grid is then
        /// filled from the table, and only after that is the layer event hooked.
        /// </summary>
        public frmTableEditor(FieldNameCollection fields, WashTable table)
        {
            InitializeComponent();

            ActiveFields = fields;
            // The table that backs the grid is obtained from the WashTable argument through Util;
            // every later read and write goes to this table.
            CellDataTable = Util.GetWashModelTable(table);
            // PopulateGridView rethrows its errors, so a failure here makes the constructor throw
            // and no event subscription is made.
            PopulateGridView();

            // Unhooked again in frmTableEditor_FormClosing.
            ESRI_Handler = new IFeatureLayerSelectionEvents_FeatureLayerSelectionChangedEventHandler(ESRI_SelectionChanged);
            // The explicit cast throws InvalidCastException if the layer does not expose the
            // selection event interface.
            IFeatureLayerSelectionEvents_Event ev = (IFeatureLayerSelectionEvents_Event)MyWashLayer.MapLayer;
            ev.FeatureLayerSelectionChanged += ESRI_Handler;
        }

        #region ITableEditor Members

        /// <summary>
        /// With AllFields true, returns the key field followed by every active field; with false,
        /// returns the active fields minus the seven descriptive ones removed below, and that
        /// reduced list is treated as the editable set: PopulateGridView makes every other column
        /// read-only and btnUpdate_Click offers only these fields.
        /// </summary>
        public FieldNameCollection GetFields(bool AllFields)
        {
            FieldNameCollection ret = new FieldNameCollection();

            if (AllFields)
            {
                // The key field is added with the same text as key and value, so callers that read
                // either side see the table field name.
                ret.Add(KeyFieldName, KeyFieldName);
                ret.Add(ActiveFields);
            }
            else
            {
                // Removal below works by key, so the descriptive names must match the keys used in
                // ActiveFields.
                ret.Add(ActiveFields);
                ret.Remove("Land Use");
                ret.Remove("Soil Type");
                ret.Remove("Subbasin ID");
                ret.Remove("Slope of Land Surface");
                ret.Remove("Length of Land Segment");
                ret.Remove("Cell Type");
                ret.Remove("isCustom");
            }

            return ret;
        }

        /// <summary>
        /// Read through on each access rather than cached, so every handler works on whatever grid
        /// the active model holds at the time of the call.
        /// </summary>
        protected WashGrid MyWashLayer
        {
            get { return WashGUI.ActiveModel.TheWashGrid; }
        }

        /// <summary>
        /// Pushes the grid's selection to the map layer: grid row indices are turned into feature
        /// OIDs through indexLinker and the layer's selection is replaced by a set of those OIDs.
        /// </summary>
        private void GridView_SelectionChanged(object sender, EventArgs e)
        {
            // Returns at once while another selection update is in progress, which stops the
            // map-to-grid handler's changes from being sent back to the map.
            if (blnIgnoreSelect) return;
            blnIgnoreSelect = true;

            try
            {
                IFeatureClass fc = MyWashLayer.FeatureClass;
                // Feature indices are rebuilt on every call so that lookups reflect the feature
                // class as it is now.
                indexLinker.PopulateFeatureIndices(fc, KeyFieldName);

                DataGridViewRow row;
                int oid;

                // Starts from an empty ID-set selection on the feature class; OIDs are added to it
                // one by one below.
                ISelectionSet set = fc.Select(null, esriSelectionType.esriSelectionTypeIDSet, esriSelectionOption.esriSelectionOptionEmpty, null);

                // Get a list of the selected rows
                if (GridView.SelectedRows.Count > 0)
                {
                    // Each selected row index is mapped to a feature OID; rows without a matching
                    // feature return a negative index and are skipped.
                    for (int i = 0; i < GridView.SelectedRows.Count; i++)
                    {
                        row = GridView.SelectedRows[i];
                        oid = indexLinker.FindByGridIndex(row.Index).FeatureIndex;

                        if (oid >= 0)
                            set.Add(oid);
                    }
                }
                else
                {
                    // When no whole row is selected, for example after clicking a single cell, the
                    // row holding the current cell stands in as the selection; with no current row
                    // the map selection becomes empty.
                    if (GridView.CurrentRow != null)
                    {
                        oid = indexLinker.FindByGridIndex(GridView.CurrentRow.Index).FeatureIndex;

                        if (oid >= 0)
                            set.Add(oid);
                    }
                }

                IFeatureSelection sel = MyWashLayer.MapLayer as IFeatureSelection;
                // Assigning SelectionSet replaces the layer's previous selection rather than
                // adding to it.
                sel.SelectionSet = set;
                // The active view is refreshed so the new selection is drawn.
                ArcMap.Document.ActiveView.Refresh();
            }
            catch (Exception ex)
            {
                // Errors are reported and swallowed; because the flag reset sits after the catch,
                // the guard is cleared on both the success and the error path.
                Util.ReportException("Error in frmTableEditor.GridView_SelectionChanged", ex);
            }

            blnIgnoreSelect = false;
        }

        /// <summary>
        /// Pulls the layer's feature selection into the grid: the grid selection is cleared, then
        /// every selected feature OID is mapped to a grid row through indexLinker and that row is
        /// selected.
        /// </summary>
        public void ESRI_SelectionChanged()
        {
            if (blnIgnoreSelect) return;
            blnIgnoreSelect = true;

            // Layout is suspended while many rows change selection state; every exit path below
            // resumes it.
            GridView.SuspendLayout();

            try
            {
                // ClearSelection raises the grid's own SelectionChanged, which the guard set above
                // makes a no-op.
                GridView.ClearSelection();
                indexLinker.PopulateFeatureIndices(MyWashLayer.FeatureClass, KeyFieldName);

                IFeatureSelection fs = MyWashLayer.MapLayer as IFeatureSelection;

                // A null selection set leaves the grid cleared; this early return restores layout
                // and the guard itself because it skips the shared tail.
                if (fs.SelectionSet == null)
                {
                    GridView.ResumeLayout();
                    blnIgnoreSelect = false;
                    return;
                }

                // IEnumIDs.Next returns -1 when the IDs are exhausted, which is what ends the loop
                // below.
                IEnumIDs ids = fs.SelectionSet.IDs;
                int gridIndex;
                int featureIndex = ids.Next();
                while (featureIndex >= 0)
                {
                    // A negative grid index means the feature has no row in the grid, and the
                    // feature is skipped.
                    gridIndex = indexLinker.FindByFeatureIndex(featureIndex).GridIndex;

                    if (gridIndex >= 0)
                    {
                        DataGridViewRow row = GridView.Rows[gridIndex];
                        if (row != null) row.Selected = true;
                    }

                    featureIndex = ids.Next();
                }
            }
            catch (Exception ex)
            {
                // Reported and swallowed; the tail below still resumes layout and clears the
                // guard.
                Util.ReportException("Error in frmTableEditor.ESRI_SelectionChanged", ex);
            }

            GridView.ResumeLayout();
            blnIgnoreSelect = false;
        }

        #endregion

        /// <summary>
        /// Removes the same delegate instance added in the constructor so the layer stops calling
        /// into the closing form.
        /// </summary>
        private void frmTableEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            IFeatureLayerSelectionEvents_Event ev = (IFeatureLayerSelectionEvents_Event)MyWashLayer.MapLayer;
            ev.FeatureLayerSelectionChanged -= ESRI_Handler;
        }

        #region Static Methods

        /// <summary>
        /// Builds the schema of the first cell data table. The first nine fields (OID, key,
        /// LandUse, Soil, SubBasin, SLSUR, LSUR, TYPE, isCustom) are filled from the grid layer by
        /// PopulateTable, and every field after isCustom is a seed-driven value, because
        /// PopulateTable copies seed values for all fields whose index is greater than isCustom's.
        /// Field order therefore carries meaning: a new seed-driven field must go after isCustom.
        /// On any error the message and stack trace go to the trace and the exception is rethrown.
        /// </summary>
        public static IFields getCellData1Fields()
        {
            try
            {
                IFieldsEdit fields = new FieldsClass();
                fields.AddField(Util.CreateNewField("OID", esriFieldType.esriFieldTypeOID));
                // Key values are stored as text up to 20 characters and matched as quoted strings
                // in PopulateTable.
                fields.AddField(Util.CreateNewField(KeyFieldName, esriFieldType.esriFieldTypeString, 20));
                fields.AddField(Util.CreateNewField("LandUse", esriFieldType.esriFieldTypeInteger));
                fields.AddField(Util.CreateNewField("Soil", esriFieldType.esriFieldTypeString, 10));
                fields.AddField(Util.CreateNewField("SubBasin", esriFieldType.esriFieldTypeString, 25));
                fields.AddField(Util.CreateNewField("SLSUR", esriFieldType.esriFieldTypeDouble, 8, 2));
                fields.AddField(Util.CreateNewField("LSUR", esriFieldType.esriFieldTypeDouble, 8, 2));
                fields.AddField(Util.CreateNewField("TYPE", esriFieldType.esriFieldTypeString, 25));
                // One-character flag: PopulateTable writes "N" for rows it creates, and grid edits
                // and calculator updates write "Y"; only rows holding "N" receive seed values
                // again.
                fields.AddField(Util.CreateNewField("isCustom", esriFieldType.esriFieldTypeString, 1));
                // From here on every field is matched to the seed table by name through FindField,
                // so a field only receives seed values if the seed table has a field of the same
                // name.
                fields.AddField(Util.CreateNewField("CEPSC", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("UZSN", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("NSUR", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("INTFW", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("IRC", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("LZETP", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("LZSN", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("INFILT", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("INFILD", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("DEEPFR", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("IFRAC", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("IRETSC", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("RO_OPT", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("INSUR", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("Q1", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("Q2", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("Q3", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("Q4", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("Q5", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("D1", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("D2", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("D3", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("D4", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("D5", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("C1", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("C2", esriFieldType.esriFieldTypeDouble));

                // Each block of twelve monthly fields below is followed in some groups by fraction
                // fields; all are plain doubles copied from the seed row by name.
                fields.AddField(Util.CreateNewField("BWQ_SW_TN_EMC_Jan", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_SW_TN_EMC_Feb", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_SW_TN_EMC_Mar", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_SW_TN_EMC_Apr", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_SW_TN_EMC_May", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_SW_TN_EMC_Jun", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_SW_TN_EMC_Jul", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_SW_TN_EMC_Aug", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_SW_TN_EMC_Sep", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_SW_TN_EMC_Oct", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_SW_TN_EMC_Nov", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_SW_TN_EMC_Dec", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_SW_N_Dissolved_Fraction", esriFieldType.esriFieldTypeDouble));

                fields.AddField(Util.CreateNewField("BWQ_SW_TP_EMC_Jan", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_SW_TP_EMC_Feb", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_SW_TP_EMC_MAR", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_SW_TP_EMC_Apr", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_SW_TP_EMC_May", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_SW_TP_EMC_Jun", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_SW_TP_EMC_Jul", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_SW_TP_EMC_Aug", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_SW_TP_EMC_Sep", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_SW_TP_EMC_Oct", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_SW_TP_EMC_Nov", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_SW_TP_EMC_Dec", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_SW_P_Dissolved_Fraction", esriFieldType.esriFieldTypeDouble));

                fields.AddField(Util.CreateNewField("BWQ_SW_TSS_EMC_Jan", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_SW_TSS_EMC_Feb", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_SW_TSS_EMC_MAR", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_SW_TSS_EMC_Apr", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_SW_TSS_EMC_May", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_SW_TSS_EMC_Jun", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_SW_TSS_EMC_Jul", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_SW_TSS_EMC_Aug", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_SW_TSS_EMC_Sep", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_SW_TSS_EMC_Oct", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_SW_TSS_EMC_Nov", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_SW_TSS_EMC_Dec", esriFieldType.esriFieldTypeDouble));

                fields.AddField(Util.CreateNewField("AWQ_SW_TN_EMC_Jan", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_SW_TN_EMC_Feb", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_SW_TN_EMC_Mar", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_SW_TN_EMC_Apr", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_SW_TN_EMC_May", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_SW_TN_EMC_Jun", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_SW_TN_EMC_Jul", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_SW_TN_EMC_Aug", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_SW_TN_EMC_Sep", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_SW_TN_EMC_Oct", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_SW_TN_EMC_Nov", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_SW_TN_EMC_Dec", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_SW_Amm_Frac", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_SW_Nitrate_Frac", esriFieldType.esriFieldTypeDouble));

                fields.AddField(Util.CreateNewField("AWQ_SW_TP_EMC_Jan", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_SW_TP_EMC_Feb", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_SW_TP_EMC_MAR", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_SW_TP_EMC_Apr", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_SW_TP_EMC_May", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_SW_TP_EMC_Jun", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_SW_TP_EMC_Jul", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_SW_TP_EMC_Aug", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_SW_TP_EMC_Sep", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_SW_TP_EMC_Oct", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_SW_TP_EMC_Nov", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_SW_TP_EMC_Dec", esriFieldType.esriFieldTypeDouble));

                fields.AddField(Util.CreateNewField("AWQ_SW_Inorganic_P_Frac", esriFieldType.esriFieldTypeDouble));

                fields.AddField(Util.CreateNewField("AWQ_SW_BOD_EMC_Jan", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_SW_BOD_EMC_Feb", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_SW_BOD_EMC_Mar", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_SW_BOD_EMC_Apr", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_SW_BOD_EMC_May", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_SW_BOD_EMC_Jun", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_SW_BOD_EMC_Jul", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_SW_BOD_EMC_Aug", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_SW_BOD_EMC_Sep", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_SW_BOD_EMC_Oct", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_SW_BOD_EMC_Nov", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_SW_BOD_EMC_Dec", esriFieldType.esriFieldTypeDouble));

                fields.AddField(Util.CreateNewField("AWQ_SW_Phyt_Seed", esriFieldType.esriFieldTypeDouble));

                // Further seed-driven doubles; their position after isCustom is what makes
                // PopulateTable copy them.
                fields.AddField(Util.CreateNewField("HYDCON", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AQFR_BASE", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AGWETP", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("POROSITY", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("GW_HD", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("GW_CD", esriFieldType.esriFieldTypeDouble));

                fields.AddField(Util.CreateNewField("BWQ_GW_TN_EMC_Jan", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_GW_TN_EMC_Feb", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_GW_TN_EMC_Mar", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_GW_TN_EMC_Apr", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_GW_TN_EMC_May", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_GW_TN_EMC_Jun", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_GW_TN_EMC_Jul", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_GW_TN_EMC_Aug", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_GW_TN_EMC_Sep", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_GW_TN_EMC_Oct", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_GW_TN_EMC_Nov", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_GW_TN_EMC_Dec", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_GW_N_Dissolved_Frac", esriFieldType.esriFieldTypeDouble));

                fields.AddField(Util.CreateNewField("BWQ_GW_TP_EMC_Jan", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_GW_TP_EMC_Feb", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_GW_TP_EMC_MAR", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_GW_TP_EMC_Apr", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_GW_TP_EMC_May", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_GW_TP_EMC_Jun", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_GW_TP_EMC_Jul", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_GW_TP_EMC_Aug", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_GW_TP_EMC_Sep", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_GW_TP_EMC_Oct", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_GW_TP_EMC_Nov", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_GW_TP_EMC_Dec", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("BWQ_GW_P_Dissolved_Frac", esriFieldType.esriFieldTypeDouble));

                fields.AddField(Util.CreateNewField("GW_WQ_opt", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("GW_ON_Frac", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("GW_Amm_Frac", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("GW_NItrate_Frac", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("GW_OP_Frac", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("GW_OrthoP_Frac", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("GW_DO_Frac", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("GW_BOD_Frac", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("GW_Phyt_Frac", esriFieldType.esriFieldTypeDouble));

                fields.AddField(Util.CreateNewField("AWQ_GW_TN_EMC_Jan", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_GW_TN_EMC_Feb", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_GW_TN_EMC_Mar", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_GW_TN_EMC_Apr", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_GW_TN_EMC_May", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_GW_TN_EMC_Jun", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_GW_TN_EMC_Jul", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_GW_TN_EMC_Aug", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_GW_TN_EMC_Sep", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_GW_TN_EMC_Oct", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_GW_TN_EMC_Nov", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_GW_TN_EMC_Dec", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_GW_Amm_Frac", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_GW_Nitrate_Frac", esriFieldType.esriFieldTypeDouble));

                fields.AddField(Util.CreateNewField("AWQ_GW_TP_EMC_Jan", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_GW_TP_EMC_Feb", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_GW_TP_EMC_MAR", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_GW_TP_EMC_Apr", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_GW_TP_EMC_May", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_GW_TP_EMC_Jun", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_GW_TP_EMC_Jul", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_GW_TP_EMC_Aug", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_GW_TP_EMC_Sep", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_GW_TP_EMC_Oct", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_GW_TP_EMC_Nov", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_GW_TP_EMC_Dec", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_GW_Inorganic_P_Frac", esriFieldType.esriFieldTypeDouble));

                fields.AddField(Util.CreateNewField("AWQ_GW_BOD_EMC_Jan", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_GW_BOD_EMC_Feb", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_GW_BOD_EMC_Mar", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_GW_BOD_EMC_Apr", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_GW_BOD_EMC_May", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_GW_BOD_EMC_Jun", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_GW_BOD_EMC_Jul", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_GW_BOD_EMC_Aug", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_GW_BOD_EMC_Sep", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_GW_BOD_EMC_Oct", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_GW_BOD_EMC_Nov", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AWQ_GW_BOD_EMC_Dec", esriFieldType.esriFieldTypeDouble));

                // CAN_LENGTH is also filled from the grid layer's CAN_LENGTH in PopulateTable, but
                // the seed copy runs afterwards, so for non-custom rows a CAN_LENGTH field in the
                // seed table overwrites the layer value.
                fields.AddField(Util.CreateNewField("CAN_LENGTH", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("CAN_DEPTH", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("CAN_WIDTH", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("CAN_CONDUCTANCE", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("WEIR_OR_PUMP", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("CANPMPPARM", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("PMP_UC", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("PMP_LC", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("WEIR_ELEV", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("WEIR_WIDTH", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("WEIR_COEFF", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("DN_DEC", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("DP_DEC", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("PN_SETTLING", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("PP_SETTLING", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("TSSPROD", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("TSS_SETTLING", esriFieldType.esriFieldTypeDouble));

                fields.AddField(Util.CreateNewField("KE1", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("KE2", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("FRAC_DAYLIGHT", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("GP", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("THETAGP", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("EC", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("LIS", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("KMN", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("KMP", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("K1R", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("THETA1R", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("VS4", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("KDP", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("ANC", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("K71", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("THETA71", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("K12", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("THETA12", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("KNIT", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("K2D", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("THETA2D", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("KNO3", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("FON", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("VS3", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("APC", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("K83", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("THETA83", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("KMPC", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("FOP", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("VS2", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AOC", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("VS5", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("KD", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("THETAD", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("KBOD", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("SOD", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("THETA2", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("K2", esriFieldType.esriFieldTypeDouble));

                // The fields object is returned unbound; the caller creates the table from it.
                return fields;
            }
            catch (Exception ex)
            {
                // WashGUI.GetError formats the exception; it is rethrown so the caller sees the
                // failure.
                System.Diagnostics.Trace.WriteLine("Error in frmTableEditor.getCellData1Fields: " + WashGUI.GetError(ex));
                System.Diagnostics.Trace.WriteLine(ex.StackTrace);
                System.Diagnostics.Trace.Flush();
                throw;
            }
        }

        /// <summary>
        /// Builds the schema of the second cell data table. It starts with the same nine leading
        /// fields as the first schema, so PopulateTable's index lookups for the key, LandUse, Soil,
        /// SubBasin, SLSUR, LSUR, TYPE and isCustom work unchanged on either table; every field
        /// after isCustom is again seed-driven.
        /// </summary>
        public static IFields getCellData2Fields()
        {
            try
            {
                IFieldsEdit fields = new FieldsClass();
                fields.AddField(Util.CreateNewField("OID", esriFieldType.esriFieldTypeOID));
                fields.AddField(Util.CreateNewField(KeyFieldName, esriFieldType.esriFieldTypeString, 20));
                fields.AddField(Util.CreateNewField("LandUse", esriFieldType.esriFieldTypeInteger));
                fields.AddField(Util.CreateNewField("Soil", esriFieldType.esriFieldTypeString, 10));
                fields.AddField(Util.CreateNewField("SubBasin", esriFieldType.esriFieldTypeString, 25));
                fields.AddField(Util.CreateNewField("SLSUR", esriFieldType.esriFieldTypeDouble, 8, 2));
                fields.AddField(Util.CreateNewField("LSUR", esriFieldType.esriFieldTypeDouble, 8, 2));
                fields.AddField(Util.CreateNewField("TYPE", esriFieldType.esriFieldTypeString, 25));
                fields.AddField(Util.CreateNewField("isCustom", esriFieldType.esriFieldTypeString, 1));
                fields.AddField(Util.CreateNewField("Pnd_Vol", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("Pnd_Rec", esriFieldType.esriFieldTypeDouble));
                // Area is filled from the grid layer's ResArea in PopulateTable; since it sits
                // after isCustom, a seed field named Area replaces that value for non-custom rows.
                fields.AddField(Util.CreateNewField("Area", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("V_PN", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("V_PP", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("V_TSS", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("DEC_P", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("DEC_N", esriFieldType.esriFieldTypeDouble));
                // Twelve numbered coefficient fields, copied from the seed row by exact name like
                // every other field after isCustom.
                fields.AddField(Util.CreateNewField("PAN_COEF1", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("PAN_COEF2", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("PAN_COEF3", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("PAN_COEF4", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("PAN_COEF5", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("PAN_COEF6", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("PAN_COEF7", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("PAN_COEF8", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("PAN_COEF9", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("PAN_COEF10", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("PAN_COEF11", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("PAN_COEF12", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("IRATE", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AZRI", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("MinCap", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("DR", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("S_CANAL", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("S_SH_AQ", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("S_EXT", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("SPRAY", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("SURF", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("UPPER_Z", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("LOWER_Z", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("SHALLOW", esriFieldType.esriFieldTypeDouble));

                fields.AddField(Util.CreateNewField("n_macro", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("n_micro", esriFieldType.esriFieldTypeDouble));

                // The numbered deposition groups below follow the same pattern: twelve doubles per
                // group, matched to the seed table by name.
                fields.AddField(Util.CreateNewField("N03_WETDEP1", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("N03_WETDEP2", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("N03_WETDEP3", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("N03_WETDEP4", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("N03_WETDEP5", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("N03_WETDEP6", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("N03_WETDEP7", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("N03_WETDEP8", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("N03_WETDEP9", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("N03_WETDEP10", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("N03_WETDEP11", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("N03_WETDEP12", esriFieldType.esriFieldTypeDouble));

                fields.AddField(Util.CreateNewField("N03_DRYDEP1", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("N03_DRYDEP2", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("N03_DRYDEP3", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("N03_DRYDEP4", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("N03_DRYDEP5", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("N03_DRYDEP6", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("N03_DRYDEP7", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("N03_DRYDEP8", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("N03_DRYDEP9", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("N03_DRYDEP10", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("N03_DRYDEP11", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("N03_DRYDEP12", esriFieldType.esriFieldTypeDouble));

                fields.AddField(Util.CreateNewField("AMM_WETDEP1", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AMM_WETDEP2", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AMM_WETDEP3", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AMM_WETDEP4", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AMM_WETDEP5", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AMM_WETDEP6", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AMM_WETDEP7", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AMM_WETDEP8", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AMM_WETDEP9", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AMM_WETDEP10", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AMM_WETDEP11", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AMM_WETDEP12", esriFieldType.esriFieldTypeDouble));

                fields.AddField(Util.CreateNewField("AMM_DRYDEP1", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AMM_DRYDEP2", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AMM_DRYDEP3", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AMM_DRYDEP4", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AMM_DRYDEP5", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AMM_DRYDEP6", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AMM_DRYDEP7", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AMM_DRYDEP8", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AMM_DRYDEP9", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AMM_DRYDEP10", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AMM_DRYDEP11", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("AMM_DRYDEP12", esriFieldType.esriFieldTypeDouble));

                fields.AddField(Util.CreateNewField("IP_WETDEP1", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("IP_WETDEP2", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("IP_WETDEP3", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("IP_WETDEP4", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("IP_WETDEP5", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("IP_WETDEP6", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("IP_WETDEP7", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("IP_WETDEP8", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("IP_WETDEP9", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("IP_WETDEP10", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("IP_WETDEP11", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("IP_WETDEP12", esriFieldType.esriFieldTypeDouble));

                fields.AddField(Util.CreateNewField("IP_DRYDEP1", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("IP_DRYDEP2", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("IP_DRYDEP3", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("IP_DRYDEP4", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("IP_DRYDEP5", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("IP_DRYDEP6", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("IP_DRYDEP7", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("IP_DRYDEP8", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("IP_DRYDEP9", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("IP_DRYDEP10", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("IP_DRYDEP11", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("IP_DRYDEP12", esriFieldType.esriFieldTypeDouble));

                return fields;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("Error in frmTableEditor.getCellData2Fields: " + WashGUI.GetError(ex));
                System.Diagnostics.Trace.WriteLine(ex.StackTrace);
                System.Diagnostics.Trace.Flush();
                throw;
            }
        }

        /// <summary>
        /// Fills a cell data table from the model's grid features. For each feature it finds the
        /// table row with the same key or creates one, copies the descriptive attributes from the
        /// feature, and, when the row is not custom, copies parameter values from the seed table
        /// row matching its land use and soil type. TableNum picks the seed table and the progress
        /// title. Rows are stored one at a time, so rows stored before an error stay written; any
        /// error is traced and rethrown after the progress dialog is hidden.
        /// </summary>
        public static void PopulateTable(ITable CellDataTable, int TableNum)
        {
            try
            {
                ICursor tableCursor;
                IFeatureClass GridLayer = WashGUI.ActiveModel.TheWashGrid.FeatureClass;
                // FindField returns -1 for an absent field. The table and layer names differ for
                // several pairs: LandUse comes from LULEVEL3, SLSUR from Slope, TYPE from
                // WaterSym, Area from ResArea, and LSUR is derived from GridArea.
                int idTableIndex = CellDataTable.FindField(KeyFieldName);
                int idLayerIndex = GridLayer.FindField(KeyFieldName);
                int custTableIndex = CellDataTable.FindField("isCustom");
                int lutTableIndex = CellDataTable.FindField("LandUse");
                int lutLayerIndex = GridLayer.FindField("LULEVEL3");
                int stTableIndex = CellDataTable.FindField("Soil");
                int stLayerIndex = GridLayer.FindField("Soil");
                int subTableIndex = CellDataTable.FindField("SubBasin");
                int subLayerIndex = GridLayer.FindField("SubBasin");
                int slsurTableIndex = CellDataTable.FindField("SLSUR");
                int slsurLayerIndex = GridLayer.FindField("Slope");
                int lsurTableIndex = CellDataTable.FindField("LSUR");
                int gridAreaLayerIndex = GridLayer.FindField("GridArea");
                int typeTableIndex = CellDataTable.FindField("TYPE");
                int typeLayerIndex = GridLayer.FindField("WaterSym");
                int canLengthTableIndex = CellDataTable.FindField("CAN_LENGTH");
                int canLengthLayerIndex = GridLayer.FindField("CAN_LENGTH");
                int areaTableIndex = CellDataTable.FindField("Area");
                int areaLayerIndex = GridLayer.FindField("ResArea");
                double ls;
                int lu;
                string st;

                // The progress range is the count of all features, since a null filter matches
                // every feature.
                ProgressDialogSimplified progress = new ProgressDialogSimplified();
                progress.Title = "Setting the values from Seed Table " + TableNum.ToString();
                progress.MaxRange = GridLayer.FeatureCount(null);

                int pos = 0;

                try
                {
                    bool inConfig;
                    IQueryFilter filter = new QueryFilterClass();
                    // The seed table name is built from the number, for example TableNum 2 gives
                    // "CellData_2"; a null result skips all seed copying below.
                    ITable SeedTable = Util.GetSeedTable("CellData_" + TableNum.ToString());
                    filter.WhereClause = @"Soil IS NULL AND LandUse IS NULL";
                    IRow tr, sr;

                    // A recycling cursor reuses one feature object per NextFeature call, so each
                    // feature's values are read and the object released before moving on.
                    IFeatureCursor feats = GridLayer.Search(null,true);
                    for (IFeature fet = feats.NextFeature(); fet != null; fet = feats.NextFeature())
                    {
                        // Pre-increment makes the first feature report as 1 out of the total.
                        progress.Position = ++pos;
                        progress.Message = "Processing " + pos.ToString() + " out of " + progress.MaxRange.ToString() + " cells";

                        // Defaults to true so that newly created rows receive seed values.
                        inConfig = true;
                        // Single quotes in the key are doubled for the where clause, so a key O'1
                        // becomes 'O''1'.
                        filter.WhereClause = string.Format("Row_Col = '{0}'", fet.get_Value(idLayerIndex).ToString().Replace("'", "''"));
                        // A non-recycling cursor is used because the returned row is modified and
                        // stored, not just read.
                        tableCursor = CellDataTable.Search(filter, false);

                        tr = tableCursor.NextRow();
                        if (tr != null)
                        {
                            // An existing row receives seed values only when isCustom is exactly
                            // "N"; "Y", or a null field whose text is empty, leaves its parameters
                            // untouched.
                            inConfig = tr.get_Value(custTableIndex).ToString().Equals("N");
                        }
                        else
                        {
                            // A new row gets its key and isCustom = "N" here and is written only
                            // by Store below.
                            tr = CellDataTable.CreateRow();
                            tr.set_Value(idTableIndex, fet.get_Value(idLayerIndex));
                            tr.set_Value(custTableIndex, "N");
                        }

                        // LULEVEL3 must convert to an integer; if Convert throws, the catch blocks
                        // below hide the progress dialog and the whole run stops.
                        lu = Convert.ToInt32(fet.get_Value(lutLayerIndex));

                        // Soil is upper-cased and limited to six accepted codes; anything else,
                        // including empty text, becomes "A". Example: "b/d" becomes "B/D", "X"
                        // becomes "A".
                        st = fet.get_Value(stLayerIndex).ToString().ToUpper();
                        if (st != "A" && st != "B" && st != "C" && st != "D" && st != "B/D" && st != "C/D")
                            st = "A";

                        // Land use and soil are written before the seed lookup; if no seed row
                        // matches even after rounding, the unrounded land use stays in the row.
                        tr.set_Value(lutTableIndex, lu);
                        tr.set_Value(stTableIndex, st);

                        tr.set_Value(subTableIndex, fet.get_Value(subLayerIndex));
                        tr.set_Value(typeTableIndex, fet.get_Value(typeLayerIndex));
                        tr.set_Value(slsurTableIndex, fet.get_Value(slsurLayerIndex));

                        // LSUR is the square root of the cell area, for example a GridArea of
                        // 10000 gives 100. If the area does not parse, LSUR keeps its previous
                        // value.
                        if (double.TryParse(fet.get_Value(gridAreaLayerIndex).ToString(), out ls))
                        {
                            tr.set_Value(lsurTableIndex, Math.Sqrt(ls));
                        }

                        // With the two schemas built above, only the first has CAN_LENGTH and only
                        // the second has Area, so for a given table at most one of these two
                        // copies runs.
                        if (canLengthTableIndex > 0)
                        {
                            tr.set_Value(canLengthTableIndex, fet.get_Value(canLengthLayerIndex));
                        }

                        if (areaTableIndex > 0)
                        {
                            tr.set_Value(areaTableIndex, fet.get_Value(areaLayerIndex));
                        }

                        // Seed values are applied only to non-custom rows and only when the seed
                        // table exists.
                        if (inConfig && SeedTable != null)
                        {
                            // The first lookup uses the exact land use and normalized soil code.
                            sr = GetSeedRow(lu, st, SeedTable);

                            //Try progressively rounding down if there is no match
                            if (sr == null && lu % 10 > 0)
                            {
                                // Integer division truncates the last digit: 1234 becomes 1230. If
                                // that fails and the value is still not a multiple of 100, the
                                // next step turns 1230 into 1200. A land use of 1230 skips this
                                // step and goes straight to 1200; 1200 skips both.
                                lu = lu / 10; lu = lu * 10;
                                sr = GetSeedRow(lu, st, SeedTable);
                            }

                            if (sr == null && lu % 100 > 0)
                            {
                                lu = lu / 100; lu = lu * 100;
                                sr = GetSeedRow(lu, st, SeedTable);
                            }

                            if (sr != null)
                            {
                                // The land use of the seed row actually used is written back, so
                                // the row shows 1200 rather than 1234 when the rounded value
                                // matched.
                                tr.set_Value(lutTableIndex, lu);

                                // Copies every field positioned after isCustom whose name exists
                                // in the seed table; fields the seed table lacks keep their
                                // current values.
                                for (int x = custTableIndex + 1; x < CellDataTable.Fields.FieldCount; x++)
                                {
                                    int seedIndex = SeedTable.FindField(CellDataTable.Fields.get_Field(x).Name);
                                    if (seedIndex >= 0)
                                    {
                                        tr.set_Value(x, sr.get_Value(seedIndex));
                                    }
                                }
                            }
                        }

                        try
                        {
                            // Each row is stored individually, so earlier rows remain written if a
                            // later one fails.
                            tr.Store();
                        }
                        catch
                        {
                            // If a row fails to store, the key and the map's layer names are
                            // written to the trace, the row, the feature and both cursors are
                            // released, then the exception is rethrown. This aborts the whole
                            // population run.
                            System.Diagnostics.Trace.WriteLine("Failed to Store Row...");
                            System.Diagnostics.Trace.WriteLine("Row_Col: " + fet.get_Value(idLayerIndex).ToString());

                            int val = ArcMap.Document.FocusMap.LayerCount;
                            System.Diagnostics.Trace.WriteLine("LayerCount: " + val.ToString());

                            for (int x = 0; x < val; x++)
                            {
                                System.Diagnostics.Trace.WriteLine(ArcMap.Document.FocusMap.get_Layer(x).Name);
                            }

                            Util.ReleaseComObject(tr);
                            Util.ReleaseComObject(tableCursor);
                            Util.ReleaseComObject(fet);
                            Util.ReleaseComObject(feats);
                            throw;
                        }

                        // The row, the table cursor and the recycled feature are released every
                        // iteration before the next NextFeature call.
                        Util.ReleaseComObject(tr);
                        Util.ReleaseComObject(tableCursor);
                        Util.ReleaseComObject(fet);
                    }

                    // The feature cursor is released once the loop has consumed all features.
                    Util.ReleaseComObject(feats);

                }
                catch
                {
                    // The dialog is hidden on any error before the exception moves to the outer
                    // handler.
                    progress.Hide();
                    throw;
                }

                // The success path hides the dialog here.
                progress.Hide();
            }
            catch (Exception ex)
            {
                // Traced and rethrown; callers must handle the exception themselves.
                System.Diagnostics.Trace.WriteLine("Error in frmTableEditor.PopulateTable: " + WashGUI.GetError(ex));
                System.Diagnostics.Trace.WriteLine(ex.StackTrace);
                System.Diagnostics.Trace.Flush();
                throw;
            }
        }

        /// <summary>
        /// Returns the first seed row whose LandUse and Soil match, or null when none does. The
        /// cursor is released right after the first row is read; the row comes from a non-recycling
        /// cursor, so it is a separate object that stays readable after the release.
        /// </summary>
        private static IRow GetSeedRow(int LandUse, string SoilType, ITable SeedTable)
        {
            try
            {
                IQueryFilter filter = new QueryFilterClass();

                // Example: LandUse 1230 and soil "B/D" give the clause LandUse = 1230 AND Soil =
                // 'B/D'. The soil code reaching here is one of the six normalized codes from
                // PopulateTable.
                filter.WhereClause = "LandUse = " + LandUse.ToString() + " AND Soil = '" + SoilType + "'";
                ICursor c = SeedTable.Search(filter, false);
                IRow ret = c.NextRow();

                Util.ReleaseComObject(c);

                return ret;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("Error in frmTableEditor.GetSeedRow: " + WashGUI.GetError(ex));
                System.Diagnostics.Trace.WriteLine(ex.StackTrace);
                System.Diagnostics.Trace.Flush();
                // Errors are traced and rethrown, which stops the caller's population run.
                throw;
            }
        }
        #endregion

        /// <summary>
        /// Fills the grid: one column per active field after the designer's key column, then one
        /// grid row per table row, with the row's OID kept in Tag. A column is read-only when its
        /// field is not in the editable list from GetFields(false). The IndexLinker is created from
        /// the filled grid at the end, so selection handlers can map grid indices only after this
        /// method completes.
        /// </summary>
        private void PopulateGridView()
        {
            try
            {
                int keyFieldIndex = CellDataTable.FindField(KeyFieldName);

                // The editable list excludes the descriptive fields, so those columns become
                // read-only below.
                FieldNameCollection editableFields = GetFields(false);

                //Add the Columns
                for (int x = 0; x < ActiveFields.Count; x++)
                {
                    // Columns.Add returns the new column's index; the column name and header are
                    // both the table field name, and the validation and change handlers later pass
                    // that name to FindField.
                    DataGridViewColumn c = GridView.Columns[GridView.Columns.Add(ActiveFields[x], ActiveFields[x])];
                    c.ToolTipText = ActiveFields.Keys[x];
                    // A column is read-only when looking up its key in the editable list yields
                    // null.
                    c.ReadOnly = editableFields[ActiveFields.Keys[x]] == null;
                }

                DataGridViewRow r;
                IRow tr;
                // A recycling cursor is enough here because each row's values are copied into
                // cells before the next NextRow call.
                ICursor c2 = CellDataTable.Search(null, true);
                tr = c2.NextRow();

                while (tr != null)
                {
                    // Rows.Add(1) returns the index of the single new row.
                    r = GridView.Rows[GridView.Rows.Add(1)];
                    // The OID in Tag is the link GridView_CellValueChanged and btnUpdate_Click use
                    // with GetRow, and the ID they add to table selection sets.
                    r.Tag = tr.OID;

                    // Cell 0 is the read-only key column created by the designer.
                    r.Cells[0].Value = tr.get_Value(keyFieldIndex);

                    for (int x = 0; x < ActiveFields.Count; x++)
                    {
                        // The cell position comes from the column name, so it follows the column
                        // order built above rather than the table's field order.
                        int cellIndex = GridView.Columns[ActiveFields[x]].Index;
                        int colIndex = CellDataTable.FindField(ActiveFields[x]);

                        if (colIndex < 0)
                        {
                            // A field missing from the table shows the text "Error"; the
                            // validation and change handlers skip such columns because FindField
                            // returns -1 for them.
                            r.Cells[cellIndex].Value = "Error";
                        }
                        else
                        {
                            r.Cells[cellIndex].Value = tr.get_Value(colIndex);
                        }
                    }
                    tr = c2.NextRow();
                }

                Util.ReleaseComObject(c2);

                // Only the grid side is linked here; feature and table indices are filled on
                // demand by the handlers.
                indexLinker = new IndexLinker(GridView);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("Error in frmTableEditor.PopulateGridView: " + WashGUI.GetError(ex));
                System.Diagnostics.Trace.WriteLine(ex.StackTrace);
                System.Diagnostics.Trace.Flush();
                throw;
            }
        }

        /// <summary>
        /// Cancels an edit whose text cannot be stored in the column's table field. Read-only
        /// columns, bulk updates, columns with no matching field and empty text pass unchecked;
        /// empty text is later stored as DBNull by GridView_CellValueChanged.
        /// </summary>
        private void GridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            try
            {
                if (GridView.Columns[e.ColumnIndex].ReadOnly || blnIgnoreUpdate)
                {
                    return;
                }

                int valueIndex = CellDataTable.FindField(GridView.Columns[e.ColumnIndex].Name);

                if (valueIndex < 0)
                {
                    return;
                }

                // Empty input is accepted so the user can clear a value.
                if (e.FormattedValue == null || e.FormattedValue.ToString().Length < 1)
                {
                    return;
                }

                IField f = CellDataTable.Fields.get_Field(valueIndex);
                // Example: "abc" in a double field fails TryParse and cancels the edit, keeping
                // focus in the cell; "1.5" passes. For a string field of length 10, an
                // 11-character value is rejected.
                if (!ValidForType(e.FormattedValue.ToString(), f.Type, f.Length))
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                // On an exception the edit is not cancelled, so the value goes on to
                // GridView_CellValueChanged.
                Util.ReportException("Error in frmTableEditor.GridView_CellValitating", ex);
            }
        }

        /// <summary>
        /// Writes an edited cell back to the table row whose OID is in the grid row's Tag,
        /// resolving the column to a table field by name.
        /// </summary>
        private void GridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // The key column (column 0) is never written back.
                if (e.ColumnIndex < 1 || blnIgnoreUpdate)
                    return;

                // A column whose name has no table field is ignored.
                int valueIndex = CellDataTable.FindField(GridView.Columns[e.ColumnIndex].Name);
                if (valueIndex < 0)
                {
                    return;
                }

                int oid;
                // The Tag holds the boxed OID set in PopulateGridView.
                oid = (int)GridView.Rows[e.RowIndex].Tag;

                // GetRow fetches the row by OID; a null result leaves the table untouched.
                IRow r = CellDataTable.GetRow(oid);
                if (r == null) return;

                try
                {
                    // Empty text or null becomes DBNull so the field is cleared rather than set to
                    // an empty string.
                    object val = GridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
                    if (val == null || val.ToString().Length < 1)
                    {
                        val = DBNull.Value;
                    }
                    // DBNull's text is empty, so clearing a cell whose field is already null
                    // compares equal and stores nothing. Example: a cell showing "0.5" against a
                    // stored 0.5 also compares equal.
                    object trVal = r.get_Value(valueIndex);

                    // A store, and marking the row as custom, happens only on a real change. This
                    // prevents PopulateTable from later overwriting values the user touched. A
                    // typed cell holds text, so both are compared as text.
                    if (val.ToString() != trVal.ToString())
                    {
                        r.set_Value(valueIndex, val);
                        r.set_Value(CellDataTable.FindField("isCustom"), "Y");
                        r.Store();
                    }
                }
                catch
                {
                    // Failures while setting or storing show a message here instead of reaching
                    // the outer handler.
                    MessageBox.Show("Failed to set the value");
                }
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in frmTableEditor.GridView_CellValueChanged", ex);
            }
        }

        /// <summary>
        /// Checks whether text fits a field type: strings by length only, doubles, integers and
        /// dates by TryParse under the current culture. Any other type, such as a small integer,
        /// shows a message and returns false, so GridView_CellValidating cancels the edit.
        /// </summary>
        private bool ValidForType(string value, esriFieldType valType, int length)
        {
            switch (valType)
            {
                case esriFieldType.esriFieldTypeString:
                    return value.Length <= length;
                case esriFieldType.esriFieldTypeDouble:
                    double d;
                    return double.TryParse(value, out d);
                case esriFieldType.esriFieldTypeInteger:
                    int i;
                    return int.TryParse(value, out i);
                case esriFieldType.esriFieldTypeDate:
                    DateTime t;
                    return DateTime.TryParse(value, out t);
                default:
                    MessageBox.Show("Validation Error: Unknown Type");
                    return false;
            }
        }

        #region ITableEditor Members


        /// <summary>
        /// Distinct values of one table field, computed by Util and used to offer choices for a
        /// query.
        /// </summary>
        public List<string> GetValues(string field)
        {
            return Util.GetListOfDistinctValues(CellDataTable, field);
        }

        /// <summary>
        /// Runs a where clause on the table and applies the matching rows to both the grid
        /// selection and the layer selection, according to selectType. New clears both first; And
        /// keeps only rows that were selected and also match; any other result type adds the
        /// matches to the current grid selection and the layer's existing set. Errors are reported
        /// and swallowed.
        /// </summary>
        public void ExecuteQuery(string where, esriSelectionResultEnum selectType)
        {
            try
            {
                IFeatureClass GridLayer = MyWashLayer.FeatureClass;
                // Both the feature and table sides of the linker are rebuilt so table OIDs can be
                // mapped to grid rows and feature OIDs below.
                indexLinker.PopulateFeatureIndices(GridLayer, KeyFieldName);
                indexLinker.PopulateTableIndices(CellDataTable, KeyFieldName);

                IFeatureSelection gridSel = MyWashLayer.MapLayer as IFeatureSelection;
                // The layer's current selection is the base set that matches are added to unless
                // New or And replaces it.
                ISelectionSet gridSet = gridSel.SelectionSet;

                IQueryFilter filter = new QueryFilterClass();
                filter.WhereClause = where;
                // A recycling cursor is enough because only each row's OID is read.
                ICursor cursor = CellDataTable.Search(filter, true);

                IRow row = cursor.NextRow();

                // The guard stops the row selection changes below and the final SelectionSet
                // assignment from triggering the two selection handlers.
                blnIgnoreSelect = true;
                GridView.SuspendLayout();

                // For New, the grid selection is cleared and an empty set created; the matches are
                // then selected by the else branch.
                if (selectType == esriSelectionResultEnum.esriSelectionResultNew)
                {
                    GridView.ClearSelection();
                    gridSet = GridLayer.Select(null, esriSelectionType.esriSelectionTypeIDSet, esriSelectionOption.esriSelectionOptionEmpty, null);
                }

                // Example: rows 2, 5 and 7 are selected and the query matches rows 5 and 9. Row 5
                // is found in the snapshot, removed from it and its feature added; row 9 is
                // ignored; rows 2 and 7 are left in the snapshot and deselected, so only row 5
                // stays selected in grid and map.
                if (selectType == esriSelectionResultEnum.esriSelectionResultAnd)
                {
                    List<DataGridViewRow> selectedRows = new List<DataGridViewRow>();
                    // A snapshot is taken because deselecting rows changes GridView.SelectedRows.
                    selectedRows.AddRange(GridView.SelectedRows.Cast<DataGridViewRow>());

                    // The And result starts from an empty set, so features not kept in the grid
                    // drop out of the layer selection.
                    gridSet = GridLayer.Select(null, esriSelectionType.esriSelectionTypeIDSet, esriSelectionOption.esriSelectionOptionEmpty, null);

                    while (row != null)
                    {
                        var link = indexLinker.FindByTableIndex(row.OID);

                        var r = selectedRows.FirstOrDefault(x => x.Index == link.GridIndex);
                        if (r != null)
                        {
                            selectedRows.Remove(r);
                            if(link.FeatureIndex >= 0)
                                gridSet.Add(link.FeatureIndex);
                        }

                        row = cursor.NextRow();
                    }

                    // Rows that were selected but did not match the query are deselected.
                    selectedRows.ForEach(x => x.Selected = false);
                }
                else
                {
                    while (row != null)
                    {
                        // Each matching table row is mapped to its grid row and feature; a
                        // negative index on either side skips that side only.
                        var link = indexLinker.FindByTableIndex(row.OID);

                        if (link.GridIndex >= 0)
                        {
                            var r = GridView.Rows[link.GridIndex];
                            if (r != null) r.Selected = true;
                        }

                        if (link.FeatureIndex >= 0)
                            gridSet.Add(link.FeatureIndex);

                        row = cursor.NextRow();
                    }
                }

                Util.ReleaseComObject(cursor);

                // The built set replaces the layer's selection and the view is redrawn before the
                // guard is cleared.
                gridSel.SelectionSet = gridSet;
                ArcMap.Document.ActiveView.Refresh();
                GridView.ResumeLayout();
                blnIgnoreSelect = false;


            }
            catch (Exception ex)
            {
                Util.ReportException("Error in frmTableEditor.ExecuteQuery", ex);
            }
        }

        /// <summary>
        /// Returns how many table rows match the where clause. An invalid clause makes RowCount
        /// throw; the error is traced together with the clause and rethrown so the caller can tell
        /// a bad query from one that matches zero rows.
        /// </summary>
        public int  ValidateQuery(string where)
        {
            try
            {
                IQueryFilter filter = new QueryFilterClass();
                filter.WhereClause = where;
                return CellDataTable.RowCount(filter);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("Error Validating Query - '" + where + "': " +WashGUI.GetError(ex));
                System.Diagnostics.Trace.WriteLine(ex.StackTrace);
                System.Diagnostics.Trace.Flush();
                throw;
            }
        }

        #endregion

        /// <summary>
        /// The query wizard receives this form as its table editor; its where clause and selection
        /// type are applied only when it closes with OK.
        /// </summary>
        private void btnQuery_Click(object sender, EventArgs e)
        {
            frmTableQueryWizard frm = new frmTableQueryWizard(this);
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                ExecuteQuery(frm.where, frm.selType);
            }
        }

        /// <summary>
        /// Lets the user update one editable field through the field calculator. The user picks a
        /// field; the calculator dialog opens on the table, limited to the grid's selected rows if
        /// any; an empty expression stops. With a selection, the user then chooses selected or all
        /// rows, an update cursor is opened on that scope and the expression is run. Finally every
        /// grid row is compared with its table row, changed values are copied into the cells, the
        /// row is marked custom and the number changed is shown.
        /// </summary>
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                frmListDialog frm = new frmListDialog();
                // Only editable fields are offered, so descriptive columns cannot be recalculated
                // here.
                FieldNameCollection fieldNames = GetFields(false);

                for (int i = 0; i < fieldNames.Count; i++)
                {
                    frm.ddlField.Items.Add(fieldNames[i]);
                }

                frm.lblInfo.Text = "Select which field you want to update:\n\n(Make sure that you do not chose Python as the language in the following dialog)";

                if (!(frm.ShowDialog(this) == DialogResult.OK)) return;

                // The item text is the table field name, which is also the grid column name used
                // with r.Cells[field] below.
                string field = frm.ddlField.SelectedItem.ToString();
                int fieldIndex = CellDataTable.FindField(field);

                // A field missing from the table ends the update silently.
                if (fieldIndex < 0)
                {
                    return;
                }



                //Build the SelectionSet
                ESRI.ArcGIS.GeoDatabaseUI.ICalculatorUI2 Calc = new ESRI.ArcGIS.GeoDatabaseUI.CalculatorUIClass();
                // The calculator dialog is bound to the whole table and the chosen field.
                Calc.Table = CellDataTable;
                Calc.Field = field;

                ISelectionSet2 set = null;
                // A selection set is built only when whole grid rows are selected; otherwise the
                // calculator works on every row.
                if (GridView.SelectedRows.Count > 0)
                {
                    set = CellDataTable.Select(null, esriSelectionType.esriSelectionTypeIDSet, esriSelectionOption.esriSelectionOptionEmpty, null) as ISelectionSet2;
                    for (int i = 0; i < GridView.SelectedRows.Count; i++)
                    {
                        DataGridViewRow r = GridView.SelectedRows[i];
                        // The row Tag holds the table OID, which is the ID the selection set
                        // expects.
                        set.Add((int)r.Tag);
                    }
                    Calc.SelectionSet = set;
                }

                Calc.DoModal(ArcMap.Application.hWnd);

                // A cancelled dialog or blank expression ends the update without changing any row.
                if (string.IsNullOrWhiteSpace(Calc.Expression)) return;

                ESRI.ArcGIS.GeoDatabaseUI.ICalculator calculator = new ESRI.ArcGIS.GeoDatabaseUI.CalculatorClass();

                // The same list dialog is reused for a second choice; index 0 means selected rows,
                // and choosing index 1 drops the set so the whole table is updated.
                if (set != null)
                {
                    frm.ddlField.Items.Clear();
                    frm.lblInfo.Text = string.Format("Do you want to apply the following change to all rows or only the selected rows?\n\n[{0}] = {1}",field, Calc.Expression);
                    frm.ddlField.Items.Add("Selected Rows");
                    frm.ddlField.Items.Add("All Rows");
                    frm.ddlField.SelectedIndex = 0;

                    
                    if (!(frm.ShowDialog(this) == DialogResult.OK)) return;

                    if (frm.ddlField.SelectedIndex == 1)
                        set = null;
                }

                ICursor cur;

                // The update cursor covers either the whole table or only the OIDs in the
                // selection set.
                if (set == null)
                {
                    cur = CellDataTable.Update(null, true);
                }
                else
                {
                    set.Update(null, true, out cur);
                }

                // The calculator runs the dialog's pre-expression and expression over the cursor
                // for the chosen field.
                calculator.Cursor = cur;
                calculator.Field = field;
                calculator.PreExpression = Calc.PreExpression;
                calculator.Expression = Calc.Expression;

                try
                {
                    // On failure the error is traced and shown, the cursor released and the method
                    // returns before the grid is refreshed.
                    calculator.Calculate();
                }
                catch (Exception calEx)
                {
                    System.Diagnostics.Trace.WriteLine("Error running Calculate in frmTableEditor.btnUpdate_Click: " + WashGUI.GetError(calEx));
                    System.Diagnostics.Trace.WriteLine(calEx.StackTrace);
                    System.Diagnostics.Trace.Flush();

                    MessageBox.Show(string.Format("Error when updating records: {0}\n\nMake sure that you did not chose Python as the language", calEx.ToString()));

                    Util.ReleaseComObject(cur);
                    return;
                }

                // The cursor is released before the rows are read back one by one below.
                Util.ReleaseComObject(cur);
                IRow r2;
                int updated = 0;

                using (ProgressDialogSimplified pr = new ProgressDialogSimplified())
                {
                    pr.CancelEnabled = false;
                    pr.Message = "Checking for updated data.";
                    pr.MaxRange = GridView.Rows.Count;
                    pr.Show();

                    // Suppresses GridView_CellValueChanged for the cell assignments below; the
                    // reset after the catch runs on both the normal and the error path.
                    blnIgnoreUpdate = true;

                    int idx = CellDataTable.FindField("isCustom");

                    for (int i = 0; i < GridView.Rows.Count; i++)
                    {
                        // Position runs from 0 to Count - 1 across the loop.
                        pr.Position = i;

                        DataGridViewRow r = GridView.Rows[i];
                        // One GetRow call per grid row, so the check takes time in proportion to
                        // the grid size.
                        r2 = CellDataTable.GetRow((int)r.Tag);

                        object val = r2.get_Value(fieldIndex);
                        // Values are compared as text. Example: a cell showing "1" and a
                        // calculated value of 2 differ, so the cell is set to 2, the row is marked
                        // custom and counted; unchanged rows are left alone and not counted.
                        if (r.Cells[field].Value.ToString() != val.ToString())
                        {
                            r.Cells[field].Value = val;
                            // Marking the row custom keeps PopulateTable from overwriting the
                            // calculated value with seed data later.
                            r2.set_Value(idx, "Y");
                            r2.Store();

                            updated++;
                        }
                    }
                }
                // The count covers only rows whose value actually changed.
                MessageBox.Show(string.Format("Updated {0} Rows", updated));
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in frmTableEditor.btnUpdate_Click", ex);
            }
            blnIgnoreUpdate = false;
        }

        /// <summary>
        /// Shows the coefficient panel, which the designer hides, filled with the model's current
        /// value; until this is called the Validating handler below does nothing.
        /// </summary>
        public void ShowGlobalCoef()
        {
            txtGlobalCoef.Text = WashGUI.ActiveModel.GlobalPanCoef.ToString();
            pnlGlobalCoef.Visible = true;
        }

        /// <summary>
        /// Saves the coefficient text to the model when the panel is shown. Text that parses, such
        /// as "1.25", is stored and the model is written to XML at once; text such as "abc" turns
        /// the box red and leaves the model unchanged. e.Cancel is not set, so focus can still
        /// leave the box.
        /// </summary>
        private void txtGlobalCoef_Validating(object sender, CancelEventArgs e)
        {
            txtGlobalCoef.BackColor = SystemColors.Window;

            if (pnlGlobalCoef.Visible)
            {
                double d;
                if (double.TryParse(txtGlobalCoef.Text, out d))
                {
                    WashGUI.ActiveModel.GlobalPanCoef = d;
                    WashGUI.ActiveModel.WriteToXML();
                }
                else
                {
                    txtGlobalCoef.BackColor = Color.Red;
                }
            }
        }

        /// <summary>
        /// Selects every feature on the layer and every grid cell. The guard keeps both selection
        /// handlers from reacting while the two sides are set separately.
        /// </summary>
        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            blnIgnoreSelect = true;
            IFeatureSelection sel = (IFeatureSelection)MyWashLayer.MapLayer;
            // A null filter with a New result selects all features of the layer.
            sel.SelectFeatures(null, esriSelectionResultEnum.esriSelectionResultNew, false);
            GridView.SelectAll();
            ArcMap.Document.ActiveView.Refresh();
            blnIgnoreSelect = false;
        }

        /// <summary>
        /// Makes the grid layer the only selectable feature layer and hands control to ArcMap's
        /// select features tool; selections made with the tool reach the grid through
        /// ESRI_SelectionChanged.
        /// </summary>
        private void btnSelectByTool_Click(object sender, EventArgs e)
        {
            //let's ArcMap do all the work by exposing the function through the menu system
            ESRI.ArcGIS.Framework.ICommandItem item = ArcMap.Application.Document.CommandBars.Find(
                ThisAddIn.ToUID("esriArcMapUI.SelectFeaturesTool"), false, false);

            // Nothing changes when the tool command cannot be found.
            if (item == null) return;

            IMap map = ArcMap.Document.FocusMap;
            IFeatureLayer fl;

            // Every feature layer in the focus map is made non-selectable, including the grid
            // layer, which is made selectable again right after.
            for (int i = 0; i < map.LayerCount; i++)
            {
                fl = map.get_Layer(i) as IFeatureLayer;
                if (fl != null) fl.Selectable = false;
            }

            MyWashLayer.MapLayer.Selectable = true;

            // Making the command the current tool activates it; the selection then happens through
            // user interaction in the map.
            ArcMap.Application.CurrentTool = item;
        }
    }
}
