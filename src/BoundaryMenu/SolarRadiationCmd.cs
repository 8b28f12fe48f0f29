/*
 * Lets the user choose the solar radiation data file applied to all cells. The current name is
 * read from the first row of the model-wide parameters table and shown in a file dialog. It is
 * saved back to that row only when the dialog returns OK.
 */
using System;
using WashGUI_ArcMap10.Forms;
using ESRI.ArcGIS.Desktop.AddIns;
using ESRI.ArcGIS.Geodatabase;
namespace WashGUI_ArcMap10.BoundaryMenu
{
    /// <summary>
    /// Enter the Solar Radiation Filename
    /// </summary>
    public class SolarRadiationCmd : Button
    {
        public SolarRadiationCmd()
        {
        }

        protected override void OnClick()
        {
            try
            {
                var dialog = new frmFileDialog();
                dialog.Text = "Solar Radiation";
                dialog.LabelText = "Provide the name of the file containing solar radiation data that will be applied to all cells.";
                dialog.BrowseDialogText = "Locate Solar Radiation Data File";

                ITable modelWideTable = Util.GetWashModelTable(WashTable.ModelWide_Parameters);

                // A null filter returns every row, but only the first is used. When the table is
                // empty, a new row is created so the value can still be stored.
                IRow row1 = modelWideTable.Search(null, false).NextRow();
                if (row1 == null)
                {
                    row1 = modelWideTable.CreateRow();
                }
                dialog.FileName = row1.get_Value(modelWideTable.FindField("SolarRadiation_File")).ToString();
                if (dialog.ShowDialog(WashGUI.ArcMapParent) == System.Windows.Forms.DialogResult.OK)
                {
                    row1.set_Value(modelWideTable.FindField("SolarRadiation_File"), dialog.FileName);
                    // Store writes the change, and Cancel skips it.
                    row1.Store();
                }
            }
            catch (Exception exc)
            {
                Util.ReportException("Error in SolarRadiationCmd", exc);
            }
        }

        protected override void OnUpdate()
        {
            // ArcMap polls OnUpdate, so the button is usable only while a model is active.
            Enabled = WashGUI.IsModelActive;
        }
    }
}
