/*
 * A toolbar button for choosing the model's transport option. It fills a list dialog with the
 * options and preselects the one stored in the first row of the model-wide parameters table. When
 * the user confirms, it writes the choice back to that same row. The button is enabled only while
 * a model is active.
 */
namespace WashGUI_ArcMap10.SimulationMenu
{
    using System;
    using System.Diagnostics;
    using System.Windows.Forms;
    using ESRI.ArcGIS.Framework;
    using ESRI.ArcGIS.ArcMapUI;
    using ESRI.ArcGIS.Catalog;
    using ESRI.ArcGIS.CatalogUI;
    using ESRI.ArcGIS.GeoDatabaseUI;
    using ESRI.ArcGIS.Geodatabase;
    using ESRI.ArcGIS.Geometry;
    using ESRI.ArcGIS.Carto;
    using ESRI.ArcGIS.Display;
    using ESRI.ArcGIS.Controls;
    using ESRI.ArcGIS.Desktop.AddIns;

    public class TransportOptionCmd : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        public TransportOptionCmd()
        {
        }

        protected override void OnClick()
        {
            try
            {
                Forms.frmListDialog listDialog = new Forms.frmListDialog();
                listDialog.lblInfo.Text = "Select the Transport Option for the Model.";
                listDialog.Text = "Transport Option";
                listDialog.ddlField.Items.Add("None - Hydrology And Hydrodynamic Only");
                listDialog.ddlField.Items.Add("Basic");
                listDialog.ddlField.Items.Add("Advanced: Single Layer");
                listDialog.ddlField.Items.Add("Advanced: Multiple Layers");
                listDialog.ddlField.Items.Add("Toxic");
                // Index 0 is the default, and it stays selected when the stored value matches none
                // of the cases below.
                listDialog.ddlField.SelectedIndex = 0;

                ITable modelWideParamsTable = Util.GetWashModelTable(WashTable.ModelWide_Parameters);
                int toIndex = modelWideParamsTable.FindField("TransportOption");
                ICursor parameterCursor = modelWideParamsTable.Search(null, false);
                IRow parameterRow = parameterCursor.NextRow();
                // The cursor is released right after the first row is read. That row is kept,
                // edited and stored later, and any other rows are ignored.
                Util.ReleaseComObject(parameterCursor);

                if (parameterRow == null)
                {
                    Trace.WriteLine("There are no rows in the ModelWideParameters table!");
                    Trace.Flush();
                    return;
                }

                // Maps the stored text to a list index. Both "Advanced" and "Advanced: Single
                // Layer" select index 2.
                switch (parameterRow.get_Value(toIndex).ToString())
                {
                    case "None":
                        listDialog.ddlField.SelectedIndex = 0;
                        break;
                    case "Basic":
                        listDialog.ddlField.SelectedIndex = 1;
                        break;
                    case "Advanced":
                        listDialog.ddlField.SelectedIndex = 2;
                        break;
                    case "Advanced: Single Layer":
                        listDialog.ddlField.SelectedIndex = 2;
                        break;
                    case "Advanced: Multiple Layers":
                        listDialog.ddlField.SelectedIndex = 3;
                        break;
                    case "Toxic":
                        listDialog.ddlField.SelectedIndex = 4;
                        break;
                }

                if (listDialog.ShowDialog(WashGUI.ArcMapParent) == DialogResult.OK)
                {
                    // The first item is stored as the short text "None", which the switch above
                    // maps back to index 0. The other items are stored as their display text,
                    // which matches their own switch cases, so every choice round-trips.
                    if (listDialog.ddlField.SelectedIndex == 0)
                    {
                        parameterRow.set_Value(toIndex, "None");
                    }
                    else
                    {
                        parameterRow.set_Value(toIndex, listDialog.ddlField.SelectedItem);
                    }

                    parameterRow.Store();
                }
            }
            catch (Exception e)
            {
                Util.ReportException("Error in TransportOptionCmd", e);
            }
        }

        protected override void OnUpdate()
        {
            // Enables the button only when a model is active.
            base.Enabled = WashGUI.IsModelActive;
        }
    }
}
