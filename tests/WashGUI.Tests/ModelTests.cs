/*
 * Drives the add-in's model commands through the ArcMap host, then checks what they leave on disk,
 * in WashModel.mdb and on the map. Every test creates a model with NewModel and then acts on it
 * through App.Click and form buttons. Dialogs that a command opens are answered by handlers set up
 * with On, Reply or Answer before the click that opens them. Most tests end by asserting that no
 * message boxes were raised.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WashGUI_ArcMap10;
using Xunit;

namespace WashGUI.Tests
{
    /// <summary>Jobs 2-7: new, open, copy and close model, model info, grid legend.</summary>
    public class ModelTests : ModelTest
    {
        [Fact]
        public void NewModel_WritesCidGridAndDatabase_AndShowsTheGrid()
        {
            // cancelled in the grid's progress dialog: no model, and no file of the grid left
            string folder = Path.Combine(Folder, "Model");
            var form = NewModelForm("Cancelled", 100);
            // The OK click below blocks while the grid is built. A Windows Forms timer ticks from
            // the UI message loop, which keeps running while the progress dialog is up, so this 1
            // ms timer can press the single button of any visible "Creating Shapefile" form.
            var cancel = new System.Windows.Forms.Timer { Interval = 1 };
            cancel.Tick += delegate
            {
                // ToList snapshots OpenForms first, because pressing the button can close a form
                // and change the collection while it is being enumerated.
                foreach (var f in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.Visible && f.Text.StartsWith("Creating Shapefile")).ToList())
                    f.Controls.OfType<System.Windows.Forms.Button>().Single().PerformClick();
            };
            cancel.Start();
            Click(form, "btnOK");
            // Disposing stops the timer, so it cannot cancel the progress dialog of the model
            // built next.
            cancel.Dispose();
            Assert.False(WashGUI_ArcMap10.WashGUI.IsModelActive);
            // GetFiles throws on a missing folder, so cancelling must leave Core in place but with
            // no grid files in it.
            Assert.Empty(Directory.GetFiles(Path.Combine(folder, "Core")));

            WashModel model = NewModel("Basin1", 1000);
            Assert.Equal(folder, model.ModelFolder);
            Assert.Contains("<ModelName>Basin1</ModelName>", File.ReadAllText(Path.Combine(folder, "Basin1.cid")));
            Assert.True(File.Exists(Path.Combine(folder, "Core", "WashGrid.shp")));
            // CellSize comes back as a long, and the array comparison checks element type as well
            // as value, so an int 1000 would not match 1000L.
            Assert.Equal(new object[] { "Basin1", "Basin1 description", 1000L }, Rows("SELECT ModelName, ModelDescription, CellSize FROM ModelWide_Parameters").Single());

            List<object[]> cells = Features(model.TheWashGrid.FeatureClass, "gridRow", "gridCol", "Row_Col", "CentroidX", "CentroidY", "GridArea");
            // With cell size 1000 the default basin gives a 4 x 4 grid, so there are 16 cells of
            // 1000 x 1000 = 1,000,000 square units each.
            Assert.Equal(16, cells.Count);
            foreach (object[] c in cells)
            {
                // rows from the top, columns from the left, numbered from 1
                int row = (int)c[0], col = (int)c[1];
                Assert.Equal(row + "-" + col, c[2]);
                // Centroids must agree with Centre's row and column to three decimal places.
                Assert.Equal(Centre(row, col)[0], (double)c[3], 3);
                Assert.Equal(Centre(row, col)[1], (double)c[4], 3);
                Assert.Equal(1000000.0, (double)c[5], 3);
            }
            Assert.Equal(16, model.TheWashGrid.Cells.Count);
            // The new grid layer is the map's top layer, index 0.
            Assert.Same(model.TheWashGrid.MapLayer, Map.get_Layer(0));
            AssertNoMessages();
        }
    
        [Fact]
        public void NewModel_ClipsCellsToTheBasin_AUnionOfItsPolygons()
        {
            // a right triangle: cells below its diagonal whole, on it halved, touching it at a corner left out;
            // and a detached square that makes cell 1-4
            string basin = WritePolygons(Path.Combine(Folder, "two.shp"),
                new double[] { 502000, 606000, 506000, 602000, 502000, 602000 }, Square(505000, 605000, 1000));
            NewModel("Two", 1000, basin);
            Dictionary<string, object> cells = Grid("GridArea");
            // Worked example: row i keeps columns 1 to i, so the triangle gives 1+2+3+4 = 10
            // cells. The four cells with i == j are at half area, 500,000. Cell 1-4 from the
            // square makes 11 in all. The loop never makes a key with j > i, so adding 1-4 first
            // cannot collide.
            var expected = new Dictionary<string, double> { { "1-4", 1000000.0 } };
            for (int i = 1; i <= 4; i++)
                for (int j = 1; j <= i; j++)
                    expected.Add(i + "-" + j, i == j ? 500000.0 : 1000000.0);
            // Comparing the sorted key lists proves the grid holds exactly these cells, none extra
            // or missing, before each area is checked.
            Assert.Equal(expected.Keys.OrderBy(k => k), cells.Keys.OrderBy(k => k));
            foreach (var cell in cells)
                Assert.Equal(expected[cell.Key], (double)cell.Value, 3);
            AssertNoMessages();
        }

        [Fact]
        public void OpenModel_FromItsCid_RestoresCellSizeDatesGridAndLayers()
        {
            WashModel made = NewModel("Reopen", 500);
            made.StartDate = new DateTime(2010, 1, 2);
            made.EndDate = new DateTime(2010, 12, 31);
            // layers from a folder inside the model folder and from one beside it whose name begins with the model folder's
            Directory.CreateDirectory(Path.Combine(Folder, "Model", "data", "in"));
            AddLayer("WashGUI_ArcMap10_BasinsCmd", WritePolygons(Path.Combine(Folder, "Model", "data", "in", "basins2.shp"), Square(502000, 602000, 4000)), Choose(null), Choose(null));
            Directory.CreateDirectory(Path.Combine(Folder, "Modeldata"));
            AddLayer("WashGUI_ArcMap10_SoilTypesCmd", WriteShapes(Path.Combine(Folder, "Modeldata", "soil.shp"), false, new[] { "HYDGRP" }, new object[] { "A", Square(502000, 602000, 4000) }), Choose("HYDGRP"));
            // Saving here puts the dates and the two added layers into the .cid that the reopen
            // below reads.
            made.WriteToXML();
            App.Click("WashGUI_ArcMap10_CloseModelCmd");

            string cid = Path.Combine(Folder, "Model", "Reopen.cid");
            // The Open Model file dialog is answered with the .cid path before the command shows
            // it.
            On("Open Model", f => AnswerFileDialog(f, cid));
            App.Click("WashGUI_ArcMap10_OpenModelCmd");

            WashModel model = Active;
            Assert.NotNull(model);
            // The reopened model is a new object, not the closed instance.
            Assert.NotSame(made, model);
            Assert.Equal("Reopen", model.ModelName);
            Assert.Equal(500, model.CellSize);
            Assert.Equal(new DateTime(2010, 1, 2), model.StartDate);
            Assert.Equal(new DateTime(2010, 12, 31), model.EndDate);
            Assert.Equal(Seed, model.SeedFolder);
            // Cell size 500 over the extent that gave 16 cells at size 1000 yields 8 x 8 = 64
            // cells.
            Assert.Equal(64, model.TheWashGrid.Cells.Count);
            // The basins and soil layers sit above the grid, which puts it at index 2.
            Assert.Same(model.TheWashGrid.MapLayer, Map.get_Layer(2));
            Assert.True(InModel(WashLayerType.Basins));
            Assert.True(InModel(WashLayerType.SoilTypes));

            // a fractional cell size saved where the decimal separator is a comma opens again
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // de-DE formats 500.5 as "500,5", yet the cell size must still read back as 500.5.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                model.CellSize = 500.5;
                model.WriteToXML();
                App.Click("WashGUI_ArcMap10_CloseModelCmd");
                App.Click("WashGUI_ArcMap10_OpenModelCmd");
                Assert.Equal(500.5, Active?.CellSize);
            }
            finally
            {
                // Restoring the culture in finally keeps later tests off de-DE even when an
                // assertion above fails.
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
            AssertNoMessages();
        }

        [Fact]
        public void OpenModel_AsksForMissingSeedFolderAndRainfallFile_AndKeepsTheAnswers()
        {
            WashModel made = NewModel("Moved");
            made.RainfallFilePath = Path.Combine(Folder, "gone.txt");
            made.WriteToXML();
            App.Click("WashGUI_ArcMap10_CloseModelCmd");
            string cid = Path.Combine(Folder, "Model", "Moved.cid");
            string gone = Path.Combine(Folder, "gone");
            // Only element text exactly equal to the seed path is replaced, pointing the .cid at a
            // folder that is never created.
            File.WriteAllText(cid, File.ReadAllText(cid).Replace(">" + Seed + "<", ">" + gone + "<"));
            string rain = Path.Combine(Folder, "rain.txt");
            // The empty file gives the rainfall answer a path that exists.
            File.WriteAllText(rain, "");

            var asked = new List<string>();
            On("Open Model", f => AnswerFileDialog(f, cid));
            On<WashGUI_ArcMap10.Forms.frmFolderDialog>(f =>
            {
                asked.Add(f.FolderPath);
                f.FolderPath = Seed;
                Click(f, "btnOK");
            });
            On<WashGUI_ArcMap10.Forms.frmFileDialog>(f =>
            {
                asked.Add(f.FileName);
                f.FileName = rain;
                Click(f, "btnOK");
            });
            App.Click("WashGUI_ArcMap10_OpenModelCmd");

            // The seed folder is asked for first, then the rainfall file, and each dialog opens on
            // the path the .cid held.
            Assert.Equal(new[] { gone, made.RainfallFilePath }, asked);
            WashModel model = Active;
            Assert.NotNull(model);
            Assert.Equal(Seed, model.SeedFolder);
            Assert.Equal(rain, model.RainfallFilePath);
            // The answered seed folder is written back into the .cid.
            Assert.Contains("<SeedFolder>" + Seed + "</SeedFolder>", File.ReadAllText(cid));
            AssertNoMessages();
        }

        [Fact]
        public void CopyModel_MakesTheCopyActive_WithItsNameAndDescription()
        {
            NewModel("Original");
            App.Click("WashGUI_ArcMap10_CopyModelCmd");
            var form = OpenForm<WashGUI_ArcMap10.Forms.frmCopyModel>();
            string dest = Path.Combine(Folder, "Copy");
            Set(form, "txtFolder", dest);
            Set(form, "txtModelName", "Copied");
            Set(form, "txtDescription", "the copy");
            Click(form, "btnOK");

            WashModel copy = Active;
            Assert.Equal(dest, copy.ModelFolder);
            Assert.Equal("Copied", copy.ModelName);
            string cid = File.ReadAllText(Path.Combine(dest, "Copied.cid"));
            Assert.Contains("<ModelName>Copied</ModelName>", cid);
            Assert.Contains("<ModelDescription>the copy</ModelDescription>", cid);
            Assert.Equal(16, copy.TheWashGrid.Cells.Count);
            Assert.Same(copy.TheWashGrid.MapLayer, Map.get_Layer(0));
            // Copying leaves the original model's .cid where it was.
            Assert.True(File.Exists(Path.Combine(Folder, "Model", "Original.cid")));
            AssertNoMessages();
        }

        [Fact]
        public void CloseModel_ClearsLayersModelAndLog()
        {
            NewModel("Closing");
            // While a model is open, a trace listener named WashLog is registered. Closing removes
            // it but keeps the model's .log file with the grid build messages.
            Assert.NotNull(System.Diagnostics.Trace.Listeners["WashLog"]);
            App.Click("WashGUI_ArcMap10_CloseModelCmd");
            Assert.False(WashGUI_ArcMap10.WashGUI.IsModelActive);
            Assert.Equal(0, Map.LayerCount);
            Assert.Null(System.Diagnostics.Trace.Listeners["WashLog"]);
            Assert.Contains("Creating WashGrid", File.ReadAllText(Path.Combine(Folder, "Model", "Closing.log")));
        }

        [Fact]
        public void ModelInfo_ShowsTheModelsValues()
        {
            WashModel model = NewModel("Info", 250);
            model.StartDate = new DateTime(2011, 3, 4);
            App.Click("WashGUI_ArcMap10_ModelInfoCmd");
            var form = OpenForm<WashGUI_ArcMap10.Forms.frmModelInfo>();
            Func<string, string> text = name => Control<System.Windows.Forms.Control>(form, name).Text;
            Assert.Equal("Info", text("txtModelName"));
            Assert.Equal("Info description", text("txtDescription"));
            Assert.Equal(Path.Combine(Folder, "Model"), text("txtModelFolder"));
            Assert.Equal(Seed, text("txtSeedFolder"));
            // 250.ToString() formats in the current culture, as the form does.
            Assert.Equal(250.ToString(), text("txtCellSize"));
            Assert.Equal(model.StartDate.ToShortDateString(), text("txtStartDate"));
            // An end date that was never set shows as "Not set".
            Assert.Equal("Not set", text("txtEndDate"));
        }

        [Fact]
        public void ChangeLegend_SetsTheGridRendererFromTheSeedLayerFile()
        {
            WashModel model = NewModel("Legend");
            var layer = (ESRI.ArcGIS.Carto.IGeoFeatureLayer)model.TheWashGrid.MapLayer;
            // A freshly made grid layer has no renderer until a legend is chosen.
            Assert.Null(layer.Renderer);
            List<string> offered = null;
            On<WashGUI_ArcMap10.Forms.frmListDialog>(f =>
            {
                // The list dialog offers layer files of the seed folder by full path, and the
                // first one is picked.
                offered = f.ddlField.Items.Cast<ValuePair>().Select(v => (string)v.Value).ToList();
                f.ddlField.SelectedIndex = 0;
                Click(f, "btnOK");
            });
            App.Click("WashGUI_ArcMap10_ChangeLegendCmd");
            Assert.Equal(new[] { Seed + "\\WashGrid_Water.lyr" }, offered);
            Assert.NotNull(layer.Renderer);
            AssertNoMessages();
        }
    }
}
