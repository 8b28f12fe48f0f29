/*
 * Adds an ArcMap button that opens frmBoundary_DownTransBC modeless, owned by the ArcMap window,
 * and reports any error from creating or showing it instead of letting it escape.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace WashGUI_ArcMap10.BoundaryMenu
{
    public class DwnTransBndCondCmd : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        public DwnTransBndCondCmd()
        {
        }

        protected override void OnClick()
        {
            try
            {
                Forms.frmBoundary_DownTransBC frm = new Forms.frmBoundary_DownTransBC();
                frm.Show(WashGUI.ArcMapParent);
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in DwnTransBndCondCmd", ex);
            }
        }

        protected override void OnUpdate()
        {
            // ArcMap polls OnUpdate; the button is usable only while a model is active and that
            // model has a ReachEndPoints layer.
            Enabled = WashGUI.IsModelActive && WashGUI.ActiveModel.Layers.Contains(WashLayerType.ReachEndPoints);
        }
    }
}
