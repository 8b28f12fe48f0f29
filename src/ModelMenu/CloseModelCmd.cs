using System.Collections.Generic;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Geodatabase;
using System.Windows.Forms;

namespace WashGUI_ArcMap10.ModelMenu
{
    public class CloseModelCmd : ESRI.ArcGIS.Desktop.AddIns.Button
    {

        public CloseModelCmd()
        {
        }

        protected override void OnClick()
        {
            CloseModel();
        }

        /// <summary>
        /// Layers are cleared before the model reference is dropped, since clearing them may still
        /// need the active model. A failed New or Open Model is taken down the same way.
        /// </summary>
        internal static void CloseModel()
        {
            //Remove Layers
            WashGUI.ClearLayers();
            WashGUI.ActiveModel = null;

            //Remove Trace Listener
            StopLog();
        }

        /// <summary>
        /// Closes and removes the "WashLog" listener.
        /// </summary>
        internal static void StopLog()
        {
            System.Diagnostics.TraceListener tr = System.Diagnostics.Trace.Listeners["WashLog"];
            // The log listener is closed before removal so buffered output is flushed and the file
            // released; with no listener present nothing happens.
            if (tr != null)
            {
                tr.Close();
                System.Diagnostics.Trace.Listeners.Remove(tr);
            }

        }

        protected override void OnUpdate()
        {
            Enabled = WashGUI.IsModelActive;
        }
    }
}
