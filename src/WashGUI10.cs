/*
 * Shared state for the add-in. It holds the active model, whose presence is what IsModelActive
 * reports, the settings, a list of missing paths, and an owner window wrapping ArcMap's main
 * handle for dialogs. It also offers helpers to format errors and to empty the focus map.
 */
using System;
using System.Collections.Generic;

using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace WashGUI_ArcMap10
{
    public static class WashGUI
    {

        #region Properties
        public static ArcMapWindow ArcMapParent = new ArcMapWindow();
        internal static Properties.Settings mySettings = Properties.Settings.Default;

        public static WashModel ActiveModel = null;
        public static bool IsModelActive
        {
            get { return (ActiveModel != null); }
        }

        public static List<string> MissingPaths = new List<string>();
        #endregion


        #region Methods

        public static string GetError(Exception ex)
        {
            if (ex is System.Runtime.InteropServices.COMException)
            {
                COMException e = (COMException)ex;
                // COM failures carry an HRESULT, so its numeric code is appended to the message.
                return e.Message + "\nError Code: " + e.ErrorCode;
            }
            else
                return ex.Message;
        }

        public static void ClearLayers()
        {
            // Layer 0 is deleted until the count reaches zero, since each deletion shifts the
            // remaining layers down.
            while (ArcMap.Document.FocusMap.LayerCount > 0)
            {
                ArcMap.Document.FocusMap.DeleteLayer(ArcMap.Document.FocusMap.get_Layer(0));
            }
        }
        #endregion

    

    }//class

    public class ArcMapWindow : System.Windows.Forms.IWin32Window
    {
        #region IWin32Window Members

        /// <summary>
        /// Converts ArcMap's integer window handle to IntPtr, so forms can pass ArcMapParent as
        /// their dialog owner.
        /// </summary>
        IntPtr System.Windows.Forms.IWin32Window.Handle
        {
            get { return new IntPtr(ArcMap.Application.hWnd); }
        }

        #endregion
    }
}//namespace
