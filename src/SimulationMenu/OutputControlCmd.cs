/*
 * Menu button that opens the output control form, modeless and owned by ArcMap, and is enabled
 * only while a model is active.
 */
using System;
using ESRI.ArcGIS.Desktop.AddIns;
using System.Windows.Forms;

namespace WashGUI_ArcMap10.SimulationMenu
{
    public class OutputControlCmd : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        public OutputControlCmd()
        {
        }

        protected override void OnClick()
        {
            try
            {
                // The form will not open while another form holds the draw tool; the message names
                // that form by its Text.
                if (SimpleDrawTool.ActiveUser != null)
                {
                    MessageBox.Show("You can not edit the Outputs while the '" + SimpleDrawTool.ActiveUser.Text + "' form is in use.");
                    return;
                }

                Forms.frmOutputControl f = new Forms.frmOutputControl();
                f.Show(WashGUI.ArcMapParent);
            }
            catch(Exception ex)
            {
                Util.ReportException("Error in OutputControlCmd", ex);
            }
        }

        protected override void OnUpdate()
        {
            Enabled = WashGUI.IsModelActive;
        }
    }
}
