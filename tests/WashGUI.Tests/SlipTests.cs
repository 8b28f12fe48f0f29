using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.Geometry;
using WashGUI_ArcMap10;
using WashGUI_ArcMap10.Forms;
using Xunit;

namespace WashGUI.Tests
{
    /// <summary>Issue 9: slips that gave wrong results, each run as a user runs its job.</summary>
    public class SlipTests : ModelTest
    {
        /// <summary>A model (16 cells) with land use code 1999 and soil B everywhere.</summary>
        private void SmallModel()
        {
            NewModel();
            LandAndSoil();
        }

        /// <summary>
        /// Both layers are the same single square with side 4000 at 502000, 602000, so every cell
        /// gets land use 1999 and soil B; the Choose arguments pass Level 3 and Name for land use,
        /// Name for soil.
        /// </summary>
        private void LandAndSoil()
        {
            AddLayer("WashGUI_ArcMap10_LandUsesCmd", WriteShapes(Path.Combine(Folder, "landuse.shp"), false, new[] { "Name" }, new object[] { "1999", Square(502000, 602000, 4000) }), Choose("Level 3"), Choose("Name"));
            AddLayer("WashGUI_ArcMap10_SoilTypesCmd", WriteShapes(Path.Combine(Folder, "soil.shp"), false, new[] { "Name" }, new object[] { "B", Square(502000, 602000, 4000) }), Choose("Name"));
        }

        [Fact]
        public void Basins_WithoutNameFields_KeepTheCellsThatTheyCover()
        {
            WashModel model = NewModel();
            // Choose(null) twice leaves both name fields unpicked; the 1800 square set 100 in from
            // 502000, 602000 overlaps parts of four cells, and the model must keep exactly those
            // four, all active.
            AddLayer("WashGUI_ArcMap10_BasinsCmd", WritePolygons(Path.Combine(Folder, "basins.shp"), Square(502100, 602100, 1800)), Choose(null), Choose(null));
            var active = Grid("Active");
            Assert.Equal(new[] { "3-1", "3-2", "4-1", "4-2" }, active.Keys.OrderBy(k => k));
            Assert.All(active.Values, v => Assert.Equal("Y", v));
            Assert.Equal(4, model.TheWashGrid.Cells.Count);
            AssertNoMessages();
        }

        /// <summary>Model > Open Model Table (or Reach Table) with the view of that index; the editor's grid.</summary>
        private DataGridView OpenTable<T>(int view, string command = "WashGUI_ArcMap10_OpenModelTableCmd") where T : Form
        {
            // The answer is registered before App.Click because the command opens the list dialog
            // itself; view is the index picked in its field list before OK.
            On<frmListDialog>(f => { f.ddlField.SelectedIndex = view; Click(f, "btnOK"); });
            App.Click(command);
            return Control<DataGridView>(OpenForm<T>(), "GridView");
        }

