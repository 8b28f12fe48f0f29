/*
 * Shows every row of the reservoir layer's attribute table in an editable grid, and keeps the grid
 * selection and the ArcMap feature selection in step. The constructor builds columns from the
 * given field collection and fills the grid through a table cursor. It then builds an IndexLinker
 * over the grid and subscribes to the layer's selection event, which is removed again on closing.
 * The flag blnIgnoreSelect stops the grid and map selection handlers from triggering each other.
 * The flag blnIgnoreUpdate stops the cell handlers from writing back while a bulk update refreshes
 * the grid. Edits reach the table either cell by cell or through the field calculator, and each
 * row the form writes gets isCustom set to "Y".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.GeoDatabaseUI;
using ESRI.ArcGIS.Controls;
using ESRI.ArcGIS.Carto;

namespace WashGUI_ArcMap10.Forms
{
    /// <summary>
    /// The query wizard is handed this form as its ITableEditor, and calls back into GetFields,
    /// GetValues, ValidateQuery and ExecuteQuery.
    /// </summary>
    public class frmReservoirTableEditor : Form, ITableEditor
    {
        /// <summary>
        /// The key field is shown read-only in grid column 0 (dgResID) and is passed to IndexLinker
        /// to match grid rows with features.
        /// </summary>
        public const string KeyFieldName = "RES_ID";
        /// <summary>
        /// The same delegate instance is attached in the constructor and detached in
        /// frmReservoirTableEditor_FormClosing.
        /// </summary>
        public IFeatureLayerSelectionEvents_FeatureLayerSelectionChangedEventHandler ESRI_Handler;
        
        /// <summary>
        /// The indexed value is used both as the grid column name and as the table field name
        /// passed to FindField; Keys[i] supplies the column tooltip and the editable lookup.
        /// </summary>
        private FieldNameCollection ActiveFields;    //A list of the fields that can currently be update

        /// <summary>
        /// This is the layer's feature class viewed as a plain ITable, so Search, GetRow, Update
        /// and RowCount can be called on it.
        /// </summary>
        private ITable ReservoirDataTable;

        /// <summary>
        /// True while one selection handler is pushing its selection to the other side, so the
        /// echoed event returns at once instead of looping.
        /// </summary>
        private bool blnIgnoreSelect;
        /// <summary>
        /// True during the bulk refresh in btnUpdate_Click, so cell assignments there skip
        /// validation and per-cell write-back.
        /// </summary>
        private bool blnIgnoreUpdate;

        /// <summary>
        /// Created only after the grid is filled; it links grid row indices to feature OIDs and is
        /// refreshed before each selection sync.
        /// </summary>
        private IndexLinker indexLinker;

        private IContainer components;
        private DataGridView GridView;
        private Button btnQuery;
        private Button btnUpdate;
        private DataGridViewTextBoxColumn dgResID;
        private Button btnSelectAll;
        private Button btnSelectByTool;

        /// <summary>
        /// InitializeComponent must run first so GridView exists, and PopulateGridView must run
        /// before the event is attached so indexLinker exists when a map selection arrives.
        /// </summary>
        public frmReservoirTableEditor(FieldNameCollection fields)
        {
            InitializeComponent();
            ActiveFields = fields;
            ReservoirDataTable = (ITable)MyWashLayer.FeatureClass;
            PopulateGridView();

            //Detached again in frmReservoirTableEditor_FormClosing
            ESRI_Handler = new IFeatureLayerSelectionEvents_FeatureLayerSelectionChangedEventHandler(ESRI_SelectionChanged);
            IFeatureLayerSelectionEvents_Event Handler = (IFeatureLayerSelectionEvents_Event)MyWashLayer.MapLayer;
            Handler.FeatureLayerSelectionChanged += ESRI_Handler;
        }

        #region "Properties"
        /// <summary>
        /// Returns nice looking display names for the known field list.
        /// </summary>
        /// <param name="AllFields">Do we want the non-updatable fields</param>
        /// <returns>A collection of field names and alaias names with the alias keys and the real names as values with the alias names</returns>
        public FieldNameCollection GetFields(bool AllFields)
        {
            // Example: with ActiveFields holding two fields plus isCustom, true returns RES_ID and
            // all three, while false returns the two without isCustom.
            FieldNameCollection NameList = new FieldNameCollection();

            if (AllFields)
            {
                NameList.Add(KeyFieldName, KeyFieldName);
                NameList.Add(ActiveFields);
            }
            else
            {
                NameList.Add(ActiveFields);
                // Removing isCustom here also makes its grid column read-only, because
                // PopulateGridView marks read-only any column whose key is missing from this set.
                NameList.Remove("isCustom");    //Remove is custom, not an appropriate field to allow query to see
            }

            return NameList;
        }
   
        /// <summary>
        /// The layer is looked up in the active model on every access rather than cached.
        /// </summary>
        protected WashLayer MyWashLayer
        {
            get
            {
                return WashGUI.ActiveModel.Layers[WashLayerType.Reservoirs];
            }
        }
        #endregion

        //Fires when the a user chooses another record in the grid
        private void GridView_SelectionChanged(object sender, EventArgs e)
        {
            // The flag is set before the map selection changes, so the
            // FeatureLayerSelectionChanged event this raises is ignored by ESRI_SelectionChanged.
            if (blnIgnoreSelect) return;
            blnIgnoreSelect = true;

            try
            {
                IFeatureClass fc = MyWashLayer.FeatureClass;

                //looking up oid from primarykey
                indexLinker.PopulateFeatureIndices(fc, KeyFieldName);  
          
                DataGridViewRow r;
                int fid;

                // An empty ID-set selection on the feature class, which receives the OIDs of the
                // chosen grid rows.
                ISelectionSet ss = fc.Select(null, esriSelectionType.esriSelectionTypeIDSet, esriSelectionOption.esriSelectionOptionEmpty,null);
                IQueryFilter qf = new QueryFilterClass();

                // Whole selected rows take priority; when only a cell is selected, the current
                // row's feature is selected instead.
                if (GridView.SelectedRows.Count > 0)
                {
                    for (int i = 0; i < GridView.SelectedRows.Count; i++)
                    {
                        r = GridView.SelectedRows[i];
                        // A negative FeatureIndex means no feature matches this row, so the row is
                        // skipped.
                        fid = indexLinker.FindByGridIndex(r.Index).FeatureIndex;
                        if (fid >= 0)
                            ss.Add(fid);
                    }
                }                
                else if (GridView.CurrentRow != null)
                {
                    fid = indexLinker.FindByGridIndex(GridView.CurrentRow.Index).FeatureIndex;
                    if (fid >= 0)
                        ss.Add(fid);
                }

                IFeatureSelection fSel = (IFeatureSelection)MyWashLayer.MapLayer;
                // Replaces the layer's whole selection instead of adding to it, so the map shows
                // exactly the grid's rows.
                fSel.SelectionSet = ss;

                ArcMap.Document.ActiveView.Refresh();
            }
            catch (Exception Exc)
            {
                Util.ReportException("Error in frmReservoirTableEditor.GridView_SelectionChanged",Exc);
            }

            // The flag is reset after the catch, so an error does not leave selection syncing
            // switched off.
            blnIgnoreSelect = false;
        }


        /// <summary>
        /// Handles the selection changed event for the reservoir layer in ArcMap
        /// </summary>
        public void ESRI_SelectionChanged()
        {
            // Set before ClearSelection and the row selections below, because those raise
            // GridView.SelectionChanged, which must not push the selection back to the map.
            if (blnIgnoreSelect) return;
            blnIgnoreSelect = true;
            // Layout is suspended while many rows may be selected one at a time.
            GridView.SuspendLayout();

            try
            {
                // The grid is cleared first so that afterwards it holds only the map's selected
                // features.
                GridView.ClearSelection();

                indexLinker.PopulateFeatureIndices(MyWashLayer.FeatureClass, KeyFieldName);

                IFeatureSelection fSel = (IFeatureSelection)MyWashLayer.MapLayer;
                // This early return skips the statements at the end of the method, so layout and
                // the flag are restored here as well.
                if (fSel.SelectionSet == null)
                {
                    GridView.ResumeLayout();
                    blnIgnoreSelect = false;
                    return;
                }

                IEnumIDs ids = fSel.SelectionSet.IDs;
                int gridIndex;
                // IEnumIDs.Next returns -1 once the IDs are used up, which ends the loop.
                int fid = ids.Next();
                while (fid >= 0)
                {
                    // A negative GridIndex means the selected feature has no grid row.
                    gridIndex = indexLinker.FindByFeatureIndex(fid).GridIndex;
                    if (gridIndex >= 0)
                    {
                        DataGridViewRow r = GridView.Rows[gridIndex];
                        if (r != null) r.Selected = true;
                    }
                    fid = ids.Next();
                }
            }
            catch (Exception Exc)
            {
                Util.ReportException("Error in frmReservoirTableEditor.ESRI_SelectionChanged",Exc);
            }

            GridView.ResumeLayout();
            blnIgnoreSelect = false;
        }

        //Event that fires when form is closing
        private void frmReservoirTableEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            //wishing that C# wasn't deliberately making it harder to work with ESRI events
            IFeatureLayerSelectionEvents_Event Handler = (IFeatureLayerSelectionEvents_Event)MyWashLayer.MapLayer;
            // Detaches the handler attached in the constructor, so the layer stops calling into a
            // closed form.
            Handler.FeatureLayerSelectionChanged -= ESRI_Handler;
        }

        private void PopulateGridView()
        {
            try
            {
                // Column 0 (dgResID) is filled from this field index, separately from the
                // ActiveFields columns.
                int Index = ReservoirDataTable.FindField(KeyFieldName);

                FieldNameCollection editableFields = GetFields(false);
                for (int i = 0; i < ActiveFields.Count; i++)
                {
                    // Columns.Add(name, header) returns the new column's index, and both the name
                    // and the header come from the field name.
                    DataGridViewColumn NewCol = GridView.Columns[GridView.Columns.Add(ActiveFields[i], ActiveFields[i])];
                    NewCol.ToolTipText = ActiveFields.Keys[i];
                    // A column is editable only when its key is in the editable set, so isCustom
                    // stays read-only.
                    NewCol.ReadOnly = editableFields[ActiveFields.Keys[i]]==null;
                }

                DataGridViewRow NewRow;

                // A recycling cursor over all rows; each row's values are copied into cells before
                // NextRow, so reusing the row object is harmless.
                ICursor cursor = ReservoirDataTable.Search(null, true);
                IRow row = cursor.NextRow();
                while (row != null)
                {
                    // Rows.Add(1) returns the index of the added row.
                    NewRow = GridView.Rows[GridView.Rows.Add(1)];
                    // The OID stored in Tag is what cell edits, the calculator selection set and
                    // the bulk refresh use to find the table row.
                    NewRow.Tag = row.OID;   //OID
                    NewRow.Cells[0].Value = row.get_Value(Index);
                
                    for (int i = 0; i < ActiveFields.Count; i++) 
                    {
                        int ColIndex=GridView.Columns[ActiveFields[i]].Index;
                        int TableIndex = ReservoirDataTable.FindField(ActiveFields[i]);
                        // A field listed in ActiveFields but missing from the table shows the text
                        // "Error" instead of a value.
                        if (TableIndex < 0) { NewRow.Cells[ColIndex].Value = "Error"; continue; }
                        NewRow.Cells[ColIndex].Value = row.get_Value(TableIndex);
                    }

                    row = cursor.NextRow();
                }
                // The cursor is released once reading ends, so it does not keep its hold on the
                // table.
                Util.ReleaseComObject(cursor);
                // Built only after every row exists, so that its indices cover the whole grid.
                indexLinker = new IndexLinker(GridView);
            }
            catch (Exception Exc)
            {
                Util.ReportException("Error in frmReservoirTableEditor.PopulateGridView", Exc);
            }
        }

        private void GridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            try
            {
                // Read-only cells and values written by the bulk refresh are not checked.
                if (GridView.Columns[e.ColumnIndex].ReadOnly || blnIgnoreUpdate)
                {
                    return;
                }

                int fieldIndex = ReservoirDataTable.FindField(GridView.Columns[e.ColumnIndex].Name);
                if (fieldIndex < 0)
                {
                    return;
                }

                // Empty text always passes; GridView_CellValueChanged stores it as DBNull.
                if (e.FormattedValue == null || e.FormattedValue.ToString().Length < 1)
                {
                    return;
                }

                IField targetField = ReservoirDataTable.Fields.get_Field(fieldIndex);
                // Cancelling keeps the cell in edit mode until the text fits the field type.
                if (!ValidForType(e.FormattedValue.ToString(), targetField.Type, targetField.Length))
                {
                    e.Cancel = true;
                }
            }
            catch (Exception Exc)
            {
                Util.ReportException("Error in frmReservoirTableEditor.GridView_CellValidating", Exc);
            }
        }

        //naive attempt at per cell editing
        private void GridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Column 0 is the read-only key column, and bulk refresh writes must not be stored
                // again.
                if (e.ColumnIndex < 1 || blnIgnoreUpdate)
                {
                    return;
                }

                int fieldIndex = ReservoirDataTable.FindField(GridView.Columns[e.ColumnIndex].Name);
                if (fieldIndex < 0)
                {
                    return;
                }

                // Tag holds the OID set in PopulateGridView.
                int oid = (int)GridView.Rows[e.RowIndex].Tag;

                IRow singleRow = ReservoirDataTable.GetRow(oid);
                if (singleRow == null)
                {
                    return;
                }

                try
                {
                    object newValue = GridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
                    if (newValue == null || newValue.ToString().Length < 1)
                    {
                        newValue = DBNull.Value;
                    }

                    // Example: a stored double 5.0 and a typed "5" both give "5" as text, so
                    // nothing is written; a cleared cell on a null field gives "" on both sides
                    // and is also skipped.
                    object originalValue = singleRow.get_Value(fieldIndex);
                    // The row is written only when the value differs as text from the stored
                    // one (a typed cell holds text). Only then is isCustom set to "Y".
                    if (newValue.ToString() != originalValue.ToString())
                    {
                        singleRow.set_Value(fieldIndex, newValue);
                        singleRow.set_Value(ReservoirDataTable.FindField("isCustom"), "Y");    //tells users this row has been customized for standalone use
                        singleRow.Store();
                    }
                }
                catch
                {
                    // The exception is rethrown so the outer catch still reports it after the
                    // message.
                    MessageBox.Show("Failed to set the value");
                    throw;
                }
            }
            catch (Exception Exc)
            {
                Util.ReportException("Error in frmReservoirTableEditor.GridView_CellValueChanged", Exc);
            }
        }

        /// <summary>
        /// Checks text against the table field type, so bad input is rejected in CellValidating
        /// before any write. TryParse uses the current culture.
        /// </summary>
        private bool ValidForType(string value, esriFieldType valType, int length)
        {
            switch (valType)
            {
                case esriFieldType.esriFieldTypeString:
                    // Example: with a field length of 10, an 11-character string fails.
                    return (value.Length <= length);

                case esriFieldType.esriFieldTypeDouble:
                    Double dVal;
                    return Double.TryParse(value, out dVal);

                case esriFieldType.esriFieldTypeInteger:
                    int iVal;
                    return int.TryParse(value, out iVal);

                case esriFieldType.esriFieldTypeDate:
                    DateTime dtVal;
                    return DateTime.TryParse(value, out dtVal);

                // Any other field type, such as SmallInteger or Single, shows this message and
                // fails validation.
                default: MessageBox.Show("Validation Error: Unknown Type"); return false;
            }
        }

        public List<string> GetValues(string field)
        {
            // Supplies distinct values of a field for the query wizard.
            return Util.GetListOfDistinctValues(ReservoirDataTable,field);
        }

        public void ExecuteQuery(string where, esriSelectionResultEnum selectType)
        {
            try
            {
                IQueryFilter QF = new QueryFilterClass();
                QF.WhereClause = where;

                IFeatureSelection fSel = (IFeatureSelection)MyWashLayer.MapLayer;
                // selectType decides how the result combines with the current selection, and false
                // selects all matches rather than just one.
                fSel.SelectFeatures(QF, selectType, false);
            }
            catch (Exception Exc)
            {
                Util.ReportException("Error in frmReservoirTableEditor.ExecuteQuery",Exc);
            }
        }

        //Returns a number > 0 if there are records found
        public int ValidateQuery(string where)
        {
            try
            {
                IQueryFilter QF = new QueryFilterClass();
                QF.WhereClause = where;
                // A count of 0 means the where clause is valid but matches no rows.
                return ReservoirDataTable.RowCount(QF);
            }
            catch (Exception Exc)
            {
                System.Diagnostics.Trace.WriteLine("Error Validating Query: " + WashGUI.GetError(Exc));
                System.Diagnostics.Trace.WriteLine(Exc.StackTrace);
                System.Diagnostics.Trace.Flush();
                // Rethrown after tracing so the caller learns that the where clause is invalid.
                throw;
            }
        }

        //When the query button is clicked, run the query wizard
        private void btnQuery_Click(object sender, EventArgs e)
        {
            // The wizard gets this form so it can read fields and values and test its query before
            // it closes.
            frmTableQueryWizard QueryWizard = new frmTableQueryWizard(this);

            if (QueryWizard.ShowDialog(this) == DialogResult.OK)
            {
                ExecuteQuery(QueryWizard.where, QueryWizard.selType);
            }
        }

        //Handler for update button
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                //Update the reservoir layer's table

                //Ask the user which field they want to update.  This returns a value from the table's field array
                frmListDialog dlg=new frmListDialog();
                // Only editable fields are offered, so isCustom cannot be chosen for calculation.
                FieldNameCollection editableFields = GetFields(false);
                for (int i = 0; i < editableFields.Count; i++) { dlg.ddlField.Items.Add(editableFields[i]); }
                dlg.lblInfo.Text = "Select which field you want to update:\n\n(Make sure that you do not chose Python as the language in the following dialog)";
 
                // Cancelling the field choice ends the update before any table change.
                if (dlg.ShowDialog(this) != DialogResult.OK) { return; }
                
                string fieldName = dlg.ddlField.SelectedItem.ToString();

                int arrIndTable = ReservoirDataTable.FindField(fieldName);
                if (arrIndTable < 0) { return; }
                int arrIndGrid = GridView.Columns[fieldName].Index;
                if (arrIndGrid < 0) { return; }

                //Display the field calculator dialog
                ICalculatorUI2 calcUI = new CalculatorUIClass();
                calcUI.Table = ReservoirDataTable;
                calcUI.Field = fieldName;

                // This stays null when no whole grid rows are selected, and then the calculation
                // covers the whole table.
                ISelectionSet2 selSet=null;
                if (GridView.SelectedRows.Count > 0)
                {
                    selSet = (ISelectionSet2)ReservoirDataTable.Select(null, esriSelectionType.esriSelectionTypeIDSet, esriSelectionOption.esriSelectionOptionEmpty, null);
               
                    for (int i = 0; i < GridView.SelectedRows.Count; i++)
                    {
                        //GridView.SelectedRows[i] - 0 indexed
                        DataGridViewRow r = GridView.SelectedRows[i];
                        // Tag holds the OID, so the selection set names the same table rows as the
                        // selected grid rows.
                        selSet.Add((int)r.Tag);
                    }

                    calcUI.SelectionSet = selSet;
                }

                calcUI.DoModal(ArcMap.Application.hWnd);
                // An empty expression is treated as cancelling the calculator.
                if (string.IsNullOrWhiteSpace(calcUI.Expression))
                    return;

                ICalculator calc = new CalculatorClass();

                //Ask whether the change applies to the selected rows only or to the whole table
                if (selSet != null)
                {
                    dlg.ddlField.Items.Clear();
                    dlg.lblInfo.Text = string.Format("Do you want to apply the following change to all rows or only the selected rows?\n\n[{0}] = {1}", fieldName, calcUI.Expression);
                    dlg.ddlField.Items.Add("Selected Rows");
                    dlg.ddlField.Items.Add("All Rows");
                    dlg.ddlField.SelectedIndex = 0;

                    if (dlg.ShowDialog(this) != DialogResult.OK) { return; }
                    // Choosing "All Rows" drops the selection set, so the table-wide update cursor
                    // below is used.
                    if (dlg.ddlField.SelectedIndex == 1) selSet = null;
                }

                ICursor updateCursor;
                // The update cursor spans either the whole table or only the selected OIDs;
                // Calculate writes through it.
                if (selSet == null)
                    updateCursor = ReservoirDataTable.Update(null, true);
                else
                    selSet.Update(null, true, out updateCursor);

                calc.Cursor = updateCursor;
                calc.Field = fieldName;
                calc.PreExpression = calcUI.PreExpression;
                calc.Expression = calcUI.Expression;

                try
                {
                    calc.Calculate();
                }
                catch (Exception CalcExc)
                {
                    System.Diagnostics.Trace.WriteLine("Error running Calculate in frmReservoirTableEditor.btnUpdate_Click: " + WashGUI.GetError(CalcExc));
                    System.Diagnostics.Trace.WriteLine(CalcExc.StackTrace);
                    System.Diagnostics.Trace.Flush();
                    MessageBox.Show(string.Format("Error when updating records: {0}\n\nMake sure that you did not chose Python as the language", CalcExc.ToString()));
                    // The cursor is released on failure too before returning.
                    Util.ReleaseComObject(updateCursor);
                    return;
                }

                Util.ReleaseComObject(updateCursor);

                //Update the grid with the updated table
                blnIgnoreUpdate = true;
                int updateCount = 0;
                using (ProgressDialogSimplified progress = new ProgressDialogSimplified())
                {
                    progress.CancelEnabled = false;
                    progress.Message = "Checking for updated data.";
                    progress.MaxRange = GridView.Rows.Count;
                    progress.Show();

                    // Set before cells are assigned below, so GridView_CellValueChanged does not
                    // write each value back to the table.
                    blnIgnoreUpdate = true;

                    IRow newRowData;
                    int isCustomIndex = ReservoirDataTable.FindField("isCustom");   
                    // Each grid row is re-read by OID and compared as text, and only changed rows
                    // get the new value and an isCustom mark. Example: if 3 of 10 rows get new
                    // values, updateCount is 3.
                    for (int i = 0; i < GridView.Rows.Count; i++)
                    {
                        progress.Position = i;
                        DataGridViewRow gridRow = GridView.Rows[i];
                        newRowData = ReservoirDataTable.GetRow((int)gridRow.Tag);
                 
                        object newValue = newRowData.get_Value(arrIndTable);
                        if (gridRow.Cells[fieldName].Value.ToString() != newValue.ToString())
                        {
                            gridRow.Cells[fieldName].Value = newValue;

                            newRowData.set_Value(isCustomIndex, "Y");    //tells users this row has been customized for standalone use
                            newRowData.Store();

                            updateCount++;
                        }
                    }
                }

                MessageBox.Show(string.Format("Updated {0} Rows", updateCount));
            }
            catch (Exception Exc)
            {
                Util.ReportException("Error in frmReservoirTableEditor.btnUpdate_Click", Exc);
            }

            // Reset after the catch, so later cell edits are written again even if the update
            // failed.
            blnIgnoreUpdate = false;
        }

        //Selects all rows in both the attribute editor and map
        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            // While set, the GridView.SelectionChanged events raised by SelectAll return without
            // touching the map.
            blnIgnoreSelect = true; //prevent the selection change events from firing

            IFeatureSelection fSel = (IFeatureSelection)MyWashLayer.MapLayer;
            //Clear any current selection
            fSel.SelectFeatures(null, esriSelectionResultEnum.esriSelectionResultNew, false);

            // Selects every grid row in one call while selection syncing is off.
            GridView.SelectAll();

            ArcMap.Document.ActiveView.Refresh();

            // Selection syncing resumes only after both the map and the grid have been changed.
            blnIgnoreSelect = false;
        }

        private void btnSelectByTool_Click(object sender, EventArgs e)
        {
            // Looks up ArcMap's select features tool by its UID; nothing happens if it is not
            // found.
            ICommandItem SelectTool=ArcMap.Application.Document.CommandBars.Find(ThisAddIn.ToUID("esriArcMapUI.SelectFeaturesTool"), false, false);
            if(SelectTool==null) return;
        
            IMap focusMap=ArcMap.Document.FocusMap;
            IFeatureLayer fl;

            // Every feature layer in the focus map is made unselectable, so that the tool selects
            // only reservoirs.
            for (int i = 0; i < focusMap.LayerCount; i++)
            {
                fl = focusMap.get_Layer(i) as IFeatureLayer;
                if (fl != null) fl.Selectable=false;
            }

            // The reservoir layer is made selectable again after the loop; the other layers stay
            // unselectable once the tool is active.
            MyWashLayer.MapLayer.Selectable = true;

            ArcMap.Application.CurrentTool = SelectTool;
        }

        /// <summary>
        /// Disposes the designer components container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the grid with dgResID as column 0 before PopulateGridView appends the field
        /// columns. Adding and deleting rows is disabled, so grid rows stay one-to-one with the
        /// loaded table rows, and the grid, button and closing handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.GridView = new System.Windows.Forms.DataGridView();
            this.dgResID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnQuery = new System.Windows.Forms.Button();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.btnSelectByTool = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.GridView)).BeginInit();
            this.SuspendLayout();
            // 
            // GridView
            // 
            this.GridView.AllowUserToAddRows = false;
            this.GridView.AllowUserToDeleteRows = false;
            this.GridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgResID});
            this.GridView.Location = new System.Drawing.Point(12, 12);
            this.GridView.Name = "GridView";
            this.GridView.RowHeadersWidth = 30;
            this.GridView.Size = new System.Drawing.Size(510, 209);
            this.GridView.TabIndex = 0;
            this.GridView.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.GridView_CellValidating);
            this.GridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.GridView_CellValueChanged);
            this.GridView.SelectionChanged += new System.EventHandler(this.GridView_SelectionChanged);
            // 
            // dgResID
            // 
            this.dgResID.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dgResID.HeaderText = "RES_ID";
            this.dgResID.Name = "dgResID";
            this.dgResID.ReadOnly = true;
            this.dgResID.ToolTipText = "Reservoir ID";
            this.dgResID.Width = 60;
            // 
            // btnQuery
            // 
            this.btnQuery.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnQuery.Location = new System.Drawing.Point(274, 227);
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Size = new System.Drawing.Size(137, 23);
            this.btnQuery.TabIndex = 1;
            this.btnQuery.Text = "Select By Attributes";
            this.btnQuery.UseVisualStyleBackColor = true;
            this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
            // 
            // btnUpdate
            // 
            this.btnUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUpdate.Location = new System.Drawing.Point(100, 227);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(75, 23);
            this.btnUpdate.TabIndex = 2;
            this.btnUpdate.Text = "Update";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectAll.Location = new System.Drawing.Point(181, 227);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(87, 23);
            this.btnSelectAll.TabIndex = 6;
            this.btnSelectAll.Text = "Select All";
            this.btnSelectAll.UseVisualStyleBackColor = true;
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // btnSelectByTool
            // 
            this.btnSelectByTool.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectByTool.Location = new System.Drawing.Point(417, 227);
            this.btnSelectByTool.Name = "btnSelectByTool";
            this.btnSelectByTool.Size = new System.Drawing.Size(105, 23);
            this.btnSelectByTool.TabIndex = 7;
            this.btnSelectByTool.Text = "Select By Tool";
            this.btnSelectByTool.UseVisualStyleBackColor = true;
            this.btnSelectByTool.Click += new System.EventHandler(this.btnSelectByTool_Click);
            // 
            // frmReservoirTableEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(534, 262);
            this.Controls.Add(this.btnSelectByTool);
            this.Controls.Add(this.btnSelectAll);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.btnQuery);
            this.Controls.Add(this.GridView);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmReservoirTableEditor";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Reservoir Properties";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmReservoirTableEditor_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.GridView)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
