/*
 * Writes Rainfall.csv and RFmap_index.csv into a folder for the active model's grid. Rainfall.csv
 * has hourly rows with one column per rainfall source, and RFmap_index.csv maps each grid cell to
 * a 1-based column of Rainfall.csv. ExportRainfall picks the source from the model's settings. It
 * either copies a user file, or builds the data from daily GridIO text files before the split year
 * and hourly NexRad XML files from then on. When a date range crosses the split, ExportGridIO
 * first writes the file and the index, keyed by Mix_RF_ID, and ExportNexRad then appends to that
 * file. ExportNexRad reads the Mix_RF_ID columns back from the header, so the two calls must run
 * in that order.
 */
using ESRI.ArcGIS.Geodatabase;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;

namespace WashGUI_ArcMap10
{
    /// <summary>
    /// Holds no state, so every export rebuilds its ID lists, readers and writers from the active
    /// model and the settings.
    /// </summary>
    class RainfallExporter
    {
        /// <summary>
        /// Exports the Rainfall Data to the .CSV format, with the assistance of the sub-methods.
        /// </summary>
        /// <param name="path">The fully qualified path of the file to export to.</param>
        public static void ExportRainfall(string path)
        {
            try
            {
                // The NexRad-only and GridIO paths open Rainfall.csv for writing, and the copy
                // path needs the name to be free, so any earlier output is removed first.
                if (File.Exists(path + "\\Rainfall.csv"))
                {
                    File.Delete(path + "\\Rainfall.csv");
                }

                // RainfallOption 0 builds the data from the rainfall archive; any other value
                // copies the model's own rainfall file.
                if (WashGUI.ActiveModel.RainfallOption == 0)
                {
                    // The split falls on January 1 of RainfallSplitYear, and days before it come
                    // from GridIO.
                    DateTime splitDate = new DateTime(WashGUI.ActiveModel.RainfallSplitYear, 1, 1);
                    if (WashGUI.ActiveModel.StartDate >= splitDate)
                    {
                        //if the entirety of the starting date is after the split date, then export only NexRad stuff.
                        ExportNexRad(WashGUI.ActiveModel.StartDate, WashGUI.ActiveModel.EndDate.AddDays(1), path, false);
                    }
                    else
                    {
                        // A range that ends on the split date crosses it, since the split day itself
                        // belongs to NexRad.
                        if (WashGUI.ActiveModel.EndDate < splitDate)
                        {
                            //if the entirety of the end date is before the split date, then export only GridIO stuff.
                            ExportGridIO(WashGUI.ActiveModel.StartDate, WashGUI.ActiveModel.EndDate.AddDays(1), path, false);
                        }
                        else
                        {
                            //if the Date Range crosses the split date, then export GridIO stuff from the start to the split, and then add the NexRad stuff starting at the split date.
                            ExportGridIO(WashGUI.ActiveModel.StartDate, splitDate, path, true);
                            ExportNexRad(splitDate, WashGUI.ActiveModel.EndDate.AddDays(1), path, true);
                        }
                    }
                }
                else
                {
                    // An old Rainfall.csv in the folder was deleted above, so File.Copy can write it.
                    File.Copy(WashGUI.ActiveModel.RainfallFilePath, path + "\\Rainfall.csv");
                    // A copied file is treated as one rainfall column, so the index declares a
                    // count of 1 and maps every cell to IDX 1.
                    StreamWriter sw;
                    sw = new StreamWriter(path + "\\RFmap_index.csv");
                    sw.WriteLine("1");
                    sw.WriteLine("gridRow, gridCol, IDX");

                    WashGridCell washGridCell;
                    // Writes one line per grid cell from the cell's gridRow and gridCol values,
                    // for example "12, 45, 1".
                    for (int index = 0; index < WashGUI.ActiveModel.TheWashGrid.Cells.Count; index++)
                    {
                        washGridCell = WashGUI.ActiveModel.TheWashGrid.Cells[index];
                        sw.WriteLine(String.Format("{0}, {1}, 1", washGridCell.GetValue("gridRow"), washGridCell.GetValue("gridCol")));
                    }
                    sw.Close();
                }
            }
            catch (Exception x)
            {
                // Logs the failure and rethrows, so the caller still sees the exception after the
                // trace is flushed.
                Trace.WriteLine("Could not complete the Rainfall Export: " + WashGUI.GetError(x));
                Trace.WriteLine(x.StackTrace);
                Trace.Flush();
                throw;
            }
        }

