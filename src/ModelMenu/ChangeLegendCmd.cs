/*
 * Lets the user pick a grid legend and loads it onto the active model's wash grid. The water
 * symbols entry is always offered, while land uses and soil types appear only when the model has
 * those layers; each entry pairs a layer file path in the seed folder with its label, and the
 * chosen path is passed to LoadLegend.
 */
using System;
using ESRI.ArcGIS.Desktop.AddIns;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using WashGUI_ArcMap10.Forms;

namespace WashGUI_ArcMap10.ModelMenu
{
    public class ChangeLegendCmd : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        public ChangeLegendCmd()
        {
        }

        protected override void OnClick()
        {
            try
            {
                frmListDialog dlg = new frmListDialog();

                dlg.ddlField.Items.Add(new ValuePair(WashGUI.ActiveModel.SeedFolder + "\\" + "WashGrid_Water.lyr", "Water Symbols"));
                if (WashGUI.ActiveModel.Layers.Contains(WashLayerType.LandUses))
                    dlg.ddlField.Items.Add(new ValuePair(WashGUI.ActiveModel.SeedFolder + "\\" + "WashGrid_Landuse.lyr", "Land Uses"));
                if (WashGUI.ActiveModel.Layers.Contains(WashLayerType.SoilTypes))
                    dlg.ddlField.Items.Add(new ValuePair(WashGUI.ActiveModel.SeedFolder + "\\" + "WashGrid_Soil.lyr", "Soil Types"));

                dlg.Text = "Change Grid Legend";

                dlg.lblInfo.Text = "Choose Legend Symbology";

                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Confirming the dialog with nothing chosen loads no legend.
                    if (dlg.ddlField.SelectedIndex >= 0)
                    {
                        ValuePair vp = (ValuePair)dlg.ddlField.SelectedItem;

                        WashGUI.ActiveModel.TheWashGrid.LoadLegend((string)vp.Value);
                    }
                }
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in ChangeLegendCmd", ex);
            }
        }

        protected override void OnUpdate()
        {
            // The button is available only while a model is active.
            this.Enabled = WashGUI.IsModelActive;
        }
    }
}
