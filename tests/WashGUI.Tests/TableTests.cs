/*
 * Exercises the table editors and the reservoir, flow-line and pump forms on a model from
 * NewModel. Results are read back from WashModel.mdb with Pairs and from map selections with
 * Selected. Input layers come from AddLayer, ImportReaches or ImportReservoirs, and edits go
 * through the editors' DataGridView cells, the query wizard, the field calculator and map clicks
 * at the cell centres Centre gives. Dialogs are answered before the click that opens them, and
 * Messages holds the message texts the tests compare.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using WashGUI_ArcMap10;
using WashGUI_ArcMap10.Forms;
using Xunit;

namespace WashGUI.Tests
{
    /// <summary>Jobs 13-15 (parameter tables) and 25-27 (reservoirs and connections, flow lines, pump structure).</summary>
    public class TableTests : ModelTest
    {
        private const string TableCmd = "WashGUI_ArcMap10_OpenModelTableCmd";

        /// <summary>The field calculator answers with this expression.</summary>
        private void Calculate(string expression)
        {
            // The calculator form's only TextBox gets the expression and its AcceptButton is
            // pressed, so Calculate must be called before the click that opens the calculator.
            On("Field Calculator", f => { f.Controls.OfType<TextBox>().Single().Text = expression; ((Button)f.AcceptButton).PerformClick(); });
        }

        /// <summary>"first=rest ..." of the rows of a query on WashModel.mdb (null as empty), in its order.</summary>
        private static string Pairs(string sql)
        {
            // Example: a row of "1-3", 700, "B", null gives "1-3=700 B ". A null joins as empty,
            // which is why expected strings contain doubled or trailing spaces.
            return string.Join(" ", Rows(sql).Select(r => r[0] + "=" + string.Join(" ", r.Skip(1))));
        }

        /// <summary>The values of a field of the selected features of a map layer, sorted.</summary>
        private static string Selected(IFeatureLayer layer, string field)
        {
            var values = new List<string>();
            IEnumIDs ids = ((IFeatureSelection)layer).SelectionSet.IDs;
            // Next yields a negative ID once the selection set is exhausted. Sorting the values
            // makes the result independent of selection order.
            for (int oid = ids.Next(); oid >= 0; oid = ids.Next())
            {
                IFeature f = layer.FeatureClass.GetFeature(oid);
                values.Add(f.get_Value(f.Fields.FindField(field)).ToString());
            }
            return string.Join(" ", values.OrderBy(v => v));
        }

        /// <summary>A river across row 3 (y 603500) of the test grid: four 1000 ft segments, SEG_ID 1-4 from the west.</summary>
        private void River()
        {
            ImportReaches(WriteShapes(Path.Combine(Folder, "river.shp"), true, new[] { "NAME" },
                new object[] { "river", new double[] { 502000, 603500, 506000, 603500 } }));
        }

        /// <summary>The row of a table editor's grid whose key cell (column 0) holds this value.</summary>
        private static DataGridViewRow Row(Form editor, object key)
        {
            // Single throws unless exactly one row matches. Keys are compared as strings, so an
            // int key also finds a numeric SEG_ID or RES_ID.
            return Control<DataGridView>(editor, "GridView").Rows.Cast<DataGridViewRow>().Single(r => r.Cells[0].Value.ToString() == key.ToString());
        }

        /// <summary>Land uses 1150 (left half) and 7000 (right half), soils B (top half) and "x" (bottom half) on the 4 x 4 grid.</summary>
        private void LandUsesAndSoils()
        {
            AddLayer("WashGUI_ArcMap10_LandUsesCmd", WriteShapes(Path.Combine(Folder, "lu.shp"), false, new[] { "LU" }, new object[] { 1150, Rect(502000, 602000, 2000, 4000) },
                new object[] { 7000, Rect(504000, 602000, 2000, 4000) }), Choose("Level 3"), Choose("LU"));
            AddLayer("WashGUI_ArcMap10_SoilTypesCmd", WriteShapes(Path.Combine(Folder, "soil.shp"), false, new[] { "HSG" }, new object[] { "B", Rect(502000, 604000, 4000, 2000) },
                new object[] { "x", Rect(502000, 602000, 4000, 2000) }), Choose("HSG"));
        }

        [Fact]
        public void ModelTable_SeedsCellRowsByLandUseAndSoil_AndStoresEditsQueriesAndCalculations()
        {
            NewModel("Cells");
            LandUsesAndSoils();
            On(Choose("Surface Inputs: Hydrology"));
            App.Click(TableCmd);
            Form editor = OpenForm<frmTableEditor>();

            // land use 115 falls back to the seed rows of 110, 700 matches none; soil "x" is taken as A
            Assert.Equal("1-1=110 B 0.1 1000 N 1-3=700 B  1000 N 4-1=110 A 0.1 1000 N 4-4=700 A  1000 N",
                Pairs("SELECT Row_Col, LandUse, Soil, CEPSC, LSUR, isCustom FROM CellData_1 WHERE Row_Col IN ('1-1', '1-3', '4-1', '4-4') ORDER BY Row_Col"));
            // One row per grid cell, 16 in all.
            Assert.Equal(16, Rows("SELECT * FROM CellData_1").Count);

            // Setting a cell value writes through to CellData_1 at once and flags the row isCustom
            // = Y.
            Row(editor, "2-2").Cells["CEPSC"].Value = "0.25";
            Assert.Equal("0.25=Y", Pairs("SELECT CEPSC, isCustom FROM CellData_1 WHERE Row_Col = '2-2'"));

            // a query selects the matching cells on the map
            On<frmTableQueryWizard>(f => { Set(f, "txtWhere", "Soil = 'B' AND LandUse = 110"); Click(f, "btnSelect"); });
            Click(editor, "btnQuery");
            // Soil B covers rows 1-2 and land use 1150 covers columns 1-2, so the query picks the
            // four top-left cells.
            Assert.Equal("1-1 1-2 2-1 2-2", Selected(Active.TheWashGrid.MapLayer, "Row_Col"));

            // the calculator on the selected rows
            Answer(Choose("UZSN"), Choose("Selected Rows"));
            // Worked example: UZSN 0.5 in the four selected rows becomes 1.5, while 3-1, outside
            // the selection, keeps 0.5.
            Calculate("[UZSN] * 3");
            Click(editor, "btnUpdate");
            Assert.Equal("1-1=1.5 1-2=1.5 2-1=1.5 2-2=1.5 3-1=0.5",
                Pairs("SELECT Row_Col, UZSN FROM CellData_1 WHERE Row_Col IN ('1-1', '1-2', '2-1', '2-2', '3-1') ORDER BY Row_Col"));

            // a cell selected on the map is the row the calculator changes
            Click(editor, "btnSelectByTool");
            // A map click at the centre of 4-1 replaces the selection with that one cell, so only
            // its INFILT is set to 2.
            App.ClickMap(Centre(4, 1)[0], Centre(4, 1)[1]);
            Answer(Choose("INFILT"), Choose("Selected Rows"));
            Calculate("2");
            Click(editor, "btnUpdate");
            Assert.Equal("4-1=2", Pairs("SELECT Row_Col, INFILT FROM CellData_1 WHERE INFILT = 2"));
            // Each calculator run reports its row count: 4 for the query selection, then 1 for the
            // map pick.
            Assert.Equal(new[] { ": Updated 4 Rows", ": Updated 1 Rows" }, Messages);

            // the groundwater advanced view labels its twelve BOD coefficients as BOD
            On(Choose("Groundwater Inputs: Water Quality Advanced"));
            App.Click(TableCmd);
            // The count needs all twelve columns to match both the name prefix and the tooltip
            // ending.
            Assert.Equal(12, Control<DataGridView>(OpenForm<frmTableEditor>(), "GridView").Columns.Cast<DataGridViewColumn>()
                .Count(c => c.Name.StartsWith("AWQ_GW_BOD_EMC_") && c.ToolTipText.EndsWith(" BOD EMC Coeff.")));
        }

        [Fact]
        public void EvaporationTable_SavesTheGlobalPanCoefficient_OnlyWhenItIsANumber()
        {
            WashModel model = NewModel("Pan");
            LandUsesAndSoils();
            On(Choose("Seasonal Evaporation Coefficient Inputs"));
            App.Click(TableCmd);
            var editor = OpenForm<frmTableEditor>();
            // Cell 1-1 gets the seed pan coefficient 0.8, while 2-4 with land use 700 gets none,
            // which reads as empty.
            Assert.Equal("1-1=110 0.8 2-4=700 ", Pairs("SELECT Row_Col, LandUse, PAN_COEF1 FROM CellData_2 WHERE Row_Col IN ('1-1', '2-4') ORDER BY Row_Col"));

            string cid = Path.Combine(model.ModelFolder, "Pan.cid");
            Set(editor, "txtGlobalCoef", "0.85");
            // ValidateChildren raises the text box's validation, after which the coefficient is in
            // the .cid.
            editor.ValidateChildren();
            Assert.Contains("<GlobalPanCoef>0.85</GlobalPanCoef>", File.ReadAllText(cid));
            Set(editor, "txtGlobalCoef", "high");
            // "high" is not a number, so both the model and the .cid stay at 0.85.
            editor.ValidateChildren();
            Assert.Equal(0.85, model.GlobalPanCoef);
            Assert.Contains("<GlobalPanCoef>0.85</GlobalPanCoef>", File.ReadAllText(cid));
            AssertNoMessages();
        }

        [Fact]
        public void ReachTable_StoresAnEdit_AndCalculatesTheRowsAQuerySelected()
        {
            NewModel("Reach");
            River();
            On(Choose("Hydrodynamics and Hydrology"));
            App.Click("WashGUI_ArcMap10_OpenReachTableCmd");
            Form editor = OpenForm<frmReachTableEditor>();

            // This edit marks SEG_ID 2 custom without selecting it, so the calculator later leaves
            // it at 22.
            Row(editor, 2).Cells["WIDTH"].Value = "22"; // column 1
            On<frmTableQueryWizard>(f => { Set(f, "txtWhere", "SEG_ID >= 3"); Click(f, "btnSelect"); });
            Click(editor, "btnQuery");
            // The query also selects the matching reach features on the map.
            Assert.Equal("3 4", Selected(Active.Layers[WashLayerType.Reaches].MapLayer, "SEG_ID"));
            Answer(Choose("WIDTH"), Choose("Selected Rows"));
            // Worked example: WIDTH 20 on segments 3 and 4 becomes 25. Segment 1 is neither edited
            // nor selected, so it stays 20 with isCustom N.
            Calculate("[WIDTH] + 5");
            Click(editor, "btnUpdate");

            Assert.Equal("1=20 N 2=22 Y 3=25 Y 4=25 Y", Pairs("SELECT SEG_ID, WIDTH, isCustom FROM Reaches ORDER BY SEG_ID"));
            Assert.Equal(new[] { ": Updated 2 Rows" }, Messages);
        }

        [Fact]
        public void ReservoirTable_StoresAnEdit_AndCalculatesEveryRowWhenNoneIsSelected()
        {
            NewModel("ResTable");
            // The two squares become RES_ID 2 and 3.
            frmReservoirParameters form = ImportReservoirs(Square(502000, 605000, 1000), Square(504000, 603000, 1000));
            // The "Changes Made" prompt raised by Done is answered No.
            Reply("Changes Made", "No");
            Click(form, "btnDone");
            App.Click("WashGUI_ArcMap10_OpenReservoirTableCmd");
            Form editor = OpenForm<frmReservoirTableEditor>();

            Row(editor, 2).Cells["botElev"].Value = "4.5"; // column 1
            // Only the field is chosen and no rows are selected, so the calculation runs over
            // every row: WeirWidth 10 doubles to 20 in both.
            On(Choose("WeirWidth"));
            Calculate("[WeirWidth] * 2");
            Click(editor, "btnUpdate");

            // RES_ID 3 keeps botElev 0 but is still custom, because the calculator flags each row
            // it changes.
            Assert.Equal("2=4.5 20 Y 3=0 20 Y", Pairs("SELECT RES_ID, botElev, WeirWidth, isCustom FROM Reservoirs ORDER BY RES_ID"));
            Assert.Equal(new[] { ": Updated 2 Rows" }, Messages);
        }

        [Fact]
        public void Reservoirs_DrawnWithAnOutflowToAReach_AreProcessedIntoTheGrid()
        {
            NewModel("Lakes");
            River();
            App.Click("WashGUI_ArcMap10_ReservoirsCmd");
            var form = OpenForm<frmReservoirParameters>();
            // a 2000 ft square over cell 1-1 whole and parts of 1-2, 2-1, 2-2
            Check(form, "cbAddReservoir");
            // The four clicks, closed by the double-click, draw the square x 501500-503500, y
            // 604500-606500, which reaches past the grid's top-left corner.
            App.ClickMap(501500, 606500);
            App.ClickMap(503500, 606500);
            App.ClickMap(503500, 604500);
            App.DoubleClickMap(501500, 604500);
            Set(form, "txtResName", "Lake");
            Set(form, "txtBotElev", "12.5");
            Set(form, "txtConduct", "0.3");
            Click(form, "btnSave");
            Check(form, "cbOutflowToReach");
            // This point lies on the fourth river segment, x 505000-506000.
            App.ClickMap(505500, 603500);
            Click(OpenForm<frmConnectionProperties>(), "btnSave");
            Reply("Water Symbology needs to be updated", "No");
            Click(form, "btnProcess");
            Click(form, "btnDone");

            IFeature lake = Active.Layers[WashLayerType.Reservoirs].FeatureClass.GetFeature(1);
            double area = ((IArea)lake.Shape).Area;
            Assert.InRange(area, 3960000, 4040000);
            // Worked example: about 4,000,000 sq ft divided by 43,560 sq ft per acre rounds to
            // about 92, which is stored as ResArea. WeirWidth starts at 10.
            Assert.Equal("2=Lake " + Math.Round(area / 43560) + " 12.5 0.3 N 10", Pairs("SELECT RES_ID, ResName, ResArea, botElev, conduct, isCustom, WeirWidth FROM Reservoirs"));
            Assert.Equal("2=5 Outflow to Reach 4 ", Pairs("SELECT RES_ID, CONNECTION_TYPE_ID, CONNECTION_TYPE, SEG_ID, RES_ID2 FROM Connections"));
            Assert.Equal(new[] { "1-1", "1-2", "2-1", "2-2" }, Grid("HasRes").Where(c => (string)c.Value == "Y").Select(c => c.Key).OrderBy(k => k));
            // AllRes is Y only for 1-1, the one cell the reservoir covers whole.
            Assert.Equal(new[] { "1-1" }, Grid("AllRes").Where(c => c.Value as string == "Y").Select(c => c.Key));
            Dictionary<string, object> resArea = Grid("ResArea");
            Assert.Equal(1000000, (double)resArea["1-1"], 0);
            // Only the partly covered cells get a ResGrid row here, and each row's ISectArea is
            // copied into the grid's ResArea.
            var parts = Rows("SELECT Row_Col, ISectArea FROM ResGrid WHERE RES_ID = 2 ORDER BY Row_Col");
            Assert.Equal(new[] { "1-2", "2-1", "2-2" }, parts.Select(r => (string)r[0]));
            foreach (var part in parts)
                Assert.Equal((double)part[1], (double)resArea[(string)part[0]], 0);
            // Worked example: 1-2 overlaps 500 x 1000 = 500,000, and 2-2 overlaps 500 x 500 =
            // 250,000.
            Assert.InRange((double)parts[0][1], 490000, 510000);
            Assert.InRange((double)parts[2][1], 245000, 255000);
            AssertNoMessages();
        }

        [Fact]
        public void Reservoirs_DeletingOne_DeletesTheConnectionsFromAndToIt()
        {
            NewModel("Chain");
            var form = ImportReservoirs(Square(502000, 605000, 1000), Square(504000, 603000, 1000), Square(502000, 602000, 1000));
            // RES_ID 2, 3, 4; a connection needs a selected reservoir
            Check(form, "cbDischargeToReservoir");
            Action<double[], double[]> discharge = (from, to) =>
            {
                Check(form, "cbSelectReservoir");
                App.ClickMap(from[0], from[1]);
                Check(form, "cbDischargeToReservoir");
                App.ClickMap(to[0], to[1]);
                Click(OpenForm<frmConnectionProperties>(), "btnSave");
            };
            // The centres of cells 1-1, 3-3 and 4-1 fall in reservoirs 2, 3 and 4, giving the
            // connections 2 to 3, 3 to 4 and 2 to 4.
            discharge(Centre(1, 1), Centre(3, 3));
            discharge(Centre(3, 3), Centre(4, 1));
            discharge(Centre(1, 1), Centre(4, 1));
            Assert.Equal("2=3 3=4 2=4", Pairs("SELECT RES_ID, RES_ID2 FROM Connections ORDER BY OID"));

            Check(form, "cbDeleteFeature");
            Reply("Confirm Delete", "Yes");
            // This point is inside reservoir 3. Deleting it removes both connections that name it
            // and leaves 2 to 4.
            App.ClickMap(504900, 603900);
            Assert.Equal("2=4", Pairs("SELECT RES_ID, RES_ID2 FROM Connections"));
            Assert.Equal(new object[] { 2L, 4L }, Rows("SELECT RES_ID FROM Reservoirs ORDER BY RES_ID").Select(r => r[0]));
            Reply("Changes Made", "No");
            form.Close();
            Assert.Equal(new[] { ": You must first select a Reservoir before you can make connections" }, Messages);
        }

        [Fact]
        public void FlowLines_EachClickedNeighbourBecomesTheDrainOfTheCellBefore()
        {
            WashModel model = NewModel("Flow");
            // no command makes flow lines: a model's .cid names a FlowLines class of its database, made outside the add-in
            IFieldsEdit fields = new FieldsClass();
            fields.AddField(new FieldClass { Name = "Shape", Type = esriFieldType.esriFieldTypeGeometry, GeometryDef = new GeometryDefClass { GeometryType = esriGeometryType.esriGeometryPolyline, SpatialReference = Util.DefaultSpatialReference } });
            fields.AddField(Util.CreateNewField("OID", esriFieldType.esriFieldTypeOID));
            foreach (string name in new[] { "Row_Col", "IsActive" })
                fields.AddField(Util.CreateNewField(name, esriFieldType.esriFieldTypeString, 20));
            foreach (string name in new[] { "DrainRow", "DrainCol", "Aspect" })
                fields.AddField(Util.CreateNewField(name, esriFieldType.esriFieldTypeInteger));
            IFeatureClass lines = Util.CreateWashModelFeatureClass("FlowLines", fields);
            foreach (WashGridCell cell in model.TheWashGrid.Cells)
            {
                IFeature line = lines.CreateFeature();
                line.set_Value(lines.FindField("Row_Col"), cell.GetValue("Row_Col"));
                line.set_Value(lines.FindField("DrainRow"), 0);
                line.Store();
            }
            // Registering the layer and saving the .cid put FlowLines into the model before the
            // command opens.
            model.Layers.AddNewLayer(WashLayerType.FlowLines, "WashModel", model.ModelFolder + "\\Core\\WashModel.mdb", "FlowLines", new FieldNameCollection());
            model.WriteToXML();

            App.Click("WashGUI_ArcMap10_FlowLinesCmd");
            var form = OpenForm<frmEditFlowLines>();
            Check(form, "cbPathFlowLines");
            // a path north-east, east, south, west, north-west, north, south-west, south-east
            foreach (var cell in new[] { Centre(3, 2), Centre(2, 3), Centre(2, 4), Centre(3, 4), Centre(3, 3), Centre(2, 2), Centre(1, 2), Centre(2, 1), Centre(3, 2) })
                App.ClickMap(cell[0], cell[1]);
            // a cell two rows away starts a new path; clicking it again ends it
            App.ClickMap(Centre(1, 1)[0], Centre(1, 1)[1]);
            Assert.Equal("1-1", Selected(model.TheWashGrid.MapLayer, "Row_Col"));
            App.ClickMap(Centre(1, 1)[0], Centre(1, 1)[1]);
            Assert.Equal("", Selected(model.TheWashGrid.MapLayer, "Row_Col"));

            Assert.Equal("1-2=2 1 225 2-1=3 2 135 2-2=1 2 0 2-3=2 4 90 2-4=3 4 180 3-2=2 3 45 3-3=2 2 315 3-4=3 3 270",
                Pairs("SELECT Row_Col, DrainRow, DrainCol, Aspect FROM FlowLines WHERE Row_Col IN ('1-2', '2-1', '2-2', '2-3', '2-4', '3-2', '3-3', '3-4') ORDER BY Row_Col"));
            IFeatureCursor cursor = lines.Search(new QueryFilterClass { WhereClause = "Row_Col = '3-2'" }, false);
            var shape = (IPolyline)cursor.NextFeature().Shape;
            // The line runs from the centre of 3-2 (503500, 603500) to the centre of its drain 2-3
            // (504500, 604500).
            Assert.Equal(new[] { 503500, 603500, 504500, 604500.0 }, new[] { shape.FromPoint.X, shape.FromPoint.Y, shape.ToPoint.X, shape.ToPoint.Y });

            // updating the water symbology after Layers > Reaches turns off the flow lines of the cells a reach crosses
            Click(form, "btnClose");
            // The new reach at y 602500 crosses row 4, whose four flow lines become inactive; the
            // other twelve stay active.
            ImportReaches(WriteShapes(Path.Combine(Folder, "reach.shp"), true, new[] { "Name" }, new object[] { "r", new double[] { 502000, 602500, 506000, 602500 } }));
            Assert.Equal("4-1 4-2 4-3 4-4", string.Join(" ", Grid("IsActive", lines).Where(c => (string)c.Value == "N").Select(c => c.Key).OrderBy(k => k)));
            Assert.Equal(12, Grid("IsActive", lines).Count(c => (string)c.Value == "Y"));
            AssertNoMessages();
        }

        [Fact]
        public void PumpStructure_BetweenTwoSegments_SavesItsNameRatesAndCriteria_OnlyOnceItIsNamed()
        {
            NewModel("Pump");
            River();
            // The list dialog answers with the segment pair: upstream 1, downstream 2.
            On<frmListDialog>(f => { f.ddlField.SelectedIndex = f.ddlField.FindStringExact("Upstream 1 - Downstream 2"); Click(f, "btnOK"); });
            App.Click("WashGUI_ArcMap10_PumpStructureCmd");
            var form = OpenForm<frmStructures_Pump>();
            // Saving before a name is entered stores the name TempStructureName.
            Click(form, "cmdSave");
            Assert.Equal("TempStructureName=1 2", Pairs("SELECT STRUCT_NAME, UPSTREAM_SEG_ID, DOWNSTREAM_SEG_ID FROM Structures"));

            // Swapping exchanges the segments, so the structure is saved with upstream 2 and
            // downstream 1.
            Click(form, "cmdSwap");
            Set(form, "txtName", "P1");
            Check(form, "chkUpstream");
            Set(form, "txtUpstreamCFS", "12.5");
            // The elevation form answers with a constant 3.5 for the upstream-upstream elevation.
            On<frmStructures_Elevations>(f => { Check(f, "chkConstant"); Set(f, "txtConstant", "3.5"); Click(f, "cmdSave"); });
            Click(form, "cmdSetUpUp");
            Click(form, "cmdSave");

            Assert.Equal("P1=2 1", Pairs("SELECT STRUCT_NAME, UPSTREAM_SEG_ID, DOWNSTREAM_SEG_ID FROM Structures"));
            // The downstream rate is left off and unset, so it reads N and empty.
            Assert.Equal("P1=Y 12.5 N  Y 3.5", Pairs("SELECT STRUCT_NAME, IS_UP_PUMP_RATE, UP_PUMP_RATE, IS_DOWN_PUMP_RATE, DOWN_PUMP_RATE, IS_UP_UP_ELEV_CONSTANT, UP_UP_ELEV_CONSTANT FROM Structure_Pump"));
            var junction = (IPoint)Active.Layers[WashLayerType.Structures].FeatureClass.GetFeature(1).Shape;
            // The structure point sits at x 503000, where segments 1 and 2 meet on the river line
            // y 603500.
            Assert.Equal(new[] { 503000, 603500.0 }, new[] { junction.X, junction.Y });
            AssertNoMessages();
        }
    }
}