        /// <summary>
        /// Writes NexRad rows hour by hour from fromDate up to but not including toDate. In dual mode
        /// it appends to an existing Rainfall.csv and leaves RFmap_index.csv unchanged.
        /// </summary>
        private static void ExportNexRad(DateTime fromDate, DateTime toDate, string path, bool dualmode)
        {
            // IDList holds the Rainfall.csv column IDs in header order, IDKey maps each column ID
            // to a NexRad pixel ID, and uniqueIDs holds each pixel that needs a reader. Without
            // dual mode all three come from the grid and IDKey maps each ID to itself.
            try
            {
                List<int> uniqueIDs = new List<int>();
                List<int> IDList = new List<int>();
                Dictionary<int, int> IDKey = new Dictionary<int, int>();

                // NexRad_ID is read from each grid row to choose a pixel file; in dual mode only
                // the Rainfall.csv header decides the columns.
                ITable TheWashGrid = (ITable)WashGUI.ActiveModel.TheWashGrid.FeatureClass;
                int NexRadID = TheWashGrid.FindField("NexRad_ID");

                #region get rainfall ids
                if (dualmode) //we are to write to an existing, non-empty file, where the original data ended at the fromDate DateTime
                {
                    int MixRFID = TheWashGrid.FindField("Mix_RF_ID");
                    ITable RFTable = (ITable)WashGUI.ActiveModel.Layers[WashLayerType.Rainfall].FeatureClass;
                    int rNexRadID = RFTable.FindField("NEXRAD_PIXEL_ID");

                    // Only the header line is read; its first four fields are Year, Month, Day and
                    // Hour, so the IDs start at index 4.
                    StreamReader sr = new StreamReader(path + "\\Rainfall.csv");
                    string[] tempLine = sr.ReadLine().Split(',');
                    sr.Close();

                    int temp;
                    int pixelID;
                    IRow temprow;
                    for (int i = 4; i < tempLine.Length; i++)
                    {
                        temp = int.Parse(tempLine[i].Trim());

                        IDList.Add(temp);

                        // A column keeps key 0 unless a rainfall row with a positive pixel ID is
                        // found for it. Key 0 is always present in TheseValues with a value of 0,
                        // so such a column prints zeros. A repeated ID in the header makes Add
                        // throw, and the outer catch logs and rethrows.
                        IDKey.Add(temp, 0);
                        // The header ID is used as the row ID in the rainfall layer's table, and
                        // the row's NEXRAD_PIXEL_ID gives the pixel file to read.
                        temprow = RFTable.GetRow(temp);

                        if (temprow != null)
                        {
                            pixelID = Convert.ToInt32(temprow.get_Value(rNexRadID));
                            if (pixelID > 0)
                            {
                                IDKey[temp] = pixelID;
                                if (!uniqueIDs.Contains(pixelID))
                                    uniqueIDs.Add(pixelID);
                            }
                        }
                    }
                }
                else
                {
                    // Lists each distinct pixel once, in the order the cursor first meets it, and
                    // that order becomes the column order of Rainfall.csv.
                    ICursor c = TheWashGrid.Search(null, true); //collect all of the Ids of the rainfall pixels on the grid
                    IRow row = c.NextRow();
                    int thisID;
                    while (row != null)
                    {
                        thisID = Convert.ToInt32(row.get_Value(NexRadID));
                        if (!uniqueIDs.Contains(thisID))
                        {
                            uniqueIDs.Add(thisID);
                            IDList.Add(thisID);
                            IDKey.Add(thisID, thisID);
                        }
                        row = c.NextRow();
                    }
                    Util.ReleaseComObject(c);
                }
                #endregion

                // Keeps one reader per entry of uniqueIDs at the same index. A pixel whose file
                // cannot be opened gets null, so its values sum to 0 instead of stopping the
                // export.
                List<XmlTextReader> readers = new List<XmlTextReader>();
                for (int i = 0; i < uniqueIDs.Count; i++)
                {
                    XmlTextReader reader = null;
                    try
                    {
                        reader = new XmlTextReader(WashGUI.mySettings.RainfallFolderPath + @"\NexRad\" + uniqueIDs[i].ToString() + ".xml");
                        reader.WhitespaceHandling = WhitespaceHandling.None; // <-- This ignores whitespaces
                        // Each reader is left on a RECORD's Date attribute, which the hourly loop
                        // reads as the time of that record.
                        reader.ReadToDescendant("RECORD"); //get to the first record

                        //this block of code moves the readers forwards to the appropriate starting record.
                        reader.MoveToAttribute("Date");
                        // Skips every record stamped at or before fromDate, so the first record
                        // kept is the first one after it.
                        while (!reader.EOF && reader.ReadContentAsDateTime() <= fromDate)
                        {
                            reader.ReadToFollowing("RECORD");
                            reader.MoveToAttribute("Date");
                        }
                        readers.Add(reader);
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine("Could not get a Reader for NexRad Pixel " + uniqueIDs[i].ToString() + ": " + WashGUI.GetError(e));
                        Trace.WriteLine(e.StackTrace);
                        Trace.Flush();
                        if (reader != null)
                            reader.Close();
                        readers.Add(null);
                    }
                }

                // write out the Rainfall Data
                StreamWriter FOut = new StreamWriter(path + "\\Rainfall.csv", dualmode);

                // In dual mode the file already has its header from ExportGridIO, and the writer
                // was opened in append mode.
                if (!dualmode)
                {
                    FOut.Write("Year, Month, Day, Hour");
                    for (int i = 0; i < IDList.Count; i++)
                        FOut.Write(", " + IDList[i].ToString());
                    FOut.WriteLine(); //the Headers row
                }

                // TheseValues is rebuilt each hour with the summed rainfall per pixel ID, plus key
                // 0 for columns that have no pixel.
                Dictionary<int, double> TheseValues = new Dictionary<int, double>();
                double SummedValue;
                // toDate is exclusive: with EndDate + 1 day as toDate, the last row is 23:00 of EndDate.
                for (DateTime curDate = fromDate; curDate < toDate; curDate = curDate.AddHours(1))
                {
                    TheseValues.Clear();
                    TheseValues.Add(0, 0);

                    for (int i = 0; i < uniqueIDs.Count; i++)
                    {
                        XmlTextReader reader = readers[i];
                        // Adds every record stamped after the previous hour and up to and
                        // including the next hour. For example, the 05:00 row sums records from
                        // after 05:00 through 06:00, and a record exactly at 06:00 goes into
                        // 05:00. Once ReadToFollowing finds no record, the reader is no longer on
                        // an attribute and the loop ends.
                        SummedValue = 0;
                        //get the next readings that are in this hour, and sum them up.
                        while (reader != null && !reader.EOF && reader.NodeType == XmlNodeType.Attribute && reader.ReadContentAsDateTime() <= curDate.AddHours(1))
                        {
                            reader.MoveToAttribute("Value");
                            SummedValue += reader.ReadContentAsDouble();
                            reader.ReadToFollowing("RECORD");
                            reader.MoveToAttribute("Date");
                        }
                        TheseValues.Add(uniqueIDs[i], SummedValue);
                    }

                    FOut.Write(curDate.Year.ToString() + ", " + curDate.Month.ToString() + ", " + curDate.Day.ToString() + ", " + curDate.Hour.ToString());
                    for (int i = 0; i < IDList.Count; i++)
                    {
                        // Each column looks up its pixel through IDKey, so columns that share a
                        // pixel print the same hourly sum.
                        FOut.Write(", " + TheseValues[IDKey[IDList[i]]].ToString());
                    }
                    FOut.WriteLine();
                }
                FOut.Close();

                // Readers are closed only after the last hour, because each one keeps its place
                // across all the hourly rows.
                for (int i = 0; i < readers.Count; i++)
                {
                    if (readers[i] != null)
                        readers[i].Close();
                }

                // Only a NexRad-only export writes the index, and it maps cells by NexRad_ID.
                if (!dualmode)
                {
                    FOut = new StreamWriter(path + "\\RFmap_index.csv");
                    // The first line gives the number of rainfall columns, followed by the header
                    // of the cell rows.
                    FOut.WriteLine(IDList.Count.ToString());
                    FOut.WriteLine("gridRow, gridCol, IDX");

                    ICursor cursor = TheWashGrid.Search(null, true);
                    IRow row = cursor.NextRow();

                    int gridRowField = TheWashGrid.FindField("gridRow");
                    int gridColField = TheWashGrid.FindField("gridCol");
                    int thisID;
                    while (row != null)
                    {
                        thisID = Convert.ToInt32(row.get_Value(NexRadID));
                        // IDX is the 1-based position of the cell's ID in IDList; an ID that is
                        // not in the list gives IndexOf -1 and so IDX 0. For example, a cell whose
                        // pixel is the third column gets IDX 3.
                        FOut.WriteLine(row.get_Value(gridRowField).ToString() + ", " + row.get_Value(gridColField).ToString() + ", " + (IDList.IndexOf(thisID) + 1).ToString());
                        row = cursor.NextRow();
                    }
                    Util.ReleaseComObject(cursor);
                    FOut.Close();
                }
            }
            catch (Exception x)
            {
                Trace.WriteLine("Could not complete the NexRad Export: " + WashGUI.GetError(x));
                Trace.WriteLine(x.StackTrace);
                Trace.Flush();
                throw;
            }
        }

        /// <summary>
        /// Writes daily GridIO values as 24 hourly rows from fromDate up to but not including
        /// toDate, and always rewrites both Rainfall.csv and RFmap_index.csv. In dual mode the
        /// columns and the index are keyed by Mix_RF_ID, so ExportNexRad can append to them.
        /// </summary>
        private static void ExportGridIO(DateTime fromDate, DateTime toDate, string path, bool dualMode)
        {
            try
            {
                List<int> uniqueIDs = new List<int>(); //list of GridIO IDs that are unique
                List<int> IDList = new List<int>(); //list of CoRO values
                Dictionary<int, int> IDKey = new Dictionary<int, int>();

                // GridIORows lists each GridIO row file to open, and GridRowCols lists the columns
                // wanted from each of those rows.
                List<int> GridIORows = new List<int>();
                Dictionary<int, List<int>> GridRowCols = new Dictionary<int, List<int>>();

                ITable TheWashGrid = (ITable)WashGUI.ActiveModel.TheWashGrid.FeatureClass;
                // The same cursor feeds whichever ID-gathering branch runs and is released once
                // that branch is done.
                ICursor cursor = TheWashGrid.Search(null, true);
                IRow row = cursor.NextRow();
                int GridIOID = TheWashGrid.FindField("GridIO_ID");
                int MixRFID;

                #region get rainfall ids
                // Each distinct Mix_RF_ID becomes a column, in the order the cells are read.
                if (dualMode) //we are to write to an existing, non-empty file, where the original data ended at the fromDate DateTime
                {
                    MixRFID = TheWashGrid.FindField("Mix_RF_ID");
                    int temp;
                    while (row != null)
                    {
                        temp = Convert.ToInt32(row.get_Value(MixRFID));
                        if (!IDList.Contains(temp))
                        {
                            IDList.Add(temp);
                            IDKey.Add(temp, 0);
                        }
                        row = cursor.NextRow();
                    }
                    ITable RFTable = (ITable)WashGUI.ActiveModel.Layers[WashLayerType.Rainfall].FeatureClass;
                    int rCOROID = RFTable.FindField("GRIDIO_CORO");

                    for (int i = 0; i < IDList.Count; i++)
                    {
                        // The Mix_RF_ID is used as the row ID in the rainfall layer's table, and
                        // GRIDIO_CORO gives the GridIO cell for that column. A column with no such
                        // row keeps key 0 and prints zeros.
                        row = RFTable.GetRow(IDList[i]);

                        if (row != null)
                        {
                            temp = Convert.ToInt32(row.get_Value(rCOROID));
                            try
                            {
                                IDKey[IDList[i]] = temp;
                            }
                            catch
                            {
                                Trace.WriteLine("Error happened at 252, which shouldn't be possible!");
                                Trace.WriteLine("Key = " + IDList[i].ToString());
                                throw;
                            }
                            // Only positive GRIDIO_CORO values need a file reader; IDKey still
                            // takes the value even when it is not positive.
                            if (temp > 0)
                            {
                                if (!uniqueIDs.Contains(temp))
                                    uniqueIDs.Add(temp);
                            }
                        }
                    }
                }
                else
                {
                    // MixRFID is reused for the index at the end, so here the index is keyed by
                    // GridIO_ID, the same field as the columns.
                    MixRFID = TheWashGrid.FindField("GridIO_ID");
                    int IDval;
                    while (row != null)
                    {
                        IDval = Convert.ToInt32(row.get_Value(GridIOID));
                        if (!uniqueIDs.Contains(IDval))
                        {
                            uniqueIDs.Add(IDval);
                            IDList.Add(IDval);
                            IDKey.Add(IDval, IDval);
                        }
                        row = cursor.NextRow();
                    }
                }
                #endregion
                Util.ReleaseComObject(cursor);

                int gridRow, gridCol;
                // A GridIO ID packs the column times 1000 plus the row. For example, 45012 gives
                // row 12 and column 45, and is read from file R12_2x2.txt.
                for (int i = 0; i < uniqueIDs.Count; i++)
                {
                    gridRow = uniqueIDs[i] % 1000;
                    gridCol = uniqueIDs[i] / 1000;
                    if (!GridIORows.Contains(gridRow))
                    {
                        GridIORows.Add(gridRow);
                        GridRowCols.Add(gridRow, new List<int>());
                        GridRowCols[gridRow].Add(gridCol);
                    }
                    else
                    {
                        GridRowCols[gridRow].Add(gridCol);
                    }
                }

                // Readers, currentLines, currentDates and yearOffsets are parallel to GridIORows,
                // so index i always refers to the same row file.
                List<StreamReader> Readers = new List<StreamReader>();
                List<string> currentLines = new List<string>();
                List<DateTime> currentDates = new List<DateTime>();
                List<int> yearOffsets = new List<int>();
                string[] strings = null;
                for (int i = 0; i < GridIORows.Count; i++)
                {
                    try
                    {
                        // Each row file starts with one header line, and then every line holds
                        // year, month and day followed by one value per column, separated by
                        // spaces.
                        StreamReader reader = new StreamReader(WashGUI.mySettings.RainfallFolderPath + "\\GridIO\\R" + GridIORows[i].ToString() + "_2x2.txt");
                        reader.ReadLine(); // GridIO Header
                        currentLines.Add(reader.ReadLine()); // GridIO Rows line
                        strings = SplitLine(currentLines[i]);
                        var currentDate = GetDateFromStrings(strings);
                        currentDates.Add(currentDate);
                        yearOffsets.Add(0);

                        // Check to see if the first record of "real data" is after our fromDate
                        // if it is, then we'll add a year to the offset, and try again.
                        if (currentDate > fromDate)
                        {
                            // yearOffsets holds the number of years by which the lookup date is
                            // shifted while the file has no data yet, so later years stand in for
                            // the missing ones. For example, if the file starts two calendar years
                            // after fromDate's year, the offset is 2 and each early day takes the
                            // value of the same day two years on. The offset is at least 1, even
                            // when both dates fall in the same year.
                            yearOffsets[i] = Math.Max(1, currentDate.Year - fromDate.Year);

                            Trace.WriteLine(String.Format("The real data from GridIO row {0} begins on {1}, but false data will be used starting on {2}.", GridIORows[i], currentDate.ToShortDateString(), fromDate.ToShortDateString()));
                            Trace.Flush();
                        }

                        // read up until the offset date is after the fromDate
                        while (currentDate.AddYears(yearOffsets[i]) < fromDate && !reader.EndOfStream)
                        {
                            currentLines[i] = reader.ReadLine();
                            strings = SplitLine(currentLines[i]);
                            currentDate = GetDateFromStrings(strings);
                        }
                        // When the skip reaches the end of the file, the line is cleared, and
                        // every day for this row then reports zeros.
                        if (reader.EndOfStream)
                        {
                            currentLines[i] = "";
                        }
                        Readers.Add(reader);
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine("Could not get a Reader for GridIO Row " + GridIORows[i].ToString() + ": " + WashGUI.GetError(e));
                        Trace.WriteLine(e.StackTrace);
                        Trace.Flush();
                        // A row whose file fails gets a null reader, an empty line and a date of
                        // DateTime.MaxValue. That date never equals a day being written, so the
                        // reader is never reopened, and the empty line gives every column of the
                        // row a value of 0.
                        Readers.Add(null);
                        // The catch can run after the lists already received this row's entries,
                        // so it either replaces those entries or adds them to keep the indexes
                        // aligned.
                        if (i < currentLines.Count)
                            currentLines[i] = "";
                        else
                            currentLines.Add("");
                        if (i < currentDates.Count)
                            currentDates[i] = DateTime.MaxValue;
                        else
                            currentDates.Add(DateTime.MaxValue);
                        // If the entry was already added for this row before the failure, it is
                        // kept as it is.
                        if (i == yearOffsets.Count)
                            yearOffsets.Add(0);
                    }
                }

                // write out the Rainfall Data
                StreamWriter sw = new StreamWriter(path + "\\Rainfall.csv");
                sw.Write("Year, Month, Day, Hour");
                for (int i = 0; i < IDList.Count; i++)
                    sw.Write(", " + IDList[i].ToString());
                sw.WriteLine(); //the Headers row

                Dictionary<int, double> TheseValues = new Dictionary<int, double>();
                double value;
                // Steps one day at a time; each day is later spread over 24 hourly rows.
                for (DateTime curDate = fromDate; curDate < toDate; curDate = curDate.AddDays(1))
                {
                    TheseValues.Clear();
                    TheseValues.Add(0, 0);

                    for (int i = 0; i < Readers.Count; i++)
                    {
                        StreamReader Read = Readers[i];

                        // currentDates keeps the date of the first real record in the file. When
                        // the written day reaches that date, the file is reopened from its start
                        // and the offset is dropped, so real data is used from then on.
                        if (curDate == currentDates[i] && yearOffsets[i] > 0)
                        {
                            Read.Close();
                            Read = new StreamReader(WashGUI.mySettings.RainfallFolderPath + "\\GridIO\\R" + GridIORows[i].ToString() + "_2x2.txt");
                            Read.ReadLine(); //throw away the header line
                            currentLines[i] = Read.ReadLine();
                            Readers[i] = Read;

                            yearOffsets[i] = 0;
                        }
                        DateTime currentDate;
                        // An empty line means this row has no more data, and MaxValue keeps the
                        // catch-up loop below from reading.
                        if (currentLines[i].Length > 0)
                        {
                            strings = SplitLine(currentLines[i]);
                            currentDate = GetDateFromStrings(strings);
                        }
                        else
                        {
                            currentDate = DateTime.MaxValue;
                        }

                        // Reads forward until the line's date reaches the day being written,
                        // shifted by the year offset. A line whose date cannot be parsed returns
                        // DateTime.MinValue, which is always earlier, so it is read past.
                        while (currentDate < curDate.AddYears(yearOffsets[i]) && currentLines[i].Length > 0)
                        {
                            if (Read.EndOfStream)
                            {
                                currentLines[i] = "";
                            }
                            else
                            {
                                currentLines[i] = Read.ReadLine();

                                strings = SplitLine(currentLines[i]);
                                currentDate = GetDateFromStrings(strings);
                            }
                        }

                        int Row = GridIORows[i];

                        try
                        {
                            for (int j = 0; j < GridRowCols[Row].Count; j++)
                            {
                                int col = GridRowCols[Row][j];
                                // A value is used only when the line's date matches the shifted
                                // day exactly; if a day is missing from the file, every column of
                                // the row gets 0 for that day.
                                if (currentDate == curDate.AddYears(yearOffsets[i]))
                                {
                                    try
                                    {
                                        // The first three fields are the date, so column c is the
                                        // field at index c + 2; for example, column 1 is at index
                                        // 3. The key rebuilds the packed ID, column times 1000
                                        // plus row. A value that cannot be parsed is written as 0.
                                        TheseValues.Add((col * 1000) + (Row), double.Parse(strings[col + 2]));
                                    }
                                    catch
                                    {
                                        Trace.WriteLine("Failed to parse value ('" + strings[col + 2] + "') for Row " + Row + " Col " + col);
                                        TheseValues.Add((col * 1000) + (Row), 0); // force a zero value out.
                                    }
                                }
                                else
                                {
                                    TheseValues.Add((col * 1000) + (Row), 0); //blank space for missing values
                                }
                            }
                        }
                        catch
                        {
                            Trace.WriteLine("Error happened somewhere between 355 and 373. Which means it has to do with the GridRowCols collection.");
                            Trace.WriteLine("Key = " + Row.ToString());
                            throw;
                        }
                    }

                    // Each day becomes 24 rows, one for each hour from 0 to 23.
                    string date = curDate.Year.ToString() + ", " + curDate.Month.ToString() + ", " + curDate.Day.ToString() + ", ";
                    double factor;
                    for (int j = 0; j < 24; j++)
                    {
                        sw.Write(date + j.ToString());
                        for (int i = 0; i < IDList.Count; i++)
                        {
                            // The daily total is spread evenly over hours 12 to 16, one fifth each
                            // rounded to three decimals, and every other hour gets 0. For example,
                            // a daily value of 10 gives 2 for each of those five hours.
                            if (j > 11 && j < 17)
                            {
                                try
                                {
                                    // A column whose key has no value for this day, such as a
                                    // non-positive GRIDIO_CORO, makes the lookup throw. The catch
                                    // traces the keys and writes 0 instead of stopping the export.
                                    factor = Math.Round(TheseValues[IDKey[IDList[i]]] / 5, 3);
                                }
                                catch
                                {
                                    Trace.WriteLine("Error happened at 392, which is my best guess of where the error is, so we're on the right track!");
                                    Trace.WriteLine("CurDate = " + curDate.ToShortDateString());
                                    Trace.WriteLine("Header = " + IDList[i].ToString());
                                    try
                                    {
                                        Trace.WriteLine("GridIO = " + IDKey[IDList[i]].ToString());
                                    }
                                    catch
                                    {
                                        Trace.WriteLine("GridIOHeaders doesn't contain the Header");
                                    }

                                    factor = 0;
                                }

                                sw.Write(", " + factor.ToString());
                            }
                            else
                            {
                                sw.Write(", 0");
                            }
                        }
                        sw.WriteLine();
                    }
                }
                sw.Close();

                for (int i = 0; i < Readers.Count; i++)
                    if (Readers[i] != null)
                        Readers[i].Close();

                // The index is written on every call, dual mode included, because ExportNexRad
                // leaves it as GridIO wrote it.
                sw = new StreamWriter(path + "\\RFmap_index.csv");
                sw.WriteLine(IDList.Count.ToString());
                sw.WriteLine("gridRow, gridCol, IDX");

                cursor = TheWashGrid.Search(null, true);
                row = cursor.NextRow();

                int gridRowField = TheWashGrid.FindField("gridRow");
                int gridColField = TheWashGrid.FindField("gridCol");
                int thisID;
                while (row != null)
                {
                    // In dual mode this reads Mix_RF_ID and otherwise GridIO_ID, which matches the
                    // field the columns were built from. IDX is the 1-based column position, or 0
                    // when the ID is not found.
                    thisID = Convert.ToInt32(row.get_Value(MixRFID));
                    sw.WriteLine(row.get_Value(gridRowField).ToString() + ", " + row.get_Value(gridColField).ToString() + ", " + (IDList.IndexOf(thisID) + 1).ToString());
                    row = cursor.NextRow();
                }
                Util.ReleaseComObject(cursor);
                sw.Close();
            }
            catch (Exception x)
            {
                Trace.WriteLine("Could not complete the GridIO Export: " + WashGUI.GetError(x));
                Trace.WriteLine(x.StackTrace);
                Trace.Flush();
                throw;
            }
        }

        /// <summary>
        /// Splits on spaces and drops empty fields, so runs of spaces between values count as one
        /// separator.
        /// </summary>
        private static string[] SplitLine(string line)
        {
            return line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Builds a date from the first three fields, read as year, month and day.
        /// </summary>
        private static DateTime GetDateFromStrings(string[] strings)
        {
            try
            {
                return new DateTime(int.Parse(strings[0]), int.Parse(strings[1]), int.Parse(strings[2]));
            }
            catch
            {
                // A line that is empty, too short or not numeric gives MinValue instead of
                // throwing, and callers treat that as earlier than any day.
                return DateTime.MinValue;
            }
        }
    }
}
