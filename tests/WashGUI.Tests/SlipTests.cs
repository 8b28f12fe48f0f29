using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.DataSourcesFile;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using WashGUI_ArcMap10;
using WashGUI_ArcMap10.Forms;
using Xunit;

namespace WashGUI.Tests
{
    /// <summary>Issue 9: slips that gave wrong results, each run as a user runs its job.</summary>
    public class SlipTests : ModelTest
    {
        /// <summary>Closes the forms a test left open while its model is still there (their closing needs it).</summary>
        public override void Dispose()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != App.MainWindow && !f.Modal).ToList())
                form.Close();
            base.Dispose();
        }

        /// <summary>Answers each showing of a modal T, also a form shown again, with the next step.</summary>
        private void Answer<T>(params Action<T>[] steps) where T : Form
        {
            int next = 0;
            On<T>(f =>
            {
                f.VisibleChanged += delegate { if (f.Visible && next < steps.Length) f.BeginInvoke((Action)(() => steps[next++](f))); };
                steps[next++](f);
            });
        }

        private static Action<frmListDialog> Pick(string item)
        {
            return f => { f.ddlField.SelectedItem = item; Click(f, "btnOK"); };
        }

        private static readonly Action<frmListDialog> Skip = f => Click(f, "btnCancel");

        /// <summary>A Layers menu command that asks for a shapefile (Add Data), then list dialogs.</summary>
        private void AddLayer(string command, string shp, params Action<frmListDialog>[] lists)
        {
            On("Add Data", f => { Set(f, "txtPath", shp); Click(f, "btnOK"); });
            Answer(lists);
            App.Click(command);
        }

        /// <summary>Writes polygons whose Name field holds the given texts.</summary>
        private string Polygons(string name, string[] names, params double[][] rings)
        {
            string shp = WritePolygons(Path.Combine(Folder, name + ".shp"), rings);
            IFeatureClass fc = ((IFeatureWorkspace)new ShapefileWorkspaceFactoryClass().OpenFromFile(Folder, 0)).OpenFeatureClass(name + ".shp");
            IFeatureCursor cursor = fc.Search(null, false);
            int i = 0;
            for (IFeature f = cursor.NextFeature(); f != null; f = cursor.NextFeature())
            {
                f.set_Value(fc.FindField("Name"), names[i++]);
                f.Store();
            }
            return shp;
        }

        private static WashModel Active
        {
            get { return WashGUI_ArcMap10.WashGUI.ActiveModel; }
        }

        private static T Control<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>Stored values of one field by Row_Col (or another key).</summary>
        private static Dictionary<string, object> Stored(ITable table, string field, string key = "Row_Col")
        {
            var values = new Dictionary<string, object>();
            ICursor cursor = table.Search(null, false);
            for (IRow r = cursor.NextRow(); r != null; r = cursor.NextRow())
                values[r.get_Value(table.FindField(key)).ToString()] = r.get_Value(table.FindField(field));
            return values;
        }

        /// <summary>A model (16 cells) with land use code 1999 and soil B everywhere.</summary>
        private WashModel SmallModel()
        {
            return LandAndSoil(NewModel());
        }

        private WashModel LandAndSoil(WashModel model)
        {
            AddLayer("WashGUI_ArcMap10_LandUsesCmd", Polygons("landuse", new[] { "1999" }, Square(502000, 602000, 4000)), Pick("Level 3"), Pick("Name"));
            AddLayer("WashGUI_ArcMap10_SoilTypesCmd", Polygons("soil", new[] { "B" }, Square(502000, 602000, 4000)), Pick("Name"));
            return model;
        }

        [Fact]
        public void Basins_WithoutNameFields_KeepTheCellsThatTheyCover()
        {
            WashModel model = NewModel();
            AddLayer("WashGUI_ArcMap10_BasinsCmd", WritePolygons(Path.Combine(Folder, "basins.shp"), Square(502100, 602100, 1800)), Skip, Skip);
            var active = Stored((ITable)model.TheWashGrid.FeatureClass, "Active");
            Assert.Equal(new[] { "3-1", "3-2", "4-1", "4-2" }, active.Keys.OrderBy(k => k));
            Assert.All(active.Values, v => Assert.Equal("Y", v));
            Assert.Equal(4, model.TheWashGrid.Cells.Count);
            AssertNoMessages();
        }

        [Fact]
        public void LandUse_CodeOfFourDigits_IsCutToThree()
        {
            WashModel model = SmallModel();
            var grid = (ITable)model.TheWashGrid.FeatureClass;
            Assert.Equal(16, Stored(grid, "LULEVEL3").Count);
            Assert.All(Stored(grid, "LULEVEL3").Values, v => Assert.Equal(199, v));
            Assert.All(Stored(grid, "LULEVEL2").Values, v => Assert.Equal(190, v));
            Assert.All(Stored(grid, "LULEVEL1").Values, v => Assert.Equal(100, v));
            AssertNoMessages();
        }

        /// <summary>Model > Open Model Table with the view of that index; the editor's grid.</summary>
        private DataGridView OpenCellView(int view)
        {
            Answer<frmListDialog>(f => { f.ddlField.SelectedIndex = view; Click(f, "btnOK"); });
            App.Click("WashGUI_ArcMap10_OpenModelTableCmd");
            return Control<DataGridView>(OpenForm<frmTableEditor>(), "GridView");
        }

        [Fact]
        public void CellTable_EditInColumnThree_IsStored()
        {
            SmallModel();
            DataGridView grid = OpenCellView(3); // Groundwater Inputs: Hydrology: Row_Col, TYPE, Soil, HYDCON, ...
            Assert.Equal("HYDCON", grid.Columns[3].Name);
            grid.Rows[0].Cells[3].Value = "2.5";
            ITable table = Util.GetWashModelTable(WashTable.CellData_1);
            string key = grid.Rows[0].Cells[0].Value.ToString();
            Assert.Equal(2.5, Stored(table, "HYDCON")[key]);
            Assert.Equal("Y", Stored(table, "isCustom")[key]);
            AssertNoMessages();
        }

        [Fact]
        public void CellTable_KnitAndKbod_HaveAColumnEach()
        {
            SmallModel();
            DataGridView grid = OpenCellView(8); // Tertiary Canals: Water Quality Advanced
            var columns = grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Name).ToList();
            Assert.Contains("KNIT", columns);
            Assert.Contains("KBOD", columns);
            Assert.DoesNotContain("Error", grid.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => c.Value));
            AssertNoMessages();
        }

        // A reach network (ft): outflow O1 at the end of a long branch to P; outflow O2 three short branches
        // (100 each, stubs at their junctions) from Q; M from P to Q (600); outflow O3 1200 from W; U from
        // P to W (400). P is 900 from an outflow (via Q), W 1200 (via O3): U drains to P.
        private static readonly double[] O1 = { 503000, 602000 }, O2 = { 503900, 604000 }, O3 = { 502600, 605200 };

        /// <summary>Layers > Reaches with that network (segment length 300), then Flow Analysis with the outflows clicked.</summary>
        private frmReachFlowAnalysis Network()
        {
            ISpatialReference sr = Util.DefaultSpatialReference;
            IFieldsEdit fields = new FieldsClass();
            fields.AddField(new FieldClass { Name = "Shape", Type = esriFieldType.esriFieldTypeGeometry, GeometryDef = new GeometryDefClass { GeometryType = esriGeometryType.esriGeometryPolyline, SpatialReference = sr } });
            fields.AddField(new FieldClass { Name = "Name", Type = esriFieldType.esriFieldTypeString, Length = 20 });
            IFeatureClass fc = ((IFeatureWorkspace)new ShapefileWorkspaceFactoryClass().OpenFromFile(Folder, 0)).CreateFeatureClass("reaches.shp", fields, null, null, esriFeatureType.esriFTSimple, "Shape", "");
            double[][] lines =
            {
                new[] { O1[0], O1[1], 503000, 604000 }, new double[] { 503000, 604000, 503600, 604000 },
                new double[] { 503600, 604000, 503700, 604000 }, new double[] { 503700, 604000, 503800, 604000 }, new double[] { 503800, 604000, O2[0], O2[1] },
                new double[] { 503600, 604000, 503600, 604100 }, new double[] { 503700, 604000, 503700, 604100 }, new double[] { 503800, 604000, 503800, 604100 },
                new double[] { 503000, 604000, 502600, 604000 }, new double[] { 502600, 604000, O3[0], O3[1] }, new double[] { 502600, 604000, 502500, 604000 },
            };
            foreach (double[] l in lines)
            {
                IPolyline line = new PolylineClass { FromPoint = new PointClass { X = l[0], Y = l[1] }, ToPoint = new PointClass { X = l[2], Y = l[3] }, SpatialReference = sr };
                IFeature f = fc.CreateFeature();
                f.Shape = line;
                f.Store();
            }
            NewModel();
            On<frmInputDialog>(f => { f.txtInput.Text = "300"; Click(f, "btnOK"); });
            AddLayer("WashGUI_ArcMap10_ReachesCmd", Path.Combine(Folder, "reaches.shp"), Skip);
            Assert.Equal(new[] { "Would you like to update the Water Symbology to reflect the new values?" }, Messages.Select(m => m.Substring(m.IndexOf(": ") + 2)));
            Messages.Clear();

            On<frmLayerActions>(f => Click(f, "btn3"));
            App.Click("WashGUI_ArcMap10_ReachesCmd");
            frmReachFlowAnalysis form = OpenForm<frmReachFlowAnalysis>();
            Control<CheckBox>(form, "cbOutflow").Checked = true;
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
            ITable reaches = (ITable)Active.Layers[WashLayerType.Reaches].FeatureClass;
            ICursor cursor = reaches.Search(null, false);
            int u = 0;
            for (IRow r = cursor.NextRow(); r != null; r = cursor.NextRow())
            {
                Func<string, double> v = name => (double)r.get_Value(reaches.FindField(name));
                if (v("FromY") != 604000 || v("ToY") != 604000 || Math.Min(v("FromX"), v("ToX")) < 502600 || Math.Max(v("FromX"), v("ToX")) > 503000)
                    continue;
                u++;
                Assert.Equal(v("ToX") > v("FromX") ? "D" : "U", r.get_Value(reaches.FindField("UpOrDown")));
            }
            Assert.Equal(2, u);
            AssertNoMessages();
        }

        [Fact]
        public void DownstreamBC_SegmentWithBlankOptions_KeepsThemBlank()
        {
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
            var tide = Stored(Util.GetWashModelTable(WashTable.Transport), "TideOpt", "SEG_ID");
            Assert.Equal("C", tide[list.Items[0].ToString()]);
            Assert.Equal(DBNull.Value, tide[list.Items[1].ToString()]);
            AssertNoMessages();
        }

        [Fact]
        public void ReachTable_EditsInColumnsOneToThree_AreStored_AndKnitAndKbodHaveAColumnEach()
        {
            Network().Close();
            Answer<frmListDialog>(f => { f.ddlField.SelectedIndex = 0; Click(f, "btnOK"); }); // Hydrodynamics and Hydrology
            App.Click("WashGUI_ArcMap10_OpenReachTableCmd");
            var grid = Control<DataGridView>(OpenForm<frmReachTableEditor>(), "GridView");
            Assert.Equal(new[] { "WIDTH", "ELEVATION", "MANNINGS_N" }, new[] { 1, 2, 3 }.Select(i => grid.Columns[i].Name));
            grid.Rows[0].Cells[1].Value = "11";
            grid.Rows[0].Cells[2].Value = "12";
            grid.Rows[0].Cells[3].Value = "0.13";
            string seg = grid.Rows[0].Cells[0].Value.ToString();
            ITable reaches = (ITable)Active.Layers[WashLayerType.Reaches].FeatureClass;
            Assert.Equal(new object[] { 11.0, 12.0, 0.13, "Y" }, new[] { "WIDTH", "ELEVATION", "MANNINGS_N", "isCustom" }.Select(n => Stored(reaches, n, "SEG_ID")[seg]));

            Answer<frmListDialog>(f => { f.ddlField.SelectedIndex = 2; Click(f, "btnOK"); }); // Water Quality Advanced
            App.Click("WashGUI_ArcMap10_OpenReachTableCmd");
            grid = Control<DataGridView>(OpenForm<frmReachTableEditor>(), "GridView");
            var columns = grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Name).ToList();
            Assert.Contains("KNIT", columns);
            Assert.Contains("KBOD", columns);
            Assert.DoesNotContain("Error", grid.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => c.Value));
            AssertNoMessages();
        }

        private static Dictionary<string, object> GridValues(string field)
        {
            return Stored((ITable)Active.TheWashGrid.FeatureClass, field);
        }

        /// <summary>Layers > Reservoirs, the reservoir square imported (the form stays open).</summary>
        private frmReservoirParameters Reservoirs(double x, double y, double size)
        {
            NewModel();
            App.Click("WashGUI_ArcMap10_ReservoirsCmd");
            var form = OpenForm<frmReservoirParameters>();
            On("Add Data", f => { Set(f, "txtPath", WritePolygons(Path.Combine(Folder, "res.shp"), Square(x, y, size))); Click(f, "btnOK"); });
            Click(form, "btnImportReservoirs");
            return form;
        }

        [Fact]
        public void Reservoirs_ProcessedAgain_ClearAllResOfACellNoLongerCovered()
        {
            frmReservoirParameters form = Reservoirs(502000, 605000, 1000); // cell 1-1 whole
            Click(form, "btnProcess"); // and Yes to updating the water symbology
            Assert.Equal("Y", GridValues("AllRes")["1-1"]);
            Assert.Equal("Inactive", GridValues("WaterSym")["1-1"]);

            Control<CheckBox>(form, "cbDeleteFeature").Checked = true;
            On("Confirm Delete", f => f.Controls.OfType<Button>().Single(b => b.Text == "Yes").PerformClick());
            App.ClickMap(502500, 605500);
            Assert.Equal(0, Active.Layers[WashLayerType.Reservoirs].FeatureClass.FeatureCount(null));
            Click(form, "btnProcess");
            Assert.Equal("N", GridValues("AllRes")["1-1"]);
            Assert.Equal("N", Active.TheWashGrid.Cells.Single(c => (string)c.GetValue("Row_Col") == "1-1").GetValue("AllRes"));
            Assert.Equal("No Features", GridValues("WaterSym")["1-1"]);
            Click(form, "btnDone");
            Assert.Equal(2, Messages.Count(m => m.Contains("Water Symbology")));
            Assert.Equal(2, Messages.Count);
        }

        [Fact]
        public void EditConnection_OnAConnectionWithoutType_DoesNothing()
        {
            frmReservoirParameters form = Reservoirs(502000, 605000, 1000);
            Control<CheckBox>(form, "cbSelectReservoir").Checked = true;
            App.ClickMap(502500, 605500);
            // a connection stored before its type is set (AddNewConnection, as each connection mode starts)
            form.AddNewConnection(new PolylineClass { FromPoint = new PointClass { X = 502500, Y = 605500 }, ToPoint = new PointClass { X = 504500, Y = 605500 }, SpatialReference = Util.DefaultSpatialReference });
            Control<CheckBox>(form, "cbEditConnection").Checked = true;
            App.ClickMap(504000, 605500);
            Assert.Null(OpenForm<frmConnectionProperties>());
            Click(form, "btnProcess");
            Click(form, "btnDone");
            Assert.Equal(new[] { "Would you like to update the Water Symbology to reflect the new values?" }, Messages.Select(m => m.Substring(m.IndexOf(": ") + 2)));
        }

        [Fact]
        public void ReservoirTable_EditInColumnOne_IsStored()
        {
            Reservoirs(502000, 605000, 1000).Close();
            App.Click("WashGUI_ArcMap10_OpenReservoirTableCmd");
            var grid = Control<DataGridView>(OpenForm<frmReservoirTableEditor>(), "GridView");
            Assert.Equal("botElev", grid.Columns[1].Name);
            grid.Rows[0].Cells[1].Value = "7.5";
            string id = grid.Rows[0].Cells[0].Value.ToString();
            ITable res = (ITable)Active.Layers[WashLayerType.Reservoirs].FeatureClass;
            Assert.Equal(7.5, Convert.ToDouble(Stored(res, "botElev", "RES_ID")[id]));
            Assert.Equal("Y", Stored(res, "isCustom", "RES_ID")[id]);
        }

        [Fact]
        public void FlowLines_SouthWestIs225_SouthEastIs135()
        {
            WashModel model = NewModel();
            IFieldsEdit fields = new FieldsClass();
            fields.AddField(new FieldClass { Name = "Shape", Type = esriFieldType.esriFieldTypeGeometry, GeometryDef = new GeometryDefClass { GeometryType = esriGeometryType.esriGeometryPolyline, SpatialReference = Util.DefaultSpatialReference } });
            fields.AddField(new FieldClass { Name = "Row_Col", Type = esriFieldType.esriFieldTypeString, Length = 10 });
            foreach (string name in new[] { "DrainRow", "DrainCol", "Aspect" })
                fields.AddField(new FieldClass { Name = name, Type = esriFieldType.esriFieldTypeInteger });
            IFeatureClass lines = ((IFeatureWorkspace)new ShapefileWorkspaceFactoryClass().OpenFromFile(Folder, 0)).CreateFeatureClass("flowlines.shp", fields, null, null, esriFeatureType.esriFTSimple, "Shape", "");
            foreach (string rc in new[] { "2-2", "3-1" })
            {
                IFeature f = lines.CreateFeature();
                f.set_Value(lines.FindField("Row_Col"), rc);
                f.Store();
            }
            model.Layers.AddNewLayer(WashLayerType.FlowLines, "Shapefile", Folder, "flowlines", new FieldNameCollection());

            App.Click("WashGUI_ArcMap10_FlowLinesCmd");
            var form = OpenForm<frmEditFlowLines>();
            Control<CheckBox>(form, "cbPathFlowLines").Checked = true;
            Func<int, int, double[]> centre = (r, c) => new[] { 502000 + (c - 0.5) * 1000, 606000 - (r - 0.5) * 1000 };
            Func<string, object> aspect = rc => Stored((ITable)model.Layers[WashLayerType.FlowLines].FeatureClass, "Aspect")[rc];
            foreach (var rc in new[] { new[] { 2, 2 }, new[] { 3, 1 } }) // 2-2 drains south-west to 3-1
                App.ClickMap(centre(rc[0], rc[1])[0], centre(rc[0], rc[1])[1]);
            Assert.Equal(225, aspect("2-2"));
            foreach (var rc in new[] { new[] { 2, 2 }, new[] { 3, 3 } }) // 3-1 north-east to 2-2, then 2-2 south-east to 3-3
                App.ClickMap(centre(rc[0], rc[1])[0], centre(rc[0], rc[1])[1]);
            Assert.Equal(45, aspect("3-1"));
            Assert.Equal(135, aspect("2-2"));
            Assert.Equal(3, Stored((ITable)model.Layers[WashLayerType.FlowLines].FeatureClass, "DrainCol")["2-2"]);
            Click(form, "btnClose");
            AssertNoMessages();
        }

        [Fact]
        public void OutputControl_RepeatedName_GetsItsSuffixInsideTheQuotes()
        {
            SmallModel();
            Rainfall(1, Basin, 2002);
            App.Click("WashGUI_ArcMap10_OutputControlCmd");
            var form = OpenForm<frmOutputControl>();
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
            Assert.Equal(new[] { "\"Flow\"", "\"Flow_1\"", "\"Flow_2\"" }, Export("OutputControl_Grid.csv").Skip(1).Select(l => l.Split(',')[2].Trim()));
        }

        [Fact]
        public void Weirs_RowsHaveTheFieldsOfTheirHeader()
        {
            Network().Close();
            Answer<frmListDialog>(f => { f.ddlField.SelectedIndex = 0; Click(f, "btnOK"); });
            App.Click("WashGUI_ArcMap10_PumpStructureCmd");
            OpenForm<frmStructures_Pump>().Close();
            // a weir for that structure, as entered in its table
            IRow weir = Util.GetWashModelTable(WashTable.Structure_Weir).CreateRow();
            weir.set_Value(weir.Fields.FindField("STRUCT_NAME"), "TempStructureName");
            weir.set_Value(weir.Fields.FindField("IS_HEIGHT_CONSTANT"), "Y");
            weir.set_Value(weir.Fields.FindField("COEF"), 3.1);
            weir.Store();
            LandAndSoil(Active);
            Rainfall(1, Basin, 2002);
            string[] csv = Export("Structures_Weirs.csv");
            Assert.Equal(2, csv.Length);
            Assert.Equal(csv[0].Split(',').Length, csv[1].Split(',').Length);
            Assert.EndsWith(", 3.1", csv[1]);
        }

        /// <summary>Boundary > Rainfall: 2005-01-01 to 2005-01-02, the option (0 NexRad/GridIO folder, 1 one file), its path, split year; OK.</summary>
        private void Rainfall(int option, string path, int splitYear)
        {
            App.Click("WashGUI_ArcMap10_RainfallCmd");
            var form = OpenForm<frmRainfallSettings>();
            Control<DateTimePicker>(form, "dpEndDate").Value = new DateTime(2005, 1, 2);
            Control<DateTimePicker>(form, "dpStartDate").Value = new DateTime(2005, 1, 1);
            Control<ComboBox>(form, "ddlRainfallOption").SelectedIndex = option;
            Control<ComboBox>(form, "ddlSplitYear").SelectedIndex = splitYear - 2000;
            Set(form, "txtPath", path);
            Click(form, "btnOK");
        }

        /// <summary>Simulation > Export into the model folder (as often as asked); that file of it.</summary>
        private string[] Export(string file, int exports = 1)
        {
            On("Browse For Folder", f => ((Button)f.AcceptButton).PerformClick());
            for (int i = 0; i < exports; i++)
                App.Click("WashGUI_ArcMap10_ExportCmd");
            Assert.Equal(Enumerable.Repeat(": Export Completed Successfully", exports), Messages);
            return File.ReadAllLines(Path.Combine(Folder, "Model", file));
        }

        private string[] ExportRainfall(int option, string path, int splitYear, int exports = 1)
        {
            SmallModel();
            Rainfall(option, path, splitYear);
            return Export("Rainfall.csv", exports);
        }

        [Fact]
        public void Rainfall_OneFile_ExportsAgainOverTheOldFile()
        {
            string file = Path.Combine(Folder, "rain.csv");
            File.WriteAllText(file, "Year, Month, Day, Hour, 1\n");
            Assert.Equal(File.ReadAllLines(file), ExportRainfall(1, file, 2002, 2));
        }

        [Fact]
        public void Rainfall_NexRad_EndsWithTheLastHourOfTheEndDate()
        {
            Directory.CreateDirectory(Path.Combine(Folder, "rain", "NexRad"));
            Directory.CreateDirectory(Path.Combine(Folder, "rain", "GridIO"));
            string[] csv = ExportRainfall(0, Path.Combine(Folder, "rain"), 2000);
            Assert.Equal(1 + 48, csv.Length);
            Assert.StartsWith("2005, 1, 2, 23,", csv[48]);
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
            int[] header = csv[0].Split(',').Skip(4).Select(h => int.Parse(h.Trim())).ToArray();
            Assert.Contains(header, id => id % 1000 == 2);
            string[] noon = csv[13].Split(',').Skip(4).Select(v => v.Trim()).ToArray(); // 2005-01-01 12:00
            for (int i = 0; i < header.Length; i++)
                Assert.Equal(header[i] % 1000 == 2 ? "0" : "1", noon[i]); // a day's 5 spread over the five hours 12 to 16
        }
    }
}
