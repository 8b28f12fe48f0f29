using System;

namespace WashGUI_ArcMap10.SimulationMenu
{
    /// <summary>
    /// Exports the model's input files; ModelExporter.DoExport asks for the folder itself.
    /// </summary>
    public class ExportCmd : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        public ExportCmd()
        {
        }

        protected override void OnClick()
        {
            try
            {
                ModelExporter.DoExport();
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in ExportCmd", ex);
            }
        }

        protected override void OnUpdate()
        {
            Enabled = WashGUI.IsModelActive;
        }
    }
}
