/*
 * Add-in button that opens the new-model form modelessly over the ArcMap window and reports any
 * failure. OnUpdate is empty, so unlike the evaporation command it is not tied to an active model.
 */
using System;
using ESRI.ArcGIS.Desktop.AddIns;

namespace WashGUI_ArcMap10.ModelMenu
{
  public class NewModelCmd : Button
    {
    public NewModelCmd()
    {
    }

    protected override void OnClick()
      {
      try
        {
        WashGUI_ArcMap10.Forms.frmNewModel frm = new WashGUI_ArcMap10.Forms.frmNewModel();
        frm.Show(WashGUI.ArcMapParent);
        }
      catch(Exception ex)
        {
        Util.ReportException("Error in NewModelCmd", ex);
        }
      }

    protected override void OnUpdate()
    {
    }
    }
}
