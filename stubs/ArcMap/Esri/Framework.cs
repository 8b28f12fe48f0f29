// Stand-in for ArcObjects (ESRI.ArcGIS.Framework): the application, its document and command bars, and the progress dialog.
using System;
using ESRI.ArcGIS.esriSystem;

namespace ESRI.ArcGIS.Framework
{
    public interface IApplication
    {
        int hWnd { get; }
        IDocument Document { get; }
        ICommandItem CurrentTool { get; set; }
        object FindExtensionByName(string extensionName);
    }

    public interface IDocument
    {
        ICommandBars CommandBars { get; }
    }

    public interface ICommandBars
    {
        ICommandItem Find(object identifier, bool noRecurse, bool noCreate);
    }

    public interface ICommandItem
    {
        void Execute();
    }

    public enum esriProgressAnimationTypes
    {
        esriProgressSpiral,
        esriProgressGlobe,
        esriDownloadFile
    }

    public interface IProgressDialog2
    {
        bool CancelEnabled { get; set; }
        esriProgressAnimationTypes Animation { get; set; }
        string Title { get; set; }
        void ShowDialog();
        void HideDialog();
    }
}
