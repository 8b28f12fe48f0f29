/*
 * Menu button that builds the list of reservoir parameter fields, each a caption and a field name,
 * and hands it to the reservoir table editor, shown over the ArcMap window; it is enabled only
 * while the active model has a Reservoirs layer.
 */
using System;
using WashGUI_ArcMap10.Forms;

namespace WashGUI_ArcMap10.ModelMenu
{
    public class OpenReservoirTableCmd : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        public OpenReservoirTableCmd()
        { }

        protected override void OnClick()
        {
            try
            {
                // The reservoir parameters: the Reservoirs fields after isCustom (ReservoirsCmd),
                // each a display caption and the field name the editor reads and writes.
                FieldNameCollection Fields = new FieldNameCollection();
                Fields.Add("Bottom Elevation", "botElev");
                Fields.Add("Conductance", "conduct");
                Fields.Add("Off-System Name", "OffSysName");
                Fields.Add("Weir Elevation", "WeirElev");
                Fields.Add("Weir Width", "WeirWidth");
                Fields.Add("Weir Coefficient", "WeirCoeff");
                Fields.Add("Weir Exponent", "WeirExp");

                // Show makes the editor modeless, so OnClick returns at once, and errors raised
                // later inside the editor do not reach the catch below.
                frmReservoirTableEditor fe = new frmReservoirTableEditor(Fields);
                fe.Show(WashGUI.ArcMapParent);
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in OpenReservoirTableCmd", ex);
            }
        }

        protected override void OnUpdate()
        {
            // The && stops when no model is active, so ActiveModel.Layers is read only for an
            // active model.
            Enabled = WashGUI.IsModelActive && WashGUI.ActiveModel.Layers.Contains(WashLayerType.Reservoirs);
        }
    }
}