        /// <summary>The Water Quality Advanced view has a KNIT and a KBOD column, and no "Error" in its first row.</summary>
        private static void KnitAndKbod(DataGridView grid)
        {
            var columns = grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Name).ToList();
            Assert.Contains("KNIT", columns);
            Assert.Contains("KBOD", columns);
            Assert.DoesNotContain("Error", grid.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => c.Value));
        }

        [Fact]
        public void CellTable_EditInColumnThree_IsStored()
        {
            SmallModel();
            DataGridView grid = OpenTable<frmTableEditor>(3); // Groundwater Inputs: Hydrology: Row_Col, TYPE, Soil, HYDCON, ...
            Assert.Equal("HYDCON", grid.Columns[3].Name);
            grid.Rows[0].Cells[3].Value = "2.5";
            // The edited row is found again by its Row_Col from column 0; the value must be stored
            // as the number 2.5 and the row marked custom with Y.
            object[] row = Rows("SELECT HYDCON, isCustom FROM CellData_1 WHERE Row_Col = @p0", grid.Rows[0].Cells[0].Value).Single();
            Assert.Equal(2.5, row[0]);
            Assert.Equal("Y", row[1]);
            AssertNoMessages();
        }

        [Fact]
        public void CellTable_KnitAndKbod_HaveAColumnEach()
        {
            SmallModel();
            KnitAndKbod(OpenTable<frmTableEditor>(8)); // Tertiary Canals: Water Quality Advanced
            AssertNoMessages();
        }

        // A reach network (ft): outflow O1 at the end of a long branch to P; outflow O2 three short branches
        // (100 each, stubs at their junctions) from Q; M from P to Q (600); outflow O3 1200 from W; U from
        // P to W (400). P is 900 from an outflow (via Q), W 1200 (via O3): U drains to P.
        private static readonly double[] O1 = { 503000, 602000 }, O2 = { 503900, 604000 }, O3 = { 502600, 605200 };

        /// <summary>Layers > Reaches with that network (segment length 300), then Flow Analysis with the outflows clicked.</summary>
        private frmReachFlowAnalysis Network()
        {
            // Each entry is one polyline x1, y1, x2, y2: O1 to P, P to Q, three 100-ft pieces on
            // to O2, a 100-ft stub north at each of those junctions, then U from P to W, W to O3,
            // and a stub west of W.
            double[][] lines =
            {
                new[] { O1[0], O1[1], 503000, 604000 }, new double[] { 503000, 604000, 503600, 604000 },
                new double[] { 503600, 604000, 503700, 604000 }, new double[] { 503700, 604000, 503800, 604000 }, new double[] { 503800, 604000, O2[0], O2[1] },
                new double[] { 503600, 604000, 503600, 604100 }, new double[] { 503700, 604000, 503700, 604100 }, new double[] { 503800, 604000, 503800, 604100 },
                new double[] { 503000, 604000, 502600, 604000 }, new double[] { 502600, 604000, O3[0], O3[1] }, new double[] { 502600, 604000, 502500, 604000 },
            };
            NewModel();
            // With segment length 300, U (400 long) is cut into two segments, the count the flow
            // test expects.
            ImportReaches(WriteShapes(Path.Combine(Folder, "reaches.shp"), true, new[] { "Name" }, lines.Select(l => new object[] { "r", l }).ToArray()), 300);

            frmReachFlowAnalysis form = OpenFlowAnalysis();
            foreach (double[] o in new[] { O1, O2, O3 })
                App.ClickMap(o[0], o[1]);
            return form;
        }

        [Fact]
        public void FlowAnalysis_ShorterRouteFoundLater_ReachesTheBranchesBeyond()
        {
            frmReachFlowAnalysis form = Network();
            Click(form, "btnProcess");
            // every segment of U (the branch with an end at W, x 502600) flows to P
            var u = Rows("SELECT FromX, ToX, UpOrDown FROM Reaches WHERE FromY = 604000 AND ToY = 604000 AND MIN(FromX, ToX) >= 502600 AND MAX(FromX, ToX) <= 503000");
            // A segment drawn eastward (ToX greater than FromX) points toward P, so it must be D
            // and a westward one U; had P kept the 2000 of its direct branch to O1, W's 1200 would
            // be shorter and U would drain the other way.
            Assert.All(u, r => Assert.Equal((double)r[1] > (double)r[0] ? "D" : "U", r[2]));
            Assert.Equal(2, u.Count);
            AssertNoMessages();
        }

        [Fact]
        public void DownstreamBC_SegmentWithBlankOptions_KeepsThemBlank()
        {
            // The flow-analysis form is closed without processing; only the network and its
            // clicked outflows are needed here.
            Network().Close();
            App.Click("WashGUI_ArcMap10_DwnTransBndCondCmd");
            var form = OpenForm<frmBoundary_DownTransBC>();
            var list = Control<ListBox>(form, "lstSegments");
            var constant = Control<RadioButton>(form, "optTideConstant");
            Assert.Equal(3, list.Items.Count);
            list.SelectedIndex = 1; // its row is made, blank
            list.SelectedIndex = 0;
            constant.Checked = true;
            Set(form, "txtTideConstant", "1.5");
            list.SelectedIndex = 1;
            Assert.False(constant.Checked);
            list.SelectedIndex = 0;
            Assert.True(constant.Checked);
            Click(form, "btnOK");
            // After OK, segment 0 stores C as its tide option, while segment 1's stays null in
            // Transport instead of taking a default.
            var tide = Rows("SELECT SEG_ID, TideOpt FROM Transport").ToDictionary(r => r[0].ToString(), r => r[1]);
            Assert.Equal("C", tide[list.Items[0].ToString()]);
            Assert.Equal(DBNull.Value, tide[list.Items[1].ToString()]);
            AssertNoMessages();
        }

        [Fact]
        public void ReachTable_KnitAndKbod_HaveAColumnEach()
        {
            Network().Close();
            KnitAndKbod(OpenTable<frmReachTableEditor>(2, "WashGUI_ArcMap10_OpenReachTableCmd")); // Water Quality Advanced
            AssertNoMessages();
        }

        /// <summary>A model with a reservoir over cell 1-1 whole, imported (the form stays open).</summary>
        private frmReservoirParameters Reservoirs()
        {
            NewModel();
            return ImportReservoirs(Square(502000, 605000, 1000));
        }

        [Fact]
        public void Reservoirs_ProcessedAgain_ClearAllResOfACellNoLongerCovered()
        {
            frmReservoirParameters form = Reservoirs();
            Click(form, "btnProcess"); // and Yes to updating the water symbology
            Assert.Equal("Y", Grid("AllRes")["1-1"]);
            Assert.Equal("Inactive", Grid("WaterSym")["1-1"]);

            // Delete mode is checked and its confirmation answered Yes in advance; the click at
            // 502500, 605500 is the centre of the reservoir square, so that feature is deleted.
            Check(form, "cbDeleteFeature");
            Reply("Confirm Delete", "Yes");
            App.ClickMap(502500, 605500);
            Assert.Equal(0, Active.Layers[WashLayerType.Reservoirs].FeatureClass.FeatureCount(null));
            // Processing again must clear the flag both in the AllRes grid and on the model's
            // in-memory cell, and the symbology must show No Features.
            Click(form, "btnProcess");
            Assert.Equal("N", Grid("AllRes")["1-1"]);
            Assert.Equal("N", Active.TheWashGrid.Cells.Single(c => (string)c.GetValue("Row_Col") == "1-1").GetValue("AllRes"));
            Assert.Equal("No Features", Grid("WaterSym")["1-1"]);
            Click(form, "btnDone");
            Assert.Equal(2, Messages.Count(m => m.Contains("Water Symbology")));
            Assert.Equal(2, Messages.Count);
        }

        [Fact]
        public void EditConnection_OnAConnectionWithoutType_DoesNothing()
        {
            frmReservoirParameters form = Reservoirs();
            Check(form, "cbSelectReservoir");
            // The click at the square's centre selects the reservoir; the connection added next
            // starts at that same point.
            App.ClickMap(502500, 605500);
            // a connection stored before its type is set (AddNewConnection, as each connection mode starts)
            form.AddNewConnection(new PolylineClass { FromPoint = new PointClass { X = 502500, Y = 605500 }, ToPoint = new PointClass { X = 504500, Y = 605500 }, SpatialReference = Util.DefaultSpatialReference });
            Check(form, "cbEditConnection");
            // The point 504000, 605500 lies on the connection, which runs along y 605500 from
            // 502500 to 504500; with no type stored, no properties form may open.
            App.ClickMap(504000, 605500);
            Assert.Null(OpenForm<frmConnectionProperties>());
            Click(form, "btnProcess");
            Click(form, "btnDone");
            // Only the text after the first ": " of each message is compared, so the one message
            // allowed is the symbology question from Process.
            Assert.Equal(new[] { "Would you like to update the Water Symbology to reflect the new values?" }, Messages.Select(m => m.Substring(m.IndexOf(": ") + 2)));
        }

        [Fact]
        public void OutputControl_RepeatedName_GetsItsSuffixInsideTheQuotes()
        {
            SmallModel();
            Rainfall(new DateTime(2005, 1, 1), new DateTime(2005, 1, 2), 1, Basin);
            App.Click("WashGUI_ArcMap10_OutputControlCmd");
            var form = OpenForm<frmOutputControl>();
            // Three outputs are added for the first feature type, one per feature ID 0, 1 and 2,
            // all named Flow, so the second and third repeat the name.
            for (int i = 0; i < 3; i++)
            {
                Control<ComboBox>(form, "ddlFeatureType").SelectedIndex = 0;
                Control<ComboBox>(form, "ddlFeatureID").SelectedIndex = i;
                Control<ComboBox>(form, "ddlOptions").SelectedIndex = 0;
                Set(form, "txtName", "Flow");
                Click(form, "btnOK");
                Control<DataGridView>(form, "gvOutputs").ClearSelection();
            }
            form.Close();
            Export();
            // Column 2 of each data row, header skipped, must read "Flow", "Flow_1", "Flow_2": the
            // number goes inside the quotes, not after them.
            Assert.Equal(new[] { "\"Flow\"", "\"Flow_1\"", "\"Flow_2\"" }, Lines("OutputControl_Grid.csv").Skip(1).Select(l => l.Split(',')[2].Trim()));
        }

        [Fact]
        public void Weirs_RowsHaveTheFieldsOfTheirHeader()
        {
            Network().Close();
            On<frmListDialog>(f => { f.ddlField.SelectedIndex = 0; Click(f, "btnOK"); });
            App.Click("WashGUI_ArcMap10_PumpStructureCmd");
            OpenForm<frmStructures_Pump>().Close();
            // a weir for that structure, as entered in its table
            AddRow(WashTable.Structure_Weir, "STRUCT_NAME", "TempStructureName", "IS_HEIGHT_CONSTANT", "Y", "COEF", 3.1);
            LandAndSoil();
            Rainfall(new DateTime(2005, 1, 1), new DateTime(2005, 1, 2), 1, Basin);
            Export();
            string[] csv = Lines("Structures_Weirs.csv");
            // One header line and one weir row, with as many comma-separated fields as the header
            // and COEF 3.1 last.
            Assert.Equal(2, csv.Length);
            Assert.Equal(csv[0].Split(',').Length, csv[1].Split(',').Length);
            Assert.EndsWith(", 3.1", csv[1]);
        }

        /// <summary>
        /// Builds the small model, sets two days of rainfall with the given option, path and split
        /// year, exports the given number of times and returns the lines of Rainfall.csv.
        /// </summary>
        private string[] ExportRainfall(int option, string path, int splitYear, int exports = 1)
        {
            SmallModel();
            Rainfall(new DateTime(2005, 1, 1), new DateTime(2005, 1, 2), option, path, splitYear);
            Export(exports);
            return Lines("Rainfall.csv");
        }

        [Fact]
        public void Rainfall_OneFile_ExportsAgainOverTheOldFile()
        {
            string file = Path.Combine(Folder, "rain.csv");
            // The rainfall file holds only a header line; after two exports Rainfall.csv must
            // equal it line for line.
            File.WriteAllText(file, "Year, Month, Day, Hour, 1\n");
            Assert.Equal(File.ReadAllLines(file), ExportRainfall(1, file, 2002, 2));
        }

        [Fact]
        public void Rainfall_GridIO_AMissingRowFileGivesZeros()
        {
            string rain = Path.Combine(Folder, "rain");
            Directory.CreateDirectory(Path.Combine(rain, "NexRad"));
            Directory.CreateDirectory(Path.Combine(rain, "GridIO"));
            // a file a GridIO row of the seed's Rainfall_Grid (GRIDIO_CORO: column x 1000 + row), values for columns 1-4; row 2 missing
            foreach (int row in new[] { 1, 3, 4 })
                File.WriteAllText(Path.Combine(rain, "GridIO", "R" + row + "_2x2.txt"), "header\n2005 1 1 5 5 5 5\n2005 1 2 5 5 5 5\n");
            string[] csv = ExportRainfall(0, rain, 2006);
            Assert.Equal(1 + 48, csv.Length);
            // After Year, Month, Day and Hour come the cell IDs, column times 1000 plus row, and
            // at least one must be in row 2, whose file is missing.
            int[] header = csv[0].Split(',').Skip(4).Select(h => int.Parse(h.Trim())).ToArray();
            Assert.Contains(header, id => id % 1000 == 2);
            // Row 0 is the header and row 1 hour 0, so row 13 is hour 12.
            string[] noon = csv[13].Split(',').Skip(4).Select(v => v.Trim()).ToArray(); // 2005-01-01 12:00
            for (int i = 0; i < header.Length; i++)
                Assert.Equal(header[i] % 1000 == 2 ? "0" : "1", noon[i]); // a day's 5 spread over the five hours 12 to 16
        }
    }
}
