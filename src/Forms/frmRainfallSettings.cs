/*
 * Edits the active model's rainfall settings: the model start and end dates, the data source (a
 * folder holding NexRad and GridIO subfolders, or one rainfall file), and the year that divides
 * GridIO data from NexRad data. The constructor loads these from WashGUI.ActiveModel, and every
 * picker or dropdown change reruns UpdateDataOutputLabel so the dialog shows which source covers
 * which dates. OK validates the dates, copies the values back to the model and global settings,
 * writes the model XML, and stores the dates in the ModelWide_Parameters table. For the folder
 * source with no Rainfall layer yet, it also adds and processes the rainfall grid, and removes
 * that layer again if processing fails.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

using ESRI.ArcGIS.Geodatabase;

namespace WashGUI_ArcMap10.Forms {
    public partial class frmRainfallSettings : Form {
        public frmRainfallSettings() {
            // Must run first: it creates the controls and wires their change handlers, so the
            // assignments below already raise those handlers.
            InitializeComponent();

            WashModel theWashModel = WashGUI.ActiveModel;

            // DateTime.MinValue marks a date the model has not set yet; the picker then keeps its
            // own default value.
            if (theWashModel.StartDate != DateTime.MinValue) {
                this.dpStartDate.Value = theWashModel.StartDate;
            }
            if (theWashModel.EndDate != DateTime.MinValue) {
                this.dpEndDate.Value = theWashModel.EndDate;
            }
            // The list starts with no selection, so this assignment raises
            // ddlRainfallOption_SelectedIndexChanged, which fills lblPath and txtPath for the
            // chosen source.
            this.ddlRainfallOption.SelectedIndex = theWashModel.RainfallOption;
            // Years 2000 to 2006 map to indexes 0 to 6 (2003 becomes 3); a year outside that range
            // makes the assignment throw.
            this.ddlSplitYear.SelectedIndex = theWashModel.RainfallSplitYear - 2000;

            // Refreshes the label explicitly, since the split-year handler has not run yet when
            // the option handler above fires.
            UpdateDataOutputLabel();
        }

        /// <summary>
        /// The split year is taken as January 1 of 2000 plus the dropdown index. Dates before it
        /// come from GridIO, and dates on or after it come from NexRad. Example: start 06/01/2002,
        /// end 12/31/2004, index 3 gives 01/01/2003, which falls inside the range, so GridIO covers
        /// 06/01/2002 to 12/31/2002 and NexRad covers 01/01/2003 to 12/31/2004.
        /// </summary>
        private void UpdateDataOutputLabel() {
            DateTime startDate = this.dpStartDate.Value.Date;
            DateTime endDate = this.dpEndDate.Value.Date;
            DateTime splitYear = new DateTime(2000 + this.ddlSplitYear.SelectedIndex, 1, 1);
            // Index 1 is the single-file source, so the split year plays no part in the text.
            if (this.ddlRainfallOption.SelectedIndex == 1) {
                this.lblDataOutput.Text = startDate.ToShortDateString() + " - " + endDate.ToShortDateString() + " data will come from selected file";
            } else if (splitYear <= startDate) {
                // all nexrad
                this.lblDataOutput.Text = startDate.ToShortDateString() + " - " + endDate.ToShortDateString() + " data will come from NexRad";
            } else if (splitYear > endDate) {
                // all gridio
                this.lblDataOutput.Text = startDate.ToShortDateString() + " - " + endDate.ToShortDateString() + " data will come from GridIO";
            } else {
                // both
                this.lblDataOutput.Text = startDate.ToShortDateString() + " - " + splitYear.AddDays(-1).ToShortDateString() + " data will come from GridIO" +
                    "\n" + splitYear.ToShortDateString() + " - " + endDate.ToShortDateString() + " data will come from NexRad";
            }
        }

        /// <summary>
        /// The folder path comes from the global settings, which all models share, while the file
        /// path is stored on each model.
        /// </summary>
        private void ddlRainfallOption_SelectedIndexChanged(object sender, EventArgs e) {
            if (this.ddlRainfallOption.SelectedIndex == 0) {
                this.lblPath.Text = "Path to Rainfall Folder";
                this.txtPath.Text = WashGUI.mySettings.RainfallFolderPath;
            } else {
                this.lblPath.Text = "Path to Rainfall File";
                this.txtPath.Text = WashGUI.ActiveModel.RainfallFilePath;
            }

            UpdateDataOutputLabel();
        }

        private void dpStartDate_ValueChanged(object sender, EventArgs e) {
            UpdateDataOutputLabel();
        }

        private void dpEndDate_ValueChanged(object sender, EventArgs e) {
            UpdateDataOutputLabel();
        }

        private void ddlSplitYear_SelectedIndexChanged(object sender, EventArgs e) {
            UpdateDataOutputLabel();
        }

        /// <summary>
        /// The current source decides whether a folder dialog or a file dialog opens; txtPath is
        /// read-only, so this is the only way to change the path.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e) {
            if (this.ddlRainfallOption.SelectedIndex == 0) {
                FolderBrowserDialog fbd = new FolderBrowserDialog();
                fbd.ShowNewFolderButton = false;
                fbd.Description = "Select the Rainfall folder which contains the NexRad and GridIO data folders.";

                // The current path is preselected only when it names an existing folder.
                if (this.txtPath.Text.Length > 0 && Directory.Exists(this.txtPath.Text)) {
                    fbd.SelectedPath = this.txtPath.Text;
                }

                // Show the FolderBrowserDialog.
                if (fbd.ShowDialog(WashGUI.ArcMapParent) == DialogResult.OK) {
                    // should have NexRad and GridIO folders
                    if (!Directory.Exists(fbd.SelectedPath + "\\NexRad")) {
                        // Both subfolders must sit directly under the chosen folder; on failure
                        // txtPath keeps its old value.
                        MessageBox.Show("The Rainfall Folder should contain folders named NexRad and GridIO.\nTry again.");
                    } else if (!Directory.Exists(fbd.SelectedPath + "\\GridIO")) {
                        MessageBox.Show("The Rainfall Folder should contain folders named NexRad and GridIO.\nTry again.");
                    } else {
                        // ok
                        this.txtPath.Text = fbd.SelectedPath;
                    }
                }
                fbd.Dispose();
            }
            else {
                // open file dialog
                OpenFileDialog openFile = new OpenFileDialog();
                openFile.Title = "Select the Rainfall File you wish to use.";
                openFile.Multiselect = false;

                // figure out path to default to
                if (this.txtPath.Text.Length > 0 && File.Exists(this.txtPath.Text)) {

                    // Splitting the current path lets the dialog open in that file's folder with
                    // its name already filled in.
                    string fName = Path.GetFileName(this.txtPath.Text);
                    // The directory of the path (empty for a bare file name).
                    string dName = Path.GetDirectoryName(this.txtPath.Text);

                    openFile.InitialDirectory = dName;
                    openFile.FileName = fName;
                }


                if (openFile.ShowDialog(WashGUI.ArcMapParent) == DialogResult.OK) {
                    // On failure the previous path stays in txtPath.
                    if (!File.Exists(openFile.FileName)) {
                        MessageBox.Show("Please select an existing Rainfall File.");
                    } else {
                        // ok
                        this.txtPath.Text = openFile.FileName;
                    }
                }
                openFile.Dispose();
            }
        }

        /// <summary>
        /// A failure anywhere here leaves the dialog open; the form closes only after every step
        /// succeeds.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e) {
            try {
                // The comparison uses the picker dates without their time of day, as only .Date is
                // stored; equal dates are rejected, so a run spans at least two days.
                if (this.dpStartDate.Value.Date >= this.dpEndDate.Value.Date){
                    // Returning here leaves the model untouched.
                    MessageBox.Show("The start date needs to be before the end date.");
                    return;
                }

                WashModel theWashModel = WashGUI.ActiveModel;

                // fill in the values   // make sure start and end are chosen before this
                theWashModel.StartDate = this.dpStartDate.Value.Date;
                theWashModel.EndDate = this.dpEndDate.Value.Date;
                theWashModel.RainfallOption = this.ddlRainfallOption.SelectedIndex;
                // This is the inverse of the constructor's mapping: index 3 is stored as 2003.
                theWashModel.RainfallSplitYear = this.ddlSplitYear.SelectedIndex + 2000;
                
                if (this.ddlRainfallOption.SelectedIndex == 0) {
                    // rainfall folder

                    // if the rainfall folder path has changed, update the global settings
                    if (WashGUI.mySettings.RainfallFolderPath != this.txtPath.Text) {
                        // The config file is written only when the folder path really changed; for
                        // the folder source, RainfallFilePath on the model is left as it was.
                        WashGUI.mySettings.RainfallFolderPath = this.txtPath.Text;
                        WashGUI.mySettings.SaveConfigFile();
                    }
                } else if (this.ddlRainfallOption.SelectedIndex == 1) {
                    // rainfall file
                    theWashModel.RainfallFilePath = this.txtPath.Text;
                }

                // The XML is written before the table update and grid processing, so the failure
                // paths below must rewrite it after removing the Rainfall layer.
                theWashModel.WriteToXML();

                // update the start and end dates in the ModelWide_Parameters table
                ITable tbl = Util.GetWashModelTable(WashTable.ModelWide_Parameters);
                // Only the first row of the table is used; the cursor is released once that row is
                // fetched, and an empty table gets a new row.
                ICursor cursor = tbl.Search(null, false);
                IRow modelRow = cursor.NextRow();
                Util.ReleaseComObject(cursor);

                if (modelRow == null) {
                    modelRow = tbl.CreateRow();
                }

                // always re-values, don't check if mw_params exists
                modelRow.set_Value(tbl.FindField("Start_Date"), this.dpStartDate.Value.Date);
                modelRow.set_Value(tbl.FindField("End_Date"), this.dpEndDate.Value.Date);
                // Store persists the new dates to the table.
                modelRow.Store();

                // add in the default pixel ID field
                // wait until OK to make sure the directory is set
                // only add if rainfall wasn't added before, don't need to re-process

                if (this.ddlRainfallOption.SelectedIndex == 0 && !WashGUI.ActiveModel.Layers.Contains(WashLayerType.Rainfall)) {
                    // Grid processing runs only for the folder source, and only when no Rainfall
                    // layer exists yet, so reopening the dialog and pressing OK does not process
                    // the grid again.
                    try {
                        // mdb with rainfall grid, but need to match up TableIDs
                        string mdbPath = WashGUI.ActiveModel.SeedFolder + "\\SeedTables.mdb";

                        // Pairs of field names used with the Rainfall_Grid table in
                        // SeedTables.mdb, which is in the model's seed folder.
                        FieldNameCollection fnc = new FieldNameCollection();
                        // use these field names from the seed table
                        fnc.Add("NexRad_ID", "NEXRAD_PIXEL_ID");
                        fnc.Add("GridIO_ID", "GRIDIO_CORO");
                        fnc.Add("Mix_RF_ID", "OBJECTID");

                        // add the layer, make temp
                        WashGUI.ActiveModel.Layers.AddNewLayer(WashLayerType.Rainfall,
                            "MDB", mdbPath, "Rainfall_Grid", fnc);

                        // process gridded data
                        if (SpatialAnalysisProcessor.ExecuteProcessing(WashLayerType.Rainfall) == SpatialAnalysisResult.OK){
                            // remove temp layer from map
                            WashGUI.ActiveModel.Layers[WashLayerType.Rainfall].RemoveFromMap();

                            // sanity check to see if any cells where not intersected by this layer
                            IQueryFilter qf = new QueryFilterClass();
                            // Counts grid cells whose NexRad or GridIO ID is null or zero, meaning
                            // the rainfall grid did not assign them an ID.
                            qf.WhereClause = "NEXRAD_ID IS NULL OR NEXRAD_ID = 0 OR GRIDIO_ID IS NULL OR GRIDIO_ID = 0";
                            int count = WashGUI.ActiveModel.TheWashGrid.FeatureClass.FeatureCount(qf);
                            if (count > 0) {
                                Trace.WriteLine("Found " + count + " cells where the NexRad or GridIO IDs are not set.");
                                Trace.Flush();
                                MessageBox.Show("Found " + count + " cells where the NexRad or GridIO IDs are not set.\n" +
                                    "Please try again.", "Failed to set IDs for all cells");
                                // Removing the layer and rewriting the XML lets the next OK retry
                                // the processing; the dates and options saved above stay in place.
                                WashGUI.ActiveModel.Layers.Remove(WashLayerType.Rainfall);
                                WashGUI.ActiveModel.WriteToXML();
                                return;
                            }
                        } else {
                            // No message box appears on this path; the failure is only traced.
                            Trace.WriteLine("Rainfall Grid processing did not complete.");
                            Trace.Flush();
                            WashGUI.ActiveModel.Layers.Remove(WashLayerType.Rainfall);
                            WashGUI.ActiveModel.WriteToXML();
                            return;
                        }
                    } catch (Exception ex) {
                        // Caught here rather than by the outer handler, so the half-added Rainfall
                        // layer is removed before returning.
                        MessageBox.Show("Exception while processing Rainfall Grid:\n" + WashGUI.GetError(ex));
                        Trace.WriteLine("Error in frmRainfallSettings.btnOK_Click while processing Rainfall Grid: " + 
                            WashGUI.GetError(ex));
                        Trace.WriteLine(ex.StackTrace);
                        Trace.Flush();
                        WashGUI.ActiveModel.Layers.Remove(WashLayerType.Rainfall);
                        WashGUI.ActiveModel.WriteToXML();
                        return;
                    }
                }

                // close
                this.Close();
            } catch (Exception ex) {
                // Reports any other failure; the dialog stays open so the user can try again.
                Util.ReportException("Error in frmRainfallSettings.btnOK_Click", ex);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            // Closes without saving anything; btnCancel is also the form's CancelButton, so Esc
            // takes the same path.
            this.Close();
        }
    }
}
