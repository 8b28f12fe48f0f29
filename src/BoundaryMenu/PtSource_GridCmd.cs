/*
 * Adds an ArcMap add-in button that opens the point source form as a modeless window owned by the
 * ArcMap window. It is enabled only while a model is active, and it refuses to open while another
 * form is using SimpleDrawTool.
 */
using System;
using System.Windows.Forms;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Desktop.AddIns;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.DataSourcesFile;

namespace WashGUI_ArcMap10.BoundaryMenu
{
    public class PtSource_GridCmd : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        public PtSource_GridCmd()
        {
        }

        protected override void OnClick()
        {
            try
            {
                // Only one form may use SimpleDrawTool at a time, so the click stops here and
                // names the form that holds it.
                if (SimpleDrawTool.ActiveUser != null)
                {
                    MessageBox.Show("You can not edit the Point Sources while the '" + SimpleDrawTool.ActiveUser.Text + "' form is in use.");
                    return;
                }

                Forms.frmPointSource f = new Forms.frmPointSource();
                f.Show(WashGUI.ArcMapParent);
            }
            catch (Exception except)
            {
                Util.ReportException("Error in OutputControl_ReachCmd", except);
            }
        }

        protected override void OnUpdate()
        {
            Enabled = WashGUI.IsModelActive;
        }

    }
}
