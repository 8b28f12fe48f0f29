/*
 * Add-in button, enabled only while a model is active, that opens the output polygons form
 * modelessly over ArcMap. It refuses to open while SimpleDrawTool.ActiveUser is set, and names
 * that form in its message.
 */
using ESRI.ArcGIS.Desktop.AddIns;
using System.Windows.Forms;
using WashGUI_ArcMap10.Forms;

namespace WashGUI_ArcMap10.SimulationMenu
{
  public class OutputPolygonsCmd : ESRI.ArcGIS.Desktop.AddIns.Button
  {
    public OutputPolygonsCmd()
    {
    }

    protected override void OnClick()
    {
      if (SimpleDrawTool.ActiveUser != null)
      {
        MessageBox.Show("You can not edit the Output Polygons while " +
            "the '" + SimpleDrawTool.ActiveUser.Text + "' form is in use.");
        return;
      }

      frmOutputPolygons aOutputPolygonForm = new frmOutputPolygons();
      aOutputPolygonForm.Show(WashGUI.ArcMapParent);
    }
    protected override void OnUpdate()
    {
      Enabled = WashGUI.IsModelActive;
    }
  }
}
