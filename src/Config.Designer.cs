using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;

namespace WashGUI_ArcMap10
{
    /// <summary>
    /// The add-in's access to ArcMap, as ArcGIS generates it from Config.esriaddinx: the host hands
    /// its application to the add-in, and the document is the map document.
    /// </summary>
    internal static class ArcMap
    {
        public static IApplication Application
        {
            get { return ESRI.ArcGIS.Desktop.AddIns.AddInHost.Hook as IApplication; }
        }

        public static IMxDocument Document
        {
            get { return Application == null ? null : (IMxDocument)Application.Document; }
        }
    }

    /// <summary>
    /// The ids that Config.esriaddinx gives the add-in's commands.
    /// </summary>
    internal static class ThisAddIn
    {
        internal static class IDs
        {
            internal static string SimpleDrawTool
            {
                get { return "WashGUI_ArcMap10_SimpleDrawTool"; }
            }
        }

        internal static UID ToUID(this string id)
        {
            UID uid = new UIDClass();
            uid.Value = id;
            return uid;
        }
    }
}
