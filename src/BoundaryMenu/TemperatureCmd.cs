/*
 * Records which file holds the surface water temperature data used for every cell. The name lives
 * in the Temperature_File field of the single row read from the model-wide parameters table. The
 * dialog starts with the stored name, and the row is stored only after OK.
 */
using System;
using WashGUI_ArcMap10.Forms;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Desktop.AddIns;

namespace WashGUI_ArcMap10.BoundaryMenu
{
    /// <summary>
    /// Enter the surface water temperature filename
    /// </summary>
    public class TemperatureCmd : Button
    {
        public TemperatureCmd()
        {
        }

        protected override void OnClick()
        {
            try
            {
                var dialog = new frmFileDialog();
                dialog.Text = "Surface Water Temperature";
                dialog.LabelText = "Provide the name of the file containing temperature data that will be applied to all cells.";
                dialog.BrowseDialogText = "Locate Temperature Data File";

                ITable modelWideTable = Util.GetWashModelTable(WashTable.ModelWide_Parameters);

                // Only the first row of the table is read, and an empty table gets a new row here
                // so the field can be filled.
                IRow row1 = modelWideTable.Search(null, false).NextRow();
                if (row1 == null)
                {
                    row1 = modelWideTable.CreateRow();
                }
                dialog.FileName = row1.get_Value(modelWideTable.FindField("Temperature_File")).ToString();

                if (dialog.ShowDialog(WashGUI.ArcMapParent) == System.Windows.Forms.DialogResult.OK)
                {
                    row1.set_Value(modelWideTable.FindField("Temperature_File"), dialog.FileName);
                    row1.Store();
                }
            }
            catch (Exception exc)
            {
                Util.ReportException("Error in TemperatureCmd", exc);
            }
        }

        protected override void OnUpdate()
        {
            // The button is enabled only while a model is active, so the table lookup has a model
            // to read from.
            Enabled = WashGUI.IsModelActive;
        }
    }
}
