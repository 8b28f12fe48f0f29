using System;
using System.Diagnostics;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;

namespace WashGUI_ArcMap10.LayersMenu
{
    /// <summary>
    /// Opens the flow line editor, and sets the IsActive flag of flow lines for the grid.
    /// </summary>
    public class FlowLinesCmd : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        public FlowLinesCmd()
        {
        }

        /// <summary>
        /// Sets IsActive ("Y" or "N") on the flow line of the cell rowCol ("row-col"), or on every
        /// flow line when rowCol is null. Does nothing when the model has no flow lines, or only
        /// old ones without an IsActive field.
        /// </summary>
        public static void SetIsActive(string rowCol, string value)
        {
            try
            {
                if (!WashGUI.IsModelActive || !WashGUI.ActiveModel.Layers.Contains(WashLayerType.FlowLines))
                    return;

                ITable table = (ITable)WashGUI.ActiveModel.Layers[WashLayerType.FlowLines].FeatureClass;
                int idx = table.FindField("IsActive");
                if (idx < 0)
                    return;

                // The cell's flow line is found by comparing Row_Col here, not in a where clause.
                int rowColIdx = table.FindField("Row_Col");
                ICursor cursor = table.Search(null, false);
                for (IRow row = cursor.NextRow(); row != null; row = cursor.NextRow())
                {
                    if (rowCol == null || row.get_Value(rowColIdx).ToString() == rowCol)
                    {
                        row.set_Value(idx, value);
                        row.Store();
                    }
                }
                Util.ReleaseComObject(cursor);
            }
            catch (Exception exc)
            {
                Trace.WriteLine("Error in FlowLinesCmd.SetIsActive: " + WashGUI.GetError(exc));
                Trace.WriteLine(exc.StackTrace);
                Trace.Flush();
                throw;
            }
        }

        protected override void OnClick()
        {
            try
            {
                // Only one form may use the draw tool at a time.
                if (SimpleDrawTool.ActiveUser != null && !(SimpleDrawTool.ActiveUser is Forms.frmEditFlowLines))
                {
                    MessageBox.Show("You can not edit the Flow Lines while the '" + SimpleDrawTool.ActiveUser.Text + "' form is in use.");
                    return;
                }

                Forms.frmEditFlowLines frm = Forms.frmEditFlowLines.Singleton;
                if (frm.Visible)
                    frm.Activate();
                else
                    frm.Show(WashGUI.ArcMapParent);
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in FlowLinesCmd", ex);
            }
        }

        protected override void OnUpdate()
        {
            Enabled = WashGUI.IsModelActive && WashGUI.ActiveModel.Layers.Contains(WashLayerType.FlowLines);
        }
    }
}
