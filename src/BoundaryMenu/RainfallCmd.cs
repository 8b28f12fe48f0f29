/*
 * Adds an ArcMap button that shows frmRainfallSettings modeless, owned by the ArcMap window, and
 * reports any error from creating or showing the form instead of throwing it.
 */
using System;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Desktop.AddIns;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.GeoAnalyst;
using ESRI.ArcGIS.esriSystem;
using System.Windows.Forms;

namespace WashGUI_ArcMap10.BoundaryMenu
{
    public class RainfallCmd : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        public RainfallCmd()
        {
        }

        protected override void OnClick()
        {
            try
            {
                Forms.frmRainfallSettings fRF = new Forms.frmRainfallSettings();
                fRF.Show(WashGUI.ArcMapParent);
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in RainfallCmd", ex);
            }
        }

        protected override void OnUpdate()
        {
            // ArcMap polls OnUpdate to set the button's state; unlike the reach end point button,
            // this one needs nothing but an active model.
            Enabled = WashGUI.IsModelActive;
        }
    }
}
