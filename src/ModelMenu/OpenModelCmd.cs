using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace WashGUI_ArcMap10.ModelMenu
{
    /// <summary>
    /// Menu button that opens a saved model from its .cid file and makes it the active model.
    /// </summary>
    public class OpenModelCmd : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        public OpenModelCmd()
        {
        }

        protected override void OnClick()
        {
            try
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Title = "Open Model";
                dlg.Filter = "Model Files (*.cid)|*.cid";
                if (dlg.ShowDialog(WashGUI.ArcMapParent) != DialogResult.OK)
                    return;

                OpenModel(dlg.FileName);
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in OpenModelCmd", ex);
            }
        }

        /// <summary>
        /// Opening replaces the map contents, so the command is offered only while no model is
        /// active; Close Model comes first.
        /// </summary>
        protected override void OnUpdate()
        {
            Enabled = !WashGUI.IsModelActive;
        }

        /// <summary>
        /// Loads the model of a .cid file, asks the user for the paths it could not find, makes it
        /// the active model and shows its layers. On failure no model is active, the log is closed
        /// again and the error is rethrown.
        /// </summary>
        public static void OpenModel(string path)
        {
            StartLog(Path.ChangeExtension(path, ".log"));
            try
            {
                WashGUI.MissingPaths.Clear();
                WashModel model = new WashModel(path);

                // The paths the user corrected are written into the .cid, which is then read again.
                if (AskForMissingPaths(path, model))
                {
                    WashGUI.MissingPaths.Clear();
                    model = new WashModel(path);
                }
                foreach (string missing in WashGUI.MissingPaths)
                {
                    if (!string.IsNullOrWhiteSpace(missing))
                        Trace.WriteLine("Missing path in " + path + ": " + missing);
                }
                Trace.Flush();

                WashGUI.ActiveModel = model;
                ShowLayers();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Error in OpenModelCmd.OpenModel: " + WashGUI.GetError(ex));
                Trace.WriteLine(ex.StackTrace);
                Trace.Flush();
                CloseModelCmd.CloseModel();
                throw;
            }
        }

        /// <summary>
        /// Adds every layer of the active model to the map (the grid is already there). A layer
        /// whose data cannot be opened is skipped and logged.
        /// </summary>
        internal static void ShowLayers()
        {
            foreach (WashLayer layer in WashGUI.ActiveModel.Layers)
            {
                try
                {
                    if (layer.FeatureClass != null)
                        layer.AddToMap();
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Could not show the " + layer.LayerTypeName + " layer: " + WashGUI.GetError(ex));
                    Trace.Flush();
                }
            }
        }

        /// <summary>
        /// Replaces any "WashLog" listener with one that appends to logFile.
        /// </summary>
        internal static void StartLog(string logFile)
        {
            CloseModelCmd.StopLog();
            Trace.Listeners.Add(new TextWriterTraceListener(logFile, "WashLog"));
        }

        /// <summary>
        /// Tells the user of each path in WashGUI.MissingPaths and asks for the right one: a folder
        /// for the seed folder, a folder and file for a shapefile layer, a file otherwise. The
        /// answers replace the old values in the .cid. Returns true if the .cid was changed.
        /// </summary>
        private static bool AskForMissingPaths(string path, WashModel model)
        {
            string original = File.ReadAllText(path);
            string contents = original;
            foreach (string missing in WashGUI.MissingPaths.Distinct().ToList())
            {
                // An empty rainfall file path only means no single rainfall file is used.
                if (string.IsNullOrWhiteSpace(missing))
                    continue;

                if (missing == model.SeedFolder)
                {
                    string folder = Util.VerifyFolderExists(missing);
                    if (folder != null)
                        contents = ReplaceValue(contents, missing, folder);
                }
                else if (missing.ToLower().EndsWith(".shp"))
                {
                    // the .cid holds a shapefile layer as its folder (parent) and file (source)
                    int split = missing.LastIndexOfAny(new char[] { '\\', '/' });
                    string oldFolder = missing.Substring(0, split);
                    string oldFile = missing.Substring(split + 1);
                    string folder = oldFolder;
                    string file = oldFile;
                    if (Util.VerifyFileExists(ref folder, ref file))
                    {
                        contents = ReplaceValue(contents, oldFolder, folder);
                        contents = ReplaceValue(contents, oldFile, file);
                    }
                }
                else
                {
                    string file = missing;
                    if (Util.VerifyFileExists(ref file))
                        contents = ReplaceValue(contents, missing, file);
                }
            }

            if (contents == original)
                return false;
            File.WriteAllText(path, contents);
            return true;
        }

        /// <summary>
        /// Replaces whole element values only, for example &lt;parent&gt;C:\Old&lt;/parent&gt;, not parts of
        /// longer paths.
        /// </summary>
        private static string ReplaceValue(string contents, string oldValue, string newValue)
        {
            return contents.Replace(">" + oldValue + "<", ">" + newValue + "<");
        }
    }
}
