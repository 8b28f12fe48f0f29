/*
 * Drives the add-in's boundary and output commands through the ArcMap host the way a user would.
 * Each test builds a model, clicks commands with App.Click, and fills the forms they open, either
 * directly after OpenForm or through handlers given to On<T> before the click. Results are read
 * back from the WashModel object, the model's .cid file, the model tables through Rows, feature
 * classes through Features, and the Messages list. WriteSeries, TwoRivers and TagOutflow prepare
 * the series files, reaches and outflow tags that several tests share. The Export tests check the
 * CSV files written from all of it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;
using WashGUI_ArcMap10;
using WashGUI_ArcMap10.Forms;
using Xunit;

namespace WashGUI.Tests
{
    /// <summary>Jobs 16-24: rainfall, evaporation/solar radiation/temperature, point sources, downstream transport,
    /// output control, output polygons, time summary, transport option, export.</summary>
    public class BoundaryTests : ModelTest
    {
        /// <summary>"row-col:value,value" of every stored grid cell, in row-col order.</summary>
        private static string[] GridValues(WashModel model, params string[] fields)
        {
            // Row_Col is put first so each array starts with the cell id. The textual sort matches
            // the tests' row-then-column loops only while rows and columns stay below 10, which
            // holds for the 4 by 4 grids here. A cell 2-3 with 189042, 3002 and 7 becomes
            // "2-3:189042,3002,7".
            IFeatureClass grid = model.TheWashGrid.FeatureClass;
            return Features(grid, new[] { "Row_Col" }.Concat(fields).ToArray()).OrderBy(v => (string)v[0])
                .Select(v => v[0] + ":" + string.Join(",", v.Skip(1))).ToArray();
        }

        [Fact]
        public void Rainfall_SetsDatesAndGivesEachCellTheIdsOfItsDominantRainfallPixel()
        {
            // cells of 1000 ft from x 502600, y 606600 down; the seed pixels are 2500 ft from x 500000, y 610000 down
            WashModel model = NewModel("Rain", 1000, WritePolygons(Path.Combine(Folder, "b.shp"), Square(502600, 602600, 4000)));
            // Option 0 with the folder as path is the one that links cells to the rainfall grid,
            // as the next test shows. 2003 is the split year written to the .cid.
            Form form = Rainfall(new DateTime(2001, 6, 1), new DateTime(2003, 5, 31), 0, Folder, 2003);

            // A disposed form means the dialog accepted the input and closed itself; the tests
            // below read a form still open as a refusal.
            Assert.True(form.IsDisposed);
            Assert.Equal(new DateTime(2001, 6, 1), model.StartDate);
            string cid = File.ReadAllText(Path.Combine(Folder, "Model", "Rain.cid"));
            Assert.Contains("<RainfallSplitYear>2003</RainfallSplitYear>", cid);
            // The end date is written in the current culture's short date format, so the expected
            // text is built the same way rather than typed out.
            Assert.Contains("<EndDate>" + new DateTime(2003, 5, 31).ToShortDateString() + "</EndDate>", cid);
            Assert.Equal(new object[] { new DateTime(2001, 6, 1), new DateTime(2003, 5, 31) }, Rows("SELECT Start_Date, End_Date FROM ModelWide_Parameters").Single());
            var expected = new List<string>();
            // The dominant pixel is the one covering most of a cell. Column 3 spans x 504600 to
            // 505600: 400 ft lie in the pixel ending at 505000 and 600 ft in the next, so columns
            // 3 and 4 take the second pixel. Row 2 spans y 605600 to 604600, with 600 ft above the
            // pixel edge at 605000, so rows 1 and 2 take the upper pixel row.
            for (int r = 1; r <= 4; r++)
                for (int c = 1; c <= 4; c++)
                    expected.Add(r + "-" + c + ":" + (r < 3 ? (c < 3 ? "189041,2002,6" : "189042,3002,7") : (c < 3 ? "188041,2003,10" : "188042,3003,11")));
            Assert.Equal(expected, GridValues(model, "NexRad_ID", "GridIO_ID", "Mix_RF_ID"));
            AssertNoMessages();
        }

        [Fact]
        public void Rainfall_CellsOutsideTheRainfallGridFailTheLink_AFileNeedsNoLink_EndBeforeStartIsRefused()
        {
            // This basin lies farther east than the first test's, so some of its cells fall
            // outside the seed's rainfall grid; the final message counts 3 of them.
            WashModel model = NewModel("RainOut", 1000, WritePolygons(Path.Combine(Folder, "b.shp"), Square(508000, 603000, 3000)));
            // Equal start and end dates are refused before anything is stored, so StartDate keeps
            // its default DateTime.MinValue.
            Form form = Rainfall(new DateTime(2001, 1, 1), new DateTime(2001, 1, 1), 1, Folder);
            Assert.False(form.IsDisposed);
            Assert.Equal(DateTime.MinValue, model.StartDate);
            // The refused form is still open and is closed by the test itself before the next
            // attempt.
            form.Close();

            // With valid dates but a failed link, no Rainfall layer is added and the .cid gets no
            // Rainfall_Grid entry.
            form = Rainfall(new DateTime(2001, 1, 1), new DateTime(2001, 2, 1), 0, Folder);
            Assert.False(form.IsDisposed);
            Assert.False(model.Layers.Contains(WashLayerType.Rainfall));
            Assert.DoesNotContain("Rainfall_Grid", File.ReadAllText(Path.Combine(Folder, "Model", "RainOut.cid")));
            form.Close();

            // rain.txt is never written. Option 1 still accepts the path and stores it in the
            // model and the .cid, without any link to the grid.
            string file = Path.Combine(Folder, "rain.txt");
            form = Rainfall(new DateTime(2001, 1, 1), new DateTime(2001, 2, 1), 1, file);
            Assert.True(form.IsDisposed);
            Assert.Equal(1, model.RainfallOption);
            Assert.Equal(file, model.RainfallFilePath);
            Assert.Contains("<RainfallFilePath>" + file + "</RainfallFilePath>", File.ReadAllText(Path.Combine(Folder, "Model", "RainOut.cid")));
            Assert.False(model.Layers.Contains(WashLayerType.Rainfall));
            // Only the two refusals left messages, in the order they happened; the accepted file
            // option added none.
            Assert.Equal(new[]
            {
                ": The start date needs to be before the end date.",
                "Failed to set IDs for all cells: Found 3 cells where the NexRad or GridIO IDs are not set.\nPlease try again."
            }, Messages);
        }

        [Fact]
        public void DataFiles_EvaporationSolarRadiationTemperature_StoreTheirPathsOnOk()
        {
            NewModel("Files");
            // Each dialog records its title and the file name it opened with, then takes answer
            // and OK or Cancel. Both are read when the dialog appears, so setting them before a
            // click decides that click's outcome.
            var shown = new List<string>();
            string answer = null;
            bool ok = true;
            On<frmFileDialog>(f =>
            {
                shown.Add(f.Text + "=" + f.FileName);
                f.FileName = answer;
                Click(f, ok ? "btnOK" : "btnCancel");
            });
            answer = Path.Combine(Folder, "evap.txt");
            App.Click("WashGUI_ArcMap10_EvaporationCmd");
            answer = Path.Combine(Folder, "solar.txt");
            App.Click("WashGUI_ArcMap10_SolarRadiationCmd");
            answer = Path.Combine(Folder, "temp.txt");
            App.Click("WashGUI_ArcMap10_TemperatureCmd");
            // Cancelled: this dialog opens on evap.txt, stored by the first click, and the stored
            // path stays as it was.
            ok = false;
            answer = Path.Combine(Folder, "other.txt");
            App.Click("WashGUI_ArcMap10_EvaporationCmd");

            // The first three dialogs open empty because nothing was stored yet; only the fourth
            // shows a stored path.
            Assert.Equal(new[] { "Evaporation=", "Solar Radiation=", "Surface Water Temperature=", "Evaporation=" + Path.Combine(Folder, "evap.txt") }, shown);
            Assert.Equal(new object[] { Path.Combine(Folder, "evap.txt"), Path.Combine(Folder, "solar.txt"), Path.Combine(Folder, "temp.txt") },
                Rows("SELECT Evaporation_File, SolarRadiation_File, Temperature_File FROM ModelWide_Parameters").Single());
            AssertNoMessages();
        }

        [Fact]
        public void TransportOption_StoresTheChoice_AndOffersItAgain()
        {
            NewModel("Trans");
            var offered = new List<int>();
            // The dialog records the index it opens on, then takes choice: index 3 is stored as
            // "Advanced: Multiple Layers" and index 0 as "None".
            int choice = 3;
            On<frmListDialog>(f =>
            {
                offered.Add(f.ddlField.SelectedIndex);
                f.ddlField.SelectedIndex = choice;
                Click(f, "btnOK");
            });
            App.Click("WashGUI_ArcMap10_TransportOptionCmd");
            Assert.Equal("Advanced: Multiple Layers", Rows("SELECT TransportOption FROM ModelWide_Parameters").Single()[0]);
            choice = 0;
            App.Click("WashGUI_ArcMap10_TransportOptionCmd");
            Assert.Equal("None", Rows("SELECT TransportOption FROM ModelWide_Parameters").Single()[0]);
            App.Click("WashGUI_ArcMap10_TransportOptionCmd");
            // The first opening shows index 0 with nothing stored; each later one opens on the
            // index stored by the previous click, 3 and then 0.
            Assert.Equal(new[] { 0, 3, 0 }, offered);
            AssertNoMessages();
        }

        /// <summary>Writes a time series: a header, then "year month day hour value" lines from start, one per step.</summary>
        public static string WriteSeries(string path, DateTime start, int count, TimeSpan step, params int[] skip)
        {
            var lines = new List<string> { "Year Month Day Hour Value" };
            // Indexes listed in skip leave gaps: their lines are left out while later lines keep
            // their dates.
            for (int i = 0; i < count; i++)
                if (!skip.Contains(i))
                {
                    // Multiplying the ticks gives the i-th step. For a daily step from 2001-1-1, i
                    // = 2 gives the line "2001 1 3 0 1".
                    DateTime t = start + TimeSpan.FromTicks(step.Ticks * i);
                    // Values cycle 0, 0.5, 1, 1.5, 2 by i mod 5. Only the hour of each time is
                    // written, so steps shorter than an hour would repeat a line's date.
                    lines.Add(t.Year + " " + t.Month + " " + t.Day + " " + t.Hour + " " + (i % 5) * 0.5);
                }
            File.WriteAllLines(path, lines);
            return path;
        }

        [Fact]
        public void TimeSummary_ShowsTheRangeOfEachSeries_AndStoresTheDates()
        {
            WashModel model = NewModel("Summary");
            string day = Path.Combine(Folder, "evap.txt");
            // Eleven days from 2001-1-1 with indexes 3 and 4 skipped give nine lines spanning 1 to
            // 11 January, which the summary reports as missing 2 days.
            WriteSeries(day, new DateTime(2001, 1, 1), 11, TimeSpan.FromDays(1), 3, 4);
            string extra = WriteSeries(Path.Combine(Folder, "solar.txt"), new DateTime(2001, 1, 1), 5, TimeSpan.FromDays(1));
            // Five daily lines from 1 to 5 January plus two more dated 5 January make seven lines
            // over five days, reported as 2 extra days.
            File.AppendAllText(extra, "2001 1 5 0 1\n2001 1 5 0 1\n");
            // 72 hourly lines from 2002-3-1 0:00 end at 3 March 23:00, so the summary shows 1 to 3
            // March.
            string hourly = WriteSeries(Path.Combine(Folder, "rain.txt"), new DateTime(2002, 3, 1), 72, TimeSpan.FromHours(1));
            ITable mw = Util.GetWashModelTable(WashTable.ModelWide_Parameters);
            IRow row = mw.Search(null, false).NextRow();
            row.set_Value(mw.FindField("Evaporation_File"), day);
            row.set_Value(mw.FindField("SolarRadiation_File"), extra);
            // none.txt is never written, so the temperature line reads File Not Found.
            row.set_Value(mw.FindField("Temperature_File"), Path.Combine(Folder, "none.txt"));
            row.Store();
            // A grid point source on cell 2-3 and a tide file for segment 7 give the last two
            // summary lines; both reuse files written above.
            AddRow(WashTable.PointSource, "Feature_Type", "Grid", "Feature_ID", "2-3", "FileName", day);
            AddRow(WashTable.Transport, "SEG_ID", 7, "TideOpt", "F", "Tide_Filename", hourly);
            // RainfallOption 1 is shown as Single Rainfall File, with the hourly file as its path.
            model.RainfallOption = 1;
            model.RainfallFilePath = hourly;

            string summary = null;
            On<frmTimeSummary>(f =>
            {
                // The summary is read before any date is changed, as the form first shows it.
                summary = Control<TextBox>(f, "txtSummary").Text;
                Control<DateTimePicker>(f, "dpStartDate").Value = new DateTime(2002, 3, 1);
                // A start equal to the end is refused with a message.
                Control<DateTimePicker>(f, "dpEndDate").Value = new DateTime(2002, 3, 1);
                Click(f, "btnOK");
                // This is refused as well, the second of the two messages checked below, so only
                // the calendar date counts.
                Control<DateTimePicker>(f, "dpEndDate").Value = new DateTime(2002, 3, 1, 12, 0, 0); // the same day, later
                Click(f, "btnOK");
                // 3 March is accepted: it becomes EndDate and goes into the .cid and the
                // ModelWide_Parameters row.
                Control<DateTimePicker>(f, "dpEndDate").Value = new DateTime(2002, 3, 3);
                Click(f, "btnOK");
            });
            App.Click("WashGUI_ArcMap10_TimeSummaryCmd");

            Func<DateTime, string> d = t => t.ToShortDateString();
            string days = d(new DateTime(2001, 1, 1)) + " - " + d(new DateTime(2001, 1, 11));
            string hours = d(new DateTime(2002, 3, 1)) + " - " + d(new DateTime(2002, 3, 3));
            // The text ends with a line break, hence the final empty string. '\r' is trimmed so
            // the comparison holds for either line ending.
            Assert.Equal(new[]
            {
                "Rainfall Split Year: 2002",
                "Rainfall Option: Single Rainfall File",
                "Rainfall Path: " + hourly + " " + hours,
                "Evaporation File: " + day + " " + days + " (file is missing 2 days)",
                "Solar Radiation File: " + extra + " " + d(new DateTime(2001, 1, 1)) + " - " + d(new DateTime(2001, 1, 5)) + " (file has 2 extra days)",
                "Temperature File: " + Path.Combine(Folder, "none.txt") + " File Not Found",
                "Grid Point Source: 2-3 - " + day + " " + days + " (file is missing 2 days)",
                "Reach Segment: 7 - Tide: " + hourly + " " + hours,
                ""
            }, summary.Split('\n').Select(l => l.TrimEnd('\r')));
            Assert.Equal(Enumerable.Repeat(": The start date needs to be before the end date.", 2), Messages);
            Assert.Equal(new DateTime(2002, 3, 3), model.EndDate);
            Assert.Contains("<StartDate>" + d(new DateTime(2002, 3, 1)) + "</StartDate>", File.ReadAllText(Path.Combine(Folder, "Model", "Summary.cid")));
            Assert.Equal(new object[] { new DateTime(2002, 3, 1), new DateTime(2002, 3, 3) }, Rows("SELECT Start_Date, End_Date FROM ModelWide_Parameters").Single());
        }

        /// <summary>Two lines across the basin, written as reaches.shp: segments 1-2 (the lower, y 602500) and 3-5 (y 605500) at 1000 ft.</summary>
        private string TwoRivers()
        {
            // Each row is a name followed by x1, y1, x2, y2. A runs 3000 ft and B 2000 ft, which
            // at 1000 ft gives three segments and two.
            return WriteShapes(Path.Combine(Folder, "reaches.shp"), true, new[] { "Name" },
                new object[] { "A", new double[] { 502500, 605500, 505500, 605500 } }, new object[] { "B", new double[] { 502500, 602500, 504500, 602500 } });
        }

        [Fact]
        public void PointSources_ACellClickedOnTheMap_IsAddedUpdatedAndDeleted()
        {
            NewModel("Points");
            string file1 = WriteSeries(Path.Combine(Folder, "ps1.txt"), new DateTime(2001, 1, 1), 3, TimeSpan.FromDays(1));
            string file2 = WriteSeries(Path.Combine(Folder, "ps2.txt"), new DateTime(2001, 1, 1), 3, TimeSpan.FromDays(1));
            // The same command opens frmPointSource for grid cells and reaches; ddlFeatureType
            // index 0 is Grid and index 1 is Reach.
            App.Click("WashGUI_ArcMap10_PtSource_GridCmd");
            var form = OpenForm<frmPointSource>();
            var ids = Control<ComboBox>(form, "ddlFeatureID");
            var grid = Control<DataGridView>(form, "gvSources");
            Control<ComboBox>(form, "ddlFeatureType").SelectedIndex = 0;
            // With cbSelectTool checked, the next map click picks the cell under it, and the box
            // unchecks itself after that one pick.
            Check(form, "cbSelectTool");
            App.ClickMap(503500, 604500);
            Assert.Equal("2-2", ids.SelectedItem);
            Assert.False(Control<CheckBox>(form, "cbSelectTool").Checked);
            Set(form, "txtName", file1);
            Click(form, "btnOK");
            Assert.Equal(new[] { new object[] { "Grid", "2-2", file1 } }, Rows("SELECT Feature_Type, Feature_ID, FileName FROM PointSource"));

            // Selecting a grid row loads it into the form, so the following OK updates that row
            // instead of adding one: the table keeps a single row, now for cell 1-4.
            grid.Rows[0].Selected = true;
            Assert.Equal(file1, Control<TextBox>(form, "txtName").Text);
            ids.SelectedItem = "1-4";
            Set(form, "txtName", file2);
            Click(form, "btnOK");
            Assert.Equal(new[] { new object[] { "Grid", "1-4", file2 } }, Rows("SELECT Feature_Type, Feature_ID, FileName FROM PointSource"));

            // Deleting the selected row empties both the PointSource table and the grid view.
            grid.Rows[0].Selected = true;
            Click(form, "btnDelete");
            Assert.Empty(Rows("SELECT * FROM PointSource"));
            Assert.Equal(0, grid.Rows.Count);
            AssertNoMessages();
        }

        [Fact]
        public void PointSources_OnAReach_AddingItAgainReplacesTheFile_AMissingFileIsRefused()
        {
            NewModel("ReachPoints");
            ImportReaches(TwoRivers());
            string file1 = WriteSeries(Path.Combine(Folder, "ps1.txt"), new DateTime(2001, 1, 1), 3, TimeSpan.FromDays(1));
            string file2 = WriteSeries(Path.Combine(Folder, "ps2.txt"), new DateTime(2001, 1, 1), 3, TimeSpan.FromDays(1));
            App.Click("WashGUI_ArcMap10_PtSource_GridCmd");
            var form = OpenForm<frmPointSource>();
            var ids = Control<ComboBox>(form, "ddlFeatureID");
            // Reach ids are the five segments of TwoRivers; OrderBy makes the check independent of
            // the order the combo lists them in.
            Control<ComboBox>(form, "ddlFeatureType").SelectedIndex = 1;
            Assert.Equal(new[] { "1", "2", "3", "4", "5" }, ids.Items.Cast<string>().OrderBy(i => i));
            Check(form, "cbSelectTool");
            // x 504000 lies 1500 ft along line B from its start at 502500 and picks segment 2.
            App.ClickMap(504000, 602500);
            Assert.Equal("2", ids.SelectedItem);
            // A file that does not exist is refused: no row is stored, and nothing reaches the
            // Messages list.
            Set(form, "txtName", Path.Combine(Folder, "none.txt"));
            Click(form, "btnOK");
            Assert.Empty(Rows("SELECT * FROM PointSource"));
            Set(form, "txtName", file1);
            Click(form, "btnOK");

            // Adding segment 2 again with another file replaces the stored file instead of adding
            // a second row, as both the table and the grid view show.
            ids.SelectedItem = "2";
            Set(form, "txtName", file2);
            Click(form, "btnOK");
            Assert.Equal(new[] { new object[] { "Reach", "2", file2 } }, Rows("SELECT Feature_Type, Feature_ID, FileName FROM PointSource"));
            Assert.Equal(1, Control<DataGridView>(form, "gvSources").Rows.Count);
            AssertNoMessages();
        }

        [Fact]
        public void PointSources_ARowForAReachTheModelLacks_IsDeletedWhenChosen()
        {
            NewModel("Stale");
            // Only type and id are given. The row names reach 3, while this model has no reaches.
            AddRow(WashTable.PointSource, "Feature_Type", "Reach", "Feature_ID", "3");
            App.Click("WashGUI_ArcMap10_PtSource_GridCmd");
            // the form opens on its first row, which names a reach of a model without reaches
            Assert.Equal(0, Control<DataGridView>(OpenForm<frmPointSource>(), "gvSources").Rows.Count);
            // Unlike the output control test of the same name, this deletion leaves no message.
            Assert.Empty(Rows("SELECT * FROM PointSource"));
            AssertNoMessages();
        }

        /// <summary>Marks the end points of these segments as outflow points (what Flow Analysis does with map clicks).</summary>
        private static void TagOutflow(params int[] segments)
        {
            IFeatureClass fc = Active.Layers[WashLayerType.ReachEndPoints].FeatureClass;
            IFeatureCursor cursor = fc.Search(null, false);
            // Convert.ToInt32 accepts whatever numeric type the SEG_ID field returns.
            for (IFeature f = cursor.NextFeature(); f != null; f = cursor.NextFeature())
                if (segments.Contains(Convert.ToInt32(f.get_Value(fc.FindField("SEG_ID")))))
                {
                    // Each matching point is stored at once, so the forms opened later read the
                    // tag from the feature class.
                    f.set_Value(fc.FindField("Status"), "outflow");
                    f.Store();
                }
        }

        [Fact]
        public void DownstreamTransport_TideAndTransportConstantsOrFiles_PerOutflowSegment()
        {
            NewModel("Down");
            ImportReaches(TwoRivers());
            // Segments 2 and 5 become the outflow segments, the only ones the downstream form
            // lists.
            TagOutflow(2, 5);
            On<frmListDialog>(f => { f.ddlField.SelectedIndex = 1; Click(f, "btnOK"); });
            App.Click("WashGUI_ArcMap10_TransportOptionCmd");
            // This runs when btnTransValues is clicked below, while segment 2 is selected. i * 1.5
            // gives 1.5, 3, 4.5, 6 and 7.5, the five Transport_ values stored for segment 2.
            On<frmBoundary_TransValues>(f =>
            {
                for (int i = 1; i <= 5; i++)
                    Set(f, "txt_1_" + i, (i * 1.5).ToString());
                Click(f, "btnOK");
            });
            string tide = WriteSeries(Path.Combine(Folder, "tide.txt"), new DateTime(2001, 1, 1), 24, TimeSpan.FromHours(1));
            string trans = WriteSeries(Path.Combine(Folder, "trans.txt"), new DateTime(2001, 1, 1), 2, TimeSpan.FromDays(1));

            App.Click("WashGUI_ArcMap10_DwnTransBndCondCmd");
            var form = OpenForm<frmBoundary_DownTransBC>();
            var segments = Control<ListBox>(form, "lstSegments");
            Assert.Equal(new[] { 2, 5 }, segments.Items.Cast<object>().Select(Convert.ToInt32).OrderBy(i => i));
            // Segment 2 takes a tide constant of 0.75. Its transport option is never set, yet its
            // stored row shows C with the constants entered through btnTransValues.
            segments.SelectedItem = segments.Items.Cast<object>().First(i => Convert.ToInt32(i) == 2);
            Set(form, "txtTideConstant", "0.75");
            Control<RadioButton>(form, "optTideConstant").Checked = true;
            Click(form, "btnTransValues");
            // Selecting segment 5 keeps what was entered for segment 2. File options leave the
            // constant columns DBNull, while constant options store empty file names, as the two
            // expected rows show.
            segments.SelectedItem = segments.Items.Cast<object>().First(i => Convert.ToInt32(i) == 5);
            Set(form, "txtTideFile", tide);
            Control<RadioButton>(form, "optTideFilename").Checked = true;
            Set(form, "txtTransFile", trans);
            Control<RadioButton>(form, "optTransFilename").Checked = true;
            // OK stores both outflow segments and closes the form.
            Click(form, "btnOK");

            Assert.True(form.IsDisposed);
            Assert.Equal(new[]
            {
                new object[] { 2L, "C", 0.75, "", "C", 1.5, 3.0, 4.5, 6.0, 7.5, "" },
                new object[] { 5L, "F", DBNull.Value, tide, "F", DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, trans }
            }, Rows("SELECT SEG_ID, TideOpt, Tide_Constant, Tide_Filename, TransOpt, Transport_TSS, Transport_PartNitro, Transport_PartPhos, Transport_SolNitro, Transport_SolPhos, Transport_Filename FROM Transport ORDER BY SEG_ID"));
            AssertNoMessages();
        }

        [Fact]
        public void DownstreamTransport_NeedsReaches_AndSaysSoWhenNoOutflowPointIsTagged()
        {
            NewModel("NoOutflow");
            // Update reports false while the model has no reaches, so the command is disabled.
            Assert.False(App.Update("WashGUI_ArcMap10_DwnTransBndCondCmd"));
            ImportReaches(TwoRivers());
            // With reaches but no outflow tags the form gives the message and closes itself. Any
            // frmBoundary_DownTransBC still listed in OpenForms must already be disposed.
            App.Click("WashGUI_ArcMap10_DwnTransBndCondCmd");
            Assert.All(Application.OpenForms.OfType<frmBoundary_DownTransBC>(), f => Assert.True(f.IsDisposed));
            Assert.Equal(new[] { ": There are no outflow points on the Reach network. Please go through the Reach Flow Analysis." }, Messages);
        }

        [Fact]
        public void OutputControl_ACellFromTheMapAndASegmentFromTheList_AreAddedUpdatedAndDeleted()
        {
            NewModel("Outputs");
            ImportReaches(TwoRivers());
            App.Click("WashGUI_ArcMap10_OutputControlCmd");
            var form = OpenForm<frmOutputControl>();
            var type = Control<ComboBox>(form, "ddlFeatureType");
            var ids = Control<ComboBox>(form, "ddlFeatureID");
            var options = Control<ComboBox>(form, "ddlOptions");
            var grid = Control<DataGridView>(form, "gvOutputs");
            // The combo shows display names, while the table stores Grid_Cell and Reach_Segment.
            Assert.Equal(new[] { "Grid Cell", "Reach Segment" }, type.Items.Cast<string>());
            Check(form, "cbSelectTool");
            // The map click picks cell 4-2.
            App.ClickMap(503500, 602500);
            Assert.Equal("4-2", ids.SelectedItem);
            // Options are stored one above the index: index 1 as Output_Option 2, index 2 as 3 and
            // index 0 as 1.
            options.SelectedIndex = 1;
            Set(form, "txtName", "Low");
            Click(form, "btnOK");
            type.SelectedItem = "Reach Segment";
            ids.SelectedItem = "4";
            options.SelectedIndex = 2;
            Set(form, "txtName", "Seg4");
            Click(form, "btnOK");
            const string rows = "SELECT Feature_Type, Feature_ID, Output_Option, Output_Name FROM OutputControl ORDER BY Feature_Type";
            Assert.Equal(new[] { new object[] { "Grid_Cell", "4-2", 2L, "Low" }, new object[] { "Reach_Segment", "4", 3L, "Seg4" } }, Rows(rows));

            // Row 1 is Seg4, the second row added. Selecting it loads its name, and the next OK
            // rewrites that row with segment 5 and option 1 while the name stays Seg4.
            grid.Rows[1].Selected = true;
            Assert.Equal("Seg4", Control<TextBox>(form, "txtName").Text);
            ids.SelectedItem = "5";
            options.SelectedIndex = 0;
            Click(form, "btnOK");
            // Row 0 is the grid cell row; deleting it leaves only the reach segment.
            grid.Rows[0].Selected = true;
            Click(form, "btnDelete");
            Assert.Equal(new[] { new object[] { "Reach_Segment", "5", 1L, "Seg4" } }, Rows(rows));

            // a cell picked on the map while a row is selected: the form leaves the row and keeps the pick
            grid.Rows[0].Selected = true;
            type.SelectedItem = "Grid Cell";
            Check(form, "cbSelectTool");
            App.ClickMap(505500, 605500);
            Assert.Equal("1-4", ids.SelectedItem);
            Assert.Empty(grid.SelectedRows);
            AssertNoMessages();
        }

        [Fact]
        public void OutputControl_ARowForAFeatureTheModelLacksIsDeleted_ANameIsRequired()
        {
            NewModel("Stale");
            // The row names reach segment 3 in a model without reaches; opening the form deletes
            // it and shows the message checked below.
            AddRow(WashTable.OutputControl, "Feature_Type", "Reach_Segment", "Feature_ID", "3", "Output_Option", 1);
            App.Click("WashGUI_ArcMap10_OutputControlCmd");
            // the form opens on its first row, which names a segment of a model without reaches
            Assert.Empty(Rows("SELECT * FROM OutputControl"));
            Assert.Equal(new[] { ": Selected feature does not exist in the current model.\n This output control will be deleted." }, Messages);

            var form = OpenForm<frmOutputControl>();
            Control<ComboBox>(form, "ddlFeatureID").SelectedItem = "1-1";
            Control<ComboBox>(form, "ddlOptions").SelectedIndex = 0;
            // Without txtName, OK stores nothing. Once a name is set, the same choice is stored,
            // with option index 0 as 1.
            Click(form, "btnOK");
            Assert.Empty(Rows("SELECT * FROM OutputControl"));
            Set(form, "txtName", "Corner");
            Click(form, "btnOK");
            Assert.Equal(new[] { new object[] { "Grid_Cell", "1-1", 1L, "Corner" } }, Rows("SELECT Feature_Type, Feature_ID, Output_Option, Output_Name FROM OutputControl"));
        }

        [Fact]
        public void OutputPolygons_DrawnOnTheMapAndImportedFromAMapLayer_WithNamesAndOptions()
        {
            // Before any model exists, the command is disabled.
            Assert.False(App.Update("WashGUI_ArcMap10_OutputPolygonsCmd"));
            WashModel model = NewModel("Polygons");
            App.Click("WashGUI_ArcMap10_OutputPolygonsCmd");
            var form = OpenForm<frmOutputPolygons>();
            var grid = Control<DataGridView>(form, "gvOutputs");
            // tbDraw builds a polygon from map clicks. Three clicks and a double click on the
            // fourth corner close a 2000 by 2000 ft square, whose Area below is 4,000,000.
            Check(form, "tbDraw");
            App.ClickMap(502000, 606000);
            App.ClickMap(504000, 606000);
            App.ClickMap(504000, 604000);
            App.DoubleClickMap(502000, 604000);
            // Cells 0 and 1 of the new row are the name and the option; Transport is stored as
            // Output_Option 2.
            grid.Rows[0].Cells[0].Value = "Drawn";
            grid.Rows[0].Cells[1].Value = "Transport";

            // a polygon layer of the user's: two polygons on the grid (one with a name longer than Output_Name takes), one far from it
            var lakes = new ESRI.ArcGIS.Carto.FeatureLayerClass { Name = "lakes" };
            lakes.FeatureClass = Util.OpenFeatureClassFromFile(Folder, Path.GetFileName(WriteShapes(Path.Combine(Folder, "lakes.shp"), false, new[] { "Name" },
                new object[] { "P1", Square(505000, 602000, 1000) }, new object[] { "Lake of the Upper Basin", Square(503000, 603000, 1000) }, new object[] { "P3", Square(520000, 620000, 1000) })));
            Map.AddLayer(lakes);
            var offered = new List<string>();
            Action<frmListDialog> offer = f => offered.AddRange(f.ddlField.Items.Cast<string>());
            // Answer handles the dialogs in the order they appear: first the layer, then the name
            // field. The + on Action combines delegates, so offer records the items before Choose
            // picks one.
            Answer(offer + Choose("lakes"), offer + Choose("Name")); // the same dialog comes back for the name field
            Click(form, "btnImport");

            // The layer list offers only lakes and the field list only Name; FID, should it be
            // offered, is left out of the check.
            Assert.Equal(new[] { "lakes", "Name" }, offered.Where(o => o != "FID"));
            var polygons = model.Layers[WashLayerType.OutputPolygons].FeatureClass;
            // P3 is not imported. The two imported polygons get Output_Option 3 and their 1000 by
            // 1000 ft area.
            Assert.Equal(new[] { new object[] { "Drawn", 2, 4000000.0 }, new object[] { "P1", 3, 1000000.0 }, new object[] { "Lake of the Upper Ba", 3, 1000000.0 } },
                Features(polygons, "Output_Name", "Output_Option", "Area")); // the name cut to the field's 20 characters
            // The grid view and the OutputPolygons table both hold the drawn polygon and the two
            // imported ones.
            Assert.Equal(3, grid.Rows.Count);
            Assert.Equal(3, Rows("SELECT * FROM OutputPolygons").Count);
            AssertNoMessages();
        }

        [Fact]
        public void Export_WritesTheInputFilesRainfallAndSummary()
        {
            // With 2000 ft cells, WashGrid.csv has a header and four cell lines, a 2 by 2 grid, as
            // RFmap_index.csv also shows.
            WashModel model = NewModel("Export", 2000);
            ImportReaches(TwoRivers());
            TagOutflow(2, 5);
            string rain = WriteSeries(Path.Combine(Folder, "rain.txt"), new DateTime(2002, 3, 1), 48, TimeSpan.FromHours(1));
            // Rainfall option 1 with rain.txt, whose lines Rainfall.csv must repeat one for one.
            Rainfall(new DateTime(2002, 3, 1), new DateTime(2002, 3, 2), 1, rain);
            string ps = WriteSeries(Path.Combine(Folder, "ps.txt"), new DateTime(2002, 3, 1), 2, TimeSpan.FromDays(1));
            App.Click("WashGUI_ArcMap10_PtSource_GridCmd");
            Form form = OpenForm<frmPointSource>();
            Control<ComboBox>(form, "ddlFeatureType").SelectedIndex = 0;
            // Cell 2-1 with ps.txt becomes the line "2, 1, ..." of PointSource_Grid.csv.
            Control<ComboBox>(form, "ddlFeatureID").SelectedItem = "2-1";
            Set(form, "txtName", ps);
            Click(form, "btnOK");
            form.Close();
            App.Click("WashGUI_ArcMap10_OutputPolygonsCmd");
            form = OpenForm<frmOutputPolygons>();
            Check(form, "tbDraw");
            // The polygon spans x 502000 to 505000 and y 604500 to 606000, 3000 by 1500 ft. It is
            // named Pond and keeps its option, exported as 3.
            App.ClickMap(502000, 606000);
            App.ClickMap(505000, 606000);
            App.ClickMap(505000, 604500);
            App.DoubleClickMap(502000, 604500);
            Control<DataGridView>(form, "gvOutputs").Rows[0].Cells[0].Value = "Pond";
            form.Close();
            model.TheWashGrid.SetAllValues("LULEVEL3", 110); // as Layers > Land Uses gives it; the cell tables need it

            string dir = Export();

            Assert.True(Directory.Exists(Path.Combine(dir, "output")));
            foreach (string name in new[] { "Reaches", "ReachGrid", "ReachCon", "Structures_Culverts", "Structures_Gates", "Structures_Pumps", "Structures_Weirs",
                "FlowLines", "Reservoirs", "ResGrid", "Connections", "ModelParams", "OutputControl_Grid", "OutputControl_ReachSeg", "OutputControl_Reservoir",
                "PointSource_Reach", "Transport", "CellData_2", "chem_parms" })
                Assert.True(File.Exists(Path.Combine(dir, name + ".csv")), name);
            Assert.Equal(5, Lines("WashGrid.csv").Length);
            // A header and the five segments of TwoRivers.
            Assert.Equal(6, Lines("Reaches.csv").Length);
            Assert.Equal(new[] { "SEG_ID", "2", "5" }, Lines("Outflow_Points.csv"));
            Assert.Equal(new[] { "gridRow, gridCol, FileName", "2, 1, \"" + ps + "\"" }, Lines("PointSource_Grid.csv"));
            Assert.Equal(new[] { "Output_Name, Output_Option", "\"Pond\", 3" }, Lines("OutputPolygons.csv"));
            string[] cover = Lines("OutputPolygon_Pond.csv");
            // Only the first two columns are compared exactly; the fraction after the last comma
            // is checked with a tolerance below.
            Assert.Equal(new[] { "gridRow, gridCol", "1, 1", "1, 2" }, cover.Select(l => l.Substring(0, l.LastIndexOf(','))));
            // 0.75 matches 2000 by 1500 ft of a 2000 by 2000 ft cell, and 0.375 matches 1000 by
            // 1500 ft. That is Pond's 3000 ft width split as 2000 + 1000 over the two cells of row
            // 1.
            Assert.Equal(0.75, double.Parse(cover[1].Split(',')[2]), 0.01);
            Assert.Equal(0.375, double.Parse(cover[2].Split(',')[2]), 0.01);
            Assert.Equal(5, Lines("CellData_1.csv").Length);
            Assert.Equal(File.ReadAllLines(rain), Lines("Rainfall.csv"));
            // The first line holds the number of rainfall columns, 1 for a single file, and every
            // cell points to it.
            Assert.Equal(new[] { "1", "gridRow, gridCol, IDX", "1, 1, 1", "1, 2, 1", "2, 1, 1", "2, 2, 1" }, Lines("RFmap_index.csv"));
            string[] summary = Lines("Summary.txt");
            Assert.Equal("Model Name: Export", summary[1]);
            // The point source range, 1 to 2 March, comes from the two daily lines of ps.txt.
            Assert.Contains("Grid Point Source: 2-1 - " + ps + " " + new DateTime(2002, 3, 1).ToShortDateString() + " - " + new DateTime(2002, 3, 2).ToShortDateString(), summary);
            // summary[1] holds the model name, and the last line holds the export time.
            Assert.StartsWith("Model Exported at ", summary.Last());
            // the series files the summary read are closed again: each can be opened alone for writing
            foreach (string file in new[] { rain, ps })
                File.Open(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close();
        }

        [Fact]
        public void Export_NexRadRainfall_SumsEachPixelsRecordsHourByHour_AMissingPixelFileGivesZeros()
        {
            // This is the same basin as the first rainfall test, so the same four pixels and cell
            // pattern apply.
            NewModel("NexRad", 1000, WritePolygons(Path.Combine(Folder, "b.shp"), Square(502600, 602600, 4000)));
            string rain = Path.Combine(Folder, "rain");
            Directory.CreateDirectory(Path.Combine(rain, "GridIO"));
            Directory.CreateDirectory(Path.Combine(rain, "NexRad"));
            // Writes one XML file per pixel id under rain/NexRad; "00:30=1.5;01:00=0.5" becomes
            // two RECORD elements dated 2003-01-01 at those times.
            Action<int, string> pixel = (id, records) => File.WriteAllText(Path.Combine(rain, "NexRad", id + ".xml"), "<NexRad>" + string.Concat(records.Split(';')
                .Select(r => r.Split('=')).Select(r => "<RECORD Date=\"2003-01-01T" + r[0] + ":00\" Value=\"" + r[1] + "\" />")) + "</NexRad>");
            // A record counts toward the hour it closes. 00:30 and 01:00 both fall in hour 0, so
            // 1.5 + 0.5 = 2, and 02:15 goes to hour 2.
            pixel(189041, "00:30=1.5;01:00=0.5;02:15=2");
            // 00:00 closes the previous day's last hour, outside the range, so hour 0 of 188041
            // stays 0 and 01:30 adds 4 to hour 1.
            pixel(188041, "00:00=9;01:30=4");
            // 00:45 gives 0.25 to hour 0, and 00:00 again falls outside.
            pixel(188042, "00:00=7;00:45=0.25");
            // No file is written for 189042, so its column is all zeros.
            Rainfall(new DateTime(2003, 1, 1), new DateTime(2003, 1, 2), 0, rain, 2002);
            Active.TheWashGrid.SetAllValues("LULEVEL3", 110);

            Export();

            string[] lines = Lines("Rainfall.csv");
            Assert.Equal(new[]
            {
                "Year, Month, Day, Hour, 189041, 189042, 188041, 188042",
                "2003, 1, 1, 0, 2, 0, 0, 0.25",
                "2003, 1, 1, 1, 0, 0, 4, 0",
                "2003, 1, 1, 2, 2, 0, 0, 0",
                "2003, 1, 1, 3, 0, 0, 0, 0"
            }, lines.Take(5));
            // 1 January 0:00 to 2 January 23:00 is 48 hours: the end date's whole day is included.
            Assert.Equal(1 + 48, lines.Length);
            Assert.Equal("2003, 1, 2, 23, 0, 0, 0, 0", lines[48]);
            // The first line counts the four pixels. A cell's IDX is the 1-based position of its
            // pixel in the Rainfall.csv header: 189041 for rows 1-2 and columns 1-2, 189042 for
            // columns 3-4, then 188041 and 188042 for rows 3-4.
            var index = new List<string> { "4", "gridRow, gridCol, IDX" };
            for (int r = 1; r <= 4; r++)
                for (int c = 1; c <= 4; c++)
                    index.Add(r + ", " + c + ", " + ((r < 3 ? 1 : 3) + (c < 3 ? 0 : 1)));
            Assert.Equal(index, Lines("RFmap_index.csv"));
        }

        [Fact]
        public void Export_GridIOThenNexRad_APixelWithoutNexRadIdGivesZeros()
        {
            // a seed whose Rainfall_Grid has no NexRad pixel (-1) for OBJECTID 6, the pixel of the basin's upper left cells
            string seed = Path.Combine(Folder, "seed");
            Directory.CreateDirectory(seed);
            // The shared seed is copied so the change below stays in this test's folder.
            foreach (string file in Directory.GetFiles(Seed))
                File.Copy(file, Path.Combine(seed, Path.GetFileName(file)));
            // SeedTables.mdb is opened here as an SQLite database, and the connection is disposed
            // before the model reads it.
            using (var db = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + Path.Combine(seed, "SeedTables.mdb")))
            {
                db.Open();
                using (var cmd = db.CreateCommand())
                {
                    cmd.CommandText = "UPDATE Rainfall_Grid SET NEXRAD_PIXEL_ID = @id WHERE OBJECTID = @oid";
                    cmd.Parameters.AddWithValue("@id", -1);
                    cmd.Parameters.AddWithValue("@oid", 6);
                    cmd.ExecuteNonQuery();
                }
            }
            // The fourth argument points NewModel at the changed seed.
            NewModel("Dual", 1000, WritePolygons(Path.Combine(Folder, "b.shp"), Square(502600, 602600, 4000)), seed);
            string rain = Path.Combine(Folder, "rain");
            Directory.CreateDirectory(Path.Combine(rain, "NexRad"));
            // 12:30 on 1 January falls in hour 12, and it is the only record.
            File.WriteAllText(Path.Combine(rain, "NexRad", "189042.xml"), "<NexRad><RECORD Date=\"2006-01-01T12:30:00\" Value=\"2\" /></NexRad>");
            // The range, 31 December 2005 to 2 January 2006, crosses the split year 2006.
            Rainfall(new DateTime(2005, 12, 31), new DateTime(2006, 1, 2), 0, rain, 2006);
            Active.TheWashGrid.SetAllValues("LULEVEL3", 110);

            Export();

            string[] lines = Lines("Rainfall.csv");
            // The columns carry the Mix_RF_ID values 6, 7, 10 and 11 that the first rainfall test
            // gives the four cell groups, where the NexRad-only export lists NexRad ids.
            Assert.Equal("Year, Month, Day, Hour, 6, 7, 10, 11", lines[0]);
            // 24 hours of 31 December plus 48 of 1 and 2 January follow the header.
            Assert.Equal(1 + 24 + 48, lines.Length);
            // Index 1 + 24 + 12 is 1 January hour 12. 189042's 2 lands in column 7, and column 6,
            // whose pixel has no NexRad id, stays 0.
            Assert.Equal("2006, 1, 1, 12, 0, 2, 0, 0", lines[1 + 24 + 12]);
        }
    }
}
