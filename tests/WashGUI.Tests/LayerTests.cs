/*
 * Exercises the add-in's basin, land-use, soil-type and reach commands end to end, each test
 * against a fresh model. Each test writes a small shapefile over a 4 x 4 grid of 1000 ft cells
 * spanning 502000-506000 east and 602000-606000 north, with row 1 in the north. It then runs a
 * command through AddLayer or ImportReaches with scripted answers. Results are read back from grid
 * columns through Cells and Grid, from model tables through Rows, from the model's .cid file and
 * from layer visibility. On a layer already in the model, the tests expect each command click to
 * take the next queued frmLayerActions answer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WashGUI_ArcMap10;
using WashGUI_ArcMap10.Forms;
using Xunit;

namespace WashGUI.Tests
{
    /// <summary>Jobs 8-12: basins, land uses, soil types, reaches and their flow analysis.</summary>
    public class LayerTests : ModelTest
    {

        #region Basins (job 8)

        /// <summary>
        /// Example for cell 1-3: column 3 spans 504000-505000 and B1 reaches 504600, so in row 1 it
        /// covers 600 x 1000 = 600000 sq ft with nothing else, giving B and B1.
        /// </summary>
        [Fact]
        public void Basins_KeepCellsTheyCover_NamedByTheLargestAreaPerField()
        {
            NewModel("Basins");
            // rows 1-3, columns 1-3 are covered in part; row 4 and column 4 lie 400 ft off. Cell 2-2: basin A by its two
            // sub-basins (270000 + 330000 sq ft) over B (400000), sub-basin B1 as the largest single one.
            string shp = WriteShapes(Path.Combine(Folder, "basins.shp"), false, new[] { "BASIN", "SUB" },
                new object[] { "A", "A1", Rect(502000, 604550, 1600, 1450) },
                new object[] { "A", "A2", Rect(502000, 603400, 1600, 1150) },
                new object[] { "B", "B1", Rect(503600, 603400, 1000, 2600) });
            // The two answers pick the basin name field, then the sub-basin field.
            AddLayer("WashGUI_ArcMap10_BasinsCmd", shp, Choose("BASIN"), Choose("SUB"));

            // Only the nine covered cells are expected, so cells the shapes miss are left out of
            // the grid rather than marked inactive.
            Assert.Equal("1-1=Y 1-2=Y 1-3=Y 2-1=Y 2-2=Y 2-3=Y 3-1=Y 3-2=Y 3-3=Y", Cells("Active"));
            Assert.Equal("1-1=A 1-2=A 1-3=B 2-1=A 2-2=A 2-3=B 3-1=A 3-2=A 3-3=B", Cells("Basin"));
            // Cell 2-1 goes to A2: A1 covers 1000 x 450 = 450000 sq ft of it and A2 covers 1000 x
            // 550 = 550000.
            Assert.Equal("1-1=A1 1-2=A1 1-3=B1 2-1=A2 2-2=B1 2-3=B1 3-1=A2 3-2=A2 3-3=B1", Cells("SubBasin"));
            Assert.Equal(9, Active.TheWashGrid.Cells.Count);
            Assert.True(InModel(WashLayerType.Basins));
            AssertNoMessages();
        }

        /// <summary>
        /// The one shape covers the whole grid, so all 16 cells are kept.
        /// </summary>
        [Fact]
        public void Basins_SkippedNameField_StaysEmpty_AndASecondClickTogglesTheLayer()
        {
            NewModel("Skip");
            AddLayer("WashGUI_ArcMap10_BasinsCmd", WriteShapes(Path.Combine(Folder, "one.shp"), false, new[] { "BASIN", "SUB" }, new object[] { "A", "A1", Rect(502000, 602000, 4000, 4000) }), Choose(null), Choose("SUB"));
            Assert.Equal(16, Grid("SubBasin").Values.Count(v => (string)v == "A1"));
            // With the name field skipped, every cell's Basin stays DBNull while SubBasin is still
            // filled.
            Assert.All(Grid("Basin").Values, v => Assert.Equal(DBNull.Value, v));

            var layer = Active.Layers[WashLayerType.Basins];
            Assert.True(layer.IsVisible);
            // Clicking the command while basins are in the model toggles visibility instead of
            // adding again, and the grid keeps its 16 cells.
            App.Click("WashGUI_ArcMap10_BasinsCmd");
            Assert.False(layer.IsVisible);
            App.Click("WashGUI_ArcMap10_BasinsCmd");
            Assert.True(layer.IsVisible);
            Assert.Equal(16, Grid("Active").Count);
            AssertNoMessages();
        }

        #endregion

        #region Land uses, soil types (jobs 9, 10)

        /// <summary>
        /// Codes are brought to three digits, then level 2 zeroes the last digit and level 1 the
        /// last two, so 214 gives 210 and 200, and 350 gives 350 and 300.
        /// </summary>
        [Fact]
        public void LandUses_TheLargestCodeByArea_ScaledToThreeDigits_GivesTheThreeLevels()
        {
            NewModel("LandUse");
            // columns 1-2: code 35 (two digits: 350); column 3: 2149 (four digits: cut to 214); column 4: 2149 on 400 ft,
            // code 5 (500) on 600 ft
            string shp = WriteShapes(Path.Combine(Folder, "landuse.shp"), false, new[] { "LUCODE" },
                new object[] { 35, Rect(502000, 602000, 2000, 4000) },
                new object[] { 2149, Rect(504000, 602000, 1400, 4000) },
                new object[] { 5, Rect(505400, 602000, 600, 4000) });
            // OK with no level picked adds no layer
            AddLayer("WashGUI_ArcMap10_LandUsesCmd", shp, f => Click(f, "btnOK"), Choose("LUCODE"));
            // Clicking OK with no level picked must leave the model without a land-use layer, so
            // the second add starts clean.
            Assert.False(InModel(WashLayerType.LandUses));
            AddLayer("WashGUI_ArcMap10_LandUsesCmd", shp, Choose("Level 3"), Choose("LUCODE"));

            // Expands a one-row pattern to rows 1-4, since every shape spans the full 4000 ft
            // height.
            Func<string, string> everyRow = cells => string.Join(" ", Enumerable.Range(1, 4).Select(row => string.Format(cells, row)));
            Assert.Equal(everyRow("{0}-1=300 {0}-2=300 {0}-3=200 {0}-4=500"), Cells("LULEVEL1"));
            Assert.Equal(everyRow("{0}-1=350 {0}-2=350 {0}-3=210 {0}-4=500"), Cells("LULEVEL2"));
            // In column 4, code 2149 covers 400 of the column's 1000 ft and code 5 covers 600, so
            // 500 wins at every level.
            Assert.Equal(everyRow("{0}-1=350 {0}-2=350 {0}-3=214 {0}-4=500"), Cells("LULEVEL3"));
            // The .cid records the chosen field under the element of the level that was picked.
            Assert.Contains("<LULEVEL3>LUCODE</LULEVEL3>", File.ReadAllText(Path.Combine(Folder, "Model", "LandUse.cid")));
            AssertNoMessages();
        }

        /// <summary>
        /// A text field such as LABEL gives no numeric code. The command reports a failure and
        /// leaves no layer and no LandUses entry in the .cid.
        /// </summary>
        [Fact]
        public void LandUses_ACodeFieldThatIsNotNumeric_FailsAndLeavesNoLayer()
        {
            NewModel("BadCode");
            AddLayer("WashGUI_ArcMap10_LandUsesCmd", WriteShapes(Path.Combine(Folder, "landuse.shp"), false, new[] { "LABEL" }, new object[] { "forest", Rect(502000, 602000, 4000, 4000) }), Choose("Level 1"), Choose("LABEL"));
            Assert.False(InModel(WashLayerType.LandUses));
            Assert.DoesNotContain("<LandUses>", File.ReadAllText(Path.Combine(Folder, "Model", "BadCode.cid")));
            Assert.Equal(new[] { ": Process Failed" }, Messages);
        }

        /// <summary>
        /// Column 4 in rows 1-3: X covers 900000 sq ft and "a" only 100000, yet A wins, which
        /// matches X counting as one. In cell 4-4, X stands alone and is kept.
        /// </summary>
        [Fact]
        public void SoilTypes_TheLargestHydrologicGroupByArea_AnUnknownGroupWeighsOne()
        {
            NewModel("Soil");
            // columns 1-2: "b"; column 3: "C/D"; column 4: "X" (unknown) on 900 ft and "a" on 100 ft of rows 1-3; cell 4-4 "X"
            AddLayer("WashGUI_ArcMap10_SoilTypesCmd", WriteShapes(Path.Combine(Folder, "soil.shp"), false, new[] { "HYDGRP" },
                new object[] { "b", Rect(502000, 602000, 2000, 4000) },
                new object[] { "C/D", Rect(504000, 602000, 1000, 4000) },
                new object[] { "X", Rect(505000, 602000, 900, 4000) },
                new object[] { "a", Rect(505900, 603000, 100, 3000) }), Choose("HYDGRP"));
            // Groups come out upper-cased ("b" becomes B, "a" becomes A), and "C/D" is kept whole.
            Assert.Equal("1-1=B 1-2=B 1-3=C/D 1-4=A 2-1=B 2-2=B 2-3=C/D 2-4=A 3-1=B 3-2=B 3-3=C/D 3-4=A 4-1=B 4-2=B 4-3=C/D 4-4=X", Cells("Soil"));
            AssertNoMessages();
        }

        /// <summary>
        /// Runs the same toggle and remove sequence for both commands. Land uses need a level
        /// answer before the field answer.
        /// </summary>
        [Theory]
        [InlineData("LandUsesCmd", WashLayerType.LandUses)]
        [InlineData("SoilTypesCmd", WashLayerType.SoilTypes)]
        public void LandUsesAndSoilTypes_WhenPresent_ToggleOrRemoveTheLayer(string command, WashLayerType type)
        {
            NewModel("Present");
            AddLayer("WashGUI_ArcMap10_" + command, WriteShapes(Path.Combine(Folder, "poly.shp"), false, new[] { "CODE" }, new object[] { "100", Rect(502000, 602000, 4000, 4000) }),
                type == WashLayerType.SoilTypes ? new[] { Choose("CODE") } : new[] { Choose("Level 1"), Choose("CODE") });
            string cid = Path.Combine(Folder, "Model", "Present.cid");
            Assert.Contains("<" + type + ">", File.ReadAllText(cid));
            WashLayer layer = Active.Layers[type];

            // Queued for the four clicks below, in order: toggle, toggle, cancel, remove.
            Answer<frmLayerActions>(f => Click(f, "btnToggle"), f => Click(f, "btnToggle"), f => Click(f, "btnCancel"), f => Click(f, "btnRemove"));
            App.Click("WashGUI_ArcMap10_" + command);
            Assert.False(layer.IsVisible);
            // After the layer is hidden, updating the command shows its button unchecked.
            App.Update("WashGUI_ArcMap10_" + command);
            Assert.False(((ESRI.ArcGIS.Desktop.AddIns.Button)App.GetCommand("WashGUI_ArcMap10_" + command)).Checked);
            App.Click("WashGUI_ArcMap10_" + command);
            Assert.True(layer.IsVisible);
            // The cancel answer leaves the layer visible and in the model.
            App.Click("WashGUI_ArcMap10_" + command);
            Assert.True(layer.IsVisible);
            // Answering Yes to the delete confirmation lets the remove go ahead.
            Reply("Confirm Delete", "Yes");
            App.Click("WashGUI_ArcMap10_" + command);
            Assert.False(InModel(type));
            Assert.False(layer.IsVisible);
            // Removing the layer also drops its entry from the .cid.
            Assert.DoesNotContain("<" + type + ">", File.ReadAllText(cid));
            AssertNoMessages();
        }

        #endregion

        #region Reaches (job 11)

        /// <summary>
        /// A Y in the 4 x 4 grid meeting at (504500, 604500), the middle of cell 2-3: A from the west (2000 ft, row 2),
        /// B drawn from the junction north (1000 ft), C from the junction south (2000 ft, to cell 4-3).
        /// </summary>
        private string WriteY()
        {
            // With the true flag, each shape is given as a name plus a flat x, y coordinate list,
            // as in the other reach files.
            return WriteShapes(Path.Combine(Folder, "reaches.shp"), true, new[] { "NAME" },
                new object[] { "A", new double[] { 502500, 604500, 504500, 604500 } },
                new object[] { "B", new double[] { 504500, 604500, 504500, 605500 } },
                new object[] { "C", new double[] { 504500, 604500, 504500, 602500 } });
        }

        /// <summary>Reaches rows: SEG_ID to "fromX fromY>toX toY", and SEG_ID to BRANCH_ID.</summary>
        private static Dictionary<long, string> Segments(out Dictionary<long, long> branches)
        {
            // Column order matters: r[0] is SEG_ID, r[1] is BRANCH_ID and r[2] to r[5] are the end
            // coordinates.
            var rows = Rows("SELECT SEG_ID, BRANCH_ID, FromX, FromY, ToX, ToY FROM Reaches");
            // ToDictionary throws on a repeated SEG_ID, so a duplicate id fails the calling test
            // here.
            branches = rows.ToDictionary(r => (long)r[0], r => (long)r[1]);
            return rows.ToDictionary(r => (long)r[0], r => string.Format("{0} {1}>{2} {3}", r[2], r[3], r[4], r[5]));
        }

        /// <summary>
        /// At the 1000 ft length shown by SegLength, A and C split into two segments each and B
        /// stays one, giving five segments.
        /// </summary>
        [Fact]
        public void Reaches_SplitIntoSegments_WithEndPointsCrawlerTablesAndReachGrid()
        {
            NewModel("Reaches");
            ImportReaches(WriteY());

            Dictionary<long, long> branch;
            Dictionary<long, string> seg = Segments(out branch);
            Assert.Equal(new[] { "502500 604500>503500 604500", "503500 604500>504500 604500", "504500 603500>504500 602500",
                "504500 604500>504500 603500", "504500 604500>504500 605500" }, seg.Values.OrderBy(s => s));
            // Ids run 1 to 5 with no gaps.
            Assert.Equal(Enumerable.Range(1, 5).Select(i => (long)i), seg.Keys.OrderBy(k => k));
            // Single throws unless exactly one segment has those end points.
            Func<string, long> id = s => seg.Single(x => x.Value == s).Key;
            long a1 = id("502500 604500>503500 604500"), a2 = id("503500 604500>504500 604500"), b1 = id("504500 604500>504500 605500"),
                c1 = id("504500 604500>504500 603500"), c2 = id("504500 603500>504500 602500");
            // Pieces of one drawn line share a branch, giving three branches, one per line.
            Assert.Equal(branch[a1], branch[a2]);
            Assert.Equal(branch[c1], branch[c2]);
            Assert.Equal(3, branch.Values.Distinct().Count());
            // Every segment gets the same width, Manning's n and non-custom flag, and EvenOdd is
            // its id mod 2.
            foreach (object[] r in Rows("SELECT SEG_ID, EvenOdd, SegLength, isCustom, WIDTH, MANNINGS_N FROM Reaches"))
                Assert.Equal(new object[] { r[0], (long)r[0] % 2, 1000.0, "N", 20.0, 0.035 }, r);

            // the dangling ends: A's start, B's end, C's end
            Assert.Equal(new[] { a1, b1, c2 }.OrderBy(x => x), Rows("SELECT SEG_ID FROM ReachEndPoints").Select(r => (long)r[0]).OrderBy(x => x));
            // every touching pair of segments, from each side; the branch links from the segments at the junction
            var touching = Rows("SELECT SEG_ID, KIN_ID, NODE_MATCHED FROM ReachCrawler_Connected_Segments").Select(r => r[0] + "-" + r[1] + " " + r[2]);
            // NODE_MATCHED names the end of the first segment that touches the second. a1 meets a2
            // at a1's To end, and a2 meets a1 at its From end, so each pair is listed from both
            // sides.
            Func<long, long, string, string> link = (x, y, node) => x + "-" + y + " " + node;
            Assert.Equal(new[] { link(a1, a2, "To"), link(a2, a1, "From"), link(a2, b1, "To"), link(a2, c1, "To"), link(b1, a2, "From"), link(b1, c1, "From"),
                link(c1, a2, "From"), link(c1, b1, "From"), link(c1, c2, "To"), link(c2, c1, "From") }.OrderBy(s => s), touching.OrderBy(s => s));
            // Branch links appear only at the junction, where A's To end meets the From ends of B
            // and C. The split points inside A and C link no branches.
            var branchLinks = Rows("SELECT BRANCH_ID, KIN_ID, NODE_MATCHED FROM ReachCrawler_Connected_Branches").Select(r => r[0] + "-" + r[1] + " " + r[2]);
            Assert.Equal(new[] { link(branch[a1], branch[b1], "To"), link(branch[a1], branch[c1], "To"), link(branch[b1], branch[a1], "From"),
                link(branch[b1], branch[c1], "From"), link(branch[c1], branch[a1], "From"), link(branch[c1], branch[b1], "From") }.OrderBy(s => s), branchLinks.OrderBy(s => s));

            // each segment crosses two cells, 500 ft in each
            Assert.Equal(new[] { a1 + " 2-1", a1 + " 2-2", a2 + " 2-2", a2 + " 2-3", b1 + " 1-3", b1 + " 2-3", c1 + " 2-3", c1 + " 3-3", c2 + " 3-3", c2 + " 4-3" }.OrderBy(s => s),
                Rows("SELECT SEG_ID, Row_Col, ISectLength FROM ReachGrid").Select(r => { Assert.Equal(500.0, (double)r[2], 6); return r[0] + " " + r[1]; }).OrderBy(s => s));
            // Cells holding any reach piece: 2-1 and 2-2 from A, 1-3 and 2-3 from B, 3-3 and 4-3
            // from C.
            var hasReach = new[] { "1-3", "2-1", "2-2", "2-3", "3-3", "4-3" };
            // Each of the 16 cells must carry HasReach and WaterSym, not only the reached ones.
            Assert.All(Grid("HasReach"), c => Assert.Equal(hasReach.Contains(c.Key) ? "Y" : "N", c.Value));
            Assert.All(Grid("WaterSym"), c => Assert.Equal(hasReach.Contains(c.Key) ? "Reach" : "No Features", c.Value));
            Assert.True(InModel(WashLayerType.Reaches) && InModel(WashLayerType.ReachEndPoints));
            AssertNoMessages();
        }

        /// <summary>
        /// At 500 ft, 1250 ft gives 2.5 pieces, rounded up to 3 of 416.67. The split points
        /// 502516.67 and 502933.33 round up to 502517 and 502934, so the pieces measure 417, 417
        /// and a last 416.
        /// </summary>
        [Fact]
        public void Reaches_FilteredByAValue_SplitEvenlyAndRoundedUp_AShortPathWarns()
        {
            NewModel("Split");
            // at 500 ft: 1250 ft in three pieces of 417 (416 left), 545 ft (within 10 %) whole, 100 ft (under 30 %) warned
            string shp = WriteShapes(Path.Combine(Folder, "lines.shp"), true, new[] { "KIND" },
                new object[] { "river'", new double[] { 502100, 605900, 503350, 605900 } },
                new object[] { "river'", new double[] { 502100, 605100, 502645, 605100 } },
                new object[] { "river'", new double[] { 502100, 604100, 502200, 604100 } },
                new object[] { "canal", new double[] { 503000, 603500, 505000, 603500 } });
            // The arguments are the desired length, the filter field and an SQL-style quoted value
            // with its inner quote doubled. The canal is filtered out, leaving only the three
            // river lines.
            ImportReaches(shp, 500, "KIND", "'river''"); // a value that ends in a quote
            Assert.Equal(new[] { "502100 604100>502200 604100 100", "502100 605100>502645 605100 545", "502100 605900>502517 605900 417",
                "502517 605900>502934 605900 417", "502934 605900>503350 605900 416" },
                Rows("SELECT FromX, FromY, ToX, ToY, SegLength FROM Reaches").Select(r => string.Format("{0} {1}>{2} {3} {4:0.###}", r)).OrderBy(x => x));
            // The 100 ft line is still imported, as the rows above show, but 100 / 500 = 20 %
            // raises exactly one warning.
            Assert.Equal(new[] { ": Found one or more segments that is less than 30% of the desired segment length." }, Messages);
        }

        [Fact]
        public void Reaches_WhenPresent_ReopenToggleAndRemoveWithTheirTables()
        {
            NewModel("Remove");
            ImportReaches(WriteY());
            App.Click("WashGUI_ArcMap10_CloseModelCmd");
            string cid = Path.Combine(Folder, "Model", "Remove.cid");
            // Answers the Open Model file dialog with the saved .cid path.
            On("Open Model", f => AnswerFileDialog(f, cid));
            App.Click("WashGUI_ArcMap10_OpenModelCmd");
            WashLayerCollection layers = Active.Layers;
            // After reopening, the layers are read back with the five segments and three end
            // points of the Y.
            Assert.Equal(5, layers[WashLayerType.Reaches].FeatureClass.FeatureCount(null));
            Assert.Equal(3, layers[WashLayerType.ReachEndPoints].FeatureClass.FeatureCount(null));

            Answer<frmLayerActions>(f => Click(f, "btnToggle"), f => Click(f, "btnToggle"), f => Click(f, "btnRemove"));
            bool visible = layers[WashLayerType.ReachEndPoints].IsVisible;
            // Each click toggles Reaches and ReachEndPoints together, starting from the end
            // points' current visibility.
            for (int i = 0; i < 2; i++)
            {
                App.Click("WashGUI_ArcMap10_ReachesCmd");
                visible = !visible;
                Assert.Equal(visible, layers[WashLayerType.Reaches].IsVisible);
                Assert.Equal(visible, layers[WashLayerType.ReachEndPoints].IsVisible);
            }
            Reply("Confirm Delete", "Yes");
            // The third queued answer removes both layers.
            App.Click("WashGUI_ArcMap10_ReachesCmd");
            Assert.False(InModel(WashLayerType.Reaches) || InModel(WashLayerType.ReachEndPoints));
            // Removal drops all five reach tables from the model's SQLite database.
            Assert.Empty(Rows("SELECT name FROM sqlite_master WHERE name IN ('Reaches', 'ReachEndPoints', 'ReachGrid', 'ReachCrawler_Connected_Segments', 'ReachCrawler_Connected_Branches')"));
            Assert.DoesNotContain("<Reaches>", File.ReadAllText(cid));
            AssertNoMessages();
        }

        #endregion

        #region Reach flow analysis (job 12)

        /// <summary>UpOrDown of every segment ("fromX fromY>toX toY=U"), in that order.</summary>
        private static string Flow()
        {
            // Entries are sorted by their text, not by SEG_ID, so expected strings must follow
            // that order.
            return string.Join(" ", Rows("SELECT FromX, FromY, ToX, ToY, UpOrDown FROM Reaches").Select(r => string.Format("{0} {1}>{2} {3}={4}", r)).OrderBy(x => x));
        }

        [Fact]
        public void FlowAnalysis_FromAClickedOutflow_MarksEverySegmentDownOrUpItsDrawnDirection()
        {
            NewModel("Flow");
            ImportReaches(WriteY());
            frmReachFlowAnalysis form = OpenFlowAnalysis();
            // Clicking C's loose end tags that end point as the outflow.
            App.ClickMap(504500, 602500);
            Assert.Equal(new object[] { "outflow" }, Rows("SELECT Status FROM ReachEndPoints WHERE SEG_ID = (SELECT SEG_ID FROM Reaches WHERE ToY = 602500)").Single());
            // Processing walks the network from the outflow and sets UpOrDown on each segment it
            // reaches.
            Click(form, "btnProcess");
            // A and C run to the outflow as drawn (D); B was drawn from the junction away (U)
            Assert.Equal("502500 604500>503500 604500=D 503500 604500>504500 604500=D 504500 603500>504500 602500=D 504500 604500>504500 603500=D 504500 604500>504500 605500=U", Flow());
            AssertNoMessages();
        }

        /// <summary>
        /// L1 runs 3000 ft and L2 2000 ft, and they never touch, giving two separate branches.
        /// </summary>
        [Fact]
        public void FlowAnalysis_AClickUntags_AnUnreachedBranchStops_OutflowsAtBothEndsSplitABranch()
        {
            NewModel("Ends");
            ImportReaches(WriteShapes(Path.Combine(Folder, "two.shp"), true, new[] { "NAME" },
                new object[] { "L1", new double[] { 502500, 605500, 505500, 605500 } },
                new object[] { "L2", new double[] { 502500, 603500, 504500, 603500 } }));
            frmReachFlowAnalysis form = OpenFlowAnalysis();
            string status = "SELECT e.Status FROM ReachEndPoints e JOIN Reaches r ON r.SEG_ID = e.SEG_ID WHERE r.FromX = 502500 AND r.FromY = 605500";
            // Tags L1's east end as an outflow.
            App.ClickMap(505500, 605500);
            App.ClickMap(502500, 605500);
            // A second click on the same end clears the tag it set one click earlier.
            App.ClickMap(502500, 605500);
            Assert.Equal(DBNull.Value, Rows(status).Single()[0]);
            // A third click tags it again, so L1 now has outflows at both ends.
            App.ClickMap(502500, 605500);
            Assert.Equal("outflow", Rows(status).Single()[0]);

            int asked = 0;
            // Counts the prompts and answers each with Yes.
            On("Isolated Branches", f => { asked++; f.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "Yes").PerformClick(); });
            // L2 has no outflow, so processing asks once about isolated branches. After Yes, no
            // segment gets an UpOrDown value.
            Click(form, "btnProcess");
            Assert.Equal(1, asked);
            Assert.All(Rows("SELECT UpOrDown FROM Reaches"), r => Assert.Equal(DBNull.Value, r[0]));

            // Tagging L2's start gives every branch an outflow, so the next run marks flow without
            // asking.
            App.ClickMap(502500, 603500);
            Click(form, "btnProcess");
            // L1 drains to both ends: its first two segments up (to its start), the last down; L2 drains to its start
            Assert.Equal("502500 603500>503500 603500=U 502500 605500>503500 605500=U 503500 603500>504500 603500=U 503500 605500>504500 605500=U 504500 605500>505500 605500=D", Flow());
            // The count stays 1, showing the second run raised no prompt.
            Assert.Equal(1, asked);
            AssertNoMessages();
        }

        #endregion
    }
}
