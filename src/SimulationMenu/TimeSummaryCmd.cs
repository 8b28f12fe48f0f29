/*
 * Menu button that opens frmTimeSummary as a modal dialog owned by the ArcMap window; OnUpdate
 * enables it only while WashGUI.ActiveModel is set.
 */
using System.Windows.Forms;

using ESRI.ArcGIS.ADF.CATIDs;
using ESRI.ArcGIS.ADF.BaseClasses;
using ESRI.ArcGIS.Desktop.AddIns;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.SpatialAnalyst;
using ESRI.ArcGIS.Framework;

using WashGUI_ArcMap10.Forms;

namespace WashGUI_ArcMap10.SimulationMenu
{
    public class TimeSummaryCmd : ESRI.ArcGIS.Desktop.AddIns.Button
    {

        public TimeSummaryCmd()
        {
        }

        protected override void OnClick()
        {
            frmTimeSummary frm = new frmTimeSummary();
            frm.ShowDialog(WashGUI.ArcMapParent);
        }

        protected override void OnUpdate()
        {
            this.Enabled = WashGUI.IsModelActive;
        }
    }//class

}//namespace
