/*
 * Shows the model info form as a modeless window owned by the ArcMap parent, and keeps the
 * button's caption and tooltip naming the active model (a model named "Basin" gives "Basin Info"),
 * falling back to generic text when no model is active.
 */
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ArcMapUI;

namespace WashGUI_ArcMap10.ModelMenu
{
    public class ModelInfoCmd : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        public ModelInfoCmd()
        {
        }

        protected override void OnClick()
        {
            Forms.frmModelInfo modelInfo = new Forms.frmModelInfo();
            modelInfo.Show(WashGUI.ArcMapParent);
        }

        protected override void OnUpdate()
        {
            if (WashGUI.IsModelActive)
            {
                string gName = WashGUI.ActiveModel.ModelName;
                Enabled = true;
                Caption = gName + " Info";
                Tooltip = "Display Info about the " + gName + " Model";
            }
            else
            {
                Enabled = false;
                Caption = "Model Info";
                Tooltip = "Display Info about the Model";
            }
        }
    }
}
