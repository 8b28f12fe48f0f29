/*
 * Shows every reach feature in an editable grid and keeps the grid's row selection and the map
 * layer's feature selection in step in both directions. The constructor builds columns and rows
 * from the reach feature class and then listens for layer selection events, which closing the form
 * detaches again. Grid selection changes are pushed to the layer in GridView_SelectionChanged, and
 * layer changes are pulled into the grid in ESRI_SelectionChanged, with blnIgnoreSelect stopping
 * each from re-triggering the other. Cell edits are checked against the field type and written
 * back record by record with isCustom flagged, while btnUpdate_Click runs a field calculator and
 * then copies the changed values into the grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.GeoDatabaseUI;
using ESRI.ArcGIS.CatalogUI;
using ESRI.ArcGIS.esriSystem;

namespace WashGUI_ArcMap10.Forms
{
    public partial class frmReachTableEditor : Form, ITableEditor
    {
        /// <summary>
        /// Key column; its values fill grid column 0, the designer's read-only SEG_ID column, so
        /// every active-field column sits at index 1 or above.
        /// </summary>
        public const string KeyFieldName = "SEG_ID";

        /// <summary>
        /// Held in a field so frmReachTableEditor_FormClosing can remove the same handler instance
        /// the constructor added to the layer.
        /// </summary>
        public IFeatureLayerSelectionEvents_FeatureLayerSelectionChangedEventHandler ESRI_Handler;

        /// <summary>
        /// Fields shown besides the key; the positional indexer gives each grid column's name and
        /// header, and Keys gives its tooltip text.
        /// </summary>
        private FieldNameCollection ActiveFields;

        /// <summary>
        /// The reach feature class viewed as a table, so a record's OID is also its feature ID in
        /// the layer.
        /// </summary>
        private ITable ReachDataTable;

        /// <summary>
        /// Set while one side of the selection sync is writing to the other; both sync handlers
        /// return at once when it is set, so a grid change that alters the layer selection does not
        /// bounce back into the grid, and the reverse.
        /// </summary>
        bool blnIgnoreSelect = false;
        /// <summary>
        /// Set while btnUpdate_Click copies calculated values into cells, so the validating and
        /// value-changed handlers skip those writes instead of storing them a second time.
        /// </summary>
        bool blnIgnoreUpdate = false;

        /// <summary>
        /// Maps grid row indices to feature IDs and back; it is built from the filled grid at the
        /// end of PopulateGridView and its feature side is refreshed before each lookup.
        /// </summary>
        IndexLinker indexLinker;

        public frmReachTableEditor(FieldNameCollection fields)
        {
            InitializeComponent();

            ActiveFields = fields;

            ReachDataTable = (ITable)MyWashLayer.FeatureClass;

            // Population has to follow the ReachDataTable assignment, which it reads, and precede
            // the event subscription, because indexLinker, needed by ESRI_SelectionChanged, exists
            // only once population finishes.
            PopulateGridView();

            // Unsubscribed again in frmReachTableEditor_FormClosing.
            ESRI_Handler = new IFeatureLayerSelectionEvents_FeatureLayerSelectionChangedEventHandler(ESRI_SelectionChanged);

            IFeatureLayerSelectionEvents_Event evt;

            evt = (IFeatureLayerSelectionEvents_Event)MyWashLayer.MapLayer;

            evt.FeatureLayerSelectionChanged += ESRI_Handler;
        }

        /// <summary>
        /// Get the collection of fields
        /// </summary>
        /// <param name="AllFields"></param>
        /// <returns></returns>
        public FieldNameCollection GetFields(bool AllFields)
        {
            // With AllFields the key field comes first, followed by the active fields; without it,
            // the active fields minus isCustom, which is the set PopulateGridView treats as
            // editable and btnUpdate_Click offers for calculation.
            FieldNameCollection flds = new FieldNameCollection();

            if (AllFields)
            {
                flds.Add(KeyFieldName, KeyFieldName);
                flds.Add(ActiveFields);
            }
            else
            {
                flds.Add(ActiveFields);
                flds.Remove("isCustom");
            }

            return flds;
        }

        /// <summary>
        /// Get the reaches in the map
        /// </summary>
        protected WashLayer MyWashLayer
        {
            // Looked up from the active model on every access rather than cached, so it follows
            // whichever model is active at that moment.
            get
            {
                return WashGUI.ActiveModel.Layers[WashLayerType.Reaches];
            }
        }

        /// <summary>
        /// Pushes the grid's selected rows to the layer as a new selection set, replacing whatever
        /// the layer had selected before.
        /// </summary>
        private void GridView_SelectionChanged(object sender, EventArgs e)
        {
            if (blnIgnoreSelect)
                return;

            blnIgnoreSelect = true;

            try
            {
                IFeatureClass MapData;

                MapData = MyWashLayer.FeatureClass;

                // Feature indices are repopulated before each lookup so the grid-to-feature
                // mapping matches the feature class as it stands now.
                indexLinker.PopulateFeatureIndices(MapData, KeyFieldName);

                DataGridViewRow dgRow;
                int id;

                // A null filter with the Empty option yields an empty ID set on the feature class,
                // which is then filled with one feature ID per selected grid row.
                ISelectionSet selSet = MapData.Select(
                    null, esriSelectionType.esriSelectionTypeIDSet, esriSelectionOption.esriSelectionOptionEmpty, null);

                if (GridView.SelectedRows.Count > 0)
                {
                    for (int i = 0; i < GridView.SelectedRows.Count; i++)
                    {
                        dgRow = GridView.SelectedRows[i];

                        id = indexLinker.FindByGridIndex(dgRow.Index).FeatureIndex;

                        // A negative feature index means the row has no matching feature, so it is
                        // left out of the selection.
                        if (id >= 0)
                            selSet.Add(id);
                    }
                }
                else if (GridView.CurrentRow != null)
                {
                    // With no whole rows selected, the row holding the current cell stands in, so
                    // clicking a single cell still selects that reach on the map.
                    id = indexLinker.FindByGridIndex(GridView.CurrentRow.Index).FeatureIndex;

                    if (id >= 0)
                        selSet.Add(id);
                }

                IFeatureSelection featSel;

                featSel = MyWashLayer.MapLayer as IFeatureSelection;

                // Replacing the selection set raises the layer's selection event;
                // ESRI_SelectionChanged returns early on it because the flag is still set.
                featSel.SelectionSet = selSet;

                ArcMap.Document.ActiveView.Refresh();
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in frmReachTableEditor.GridView_SelectionChanged", ex);
            }

            // Reached after success and after a reported exception alike, since the catch does not
            // rethrow.
            blnIgnoreSelect = false;
        }

        /// <summary>
        /// Mirrors the layer's selected features into the grid: clears the grid selection, then
        /// selects the grid row of each selected feature ID.
        /// </summary>
        public void ESRI_SelectionChanged()
        {
            if (blnIgnoreSelect)
                return;

            blnIgnoreSelect = true;

            this.GridView.SuspendLayout();

            try
            {
                //clear the current selection.
                GridView.ClearSelection();

                indexLinker.PopulateFeatureIndices(MyWashLayer.FeatureClass, KeyFieldName);

                IFeatureSelection featSel;

                featSel = MyWashLayer.MapLayer as IFeatureSelection;

                // This early return bypasses the cleanup at the end of the method, so it repeats
                // the layout resume and the flag reset itself.
                if (featSel.SelectionSet == null)
                {
                    this.GridView.ResumeLayout();

                    blnIgnoreSelect = false;

                    return;
                }

                IEnumIDs enumIds;

                int rowID;

                enumIds = featSel.SelectionSet.IDs;

                // Next returns -1 once the IDs are exhausted, which ends the loop; an empty
                // selection set leaves the grid with no rows selected.
                int fid = enumIds.Next();

                while (fid >= 0)
                {
                    rowID = indexLinker.FindByFeatureIndex(fid).GridIndex;

                    if (rowID >= 0)
                    {
                        DataGridViewRow row;

                        row = GridView.Rows[rowID];

                        // Setting Selected raises GridView_SelectionChanged, which returns early
                        // while the flag is set.
                        if (row != null)
                            row.Selected = true;
                    }

                    fid = enumIds.Next();
                }
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in frmReachTableEditor.ESRI_SelectionChanged", ex);
            }

            this.GridView.ResumeLayout();

            blnIgnoreSelect = false;
        }

        /// <summary>
        /// Detaches the handler added by the constructor, so the layer stops calling into the
        /// closed form.
        /// </summary>
        private void frmReachTableEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            IFeatureLayerSelectionEvents_Event evt;

            evt = (IFeatureLayerSelectionEvents_Event)MyWashLayer.MapLayer;

            evt.FeatureLayerSelectionChanged -= ESRI_Handler;
        }

        /// <summary>
        /// Display the data in the grid
        /// </summary>
        private void PopulateGridView()
        {
            // Builds one column per active field and one row per table record; the SEG_ID column
            // already exists from the designer.
            try
            {
                int keyFieldIndex = ReachDataTable.FindField(KeyFieldName);

                //Populate the data grid with the data

                FieldNameCollection editableFlds = GetFields(false);

                DataGridViewColumn col;

                for (int i = 0; i < ActiveFields.Count; i++)
                {
                    // Adding by name makes each column reachable as GridView.Columns[fieldName],
                    // and the edit handlers pass that same column name to FindField.
                    col = GridView.Columns[GridView.Columns.Add(ActiveFields[i], ActiveFields[i])];

                    col.ToolTipText = ActiveFields.Keys[i];

                    // A column is read-only when its key is missing from the editable set, so
                    // isCustom, removed by GetFields(false), cannot be typed into.
                    col.ReadOnly = editableFlds[ActiveFields.Keys[i]] == null;
                }

                DataGridViewRow dgRow;

                // A null filter returns every record; with a recycling cursor the row object is
                // reused, so values are copied into cells before the next NextRow call.
                ICursor cursor = ReachDataTable.Search(null, true);

                IRow row = cursor.NextRow();

                while (row != null)
                {
                    dgRow = GridView.Rows[GridView.Rows.Add(1)];

                    // The OID kept in the tag lets edits and updates fetch the record again via
                    // GetRow, whatever the row's position in the grid.
                    dgRow.Tag = row.OID;

                    dgRow.Cells[0].Value = row.get_Value(keyFieldIndex);

                    for (int i = 0; i < ActiveFields.Count; i++)
                    {
                        int columnIndex = GridView.Columns[ActiveFields[i]].Index;

                        int modelFieldIndex = ReachDataTable.FindField(ActiveFields[i]);

                        // An active field absent from the table shows the text Error in every row
                        // instead of stopping population; the edit handlers later skip such
                        // columns because FindField fails for them too.
                        if (modelFieldIndex < 0)
                        {
                            dgRow.Cells[columnIndex].Value = "Error";
                        }
                        else
                        {
                            dgRow.Cells[columnIndex].Value = row.get_Value(modelFieldIndex);
                        }
                    }

                    row = cursor.NextRow();
                }

                Util.ReleaseComObject(cursor);

                indexLinker = new IndexLinker(GridView);
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in frmReachTableEditor.PopulateGridView", ex);
            }
        }

        /// <summary>
        /// Rejects typed text that does not fit the field's type, keeping the cell in edit mode;
        /// read-only columns, fields missing from the table, empty text and update-driven writes
        /// pass without checks.
        /// </summary>
        private void GridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            try
            {
                if (GridView.Columns[e.ColumnIndex].ReadOnly || blnIgnoreUpdate)
                {
                    return;
                }

                int fieldIndex = ReachDataTable.FindField(GridView.Columns[e.ColumnIndex].Name);

                if (fieldIndex < 0)
                {
                    return;
                }

                // Empty text is let through here and becomes DBNull in GridView_CellValueChanged.
                if (e.FormattedValue == null || e.FormattedValue.ToString().Length < 1)
                {
                    return;
                }

                IField fld;

                fld = ReachDataTable.Fields.get_Field(fieldIndex);

                // For example, typing 3.5 into an integer field fails int.TryParse and the edit is
                // cancelled.
                if (!ValidForType(e.FormattedValue.ToString(), fld.Type, fld.Length))
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in frmReachTableEditor.GridView_CellValidating", ex);
            }
        }

        /// <summary>
        /// Writes an edited cell back to its record and marks the record as customised by setting
        /// isCustom to Y.
        /// </summary>
        private void GridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // The key column (column 0) is never written back.
                if (e.ColumnIndex < 1 || blnIgnoreUpdate)
                {
                    return;
                }

                int fieldIndex = ReachDataTable.FindField(GridView.Columns[e.ColumnIndex].Name);

                if (fieldIndex < 0)
                {
                    return;
                }

                int oid = (int) GridView.Rows[e.RowIndex].Tag;
                
                IRow row = ReachDataTable.GetRow(oid);

                if (row == null)
                {
                    return;
                }

                try
                {
                    object newVal = GridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;

                    // A blank cell is stored as a null; DBNull prints as empty text, so clearing a
                    // cell whose field is already null triggers no store.
                    if (newVal == null || newVal.ToString().Length < 1)
                        newVal = DBNull.Value;

                    object existVal = row.get_Value(fieldIndex);

                    // The store and the isCustom flag happen only when the value actually differs
                    // from what the table holds. A typed cell holds text, so both are compared as
                    // text.
                    if (newVal.ToString() != existVal.ToString())
                    {
                        row.set_Value(fieldIndex, newVal);
                        row.set_Value(ReachDataTable.FindField("isCustom"), "Y");
                        row.Store();
                    }
                }
                catch
                {
                    // The message is shown and the exception rethrown to the outer handler, which
                    // reports it.
                    MessageBox.Show("Failed to set the value");

                    throw;
                }
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in frmReachTableEditor.GridView_CellValueChanged", ex);
            }
        }

        /// <summary>
        /// Returns whether text can be stored in a field of the given type; for strings only the
        /// length is checked, so with length 10 an eleven-character value fails, and any type not
        /// listed is rejected after a message box.
        /// </summary>
        private bool ValidForType(string value, esriFieldType valType, int length)
        {
            switch (valType)
            {
                case esriFieldType.esriFieldTypeString:
                    return value.Length <= length;
                case esriFieldType.esriFieldTypeDouble:
                    double dVal;
                    return double.TryParse(value, out dVal);
                case esriFieldType.esriFieldTypeInteger:
                    int iVal;
                    return int.TryParse(value, out iVal);
                case esriFieldType.esriFieldTypeDate:
                    DateTime dtVal;
                    return DateTime.TryParse(value, out dtVal);
                default:
                    MessageBox.Show("Validation Error: Unknown Type");
                    return false;
            }
        }

        /// <summary>
        /// Get the distinct set of values from a field in the database.
        /// </summary>
        /// <param name="field"></param>
        /// <returns></returns>
        public List<string> GetValues(string field)
        {
            // Part of the ITableEditor contract; the distinct values come entirely from Util.
            return Util.GetListOfDistinctValues(ReachDataTable, field);
        }

        /// <summary>
        /// Query the database and select the appropriate records
        /// </summary>
        /// <param name="where">The where clause for the query</param>
        public void ExecuteQuery(string where, esriSelectionResultEnum selectType)
        {
            try
            {
                IQueryFilter qf = new QueryFilterClass();

                qf.WhereClause = where;

                IFeatureSelection featSel;

                featSel = MyWashLayer.MapLayer as IFeatureSelection;

                // selectType decides how the query result combines with the current selection; the
                // resulting selection event updates the grid through ESRI_SelectionChanged.
                featSel.SelectFeatures(qf, selectType, false);

                ArcMap.Document.ActiveView.Refresh();
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in frmReachTableEditor.ExecuteQuery", ex); 
            }
        }

        /// <summary>
        /// Count the records in the database that match the query
        /// </summary>
        /// <param name="where">The where clause for the query</param>
        public int ValidateQuery(string where)
        {
            try
            {
                IQueryFilter qf = new QueryFilterClass();

                qf.WhereClause = where;

                // Counts matching records without selecting anything.
                return ReachDataTable.RowCount(qf);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Error Validating Query: " + WashGUI.GetError(ex));
                Trace.WriteLine(ex.StackTrace);
                Trace.Flush();
                // Unlike the other handlers this one rethrows, so the caller receives an invalid
                // where clause as an exception.
                throw;
            }
        }

        private void btnQuery_Click(object sender, EventArgs e)
        {
            // The wizard receives this form as its table editor and hands back the where clause
            // and selection type it built.
            frmTableQueryWizard dlg = new frmTableQueryWizard(this);

            if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                ExecuteQuery(dlg.where, dlg.selType);
            }
        }

        /// <summary>
        /// Runs the field calculator on one editable field, then copies every changed value into
        /// the grid and flags those records.
        /// </summary>
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                frmListDialog dlg = new frmListDialog();

                // Only editable fields are offered, so neither the key nor isCustom can be
                // calculated here.
                FieldNameCollection editableFlds = GetFields(false);

                for (int i = 0; i < editableFlds.Count; i++)
                {
                    dlg.ddlField.Items.Add(editableFlds[i]);
                }

                dlg.lblInfo.Text = "Select which field you want to update:\n\n" +
                    "(Make sure that you do not chose Python as the language in the following dialog)";

                if (dlg.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
                    return;

                string fldName = dlg.ddlField.SelectedItem.ToString();
                
                int fldIndex = ReachDataTable.FindField(fldName);

                if (fldIndex < 0)
                    return;

                int columnIndex = GridView.Columns[fldName].Index;

                if (columnIndex < 0)
                    return;

                ICalculatorUI2 calcUI = new CalculatorUIClass();

                calcUI.Table = ReachDataTable;
                calcUI.Field = fldName;

                // Stays null unless grid rows are selected; null later means the calculation
                // covers the whole table.
                ISelectionSet2 selSet = null;

                //if there are selected rows see if they only want to update those rows
                if (GridView.SelectedRows.Count > 0)
                {
                    selSet = ReachDataTable.Select(
                        null, esriSelectionType.esriSelectionTypeIDSet, esriSelectionOption.esriSelectionOptionEmpty, null) as ISelectionSet2;

                    for (int i = 0; i < GridView.SelectedRows.Count; i++)
                    {
                        DataGridViewRow drRow;
                        drRow = GridView.SelectedRows[i];

                        // Each selected row's tag is its OID, which serves directly as the ID in
                        // the selection set.
                        selSet.Add((int)drRow.Tag);
                    }

                    calcUI.SelectionSet = selSet;
                }

                calcUI.DoModal(ArcMap.Application.hWnd);

                if (string.IsNullOrWhiteSpace(calcUI.Expression)) return;

                ICalculator calc;
                calc = new CalculatorClass();

                // The same list dialog is reused to ask whether to limit the change to the
                // selection; picking All Rows, at index 1, drops the selection set.
                if (selSet != null)
                {
                    dlg.ddlField.Items.Clear();

                    dlg.lblInfo.Text = string.Format(
                        "Do you want to apply the following change to all rows or only the selected rows?\n\n[{0}] = {1}",
                        fldName, calcUI.Expression);

                    dlg.ddlField.Items.Add("Selected Rows");
                    dlg.ddlField.Items.Add("All Rows");

                    dlg.ddlField.SelectedIndex = 0;

                    if (dlg.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
                        return;

                    if (dlg.ddlField.SelectedIndex == 1)
                        selSet = null;
                }

                ICursor updCursor;

                // The update cursor spans either the whole table or only the IDs in the selection
                // set.
                if (selSet == null)
                {
                    updCursor = ReachDataTable.Update(null, true);
                }
                else
                {
                    selSet.Update(null, true, out updCursor);
                }

                calc.Cursor = updCursor;

                calc.Field = fldName;
                calc.PreExpression = calcUI.PreExpression;
                calc.Expression = calcUI.Expression;

                try
                {
                    // On failure the cursor is released and the method returns before any grid row
                    // is synced, leaving the flag untouched.
                    calc.Calculate();
                }
                catch (Exception ex2)
                {
                    Trace.WriteLine("Error running Calculate in frmReachTableEditor.btnUpdate_Click: " + WashGUI.GetError(ex2));
                    Trace.WriteLine(ex2.StackTrace);
                    Trace.Flush();
                    MessageBox.Show(string.Format("Error when updating records: {0}\n\nMake sure that you did not chose Python as the language", WashGUI.GetError(ex2)));
                    Util.ReleaseComObject(updCursor);
                    return;
                }

                Util.ReleaseComObject(updCursor);

                // From here on, cell writes must not be stored again by GridView_CellValueChanged.
                blnIgnoreUpdate = true;

                int cnt = 0;

                using(ProgressDialogSimplified dlg2 = new ProgressDialogSimplified())
                {
                    dlg2.CancelEnabled = false;

                    dlg2.Message = "Checking for updated data.";
                    dlg2.MaxRange = GridView.Rows.Count;

                    dlg2.Show();

                    blnIgnoreUpdate = true;

                    IRow row;

                    int modCustId = ReachDataTable.FindField("isCustom");

                    // Every grid row is re-read and compared as text with its cell; a differing
                    // cell is overwritten with the stored value, its record is flagged isCustom
                    // and the count grows. For example, if the calculation set three selected rows
                    // to 5 and one already showed 5, the count is 2.
                    for (int i = 0; i < GridView.Rows.Count; i++)
                    {
                        dlg2.Position = i;

                        DataGridViewRow dgRow;

                        dgRow = GridView.Rows[i];

                        row = ReachDataTable.GetRow((int)dgRow.Tag);

                        object existVal = row.get_Value(fldIndex);

                        if (dgRow.Cells[fldName].Value.ToString() != existVal.ToString())
                        {
                            dgRow.Cells[fldName].Value = existVal;
                            row.set_Value(modCustId, "Y");
                            row.Store();
                            cnt++;
                        }
                    }
                }

                MessageBox.Show(string.Format("Updated {0} Rows", cnt));
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in frmReachTableEditor.btnUpdate_Click", ex);
            }

            // Reset even after a reported exception, since the catch does not rethrow.
            blnIgnoreUpdate = false;
        }

        /// <summary>
        /// Selects every feature and every grid row; each side is set directly here, so the flag
        /// keeps both resulting selection events from syncing again.
        /// </summary>
        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            blnIgnoreSelect = true;

            IFeatureSelection featSel;

            featSel = (IFeatureSelection)MyWashLayer.MapLayer;

            featSel.SelectFeatures(null, esriSelectionResultEnum.esriSelectionResultNew, false);

            GridView.SelectAll();

            ArcMap.Document.ActiveView.Refresh();

            blnIgnoreSelect = false;
        }

        /// <summary>
        /// Activates the ArcMap select features tool with only the reach layer selectable, so map
        /// clicks pick reaches only; the resulting layer selection reaches the grid through
        /// ESRI_SelectionChanged.
        /// </summary>
        private void btnSelectByTool_Click(object sender, EventArgs e)
        {
            ICommandItem selectTool;

            selectTool = ArcMap.Application.Document.CommandBars.Find(ThisAddIn.ToUID("esriArcMapUI.SelectFeaturesTool"), false, false);

            // Without the tool on any command bar, nothing is changed.
            if (selectTool == null)
                return;

            IMap map;

            map = ArcMap.Document.FocusMap;

            IFeatureLayer aLayer;

            // Every feature layer in the focus map is made unselectable first, and the reach layer
            // is switched back on afterwards.
            for (int i = 0; i < map.LayerCount; i++)
            {
                aLayer = map.get_Layer(i) as IFeatureLayer;

                if (aLayer != null)
                    aLayer.Selectable = false;
            }

            MyWashLayer.MapLayer.Selectable = true;

            ArcMap.Application.CurrentTool = selectTool;
        }
    }
}
