/*
 * Writes the active model out as a folder of comma-separated text files plus a summary report,
 * driven by DoExport after the user picks a folder. DoExport runs nineteen steps in a fixed order.
 * Each step either dumps a geodatabase table generically through ExportTable or ExportWashGrid, or
 * builds a purpose-shaped file such as reach links, structures, point sources, output controls or
 * output polygons. When some layers or tables are absent, ExportBlankTable writes a file holding
 * one empty line in place of the data. Values pass through FormatField, FormatRowCol or
 * MultiplyField, which quote text, split row-col keys into two columns and write -999 where a
 * value is missing. The summary report reads back each referenced time series file to give its
 * first and last dates and a note on missing or extra days.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using System.IO;
using ESRI.ArcGIS.Geodatabase;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Windows.Forms;
using ESRI.ArcGIS.Geometry;

namespace WashGUI_ArcMap10
{
    /// <summary>
    /// Holds no state of its own; every method reads the current model through WashGUI.ActiveModel,
    /// so an export reflects whichever model is active when DoExport runs.
    /// </summary>
    static class ModelExporter
    {
        /// <summary>
        /// Returns the chosen folder on success and an empty string when the folder dialog is
        /// cancelled. Any failure is logged, shown to the user in a message box and then rethrown,
        /// so callers still see the exception. Files written by earlier steps stay in the folder
        /// after a failure.
        /// </summary>
        public static string DoExport()
        {
            ProgressDialogSimplified PD = new ProgressDialogSimplified();
            try
            {
                // Runs before the folder prompt; anything it throws goes to the catch below, which
                // hides the progress dialog, logs, shows the error and rethrows.
                WashGUI.ActiveModel.VerifyModelTables();

                FolderBrowserDialog dlg = new FolderBrowserDialog();
                dlg.Description = "Browse to folder where extracted data will be saved";
                // The dialog starts at the model's own folder; the data files are written straight
                // into whichever folder is chosen.
                dlg.SelectedPath = WashGUI.ActiveModel.ModelFolder;
                // Any result other than OK, including closing the dialog, is handled as a cancel.
                if (!(dlg.ShowDialog(WashGUI.ArcMapParent) == DialogResult.OK))
                {
                    PD.Show();
                    PD.Hide();
                    // An empty string tells the caller nothing was exported; no data file has been
                    // written at this point.
                    return "";
                }

                if (!Directory.Exists(dlg.SelectedPath + @"\output"))
                {
                    Directory.CreateDirectory(dlg.SelectedPath + @"\output");
                }

                PD.Title = "Exporting Data to CSV Files";
                // Nineteen matches the number of steps below, which set Position from 1 to 19, one
                // per file group.
                PD.MaxRange = 19;
                PD.ThrowExceptionOnCancel = true;
                PD.Show();

                PD.Position = 1;
                PD.Message = "Exporting WASH Grid";
                // The grid is exported with no presence check, so the active model must have its
                // wash grid feature class; without it this step throws and the export ends in the
                // catch.
                ExportWashGrid(dlg.SelectedPath + @"\WashGrid.csv");

                PD.Position = 2;
                PD.Message = "Exporting Reaches";
                // Layer-backed steps follow one pattern: export the feature class's attributes
                // when the layer is loaded, otherwise write a blank file of the same name, so the
                // file exists either way.
                if (WashGUI.ActiveModel.Layers.Contains(WashLayerType.Reaches))
                {
                    // A feature class is also an ITable, so the cast lets the generic table
                    // exporter run on it; its shape column is then skipped as a geometry field.
                    ExportTable(dlg.SelectedPath + @"\Reaches.csv", (ITable)WashGUI.ActiveModel.Layers[WashLayerType.Reaches].FeatureClass);
                }
                else
                {
                    ExportBlankTable(dlg.SelectedPath + @"\Reaches.csv");
                }

                PD.Position = 3;
                PD.Message = "Exporting Reach Grid";
                // ExportWashTable writes the blank file itself when the model table cannot be
                // found, so this step needs no presence check.
                ExportWashTable(dlg.SelectedPath + @"\ReachGrid.csv", WashTable.ReachGrid);

                PD.Position = 4;
                PD.Message = "Exporting Reach Connectivity";
                // Takes the folder, not a file path, because it writes two files, ReachCon.csv and
                // Outflow_Points.csv; if either the Reaches or the ReachEndPoints layer is missing
                // it writes neither.
                ExportReachConnectivity(dlg.SelectedPath);

                PD.Position = 5;
                PD.Message = "Exporting Structures";
                // Structures are written as four files, one per structure kind; the blank branch
                // below creates the same four file names.
                if (WashGUI.ActiveModel.Layers.Contains(WashLayerType.Structures))
                {
                    ExportStructures(dlg.SelectedPath);
                }
                else
                {
                    ExportBlankTable(dlg.SelectedPath + @"\Structures_Culverts.csv");
                    ExportBlankTable(dlg.SelectedPath + @"\Structures_Gates.csv");
                    ExportBlankTable(dlg.SelectedPath + @"\Structures_Pumps.csv");
                    ExportBlankTable(dlg.SelectedPath + @"\Structures_Weirs.csv");
                }

                PD.Position = 6;
                PD.Message = "Exporting Flow Lines";
                if (WashGUI.ActiveModel.Layers.Contains(WashLayerType.FlowLines))
                {
                    ExportTable(dlg.SelectedPath + @"\FlowLines.csv", (ITable)WashGUI.ActiveModel.Layers[WashLayerType.FlowLines].FeatureClass);
                }
                else
                {
                    ExportBlankTable(dlg.SelectedPath + @"\FlowLines.csv");
                }

                PD.Position = 7;
                PD.Message = "Exporting Reservoirs";
                if (WashGUI.ActiveModel.Layers.Contains(WashLayerType.Reservoirs))
                {
                    ExportTable(dlg.SelectedPath + @"\Reservoirs.csv", (ITable)WashGUI.ActiveModel.Layers[WashLayerType.Reservoirs].FeatureClass);
                }
                else
                {
                    ExportBlankTable(dlg.SelectedPath + @"\Reservoirs.csv");
                }

                PD.Position = 8;
                PD.Message = "Exporting Reservoir Grid";
                ExportWashTable(dlg.SelectedPath + @"\ResGrid.csv", WashTable.ResGrid);

                PD.Position = 9;
                PD.Message = "Exporting Connections";
                if (WashGUI.ActiveModel.Layers.Contains(WashLayerType.Connections))
                {
                    ExportTable(dlg.SelectedPath + @"\Connections.csv", (ITable)WashGUI.ActiveModel.Layers[WashLayerType.Connections].FeatureClass);
                }
                else
                {
                    ExportBlankTable(dlg.SelectedPath + @"\Connections.csv");
                }

                PD.Position = 10;
                PD.Message = "Exporting Model Wide Parameters";
                ExportWashTable(dlg.SelectedPath + @"\ModelParams.csv", WashTable.ModelWide_Parameters);

                PD.Position = 11;
                PD.Message = "Exporting Output Controls";
                // Output control names are made unique across all three of its files: grid cells,
                // reach segments and reservoirs.
                ExportOutputControl(dlg.SelectedPath);

                PD.Position = 12;
                PD.Message = "Exporting Output Polygons";
                // Writes OutputPolygons.csv even when the layer is absent, plus one further file
                // per polygon when it is present.
                ExportOutputPolygons(dlg.SelectedPath);

                PD.Position = 13;
                PD.Message = "Exporting Point Sources";
                ExportPointSource(dlg.SelectedPath);

                PD.Position = 14;
                PD.Message = "Exporting Transports";
                ExportWashTable(dlg.SelectedPath + @"\Transport.csv", WashTable.Transport);

                PD.Position = 15;
                PD.Message = "Exporting WASH Grid Parameters (1 of 2)";
                // Cell data is split across two model tables, written as CellData_1.csv and
                // CellData_2.csv.
                ExportWashTable(dlg.SelectedPath + @"\CellData_1.csv", WashTable.CellData_1);

                PD.Position = 16;
                PD.Message = "Exporting WASH Grid Parameters (2 of 2)";
                ExportWashTable(dlg.SelectedPath + @"\CellData_2.csv", WashTable.CellData_2);

                PD.Position = 17;
                PD.Message = "Exporting Chemical Parameters";
                // Chemical parameters come from the seed table rather than the model tables; a
                // null result gives a blank chem_parms.csv.
                ITable tbl = Util.GetSeedTable("ChemParams");
                if (tbl != null)
                {
                    ExportTable(dlg.SelectedPath + @"\chem_parms.csv", tbl);
                }
                else
                {
                    ExportBlankTable(dlg.SelectedPath + @"\chem_parms.csv");
                }

                PD.Position = 18;
                PD.Message = "Exporting Rainfall";
                // Takes the folder rather than a file path, like the other multi-file steps.
                RainfallExporter.ExportRainfall(dlg.SelectedPath);

                PD.Position = 19;
                PD.Message = "Creating Summary Report";
                // The summary is the last step, so it is written after every data file; it also
                // opens each time series file the model refers to.
                CreateSummaryReport(dlg.SelectedPath);

                PD.Hide();
                MessageBox.Show("Export Completed Successfully");

                // The chosen folder is returned so the caller knows where the files were written.
                return dlg.SelectedPath;
            }
            catch (Exception ex)
            {
                // The progress dialog is hidden first so it does not stay open behind the error
                // message.
                PD.Hide();

                // GetError turns the exception into text for both the trace log and the message
                // box; the stack trace goes only to the trace.
                Trace.WriteLine("Could not complete the Export: " + WashGUI.GetError(ex));
                Trace.WriteLine(ex.StackTrace);
                Trace.Flush();
                MessageBox.Show("Could not complete the Export: \n" + WashGUI.GetError(ex));
                // A bare throw rethrows the same exception with its original stack trace.
                throw;
            }

        }

        /// <summary>
        /// Looks up a model table by its enum value and writes it through ExportTable. If the
        /// lookup returns null, it writes a blank file of the same name instead. The table is
        /// released only after a successful export, and the message logged on failure includes the
        /// enum name.
        /// </summary>
        public static void ExportWashTable(string path, WashTable tableName)
        {
            try
            {
                ITable tbl = Util.GetWashModelTable(tableName);
                // A null lookup means there is no such table; the blank file keeps a file of this
                // name in the folder, which ExportTable alone would not create.
                if (tbl == null)
                {
                    ExportBlankTable(path);
                    return;
                }
                ExportTable(path, tbl);
                Util.ReleaseComObject(tbl);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Error in ModelExporter.ExportWashTable(" + tableName + "): " + WashGUI.GetError(ex));
                Trace.WriteLine(ex.StackTrace);
                Trace.Flush();
                throw;
            }
        }

        /// <summary>
        /// Writes every row of a table as comma-and-space separated text: a header of field names,
        /// then one line per row. The whole file is built in one StringBuilder and written in one
        /// call at the end. Fields of type OID, geometry, GlobalID, GUID and raster are left out of
        /// both the header and the rows, which keeps the column counts equal. A null table returns
        /// before any file is created, so callers that need a file must write a blank one
        /// themselves, as ExportWashTable does.
        /// </summary>
        public static void ExportTable(string path, ITable table)
        {
            StreamWriter sw = null;
            ICursor cur = null;
            try
            {
                // Debug.Print is compiled only into debug builds, so these timing lines appear
                // only when debugging.
                Debug.Print("Started Export to " + path + " at " + DateTime.Now.ToLongTimeString());

                if (table == null)
                {
                    return;
                }

                // StreamWriter replaces any existing file of the same name.
                sw = new StreamWriter(path);

                //write the header
                StringBuilder sb = new StringBuilder();

                IField fld;
                int i;
                // The header pass and the row pass test the same field types in the same order; a
                // change to the skipped types must be made in both switches, or the values shift
                // under the wrong names.
                for (i = 0; i < table.Fields.FieldCount; i++)
                {
                    fld = table.Fields.get_Field(i);
                    switch (fld.Type)
                    {
                        case esriFieldType.esriFieldTypeOID:
                        case esriFieldType.esriFieldTypeGeometry:
                        case esriFieldType.esriFieldTypeGlobalID:
                        case esriFieldType.esriFieldTypeGUID:
                        case esriFieldType.esriFieldTypeRaster:
                            //Do not set a field
                            break;
                        case esriFieldType.esriFieldTypeString:
                            // A string field named exactly Row_Col holds a combined grid key and
                            // becomes two header columns, gridRow and gridCol, matched by
                            // FormatRowCol in the row pass. Other spellings of the name are
                            // handled as ordinary text fields.
                            if (fld.Name == "Row_Col")
                            {
                                sb.Append("gridRow, gridCol, ");
                            }
                            else
                            {
                                sb.Append(fld.Name + ", ");
                            }
                            break;
                        default:
                            sb.Append(fld.Name + ", ");
                            break;
                    }

                }
                // Needs at least one exported field; with none the length would drop below zero
                // and the setter would throw.
                sb.Length = sb.Length - 2;  //remove last comma and space
                sb.AppendLine();

                //Write data rows
                cur = table.Search(null, true);
                // Search(null, true) returns a recycling cursor that reuses one row object, so
                // each row's values are read in full before NextRow replaces them.
                IRow row = cur.NextRow();

                while (row != null)
                {
                    // The field list is walked again for each row in the same order as the header,
                    // so each value lands under its own name.
                    for (i = 0; i < table.Fields.FieldCount; i++)
                    {
                        fld = table.Fields.get_Field(i);
                        switch (fld.Type)
                        {
                            case esriFieldType.esriFieldTypeOID:
                            case esriFieldType.esriFieldTypeGeometry:
                            case esriFieldType.esriFieldTypeGlobalID:
                            case esriFieldType.esriFieldTypeGUID:
                            case esriFieldType.esriFieldTypeRaster:
                                //Do not add a field
                                break;
                            case esriFieldType.esriFieldTypeString:
                                if (fld.Name == "Row_Col")
                                {
                                    // If a Row_Col value does not split into exactly two parts at
                                    // '-', FormatRowCol returns it whole, and that line has one
                                    // column fewer than the header.
                                    sb.Append(FormatRowCol(row, i) + ", ");
                                }
                                else
                                {
                                    sb.Append(FormatField(row, i) + ", ");
                                }
                                break;
                            case esriFieldType.esriFieldTypeDouble:
                                // Any double field whose name starts with PAN_COEF is scaled by
                                // the model's global pan coefficient on the way out; the value in
                                // the table is not changed. A stored 2 with a global coefficient
                                // of 0.5 is written as 1.
                                if (fld.Name.StartsWith("PAN_COEF"))
                                {
                                    sb.Append(MultiplyField(row, i, WashGUI.ActiveModel.GlobalPanCoef) + ", ");
                                }
                                else
                                {
                                    sb.Append(FormatField(row, i) + ", ");
                                }
                                break;
                            default:
                                sb.Append(FormatField(row, i) + ", ");
                                break;
                        }

                    }
                    sb.Length = sb.Length - 2;  //remove last comma and space
                    sb.AppendLine();

                    row = cur.NextRow();
                }

                //write to file
                sw.Write(sb.ToString());
                // Nothing reaches the file before this point; if reading the rows fails, the catch
                // closes the writer without writing the buffer, which leaves an empty file.
                sw.Close();

                // An exception skips this line, which is why the catch below also releases the
                // cursor.
                Util.ReleaseComObject(cur);

                Debug.Print("Finished Export to " + path + " at " + DateTime.Now.ToLongTimeString());
            }
            catch (Exception ex)
            {
                if (sw != null)
                    sw.Close();
                Util.ReleaseComObject(cur);
                Trace.WriteLine("Error in ModelExporter.ExportTable: " + WashGUI.GetError(ex));
                Trace.WriteLine(ex.StackTrace);
                Trace.Flush();
                throw;
            }
        }

        /// <summary>
        /// Creates or overwrites the file with a single line break and nothing else, so a file of
        /// the expected name exists when there is no data. This differs from an empty table passed
        /// to ExportTable, which still gets a header line.
        /// </summary>
        public static void ExportBlankTable(string path)
        {
            try
            {
                StreamWriter sw = new StreamWriter(path);
                sw.WriteLine();
                sw.Close();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Error in ModelExporter.ExportBlankTable: " + WashGUI.GetError(ex));
                Trace.WriteLine(ex.StackTrace);
                Trace.Flush();
                throw;
            }
        }

        /// <summary>
        /// Writes the model's wash grid attribute table in the same layout as ExportTable but
        /// without its per-field rules. There is no Row_Col split and no PAN_COEF scaling, so grid
        /// fields are written as stored. It takes the grid from the active model rather than as a
        /// parameter, and it skips the same five field types in the header and the rows.
        /// </summary>
        public static void ExportWashGrid(string path)
        {
            try
            {
                ITable table = (ITable)WashGUI.ActiveModel.TheWashGrid.FeatureClass;

                //write the file
                StreamWriter sw = new StreamWriter(path);

                //write the header
                StringBuilder sb = new StringBuilder();

                IField fld;
                int i;
                for (i = 0; i < table.Fields.FieldCount; i++)
                {
                    fld = table.Fields.get_Field(i);
                    switch (fld.Type)
                    {
                        case esriFieldType.esriFieldTypeOID:
                        case esriFieldType.esriFieldTypeGeometry:
                        case esriFieldType.esriFieldTypeGlobalID:
                        // As in ExportTable, both switches must skip the same types, or the row
                        // values drift from the header names.
                        case esriFieldType.esriFieldTypeGUID:
                        case esriFieldType.esriFieldTypeRaster:
                            //Do not set a field
                            break;
                        // The blob case only falls through to default; blob fields are written
                        // like any other field through FormatField.
                        case esriFieldType.esriFieldTypeBlob:
                        default:
                            sb.Append(fld.Name + ", ");
                            break;
                    }

                }
                sb.Remove(sb.Length - 2, 2);  //remove last comma and space
                sb.AppendLine();

                //Write data rows
                ICursor cur = table.Search(null, true);
                // This is also a recycling cursor, so each row is consumed fully before the next
                // call.
                IRow row = cur.NextRow();

                while (row != null)
                {
                    for (i = 0; i < table.Fields.FieldCount; i++)
                    {
                        fld = table.Fields.get_Field(i);
                        switch (fld.Type)
                        {
                            case esriFieldType.esriFieldTypeOID:
                            case esriFieldType.esriFieldTypeGeometry:
                            case esriFieldType.esriFieldTypeGlobalID:
                            case esriFieldType.esriFieldTypeGUID:
                            case esriFieldType.esriFieldTypeRaster:
                                //Do not add a field
                                break;
                            case esriFieldType.esriFieldTypeBlob:
                            default:
                                sb.Append(FormatField(row, i) + ", ");
                                break;
                        }

                    }
                    sb.Remove(sb.Length - 2, 2);  //remove last comma and space
                    sb.AppendLine();

                    row = cur.NextRow();
                }

                //write to file
                sw.Write(sb.ToString());
                sw.Close();

                Util.ReleaseComObject(cur);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Could not complete the Wash Grid Export: " + WashGUI.GetError(ex));
                Trace.WriteLine(ex.StackTrace);
                Trace.Flush();
                throw;
            }
        }

        /// <summary>
        /// Builds the list of reach segment links from the reach crawler table and writes them as
        /// FromSeg, ToSeg pairs. It then writes the IDs of outflow reach end points to a second
        /// file. Each reach's UpOrDown flag, compared without regard to case, picks which matched
        /// node to query in the crawler table: 'From' for U and 'To' for D. Any other value adds no
        /// links for that reach. Links are held in a StringCollection in the order found and
        /// written only after every reach has been visited.
        /// </summary>
        public static void ExportReachConnectivity(string path)
        {
            try
            {
                // Returning here writes no file at all, unlike the blank-file fallbacks used in
                // DoExport.
                if (!WashGUI.ActiveModel.Layers.Contains(WashLayerType.Reaches)) return;
                if (!WashGUI.ActiveModel.Layers.Contains(WashLayerType.ReachEndPoints)) return;

                StreamWriter sw = new StreamWriter(path + @"\ReachCon.csv");
                StringCollection reachCon = new StringCollection();

                sw.WriteLine("FromSeg, ToSeg");

                //get the reach crawler info
                ITable rcTable = Util.GetWashModelTable(WashTable.ReachCrawler_Connected_Segments);

                IFeatureClass rch = WashGUI.ActiveModel.Layers[WashLayerType.Reaches].FeatureClass;
                IFeatureCursor cur = rch.Search(null, true);
                IFeature f = cur.NextFeature();
                int fromSeg, kinId, idx;
                string searchStr;
                IRow aRow;
                // One query filter is shared; its WhereClause is reset before each search,
                // including the outflow search further down.
                IQueryFilter qf = new QueryFilterClass();
                ICursor conCur;

                while (f != null)
                {
                    //connectivity is backwards - the upstream items should be in the "To Field" field of reach crawler
                    fromSeg = Convert.ToInt32(f.get_Value(rch.FindField("SEG_ID")));
                    // An empty UpOrDown value matches neither branch, so that reach contributes no
                    // links.
                    string ud = f.get_Value(rch.FindField("UpOrDown")).ToString();
                    if (ud.Equals("U", StringComparison.CurrentCultureIgnoreCase))   //compare strings ignoring case
                    {
                        //we need the end node to find upstream segments
                        qf.WhereClause = "SEG_ID = " + fromSeg.ToString() + " AND NODE_MATCHED = 'From'";
                        conCur = rcTable.Search(qf, true);
                        aRow = conCur.NextRow();
                        while (aRow != null)
                        {
                            // Each crawler row for this SEG_ID and node gives one neighbouring
                            // segment, KIN_ID.
                            kinId = Convert.ToInt32(aRow.get_Value(rcTable.FindField("KIN_ID")));

                            // searchStr is the reverse of the pair about to be added, KIN_ID
                            // first. If that reverse link is already listed, it is taken out and
                            // the new pair is not added, so a link found from both of its segments
                            // ends with neither pair in the list. For example, segment 5 flagged U
                            // with KIN_ID 7 adds "5, 7". If segment 7, flagged D, later finds
                            // KIN_ID 5, its search string "5, 7" matches and that entry is
                            // removed.
                            searchStr = kinId.ToString() + ", " + fromSeg.ToString();

                            if (reachCon.Contains(searchStr))
                            {
                                //Duplicate found. Remove the last one
                                reachCon.Remove(searchStr);
                            }
                            else
                            {
                                reachCon.Add(fromSeg.ToString() + ", " + kinId.ToString());
                            }
                            aRow = conCur.NextRow();
                        }
                        Util.ReleaseComObject(conCur);
                    }
                    else if (ud.Equals("D", StringComparison.CurrentCultureIgnoreCase))
                    {
                        //we need the start node to find downstream segments
                        qf.WhereClause = "SEG_ID = " + fromSeg.ToString() + " AND NODE_MATCHED = 'To'";
                        // Same handling as the U branch; only the node value in the query differs.
                        conCur = rcTable.Search(qf, true);
                        aRow = conCur.NextRow();
                        while (aRow != null)
                        {
                            kinId = Convert.ToInt32(aRow.get_Value(rcTable.FindField("KIN_ID")));
                            searchStr = kinId.ToString() + ", " + fromSeg.ToString();

                            if (reachCon.Contains(searchStr))
                            {
                                //Duplicate found. Remove the last one
                                reachCon.Remove(searchStr);
                            }
                            else
                            {
                                reachCon.Add(fromSeg.ToString() + ", " + kinId.ToString());
                            }
                            aRow = conCur.NextRow();
                        }
                        Util.ReleaseComObject(conCur);
                    }

                    f = cur.NextFeature();
                }
                //write the file
                Util.ReleaseComObject(cur);


                // Pairs are written under the header in the order they were added, one per line.
                for (idx = 0; idx < reachCon.Count; idx++)
                {
                    sw.WriteLine(reachCon[idx]);
                }
                sw.Close();

                Util.ReleaseComObject(rcTable);

                //Now write the outflow points
                sw = new StreamWriter(path + @"\Outflow_Points.csv");
                sw.WriteLine("SEG_ID");

                // Only end points whose Status equals 'outflow', as written in the query, are
                // listed.
                qf.WhereClause = "Status = 'outflow'";
                IFeatureClass fc = WashGUI.ActiveModel.Layers[WashLayerType.ReachEndPoints].FeatureClass;
                IFeatureCursor fcur = fc.Search(qf, true);

                IFeature crf = fcur.NextFeature();
                // The SEG_ID index is looked up once, outside the loop, because every feature
                // comes from the same class.
                idx = fc.FindField("SEG_ID");

                while (crf != null)
                {
                    // SEG_ID is written raw, without the -999 handling of FormatField.
                    sw.WriteLine(crf.get_Value(idx).ToString());
                    crf = fcur.NextFeature();
                }
                Util.ReleaseComObject(fcur);

                sw.Close();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Could not complete the Reach Connectivity Export: " + WashGUI.GetError(ex));
                Trace.WriteLine(ex.StackTrace);
                Trace.Flush();
                throw;
            }
        }

        /// <summary>
        /// Writes one file per structure kind: culverts, gates, pumps and weirs. Each file comes
        /// from walking that kind's model table and joining every row to the Structures layer by
        /// STRUCT_NAME. The upstream and downstream segment IDs come from the matched feature, and
        /// every other value from the table row. Rows with no matching feature are left out, and a
        /// table with no rows yields an empty file without a header. Gate, pump and weir tables can
        /// mark a value as constant; that one value is then written into all twelve monthly
        /// columns.
        /// </summary>
        public static void ExportStructures(string path)
        {
            try
            {
                //Export Culverts
                StreamWriter sw = new StreamWriter(path + @"\Structures_Culverts.csv");

                // This layer must be loaded; DoExport calls this method only after checking that.
                IFeatureClass structures = WashGUI.ActiveModel.Layers[WashLayerType.Structures].FeatureClass;
                IFeatureCursor fc;
                IFeature f;
                IQueryFilter qf = new QueryFilterClass();

                // The culvert table must exist; there is no null check before Search, so a missing
                // table ends the whole structure export in the catch.
                ITable structTable = Util.GetWashModelTable(WashTable.Structure_Culvert);
                ICursor c = structTable.Search(null, true);
                IRow row = c.NextRow();

                // The header is written only when a first row exists, so an empty table leaves a
                // zero-length file rather than a blank line.
                if (row != null)
                {
                    sw.WriteLine("STRUCT_NAME, UPSTREAM_SEG_ID, DOWNSTREAM_SEG_ID, BOTTOM_INVERT_ELEV, CULVERT_LENGTH, CULVERT_TYPE, HEIGHT, WIDTH, ROUGHNESS");
                }

                while (row != null)
                {
                    // Doubling single quotes keeps the name inside the SQL string literal; a name
                    // such as Mill's Gate becomes STRUCT_NAME = 'Mill''s Gate'.
                    qf.WhereClause = "STRUCT_NAME = '" + row.get_Value(structTable.FindField("STRUCT_NAME")).ToString().Replace("'", "''") + "'";
                    fc = structures.Search(qf, true);
                    f = fc.NextFeature();

                    // Only the first feature with this name is used. A table row whose name has no
                    // feature is skipped entirely, so the file can have fewer lines than the table
                    // has rows.
                    if (f != null)
                    {
                        //write a line
                        sw.Write(FormatField(row, "STRUCT_NAME") + ", ");
                        // FormatField by name writes -999 for any field missing from the row or
                        // feature, so a schema without a column still gives a full-width line.
                        sw.Write(FormatField(f, "UPSTREAM_SEG_ID") + ", ");
                        sw.Write(FormatField(f, "DOWNSTREAM_SEG_ID") + ", ");
                        sw.Write(FormatField(row, "BOTTOM_INVERT_ELEV") + ", ");
                        sw.Write(FormatField(row, "CULVERT_LENGTH") + ", ");
                        sw.Write(FormatField(row, "CULVERT_TYPE") + ", ");
                        sw.Write(FormatField(row, "HEIGHT") + ", ");
                        sw.Write(FormatField(row, "WIDTH") + ", ");
                        sw.WriteLine(FormatField(row, "ROUGHNESS"));
                    }
                    // The per-row feature cursor is released on every pass, whether or not a
                    // feature matched.
                    Util.ReleaseComObject(fc);
                    row = c.NextRow();
                    // Flushing after each row pushes finished lines into the file as the loop
                    // runs, so rows written before a later failure are kept.
                    sw.Flush();
                }

                Util.ReleaseComObject(c);
                sw.Close();

                //Export Gates
                sw = new StreamWriter(path + @"\Structures_Gates.csv");

                // structTable is reused for the gate, pump and weir tables, and every STRUCT_NAME
                // lookup goes against whichever table is current.
                structTable = Util.GetWashModelTable(WashTable.Structure_Gate);
                c = structTable.Search(null, true);
                row = c.NextRow();

                if (row != null)
                {
                    // The header has forty-seven columns: eight fixed ones, thirty-six monthly
                    // elevations in three groups of twelve, and three trailing fields. Every data
                    // line below writes the same count.
                    sw.WriteLine("STRUCT_NAME, UPSTREAM_SEG_ID, DOWNSTREAM_SEG_ID, GATE_WIDTH, BOTTOM_ELEV, OPEN_RATE, CLOSING_RATE, MAX_OPENING, UP_OPEN_ELEV_JAN, UP_OPEN_ELEV_FEB, UP_OPEN_ELEV_MAR, UP_OPEN_ELEV_APR, UP_OPEN_ELEV_MAY, UP_OPEN_ELEV_JUN, UP_OPEN_ELEV_JUL, UP_OPEN_ELEV_AUG, UP_OPEN_ELEV_SEP, UP_OPEN_ELEV_OCT, UP_OPEN_ELEV_NOV, UP_OPEN_ELEV_DEC, DOWN_OPEN_ELEV_JAN, DOWN_OPEN_ELEV_FEB, DOWN_OPEN_ELEV_MAR, DOWN_OPEN_ELEV_APR, DOWN_OPEN_ELEV_MAY, DOWN_OPEN_ELEV_JUN, DOWN_OPEN_ELEV_JUL, DOWN_OPEN_ELEV_AUG, DOWN_OPEN_ELEV_SEP, DOWN_OPEN_ELEV_OCT, DOWN_OPEN_ELEV_NOV, DOWN_OPEN_ELEV_DEC, UP_CLOSE_ELEV_JAN, UP_CLOSE_ELEV_FEB, UP_CLOSE_ELEV_MAR, UP_CLOSE_ELEV_APR, UP_CLOSE_ELEV_MAY, UP_CLOSE_ELEV_JUN, UP_CLOSE_ELEV_JUL, UP_CLOSE_ELEV_AUG, UP_CLOSE_ELEV_SEP, UP_CLOSE_ELEV_OCT, UP_CLOSE_ELEV_NOV, UP_CLOSE_ELEV_DEC, TIME_SERIES_FILE, CLOSING_TIME, OPENING_TIME");
                }

                while (row != null)
                {
                    qf.WhereClause = "STRUCT_NAME = '" + row.get_Value(structTable.FindField("STRUCT_NAME")).ToString().Replace("'", "''") + "'";
                    fc = structures.Search(qf, true);
                    f = fc.NextFeature();

                    if (f != null)
                    {
                        //write a line
                        sw.Write(FormatField(row, "STRUCT_NAME") + ", ");
                        sw.Write(FormatField(f, "UPSTREAM_SEG_ID") + ", ");
                        sw.Write(FormatField(f, "DOWNSTREAM_SEG_ID") + ", ");
                        sw.Write(FormatField(row, "GATE_WIDTH") + ", ");
                        sw.Write(FormatField(row, "BOTTOM_ELEV") + ", ");
                        sw.Write(FormatField(row, "OPEN_RATE") + ", ");
                        sw.Write(FormatField(row, "CLOSING_RATE") + ", ");
                        sw.Write(FormatField(row, "MAX_OPENING") + ", ");
                        // The flag counts as set only when its upper-cased text is exactly Y; N,
                        // blank or any other text selects the monthly columns. A constant value is
                        // repeated twelve times, so both branches write one column per month.
                        if (row.get_Value(structTable.FindField("IS_UP_OPEN_ELEV_CONSTANT")).ToString().ToUpper() == "Y")
                        {
                            sw.Write(FormatField(row, "UP_OPEN_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "UP_OPEN_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "UP_OPEN_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "UP_OPEN_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "UP_OPEN_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "UP_OPEN_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "UP_OPEN_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "UP_OPEN_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "UP_OPEN_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "UP_OPEN_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "UP_OPEN_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "UP_OPEN_ELEV_CONSTANT") + ", ");
                        }
                        else
                        {
                            sw.Write(FormatField(row, "UP_OPEN_ELEV_JAN") + ", ");
                            sw.Write(FormatField(row, "UP_OPEN_ELEV_FEB") + ", ");
                            sw.Write(FormatField(row, "UP_OPEN_ELEV_MAR") + ", ");
                            sw.Write(FormatField(row, "UP_OPEN_ELEV_APR") + ", ");
                            sw.Write(FormatField(row, "UP_OPEN_ELEV_MAY") + ", ");
                            sw.Write(FormatField(row, "UP_OPEN_ELEV_JUN") + ", ");
                            sw.Write(FormatField(row, "UP_OPEN_ELEV_JUL") + ", ");
                            sw.Write(FormatField(row, "UP_OPEN_ELEV_AUG") + ", ");
                            sw.Write(FormatField(row, "UP_OPEN_ELEV_SEP") + ", ");
                            sw.Write(FormatField(row, "UP_OPEN_ELEV_OCT") + ", ");
                            sw.Write(FormatField(row, "UP_OPEN_ELEV_NOV") + ", ");
                            sw.Write(FormatField(row, "UP_OPEN_ELEV_DEC") + ", ");
                        }
                        // Same constant-or-monthly rule, for the downstream opening elevations.
                        if (row.get_Value(structTable.FindField("IS_DOWN_OPEN_ELEV_CONSTANT")).ToString().ToUpper() == "Y")
                        {
                            sw.Write(FormatField(row, "DOWN_OPEN_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "DOWN_OPEN_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "DOWN_OPEN_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "DOWN_OPEN_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "DOWN_OPEN_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "DOWN_OPEN_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "DOWN_OPEN_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "DOWN_OPEN_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "DOWN_OPEN_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "DOWN_OPEN_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "DOWN_OPEN_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "DOWN_OPEN_ELEV_CONSTANT") + ", ");
                        }
                        else
                        {
                            sw.Write(FormatField(row, "DOWN_OPEN_ELEV_JAN") + ", ");
                            sw.Write(FormatField(row, "DOWN_OPEN_ELEV_FEB") + ", ");
                            sw.Write(FormatField(row, "DOWN_OPEN_ELEV_MAR") + ", ");
                            sw.Write(FormatField(row, "DOWN_OPEN_ELEV_APR") + ", ");
                            sw.Write(FormatField(row, "DOWN_OPEN_ELEV_MAY") + ", ");
                            sw.Write(FormatField(row, "DOWN_OPEN_ELEV_JUN") + ", ");
                            sw.Write(FormatField(row, "DOWN_OPEN_ELEV_JUL") + ", ");
                            sw.Write(FormatField(row, "DOWN_OPEN_ELEV_AUG") + ", ");
                            sw.Write(FormatField(row, "DOWN_OPEN_ELEV_SEP") + ", ");
                            sw.Write(FormatField(row, "DOWN_OPEN_ELEV_OCT") + ", ");
                            sw.Write(FormatField(row, "DOWN_OPEN_ELEV_NOV") + ", ");
                            sw.Write(FormatField(row, "DOWN_OPEN_ELEV_DEC") + ", ");
                        }
                        // Same rule again, for the upstream closing elevations; the header has
                        // these three elevation groups and no others.
                        if (row.get_Value(structTable.FindField("IS_UP_CLOSE_ELEV_CONSTANT")).ToString().ToUpper() == "Y")
                        {
                            sw.Write(FormatField(row, "UP_CLOSE_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "UP_CLOSE_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "UP_CLOSE_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "UP_CLOSE_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "UP_CLOSE_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "UP_CLOSE_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "UP_CLOSE_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "UP_CLOSE_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "UP_CLOSE_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "UP_CLOSE_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "UP_CLOSE_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "UP_CLOSE_ELEV_CONSTANT") + ", ");
                        }
                        else
                        {
                            sw.Write(FormatField(row, "UP_CLOSE_ELEV_JAN") + ", ");
                            sw.Write(FormatField(row, "UP_CLOSE_ELEV_FEB") + ", ");
                            sw.Write(FormatField(row, "UP_CLOSE_ELEV_MAR") + ", ");
                            sw.Write(FormatField(row, "UP_CLOSE_ELEV_APR") + ", ");
                            sw.Write(FormatField(row, "UP_CLOSE_ELEV_MAY") + ", ");
                            sw.Write(FormatField(row, "UP_CLOSE_ELEV_JUN") + ", ");
                            sw.Write(FormatField(row, "UP_CLOSE_ELEV_JUL") + ", ");
                            sw.Write(FormatField(row, "UP_CLOSE_ELEV_AUG") + ", ");
                            sw.Write(FormatField(row, "UP_CLOSE_ELEV_SEP") + ", ");
                            sw.Write(FormatField(row, "UP_CLOSE_ELEV_OCT") + ", ");
                            sw.Write(FormatField(row, "UP_CLOSE_ELEV_NOV") + ", ");
                            sw.Write(FormatField(row, "UP_CLOSE_ELEV_DEC") + ", ");
                        }

                        // TIME_SERIES_FILE is written quoted as text; GetTimeSeriesFileReport
                        // reads the same column to report the file's date range.
                        sw.Write(FormatField(row, "TIME_SERIES_FILE") + ", ");
                        sw.Write(FormatField(row, "CLOSING_TIME") + ", ");
                        sw.WriteLine(FormatField(row, "OPENING_TIME"));
                    }
                    Util.ReleaseComObject(fc);
                    row = c.NextRow();
                    sw.Flush();
                }

                Util.ReleaseComObject(c);
                sw.Close();

                //Export Pumps
                sw = new StreamWriter(path + @"\Structures_Pumps.csv");

                structTable = Util.GetWashModelTable(WashTable.Structure_Pump);
                c = structTable.Search(null, true);
                row = c.NextRow();

                if (row != null)
                {
                    // The header has fifty-four columns: three shared ones, two pump rates, four
                    // groups of twelve monthly elevations and the time series file.
                    sw.WriteLine("STRUCT_NAME, UPSTREAM_SEG_ID, DOWNSTREAM_SEG_ID, UP_PUMP_RATE, DOWN_PUMP_RATE, UP_UP_ELEV_JAN, UP_UP_ELEV_FEB, UP_UP_ELEV_MAR, UP_UP_ELEV_APR, UP_UP_ELEV_MAY, UP_UP_ELEV_JUN, UP_UP_ELEV_JUL, UP_UP_ELEV_AUG, UP_UP_ELEV_SEP, UP_UP_ELEV_OCT, UP_UP_ELEV_NOV, UP_UP_ELEV_DEC, UP_DOWN_ELEV_JAN, UP_DOWN_ELEV_FEB, UP_DOWN_ELEV_MAR, UP_DOWN_ELEV_APR, UP_DOWN_ELEV_MAY, UP_DOWN_ELEV_JUN, UP_DOWN_ELEV_JUL, UP_DOWN_ELEV_AUG, UP_DOWN_ELEV_SEP, UP_DOWN_ELEV_OCT, UP_DOWN_ELEV_NOV, UP_DOWN_ELEV_DEC, DOWN_UP_ELEV_JAN, DOWN_UP_ELEV_FEB, DOWN_UP_ELEV_MAR, DOWN_UP_ELEV_APR, DOWN_UP_ELEV_MAY, DOWN_UP_ELEV_JUN, DOWN_UP_ELEV_JUL, DOWN_UP_ELEV_AUG, DOWN_UP_ELEV_SEP, DOWN_UP_ELEV_OCT, DOWN_UP_ELEV_NOV, DOWN_UP_ELEV_DEC, DOWN_DOWN_ELEV_JAN, DOWN_DOWN_ELEV_FEB, DOWN_DOWN_ELEV_MAR, DOWN_DOWN_ELEV_APR, DOWN_DOWN_ELEV_MAY, DOWN_DOWN_ELEV_JUN, DOWN_DOWN_ELEV_JUL, DOWN_DOWN_ELEV_AUG, DOWN_DOWN_ELEV_SEP, DOWN_DOWN_ELEV_OCT, DOWN_DOWN_ELEV_NOV, DOWN_DOWN_ELEV_DEC, TIME_SERIES_FILE");
                }

                while (row != null)
                {
                    qf.WhereClause = "STRUCT_NAME = '" + row.get_Value(structTable.FindField("STRUCT_NAME")).ToString().Replace("'", "''") + "'";
                    fc = structures.Search(qf, true);
                    f = fc.NextFeature();

                    if (f != null)
                    {
                        //write a line
                        sw.Write(FormatField(row, "STRUCT_NAME") + ", ");
                        sw.Write(FormatField(f, "UPSTREAM_SEG_ID") + ", ");
                        sw.Write(FormatField(f, "DOWNSTREAM_SEG_ID") + ", ");
                        // A pump rate whose IS_ flag is not Y is written as 0 rather than -999, so
                        // an unused direction reads as a zero rate.
                        if (row.get_Value(structTable.FindField("IS_UP_PUMP_RATE")).ToString().ToUpper() == "Y")
                        {
                            sw.Write(FormatField(row, "UP_PUMP_RATE") + ", ");
                        }
                        else
                        {
                            sw.Write("0, ");
                        }
                        if (row.get_Value(structTable.FindField("IS_DOWN_PUMP_RATE")).ToString().ToUpper() == "Y")
                        {
                            sw.Write(FormatField(row, "DOWN_PUMP_RATE") + ", ");
                        }
                        else
                        {
                            sw.Write("0, ");
                        }

                        // The four elevation groups follow the same constant-or-monthly rule as
                        // the gate groups, in the order up-up, up-down, down-up, down-down.
                        if (row.get_Value(structTable.FindField("IS_UP_UP_ELEV_CONSTANT")).ToString().ToUpper() == "Y")
                        {
                            sw.Write(FormatField(row, "UP_UP_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "UP_UP_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "UP_UP_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "UP_UP_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "UP_UP_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "UP_UP_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "UP_UP_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "UP_UP_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "UP_UP_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "UP_UP_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "UP_UP_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "UP_UP_ELEV_CONSTANT") + ", ");
                        }
                        else
                        {
                            sw.Write(FormatField(row, "UP_UP_ELEV_JAN") + ", ");
                            sw.Write(FormatField(row, "UP_UP_ELEV_FEB") + ", ");
                            sw.Write(FormatField(row, "UP_UP_ELEV_MAR") + ", ");
                            sw.Write(FormatField(row, "UP_UP_ELEV_APR") + ", ");
                            sw.Write(FormatField(row, "UP_UP_ELEV_MAY") + ", ");
                            sw.Write(FormatField(row, "UP_UP_ELEV_JUN") + ", ");
                            sw.Write(FormatField(row, "UP_UP_ELEV_JUL") + ", ");
                            sw.Write(FormatField(row, "UP_UP_ELEV_AUG") + ", ");
                            sw.Write(FormatField(row, "UP_UP_ELEV_SEP") + ", ");
                            sw.Write(FormatField(row, "UP_UP_ELEV_OCT") + ", ");
                            sw.Write(FormatField(row, "UP_UP_ELEV_NOV") + ", ");
                            sw.Write(FormatField(row, "UP_UP_ELEV_DEC") + ", ");
                        }
                        if (row.get_Value(structTable.FindField("IS_UP_DOWN_ELEV_CONSTANT")).ToString().ToUpper() == "Y")
                        {
                            sw.Write(FormatField(row, "UP_DOWN_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "UP_DOWN_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "UP_DOWN_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "UP_DOWN_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "UP_DOWN_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "UP_DOWN_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "UP_DOWN_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "UP_DOWN_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "UP_DOWN_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "UP_DOWN_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "UP_DOWN_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "UP_DOWN_ELEV_CONSTANT") + ", ");
                        }
                        else
                        {
                            sw.Write(FormatField(row, "UP_DOWN_ELEV_JAN") + ", ");
                            sw.Write(FormatField(row, "UP_DOWN_ELEV_FEB") + ", ");
                            sw.Write(FormatField(row, "UP_DOWN_ELEV_MAR") + ", ");
                            sw.Write(FormatField(row, "UP_DOWN_ELEV_APR") + ", ");
                            sw.Write(FormatField(row, "UP_DOWN_ELEV_MAY") + ", ");
                            sw.Write(FormatField(row, "UP_DOWN_ELEV_JUN") + ", ");
                            sw.Write(FormatField(row, "UP_DOWN_ELEV_JUL") + ", ");
                            sw.Write(FormatField(row, "UP_DOWN_ELEV_AUG") + ", ");
                            sw.Write(FormatField(row, "UP_DOWN_ELEV_SEP") + ", ");
                            sw.Write(FormatField(row, "UP_DOWN_ELEV_OCT") + ", ");
                            sw.Write(FormatField(row, "UP_DOWN_ELEV_NOV") + ", ");
                            sw.Write(FormatField(row, "UP_DOWN_ELEV_DEC") + ", ");
                        }
                        if (row.get_Value(structTable.FindField("IS_DOWN_UP_ELEV_CONSTANT")).ToString().ToUpper() == "Y")
                        {
                            sw.Write(FormatField(row, "DOWN_UP_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "DOWN_UP_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "DOWN_UP_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "DOWN_UP_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "DOWN_UP_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "DOWN_UP_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "DOWN_UP_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "DOWN_UP_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "DOWN_UP_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "DOWN_UP_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "DOWN_UP_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "DOWN_UP_ELEV_CONSTANT") + ", ");
                        }
                        else
                        {
                            sw.Write(FormatField(row, "DOWN_UP_ELEV_JAN") + ", ");
                            sw.Write(FormatField(row, "DOWN_UP_ELEV_FEB") + ", ");
                            sw.Write(FormatField(row, "DOWN_UP_ELEV_MAR") + ", ");
                            sw.Write(FormatField(row, "DOWN_UP_ELEV_APR") + ", ");
                            sw.Write(FormatField(row, "DOWN_UP_ELEV_MAY") + ", ");
                            sw.Write(FormatField(row, "DOWN_UP_ELEV_JUN") + ", ");
                            sw.Write(FormatField(row, "DOWN_UP_ELEV_JUL") + ", ");
                            sw.Write(FormatField(row, "DOWN_UP_ELEV_AUG") + ", ");
                            sw.Write(FormatField(row, "DOWN_UP_ELEV_SEP") + ", ");
                            sw.Write(FormatField(row, "DOWN_UP_ELEV_OCT") + ", ");
                            sw.Write(FormatField(row, "DOWN_UP_ELEV_NOV") + ", ");
                            sw.Write(FormatField(row, "DOWN_UP_ELEV_DEC") + ", ");
                        }
                        if (row.get_Value(structTable.FindField("IS_DOWN_DOWN_ELEV_CONSTANT")).ToString().ToUpper() == "Y")
                        {
                            sw.Write(FormatField(row, "DOWN_DOWN_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "DOWN_DOWN_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "DOWN_DOWN_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "DOWN_DOWN_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "DOWN_DOWN_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "DOWN_DOWN_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "DOWN_DOWN_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "DOWN_DOWN_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "DOWN_DOWN_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "DOWN_DOWN_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "DOWN_DOWN_ELEV_CONSTANT") + ", ");
                            sw.Write(FormatField(row, "DOWN_DOWN_ELEV_CONSTANT") + ", ");
                        }
                        else
                        {
                            sw.Write(FormatField(row, "DOWN_DOWN_ELEV_JAN") + ", ");
                            sw.Write(FormatField(row, "DOWN_DOWN_ELEV_FEB") + ", ");
                            sw.Write(FormatField(row, "DOWN_DOWN_ELEV_MAR") + ", ");
                            sw.Write(FormatField(row, "DOWN_DOWN_ELEV_APR") + ", ");
                            sw.Write(FormatField(row, "DOWN_DOWN_ELEV_MAY") + ", ");
                            sw.Write(FormatField(row, "DOWN_DOWN_ELEV_JUN") + ", ");
                            sw.Write(FormatField(row, "DOWN_DOWN_ELEV_JUL") + ", ");
                            sw.Write(FormatField(row, "DOWN_DOWN_ELEV_AUG") + ", ");
                            sw.Write(FormatField(row, "DOWN_DOWN_ELEV_SEP") + ", ");
                            sw.Write(FormatField(row, "DOWN_DOWN_ELEV_OCT") + ", ");
                            sw.Write(FormatField(row, "DOWN_DOWN_ELEV_NOV") + ", ");
                            sw.Write(FormatField(row, "DOWN_DOWN_ELEV_DEC") + ", ");
                        }
                        // The time series file ends the line, so it is written with WriteLine and
                        // no trailing separator.
                        sw.WriteLine(FormatField(row, "TIME_SERIES_FILE"));
                    }
                    Util.ReleaseComObject(fc);
                    row = c.NextRow();
                    sw.Flush();
                }

                Util.ReleaseComObject(c);
                sw.Close();

                //Export Weirs
                sw = new StreamWriter(path + @"\Structures_Weirs.csv");

                structTable = Util.GetWashModelTable(WashTable.Structure_Weir);
                c = structTable.Search(null, true);
                row = c.NextRow();

                if (row != null)
                {
                    // The header has seventeen columns. It names the monthly columns WEIR_HEIGHT_
                    // plus the month, but the monthly values are read from fields named HT_ plus
                    // the month.
                    sw.WriteLine("STRUCT_NAME, UPSTREAM_SEG_ID, DOWNSTREAM_SEG_ID, WEIR_WIDTH, WEIR_HEIGHT_JAN, WEIR_HEIGHT_FEB, WEIR_HEIGHT_MAR, WEIR_HEIGHT_APR, WEIR_HEIGHT_MAY, WEIR_HEIGHT_JUN, WEIR_HEIGHT_JUL, WEIR_HEIGHT_AUG, WEIR_HEIGHT_SEP, WEIR_HEIGHT_OCT, WEIR_HEIGHT_NOV, WEIR_HEIGHT_DEC, COEF");
                }

                while (row != null)
                {
                    qf.WhereClause = "STRUCT_NAME = '" + row.get_Value(structTable.FindField("STRUCT_NAME")).ToString().Replace("'", "''") + "'";
                    fc = structures.Search(qf, true);
                    f = fc.NextFeature();

                    if (f != null)
                    {
                        //write a line
                        sw.Write(FormatField(row, "STRUCT_NAME") + ", ");
                        sw.Write(FormatField(f, "UPSTREAM_SEG_ID") + ", ");
                        sw.Write(FormatField(f, "DOWNSTREAM_SEG_ID") + ", ");
                        sw.Write(FormatField(row, "WEIR_WIDTH") + ", ");
                        // For weirs, the flag field is IS_HEIGHT_CONSTANT and the constant value
                        // comes from WEIR_HEIGHT.
                        if (row.get_Value(structTable.FindField("IS_HEIGHT_CONSTANT")).ToString().ToUpper() == "Y")
                        {
                            sw.Write(FormatField(row, "WEIR_HEIGHT") + ", ");
                            sw.Write(FormatField(row, "WEIR_HEIGHT") + ", ");
                            sw.Write(FormatField(row, "WEIR_HEIGHT") + ", ");
                            sw.Write(FormatField(row, "WEIR_HEIGHT") + ", ");
                            sw.Write(FormatField(row, "WEIR_HEIGHT") + ", ");
                            sw.Write(FormatField(row, "WEIR_HEIGHT") + ", ");
                            sw.Write(FormatField(row, "WEIR_HEIGHT") + ", ");
                            sw.Write(FormatField(row, "WEIR_HEIGHT") + ", ");
                            sw.Write(FormatField(row, "WEIR_HEIGHT") + ", ");
                            sw.Write(FormatField(row, "WEIR_HEIGHT") + ", ");
                            sw.Write(FormatField(row, "WEIR_HEIGHT") + ", ");
                            sw.Write(FormatField(row, "WEIR_HEIGHT") + ", ");
                        }
                        else
                        {
                            sw.Write(FormatField(row, "HT_JAN") + ", ");
                            sw.Write(FormatField(row, "HT_FEB") + ", ");
                            sw.Write(FormatField(row, "HT_MAR") + ", ");
                            sw.Write(FormatField(row, "HT_APR") + ", ");
                            sw.Write(FormatField(row, "HT_MAY") + ", ");
                            sw.Write(FormatField(row, "HT_JUN") + ", ");
                            sw.Write(FormatField(row, "HT_JUL") + ", ");
                            sw.Write(FormatField(row, "HT_AUG") + ", ");
                            sw.Write(FormatField(row, "HT_SEP") + ", ");
                            sw.Write(FormatField(row, "HT_OCT") + ", ");
                            sw.Write(FormatField(row, "HT_NOV") + ", ");
                            sw.Write(FormatField(row, "HT_DEC") + ", ");
                        }

                        sw.WriteLine(FormatField(row, "COEF"));
                    }
                    Util.ReleaseComObject(fc);
                    row = c.NextRow();
                    sw.Flush();
                }

                Util.ReleaseComObject(c);
                sw.Close();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Could not complete the Export of Structures: " + WashGUI.GetError(ex));
                Trace.WriteLine(ex.StackTrace);
                Trace.Flush();
                throw;
            }
        }

        /// <summary>
        /// Splits the point source table into two files by Feature_Type. Rows of type Grid go to
        /// PointSource_Grid.csv, with Feature_ID split into grid row and column. Rows of type Reach
        /// go to PointSource_Reach.csv, with Feature_ID written as the segment ID. Rows of any
        /// other type appear in neither file. Both searches reuse one filter and the field indexes
        /// found once at the start.
        /// </summary>
        public static void ExportPointSource(string path)
        {
            try
            {
                ITable pointSourceTable = Util.GetWashModelTable(WashTable.PointSource);
                // Without a Feature_ID field, this index is -1 and FormatRowCol returns an empty
                // string for the grid columns.
                int idIdx = pointSourceTable.FindField("Feature_ID");
                int fileNameIdx = pointSourceTable.FindField("FileName");

                IQueryFilter qf = new QueryFilterClass();
                StreamWriter sw = new StreamWriter(path + @"\PointSource_Grid.csv");
                sw.WriteLine("gridRow, gridCol, FileName");

                qf.WhereClause = "Feature_Type = 'Grid'";
                ICursor c = pointSourceTable.Search(qf, true);
                IRow row = c.NextRow();
                while (row != null)
                {
                    // FormatRowCol turns a Feature_ID such as 12-40 into the two columns 12, 40;
                    // FileName is quoted by FormatField.
                    sw.WriteLine(FormatRowCol(row, idIdx) + ", " + FormatField(row, fileNameIdx));
                    row = c.NextRow();
                }
                Util.ReleaseComObject(c);
                sw.Close();


                sw = new StreamWriter(path + @"\PointSource_Reach.csv");
                sw.WriteLine("SEG_ID, FileName");

                qf.WhereClause = "Feature_Type = 'Reach'";
                c = pointSourceTable.Search(qf, true);
                row = c.NextRow();
                while (row != null)
                {
                    // The reach ID is written raw, so an empty value gives an empty column instead
                    // of -999.
                    sw.WriteLine(row.get_Value(idIdx).ToString() + ", " + FormatField(row, fileNameIdx));
                    row = c.NextRow();
                }
                Util.ReleaseComObject(c);
                sw.Close();

            }
            catch (Exception ex)
            {
                Trace.WriteLine("Could not complete the Point Source Export: " + WashGUI.GetError(ex));
                Trace.WriteLine(ex.StackTrace);
                Trace.Flush();
                throw;
            }
        }

        /// <summary>
        /// Writes the output control table as three files, chosen by Feature_Type: grid cells,
        /// reach segments and reservoir outflows. One list of names runs across all three files in
        /// that order, so a name already used by a grid cell gets a suffix when it appears again
        /// for a reach or reservoir. The first row with a given name keeps it unchanged.
        /// </summary>
        public static void ExportOutputControl(string path)
        {
            try
            {
                List<string> outputNames = new List<string>();
                string outName;

                ITable tbl = Util.GetWashModelTable(WashTable.OutputControl);
                int idIdx = tbl.FindField("Feature_ID");
                int nameIdx = tbl.FindField("Output_Name");
                int optIdx = tbl.FindField("Output_Option");

                IQueryFilter qf = new QueryFilterClass();
                StreamWriter sw = new StreamWriter(path + @"\OutputControl_Grid.csv");
                sw.WriteLine("gridRow, gridCol, Output_Name, Output_Option");

                qf.WhereClause = "Feature_Type = 'Grid_Cell'";
                ICursor c = tbl.Search(qf, true);
                IRow row = c.NextRow();
                int nameIdx1;
                while (row != null)
                {
                    // Names are compared in their quoted form, and List.Contains compares strings
                    // case-sensitively, so Flow and flow count as different names.
                    outName = FormatField(row, nameIdx);
                    // A repeated name gets the lowest unused "_n" suffix. For example, "Flow",
                    // "Flow" and "Flow" become "Flow", "Flow_1" and "Flow_2". The name is taken
                    // from FormatField, so it still carries its quotes and the suffix goes in
                    // before the closing quote.
                    if (outputNames.Contains(outName))
                    {
                        // A null or empty name comes back from FormatField as -999 in quotes, so
                        // repeated blank names become -999, -999_1 and so on.
                        nameIdx1 = 1;
                        while (outputNames.Contains(outName.Insert(outName.Length - 1, "_" + nameIdx1.ToString())))
                        {
                            nameIdx1 = nameIdx1 + 1;
                        }
                        outName = outName.Insert(outName.Length - 1, "_" + nameIdx1.ToString());
                    }
                    outputNames.Add(outName);
                    // The grid row and column come from splitting Feature_ID; Output_Option is
                    // formatted by its type and quoted only if it is a text field.
                    sw.WriteLine(FormatRowCol(row, idIdx) + ", " + outName + ", " + FormatField(row, optIdx));
                    row = c.NextRow();
                }
                Util.ReleaseComObject(c);
                sw.Close();

                // The reach segment and reservoir files write Feature_ID raw as SEG_ID and RES_ID,
                // without splitting.
                sw = new StreamWriter(path + @"\OutputControl_ReachSeg.csv");
                sw.WriteLine("SEG_ID, Output_Name, Output_Option");
                qf.WhereClause = "Feature_Type = 'Reach_Segment'";
                c = tbl.Search(qf, true);
                row = c.NextRow();
                while (row != null)
                {
                    outName = FormatField(row, nameIdx);
                    // Checked against every name used so far, including the grid file's names, not
                    // just this file's.
                    if (outputNames.Contains(outName))
                    {
                        nameIdx1 = 1;
                        while (outputNames.Contains(outName.Insert(outName.Length - 1, "_" + nameIdx1.ToString())))
                        {
                            nameIdx1 = nameIdx1 + 1;
                        }
                        outName = outName.Insert(outName.Length - 1, "_" + nameIdx1.ToString());
                    }
                    outputNames.Add(outName);
                    sw.WriteLine(row.get_Value(idIdx).ToString() + ", " + outName + ", " + FormatField(row, optIdx));
                    row = c.NextRow();
                }
                Util.ReleaseComObject(c);
                sw.Close();

                sw = new StreamWriter(path + @"\OutputControl_Reservoir.csv");
                sw.WriteLine("RES_ID, Output_Name, Output_Option");
                qf.WhereClause = "Feature_Type = 'Reservoir_Outflow'";
                c = tbl.Search(qf, true);
                row = c.NextRow();
                while (row != null)
                {
                    outName = FormatField(row, nameIdx);
                    // Also checked against the names from both earlier files.
                    if (outputNames.Contains(outName))
                    {
                        nameIdx1 = 1;
                        while (outputNames.Contains(outName.Insert(outName.Length - 1, "_" + nameIdx1.ToString())))
                        {
                            nameIdx1 = nameIdx1 + 1;
                        }
                        outName = outName.Insert(outName.Length - 1, "_" + nameIdx1.ToString());
                    }
                    outputNames.Add(outName);
                    sw.WriteLine(row.get_Value(idIdx).ToString() + ", " + outName + ", " + FormatField(row, optIdx));
                    row = c.NextRow();
                }
                Util.ReleaseComObject(c);
                sw.Close();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Could not complete the Output Control Export: " + WashGUI.GetError(ex));
                Trace.WriteLine(ex.StackTrace);
                Trace.Flush();
                throw;
            }
        }

        /// <summary>
        /// Writes OutputPolygons.csv with each output polygon's name and option. For each polygon
        /// it also writes OutputPolygon_ plus the name plus .csv, listing every wash grid cell the
        /// polygon intersects and the fraction of that cell it covers. The index file is created
        /// with its header before the layer check, so a model without the layer still gets it, with
        /// no data rows. Names are cleaned of characters not allowed in file names and made unique,
        /// because each name becomes part of a file path.
        /// </summary>
        public static void ExportOutputPolygons(string path)
        {
            try
            {
                using (StreamWriter sw = new StreamWriter(Path.Combine(path, "OutputPolygons.csv")))
                {
                    sw.WriteLine("Output_Name, Output_Option");
                    // Returning inside the using block still closes the writer, leaving a
                    // header-only file.
                    if (!WashGUI.ActiveModel.Layers.Contains(WashLayerType.OutputPolygons)) return;

                    List<string> outputNames = new List<string>();
                    string outName;
                    IFeatureClass outputPolygons = WashGUI.ActiveModel.Layers[WashLayerType.OutputPolygons].FeatureClass;
                    IFeatureClass wash = WashGUI.ActiveModel.TheWashGrid.FeatureClass;
                    IFeature op, wg;
                    IArea area1, area2;
                    ITopologicalOperator topo;

                    int nameIdx = outputPolygons.FindField("Output_Name");
                    int optIdx = outputPolygons.FindField("Output_Option");
                    // The wash grid must have gridRow and gridCol fields; both are read for each
                    // intersecting cell.
                    int rowIdx = wash.FindField("gridRow");
                    int colIdx = wash.FindField("gridCol");

                    // A non-recycling cursor keeps op usable while the inner search over grid
                    // cells runs.
                    IFeatureCursor opCur = outputPolygons.Search(null, false);
                    op = opCur.NextFeature();
                    while (op != null)
                    {
                        outName = op.get_Value(nameIdx).ToString();
                        outName = FixFileName(outName); //protect against invalid characters in file names

                        // The suffix goes at the very end here, because the name is not quoted
                        // yet; two polygons named Lake become Lake and Lake_1, with files
                        // OutputPolygon_Lake.csv and OutputPolygon_Lake_1.csv.
                        if (outputNames.Contains(outName))
                        {
                            int nameIdx1 = 1;
                            while (outputNames.Contains(outName + "_" + nameIdx1.ToString()))
                            {
                                nameIdx1 = nameIdx1 + 1;
                            }
                            outName = outName + "_" + nameIdx1.ToString();
                        }
                        outputNames.Add(outName);
                        // The name is quoted by hand; the option is written with its default text
                        // form, not through FormatField, so a null option gives an empty column.
                        sw.WriteLine("\"{0}\", {1}", outName, op.get_Value(optIdx));


                        //Write the polygon file
                        using (StreamWriter wrtr = new StreamWriter(Path.Combine(path, "OutputPolygon_" + outName + ".csv")))
                        {
                            wrtr.WriteLine("gridRow, gridCol, CoverRatio");

                            // A new spatial filter for each polygon selects every grid cell whose
                            // shape intersects that polygon.
                            ISpatialFilter sf = new SpatialFilterClass();
                            sf.SpatialRel = esriSpatialRelEnum.esriSpatialRelIntersects;
                            sf.Geometry = op.ShapeCopy;
                            // The polygon is projected into the grid's spatial reference before
                            // the search, so both geometries share coordinates when their areas
                            // are compared below.
                            sf.Geometry.Project((wash as IGeoDataset).SpatialReference);


                            IFeatureCursor washCur = wash.Search(sf, false);
                            wg = washCur.NextFeature();
                            while (wg != null)
                            {
                                // The cell's own shape is the area denominator; the overlap is cut
                                // from the projected polygon held by the filter.
                                area2 = wg.ShapeCopy as IArea;
                                topo = sf.Geometry as ITopologicalOperator;
                                area1 = topo.Intersect(area2 as IGeometry, esriGeometryDimension.esriGeometry2Dimension) as IArea;
                                // CoverRatio is the overlap area divided by the cell area: a cell
                                // of 100 square units overlapped over 25 gives 0.25, and a fully
                                // covered cell gives 1. A cell that only touches the polygon along
                                // an edge still matches the intersect filter, and its
                                // two-dimensional overlap has zero area.
                                wrtr.WriteLine("{0}, {1}, {2}", wg.get_Value(rowIdx), wg.get_Value(colIdx), area1.Area / area2.Area);
                                wg = washCur.NextFeature();
                            }
                            Util.ReleaseComObject(washCur);
                            washCur = null;
                            wrtr.Flush();
                        }

                        op = opCur.NextFeature();
                    }
                    Util.ReleaseComObject(opCur);
                    opCur = null;
                    sw.Flush();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Could not complete the Output Polygons Export: " + WashGUI.GetError(ex));
                Trace.WriteLine(ex.StackTrace);
                Trace.Flush();
                throw;
            }
        }

        /// <summary>
        /// Replaces each character that Path.GetInvalidFileNameChars reports as not allowed in a
        /// file name with an underscore, one for one, so the length does not change. On Windows,
        /// Lake/North:A becomes Lake_North_A.
        /// </summary>
        public static string FixFileName(string filename)
        {
            StringBuilder sb = new StringBuilder(filename);

            char[] invalidChars = Path.GetInvalidFileNameChars();
            foreach (char c in invalidChars)
            {
                sb.Replace(c, '_');
            }
            return sb.ToString();
        }

        /// <summary>
        /// Looks the field up by name and formats it with the index overload. A field absent from
        /// the row gives the bare text -999, unquoted even where a text column was expected.
        /// </summary>
        public static string FormatField(IRow row, string fieldname)
        {
            //Do it by name
            int idx = row.Fields.FindField(fieldname);
            if (idx < 0)
            {
                return "-999";
            }
            else
            {
                return FormatField(row, idx);
            }
        }

        /// <summary>
        /// Turns one field value into CSV text. It returns -999 for an index out of range, a null
        /// value, a geometry or raster field, or empty text. Text and dates are wrapped in double
        /// quotes, including the quoted -999 used for null or empty text. Numbers and other types
        /// use their plain ToString text.
        /// </summary>
        public static string FormatField(IRow row, int idx)
        {

            if (idx < 0 || idx >= row.Fields.FieldCount)
            {
                return "-999";
            }
            else
            {
                IField fld = row.Fields.get_Field(idx);
                object val = row.get_Value(idx);
                // Geodatabase rows return an empty value as DBNull; plain null is checked as well.
                if (val == null || val == System.DBNull.Value)
                {
                    return fld.Type == esriFieldType.esriFieldTypeString ? "\"-999\"" : "-999";
                }

                switch (fld.Type)
                {
                    case esriFieldType.esriFieldTypeGeometry:
                    case esriFieldType.esriFieldTypeRaster:
                        return "-999";
                    case esriFieldType.esriFieldTypeString:
                        // Empty text is treated like null and written as -999 in quotes.
                        return val.ToString().Length < 1 ? "\"-999\"" : "\"" + val.ToString() + "\"";
                    case esriFieldType.esriFieldTypeDate:
                        // Dates use the current culture's short date pattern, so the text differs
                        // between machines with different regional settings.
                        DateTime dt = (DateTime)val;
                        return "\"" + dt.ToShortDateString() + "\"";
                    default:
                        return val.ToString();
                }
            }
        }

        /// <summary>
        /// Splits a grid key of the form row-col at '-' into two comma-separated columns, so 12-40
        /// becomes 12, 40. A value with no dash or with more than one, for example 12 or 1-2-3,
        /// comes back unchanged as one column. A negative index returns an empty string, which
        /// callers write in place of both columns.
        /// </summary>
        public static string FormatRowCol(IRow row, int idx)
        {
            if (idx < 0)
            {
                return "";
            }
            else
            {
                string val = row.get_Value(idx).ToString();
                string[] vals = val.Split('-');
                if (vals.Length != 2)
                {
                    return val;
                }
                else
                {
                    return vals[0] + ", " + vals[1];
                }
            }
        }

        /// <summary>
        /// Scales a double field by factor and returns the product as text; ExportTable uses it for
        /// PAN_COEF fields. Fields of other types go through FormatField unchanged, and a null
        /// value becomes -999 unquoted. For example, a stored 3 with factor 0.5 gives 1.5.
        /// </summary>
        public static string MultiplyField(IRow row, int idx, double factor)
        {
            if (idx < 0 || idx >= row.Fields.FieldCount)
            {
                return "-999";
            }
            else
            {
                IField fld = row.Fields.get_Field(idx);
                if (fld.Type != esriFieldType.esriFieldTypeDouble)
                {
                    return FormatField(row, idx);
                }

                object val = row.get_Value(idx);
                if (val == null || val == System.DBNull.Value)
                {
                    return "-999";
                }

                try
                {
                    // An unboxing cast succeeds only when the boxed value really is a double;
                    // anything else throws and the catch returns the value's own text unscaled.
                    double vd = (double)val;
                    vd = vd * factor;
                    return vd.ToString();
                }
                catch
                {
                    return val.ToString();
                }
            }
        }

        /// <summary>
        /// Writes Summary.txt describing the exported model: program version, model settings, the
        /// time series report and the export time. The using declaration also disposes the writer
        /// at the end of the method, so the explicit Close just ends it earlier, and the later
        /// dispose has nothing left to do.
        /// </summary>
        public static void CreateSummaryReport(string path)
        {
            using StreamWriter sw = new StreamWriter(path + @"\Summary.txt");
            // The version reported is that of the assembly holding this class.
            sw.WriteLine("WaSHGUI Version: " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString());
            sw.WriteLine("Model Name: " + WashGUI.ActiveModel.ModelName);
            sw.WriteLine("Model Description: " + WashGUI.ActiveModel.ModelDescription);
            sw.WriteLine("Model Folder: " + WashGUI.ActiveModel.ModelFolder);
            sw.WriteLine("Cell Size: " + WashGUI.ActiveModel.CellSize.ToString());
            sw.WriteLine("Seed Folder: " + WashGUI.ActiveModel.SeedFolder);
            sw.WriteLine("Start Date: " + WashGUI.ActiveModel.StartDate.ToShortDateString());
            sw.WriteLine("End Date: " + WashGUI.ActiveModel.EndDate.ToShortDateString());
            sw.Write(GetTimeSeriesFileReport());
            // The export time uses a month-day-year order and a 24-hour clock, while the model
            // dates above follow the machine's short date setting.
            sw.WriteLine("Model Exported at " + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss"));
            sw.Close();
        }

        /// <summary>
        /// Builds the part of the summary that lists every time series file the model points to,
        /// each followed by the date range GetDatesForTimeSeriesFile reads from it. Files are
        /// checked as hourly, with day factor 24, for single-file rainfall, gates and tides. They
        /// are checked as daily, with factor 1, for evaporation, solar radiation, temperature,
        /// point sources and transport. Rows whose file name is empty are skipped, and a table
        /// without its file-name column adds no lines.
        /// </summary>
        public static string GetTimeSeriesFileReport()
        {
            StringBuilder sb = new StringBuilder();
            // The split year is reported first, even when no files follow.
            sb.AppendLine("Rainfall Split Year: " + WashGUI.ActiveModel.RainfallSplitYear.ToString());

            ITable tbl;
            ICursor cur;
            IRow r;
            int filenameIdx, nameIdx, typeIdx, idIdx;
            string filename;

            // Option 0 reports only the folder from the user settings, with no dates; any other
            // value is handled as a single rainfall file.
            if (WashGUI.ActiveModel.RainfallOption == 0)
            {
                sb.AppendLine("Rainfall Option: GridIO/NexRad");
                sb.AppendLine("Rainfall Path: " + WashGUI.mySettings.RainfallFolderPath);
            }
            else
            {
                filename = WashGUI.ActiveModel.RainfallFilePath;
                sb.AppendLine("Rainfall Option: Single Rainfall File");
                // The single rainfall file is checked as an hourly file.
                sb.AppendLine("Rainfall Path: " + filename + " " + GetDatesForTimeSeriesFile(filename, 24));
            }

            tbl = Util.GetWashModelTable(WashTable.ModelWide_Parameters);
            cur = tbl.Search(null, false);
            // Only the first row of the model-wide table is read; the table must have at least one
            // row, because r is used without a null check.
            r = cur.NextRow();
            filenameIdx = tbl.FindField("Evaporation_File");
            if (filenameIdx > -1)
            {
                filename = r.get_Value(filenameIdx).ToString();
                if (filename.Length > 0)
                {
                    sb.AppendLine("Evaporation File: " + filename + " " + GetDatesForTimeSeriesFile(filename, 1));
                }
            }
            filenameIdx = tbl.FindField("SolarRadiation_File");
            if (filenameIdx > -1)
            {
                filename = r.get_Value(filenameIdx).ToString();
                if (filename.Length > 0)
                {
                    sb.AppendLine("Solar Radiation File: " + filename + " " + GetDatesForTimeSeriesFile(filename, 1));
                }
            }
            filenameIdx = tbl.FindField("Temperature_File");
            if (filenameIdx > -1)
            {
                filename = r.get_Value(filenameIdx).ToString();
                if (filename.Length > 0)
                {
                    sb.AppendLine("Temperature File: " + filename + " " + GetDatesForTimeSeriesFile(filename, 1));
                }
            }

            Util.ReleaseComObject(cur);
            Util.ReleaseComObject(tbl);

            //Gates
            tbl = Util.GetWashModelTable(WashTable.Structure_Gate);
            cur = tbl.Search(null, false);
            r = cur.NextRow();
            filenameIdx = tbl.FindField("TIME_SERIES_FILE");
            nameIdx = tbl.FindField("STRUCT_NAME");
            string name;
            // The loop condition also stops at once when the table has no TIME_SERIES_FILE field.
            while (r != null && filenameIdx > -1)
            {
                filename = r.get_Value(filenameIdx).ToString();
                if (filename.Length < 1)
                {
                    r = cur.NextRow();
                    continue;
                }

                // A gate named G1 gives the label "Gate: G1 - " before the file name; a missing or
                // empty name gives "Gate: Unknown - ".
                if (nameIdx < 0)
                {
                    name = "Gate: Unknown - ";
                }
                else
                {
                    name = r.get_Value(nameIdx).ToString();
                    if (name.Length < 1)
                    {
                        name = "Gate: Unknown - ";
                    }
                    else
                    {
                        name = "Gate: " + name + " - ";
                    }
                }

                // Gate time series files are checked as hourly files.
                sb.AppendLine(name + filename + " " + GetDatesForTimeSeriesFile(filename, 24));

                r = cur.NextRow();
            }

            Util.ReleaseComObject(cur);
            Util.ReleaseComObject(tbl);

            //Point Sources
            tbl = Util.GetWashModelTable(WashTable.PointSource);
            cur = tbl.Search(null, false);
            r = cur.NextRow();
            filenameIdx = tbl.FindField("FileName");
            typeIdx = tbl.FindField("Feature_Type");
            idIdx = tbl.FindField("Feature_ID");
            string id;
            while (r != null && filenameIdx > -1)
            {
                filename = r.get_Value(filenameIdx).ToString();
                if (filename.Length < 1)
                {
                    r = cur.NextRow();
                    continue;
                }


                // The label is built from Feature_Type and Feature_ID, for example "Grid Point
                // Source: 12-40 - " followed by the file name and its dates.
                if (typeIdx < 0)
                {
                    name = "Unknown Point Source: ";
                }
                else
                {
                    name = r.get_Value(typeIdx).ToString();
                    if (name.Length < 1)
                    {
                        name = "Unknown Point Source: ";
                    }
                    else
                    {
                        name = name + " Point Source: ";
                    }
                }

                if (idIdx < 0)
                {
                    id = "Unknown ID - ";
                }
                else
                {
                    id = r.get_Value(idIdx).ToString();
                    if (id.Length < 1)
                    {
                        id = "Unknown ID - ";
                    }
                    else
                    {
                        id = id + " - ";
                    }
                }

                // Point source files are checked as daily files.
                sb.AppendLine(name + id + filename + " " + GetDatesForTimeSeriesFile(filename, 1));

                r = cur.NextRow();
            }

            Util.ReleaseComObject(cur);
            Util.ReleaseComObject(tbl);

            //Transport
            tbl = Util.GetWashModelTable(WashTable.Transport);
            IQueryFilter qf = new QueryFilterClass();
            // Only segments whose TideOpt is F have a tide file to report; the same filter is
            // reused below with TransOpt for transport files.
            qf.WhereClause = "TideOpt = 'F'";
            cur = tbl.Search(qf, false);
            r = cur.NextRow();
            filenameIdx = tbl.FindField("Tide_Filename");
            // The SEG_ID index found here also labels the transport rows, which come from the same
            // table.
            nameIdx = tbl.FindField("SEG_ID");
            while (r != null && filenameIdx > -1)
            {
                filename = r.get_Value(filenameIdx).ToString();
                if (filename.Length < 1)
                {
                    r = cur.NextRow();
                    continue;
                }

                if (nameIdx < 0)
                {
                    name = "Reach Segment: Unknown - Tide: ";
                }
                else
                {
                    name = r.get_Value(nameIdx).ToString();
                    if (name.Length < 1)
                    {
                        name = "Reach Segment: Unknown - Tide: ";
                    }
                    else
                    {
                        name = "Reach Segment: " + name + " - Tide: ";
                    }
                }

                // Tide files are checked as hourly files.
                sb.AppendLine(name + filename + " " + GetDatesForTimeSeriesFile(filename, 24));

                r = cur.NextRow();
            }

            Util.ReleaseComObject(cur);
            // The shared filter gets a new clause, so the second search sees only the transport
            // rows.
            qf.WhereClause = "TransOpt = 'F'";
            cur = tbl.Search(qf, false);
            r = cur.NextRow();
            filenameIdx = tbl.FindField("Transport_Filename");
            while (r != null && filenameIdx > -1)
            {
                filename = r.get_Value(filenameIdx).ToString();
                if (filename.Length < 1)
                {
                    r = cur.NextRow();
                    continue;
                }

                if (nameIdx < 0)
                {
                    name = "Reach Segment: Unknown - Transport: ";
                }
                else
                {
                    name = r.get_Value(nameIdx).ToString();
                    if (name.Length < 1)
                    {
                        name = "Reach Segment: Unknown - Transport: ";
                    }
                    else
                    {
                        name = "Reach Segment: " + name + " - Transport: ";
                    }
                }

                // Transport files are checked as daily files.
                sb.AppendLine(name + filename + " " + GetDatesForTimeSeriesFile(filename, 1));

                r = cur.NextRow();
            }

            Util.ReleaseComObject(cur);
            Util.ReleaseComObject(tbl);

            return sb.ToString();
        }

        /// <summary>
        /// Reads a text time series file and returns the text "start - end". The start date comes
        /// from the first line that begins with integer year, month and day, and the end date from
        /// the last such line. A note follows when the number of data lines does not match the span
        /// between the two dates. A missing file returns "File Not Found". Any exception inside,
        /// such as numbers that do not form a valid date, returns a message instead of throwing, so
        /// one bad file does not stop the summary report.
        /// </summary>
        public static string GetDatesForTimeSeriesFile(string path, int dayfactor)
        {
            /*
             * The /24 option will assume an hourly file, /1 assumes a daily file
             */

            StreamReader sr = null;
            try
            {
                if (!File.Exists(path))
                {
                    return "File Not Found";
                }

                sr = new StreamReader(path);

                //get the first valid date
                string line = "";
                string[] arr;
                int jYear, jMonth, jDay;
                jYear = 0;
                jMonth = 0;
                jDay = 0;

                int lineCount = 0; //just count the lines

                DateTime startFoundDate = DateTime.MinValue;
                DateTime endFoundDate = DateTime.MinValue;

                StringBuilder sb = new StringBuilder();

                // Lines are read until one starts with three integers; headers, blank lines and
                // lines with fewer than three fields are skipped. Commas and tabs count as spaces,
                // so comma-, tab- and space-separated files all parse the same way.
                while (startFoundDate == DateTime.MinValue && !sr.EndOfStream)
                {

                    line = sr.ReadLine();
                    arr = line.Replace(',', ' ').Replace('\t', ' ').Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (arr.Length < 3) continue;

                    if (!int.TryParse(arr[0], out jYear)) continue;
                    if (!int.TryParse(arr[1], out jMonth)) continue;
                    if (!int.TryParse(arr[2], out jDay)) continue;

                    // Numbers that parse as integers but do not form a real date, such as month
                    // 13, make this constructor throw, which ends in the catch.
                    startFoundDate = new DateTime(jYear, jMonth, jDay);
                }

                // DateTime.MinValue marks that no start line was found; the search loop also stops
                // at end of file.
                if (startFoundDate == DateTime.MinValue)
                {
                    sb.Append("[Unknown Date]");
                }
                else
                {
                    sb.Append(startFoundDate.ToShortDateString());
                }
                sb.Append(" - ");

                //What if this is the last line
                string lastLine = line;
                // Every remaining line is read and counted, keeping the last line and the one
                // before it. If the file ends right after the start line, line still holds that
                // line, so the end date equals the start date.
                while (!sr.EndOfStream)
                {
                    lastLine = line;
                    line = sr.ReadLine();
                    lineCount += 1;
                }
                // The last line is tried first. If it fails to parse, as a trailing footer or
                // blank line would, the line before it is tried and the count drops by one for the
                // skipped line.
                arr = line.Replace(',', ' ').Replace('\t', ' ').Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // isInvalid is true when the line does NOT parse as a year, month and day. It is
                // used that way again for the second-to-last line.
                bool isInvalid = false;
                if (arr.Length < 3)
                {
                    isInvalid = true;
                }
                else if (!int.TryParse(arr[0], out jYear))
                {
                    isInvalid = true;
                }
                else if (!int.TryParse(arr[1], out jMonth))
                {
                    isInvalid = true;
                }
                else if (!int.TryParse(arr[2], out jDay))
                {
                    isInvalid = true;
                }

                if (isInvalid)
                {
                    isInvalid = false;
                    lineCount -= 1;
                    arr = lastLine.Replace(',', ' ').Replace('\t', ' ').Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (arr.Length < 3)
                    {
                        isInvalid = true;
                    }
                    else if (!int.TryParse(arr[0], out jYear))
                    {
                        isInvalid = true;
                    }
                    else if (!int.TryParse(arr[1], out jMonth))
                    {
                        isInvalid = true;
                    }
                    else if (!int.TryParse(arr[2], out jDay))
                    {
                        isInvalid = true;
                    }
                }

                if (isInvalid)
                {
                    sb.Append("[Unknown Date]");
                }
                else
                {
                    endFoundDate = new DateTime(jYear, jMonth, jDay);
                    sb.Append(endFoundDate.ToShortDateString());
                }

                // A comparison needs both dates and a positive factor; a zero factor would make
                // the division below fail.
                if (startFoundDate > DateTime.MinValue && endFoundDate > DateTime.MinValue && dayfactor > 0)
                {
                    //are there extra or missing days?
                    double countedDays = lineCount / dayfactor;
                    // lineCount / dayfactor is integer division done before the conversion to
                    // double, so partial days are dropped: 50 hourly lines count as 2 days. The
                    // count excludes the start line, so a daily file with one line per day matches
                    // its span exactly. For example, a daily file whose start and end are ten days
                    // apart but has only six lines after the start gives missing = 10 - 6 = 4, and
                    // the note reads "file is missing 4 days".
                    TimeSpan ts = endFoundDate - startFoundDate;
                    double missing = ts.TotalDays - countedDays;
                    // Differences of less than one day in either direction add no note.
                    if (missing >= 1)
                    {
                        sb.AppendFormat(" (file is missing {0} days)", missing);
                    }
                    else if (missing <= -1)
                    {
                        sb.AppendFormat(" (file has {0} extra days)", Math.Abs(missing));
                    }
                }

                return sb.ToString();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Error in ModelExporter.GetDatesForTimeSeriesFile: " + WashGUI.GetError(ex));
                Trace.WriteLine(ex.StackTrace);
                Trace.Flush();

                return "Could not get the date information: " + WashGUI.GetError(ex);
            }
            finally
            {
                // The finally block closes the reader on every path that opened it; on the early
                // File Not Found return it is still null and is skipped.
                if (sr != null)
                    sr.Close();
            }
        }
    }
}
