/*
 * Toolbar button that asks which group of reach parameters to edit and opens a reach table editor
 * for that group. A list dialog offers three views, and the chosen index decides which caption and
 * field pairs go into a FieldNameCollection. That collection is given to the new editor in its
 * constructor. The editor is titled with the chosen view and shown modeless, owned by the ArcMap
 * window, after the dialog has been disposed. Any exception goes to Util.ReportException instead
 * of escaping into ArcMap.
 */
using System;
using ESRI.ArcGIS.Desktop.AddIns;
using System.Windows.Forms;
using ESRI.ArcGIS.Framework;
using WashGUI_ArcMap10.Forms;

namespace WashGUI_ArcMap10.ModelMenu
{
    public class OpenReachTableCmd : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        public OpenReachTableCmd()
        { }

        protected override void OnClick()
        {
            try
            {
                #region "Reach Editor Fields"
                // Filled below and handed to the editor; each Add pairs a readable caption with a
                // short field name.
                FieldNameCollection Fields = new FieldNameCollection();
                frmListDialog f = new frmListDialog();
                f.lblInfo.Text = "Select which view you want to see:";
                // The order of these three items fixes the SelectedIndex values 0, 1 and 2 tested
                // below.
                f.ddlField.Items.Add("Hydrodynamics and Hydrology");
                f.ddlField.Items.Add("Water Quality Basic");
                f.ddlField.Items.Add("Water Quality Advanced");
                // Cancelling or closing the dialog disposes it and opens nothing.
                if (f.ShowDialog() != DialogResult.OK)
                {
                    f.Dispose();
                    return;
                }
                if (f.ddlField.SelectedIndex == 0)
                {
                    // Index 0 gives four physical reach properties.
                    Fields.Add("Width", "WIDTH");
                    Fields.Add("Bottom Elevation", "ELEVATION");
                    Fields.Add("Mannings n", "MANNINGS_N");
                    Fields.Add("Streambed Conductance", "CONDUCTANCE");
                }
                else if (f.ddlField.SelectedIndex == 1)
                {
                    // Index 1 gives nine basic water-quality fields.
                    Fields.Add("Dissolved Nitrogen Decay", "DN_DEC");
                    Fields.Add("Dissolved Phosphorus Decay", "DP_DEC");
                    Fields.Add("Particulate Nitrogen Settling Speed", "PN_SETTLING");
                    Fields.Add("Particulate Phosphorus Settling Speed", "PP_SETTLING");
                    Fields.Add("Total Suspended Solids Production", "TSSPROD");
                    Fields.Add("Total Suspended Solids Settling Speed", "TSS_SETTLING");
                    Fields.Add("Lateral Diffusion Coefficient", "D_LATERAL");
                    Fields.Add("Critical Stress for Erosion", "T_CRIT");
                    Fields.Add("Erosion Rate Coefficient", "EROS");
                }
                else if (f.ddlField.SelectedIndex == 2)
                {
                    // Index 2 gives forty rate, ratio and coefficient fields.
                    Fields.Add("Lateral Mixing Coefficient", "Mix_Lateral");
                    Fields.Add("Vertical Mixing Coefficient", "Mix_Vertical");
                    Fields.Add("Extinction Coefficient (fixed)", "KE1");
                    Fields.Add("Extinction Coefficient (variable)", "KE2");
                    Fields.Add("Fraction Daylight", "FRAC_DAYLIGHT");
                    Fields.Add("Maximum Phytoplankton Growth Rate", "GP");
                    Fields.Add("Max Growth Temperature Coefficient", "THETAGP");
                    Fields.Add("Carbon-Chlorophyll Ratio", "EC");
                    Fields.Add("Light Intensity at Saturation", "LIS");
                    Fields.Add("Half-Saturation Nitrogen", "KMN");
                    Fields.Add("Half-Saturation Phosphorus", "KMP");
                    Fields.Add("Endogenous Respiration", "K1R");
                    Fields.Add("End. Resp. Temperature Coefficient", "THETA1R");
                    Fields.Add("Phytoplankton Settling Velocity", "VS4");
                    Fields.Add("Phytoplankton Death Rate", "KDP");
                    Fields.Add("Phytoplankton Nitrogen to Carbon Ratio", "ANC");
                    Fields.Add("Organic Nitrogen Mineralization Rate", "K71");
                    Fields.Add("ON Min Rate Temperature Coefficient", "THETA71");
                    Fields.Add("Nitrification Rate", "K12");
                    Fields.Add("Nitrification Rate Temp. Coefficient", "THETA12");
                    Fields.Add("Half-Saturation Constant- Oxygen", "KNIT");
                    Fields.Add("Denitrification Rate ", "K2D");
                    Fields.Add("Den. Rate Temperature Coefficient", "THETA2D");
                    Fields.Add("Michaelis Constant", "KNO3");
                    Fields.Add("Fraction of Phytoplankton Released N going to ON", "FON");
                    Fields.Add("Organic Nitrogen Settling Velocity", "VS3");
                    Fields.Add("Phytoplankton Phosphorus to Carbon Ratio", "APC");
                    Fields.Add("Phosphate Mineralization Rate", "K83");
                    Fields.Add("OP Min. Rate Temperature Coefficient", "THETA83");
                    Fields.Add("Half-Saturation Constant", "KMPC");
                    Fields.Add("Fraction of Phytoplankton Released P going to OP", "FOP");
                    Fields.Add("Organic Phosphorus Settling Velocity", "VS2");
                    Fields.Add("CBOD-Oxygen to Carbon Ratio", "AOC");
                    Fields.Add("BOD Settling Velocity", "VS5");
                    Fields.Add("Deoxygenation Rate", "KD");
                    Fields.Add("Deoxy Rate Temperature Coefficient ", "THETAD");
                    Fields.Add("Half-Saturation Constant- Oxygen (BOD)", "KBOD");
                    Fields.Add("Sediment Oxygen Demand", "SOD");
                    Fields.Add("SOD Temperature Coefficient ", "THETA2");
                    Fields.Add("Reaeration Rate", "K2");
                }
                else
                {
                    // Reached when OK was pressed with no item chosen (SelectedIndex -1), so
                    // nothing opens.
                    f.Dispose();
                    return;
                }
                #endregion

                frmReachTableEditor fe = new frmReachTableEditor(Fields);

                // The caption is read from the dialog before the next line disposes it; choosing
                // the second item, for example, titles the editor "Water Quality Basic".
                fe.Text = f.ddlField.SelectedItem.ToString();
                f.Dispose();

                // Showing with an owner keeps the editor modeless on top of ArcMap, so OnClick
                // returns while the editor stays open.
                fe.Show(WashGUI.ArcMapParent);
            }
            catch(Exception ex)
            {
                Util.ReportException("Error in OpenReachTableCmd", ex);
            }
        }

        protected override void OnUpdate()
        {
            // The && short-circuits, so ActiveModel is only read when a model is active.
            Enabled = WashGUI.IsModelActive && WashGUI.ActiveModel.Layers.Contains(WashLayerType.Reaches);
        }
    }
}
