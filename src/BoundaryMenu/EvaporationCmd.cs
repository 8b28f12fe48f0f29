/*
 * ArcMap add-in button that lets the user pick the evaporation data file applied to all cells. It
 * pre-fills the dialog with the path held in the model-wide parameters table and writes it back
 * only when the dialog returns OK; it is enabled only while a model is active.
 */
using System;
using ESRI.ArcGIS.Desktop.AddIns;
using WashGUI_ArcMap10.Forms;
using System.Windows.Forms; 

namespace WashGUI_ArcMap10.BoundaryMenu
{
    public class EvaporationCmd : ESRI.ArcGIS.Desktop.AddIns.Button
    {
    public EvaporationCmd()
    {
    }

    protected override void OnClick()
      {
      try
        {
        frmFileDialog FrmDg = new frmFileDialog();
        FrmDg.Text = "Evaporation";
        FrmDg.LabelText = "Provide the name of the file containing evaporation data that will be applied to all cells.";
        FrmDg.BrowseDialogText = "Locate Evaporation Data File";

        ESRI.ArcGIS.Geodatabase.ITable t = Util.GetWashModelTable(WashTable.ModelWide_Parameters);
        // Only the first row is read; if the table is empty, a new row is created, and that row is
        // saved only through Store below.
        ESRI.ArcGIS.Geodatabase.IRow r = t.Search(null, false).NextRow();
        if (r == null)
          {
          r = t.CreateRow();
          }
        FrmDg.FileName = r.get_Value(t.FindField("Evaporation_File")).ToString();
        
        if (FrmDg.ShowDialog(WashGUI.ArcMapParent) == DialogResult.OK)
            {
            r.set_Value(t.FindField("Evaporation_File"), FrmDg.FileName);
            r.Store();
            }
      }
      catch(Exception ex)
        {
        Util.ReportException("Error in EvaporationCmd", ex);
        }
      }

    protected override void OnUpdate()
    {
    base.Enabled = WashGUI.IsModelActive;
    }


    }
}
