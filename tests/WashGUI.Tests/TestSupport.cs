// Test support for the job tests.
// - One host for the run (Host.Start(false), shared by every test); tests run one at a time (attribute below).
// - Derive a test class from ModelTest. Each test gets Folder, a new temporary folder, holding Basin (basin.shp: a
//   4000 ft square at x 502000..506000, y 602000..606000 in factory code 2881, inside the seed Rainfall_Grid);
//   Seed is the repository's seed/ folder, Map the focus map, Active the active model. WriteShapes writes polygon
//   (Rect, Square) or polyline shapefiles with fields, WritePolygons polygons named P1, P2, ...
// - NewModel(name, cellSize, basin) makes a model as a user does (Model > New Model, frmNewModel filled, OK) and
//   returns it. Dispose closes every form but the main window, then the model (Model > Close Model).
// - Modal dialogs: register On<TForm>(f => ...) or On("Title", f => ...) before the action that shows them; while the
//   test runs, a WinForms timer hands each showing of a modal form to its handler (fill with Set or Check, press with
//   Click; a Mono file dialog is answered with AnswerFileDialog; Pick, Choose and Reply make handlers, Answer gives
//   successive showings different answers). Message boxes (and modal forms with no handler) are recorded in
//   Messages as "title: text" and closed with their default button (Cancel for forms): AssertNoMessages() shows
//   that no error box (Util.ReportException) appeared.
// - Modeless forms (frmNewModel, frmCopyModel, frmModelInfo) are found after the click with OpenForm<TForm>().
// - AddLayer, ImportReaches, Rainfall and Export run those jobs as a user does; Lines reads an exported file, Rows
//   queries WashModel.mdb, Features, Grid and Cells read feature classes and the grid's cells.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ArcMapHost;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.DataSourcesFile;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using Mono.Data.Sqlite;
using WashGUI_ArcMap10;
using WashGUI_ArcMap10.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WashGUI.Tests
{
    public abstract class ModelTest : IDisposable
    {
        public static readonly HostApplication App = Host.Start(false);
        public static readonly string Seed = FindSeed();
        public static readonly IMap Map = ((IMxDocument)App.Document).FocusMap;
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "WashGUI.Tests", Guid.NewGuid().ToString("N"));
        public readonly string Basin;
        public readonly List<string> Messages = new List<string>();
        private readonly Dictionary<object, Action<Form>> handlers = new Dictionary<object, Action<Form>>();
        private readonly HashSet<Form> seen = new HashSet<Form>();
        private readonly Timer timer = new Timer { Interval = 100 };

        protected ModelTest()
        {
            Directory.CreateDirectory(Folder);
            Basin = WritePolygons(Path.Combine(Folder, "basin.shp"), Square(502000, 602000, 4000));
            timer.Tick += delegate { Poll(); };
            timer.Start();
        }

        static ModelTest()
        {
            // Mono's file dialog remembers its last folder in ~/.mono/mwf_config and hangs on a typed
            // path while that folder is gone (the deleted folder of an earlier test run).
            string config = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), ".mono", "mwf_config");
            if (File.Exists(config))
                File.WriteAllText(config, System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(config),
                    "(name=\"LastFolder\" type=\"string\">)[^<]*", "$1" + Path.GetTempPath()));
        }

        private static string FindSeed()
        {
            for (var dir = new DirectoryInfo(Path.GetDirectoryName(new Uri(typeof(ModelTest).Assembly.CodeBase).LocalPath)); dir != null; dir = dir.Parent)
                if (File.Exists(Path.Combine(dir.FullName, "seed", "SeedTables.mdb")))
                    return Path.Combine(dir.FullName, "seed");
            throw new DirectoryNotFoundException("seed/ not found above the test assembly");
        }

        /// <summary>A clockwise rectangle ring (lower left x, y, width, height) as WriteShapes takes it.</summary>
        public static double[] Rect(double x, double y, double w, double h)
        {
            return new[] { x, y + h, x + w, y + h, x + w, y, x, y };
        }

        public static double[] Square(double x, double y, double size)
        {
            return Rect(x, y, size, size);
        }

        /// <summary>
        /// Writes a shapefile (factory code 2881) of polygons (rings as Rect gives them) or polylines (x0, y0, x1, y1, ...):
        /// each feature is its field values (int: Integer field, else String) followed by its coordinates.
        /// </summary>
        public static string WriteShapes(string shpPath, bool lines, string[] fields, params object[][] features)
        {
            ISpatialReference sr = Util.DefaultSpatialReference;
            IFieldsEdit edit = new FieldsClass();
            edit.AddField(new FieldClass { Name = "Shape", Type = esriFieldType.esriFieldTypeGeometry, GeometryDef = new GeometryDefClass { GeometryType = lines ? esriGeometryType.esriGeometryPolyline : esriGeometryType.esriGeometryPolygon, SpatialReference = sr } });
            for (int i = 0; i < fields.Length; i++)
                edit.AddField(features[0][i] is int ? new FieldClass { Name = fields[i], Type = esriFieldType.esriFieldTypeInteger }
                    : new FieldClass { Name = fields[i], Type = esriFieldType.esriFieldTypeString, Length = 20 });
            var ws = (IFeatureWorkspace)new ShapefileWorkspaceFactoryClass().OpenFromFile(Path.GetDirectoryName(shpPath), 0);
            IFeatureClass fc = ws.CreateFeatureClass(Path.GetFileName(shpPath), edit, null, null, esriFeatureType.esriFTSimple, "Shape", "");
            foreach (object[] values in features)
            {
                var xy = (double[])values[fields.Length];
                IPointCollection pc = lines ? (IPointCollection)new PolylineClass() : new PolygonClass();
                object missing = Type.Missing;
                for (int i = 0; i < xy.Length; i += 2)
                    pc.AddPoint(new PointClass { X = xy[i], Y = xy[i + 1] }, ref missing, ref missing);
                if (!lines)
                    ((IPolygon)pc).Close();
                ((IGeometry)pc).SpatialReference = sr;
                IFeature feature = fc.CreateFeature();
                feature.Shape = (IGeometry)pc;
                for (int i = 0; i < fields.Length; i++)
                    feature.set_Value(fc.FindField(fields[i]), values[i]);
                feature.Store();
            }
            return shpPath;
        }

        /// <summary>Writes a polygon shapefile, one feature per ring, with field Name = "P1", "P2", ...</summary>
        public static string WritePolygons(string shpPath, params double[][] rings)
        {
            return WriteShapes(shpPath, false, new[] { "Name" }, rings.Select((r, i) => new object[] { "P" + (i + 1), r }).ToArray());
        }

        /// <summary>Model > New Model: frmNewModel filled with Folder\Model, name, description, seed folder (Seed), cell size and basin; OK.</summary>
        public WashModel NewModel(string name = "Test", double cellSize = 1000, string basin = null, string seed = null)
        {
            Form form = NewModelForm(name, cellSize, basin, seed);
            Click(form, "btnOK");
            Assert.True(WashGUI_ArcMap10.WashGUI.IsModelActive, "no model made: " + string.Join("; ", Messages));
            return Active;
        }

        /// <summary>Model > New Model: frmNewModel filled as NewModel fills it, before OK.</summary>
        public Form NewModelForm(string name, double cellSize, string basin = null, string seed = null)
        {
            App.Click("WashGUI_ArcMap10_NewModelCmd");
            Form form = OpenForm<frmNewModel>();
            Set(form, "txtModelFolder", Path.Combine(Folder, "Model"));
            Set(form, "txtModelName", name);
            Set(form, "txtDescription", name + " description");
            Set(form, "txtSeedFolder", seed ?? Seed);
            Set(form, "txtCellSize", cellSize.ToString());
            Set(form, "txtBasin", basin ?? Basin);
            return form;
        }

        public static WashModel Active
        {
            get { return WashGUI_ArcMap10.WashGUI.ActiveModel; }
        }

        /// <summary>The last opened form of that type (null when none is open).</summary>
        public static T OpenForm<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().LastOrDefault();
        }

        public static T Control<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        public static void Set(Form form, string control, string text)
        {
            Control<Control>(form, control).Text = text;
        }

        public static void Click(Form form, string button)
        {
            Control<Button>(form, button).PerformClick();
        }

        /// <summary>Checks a check box of a form, as a click on it does.</summary>
        public static void Check(Form form, string name)
        {
            Control<CheckBox>(form, name).Checked = true;
        }

        /// <summary>Mono's file dialog: the file name typed in, then Open (or Save).</summary>
        public static void AnswerFileDialog(Form dialog, string path)
        {
            dialog.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            ((Button)dialog.AcceptButton).PerformClick();
        }

        public void On<T>(Action<T> handler) where T : Form
        {
            handlers[typeof(T)] = f => handler((T)f);
        }

        public void On(string title, Action<Form> handler)
        {
            handlers[title] = handler;
        }

        /// <summary>Answers each showing of a T in turn with the next of these answers.</summary>
        public void Answer<T>(params Action<T>[] answers) where T : Form
        {
            var queue = new Queue<Action<T>>(answers);
            On<T>(f => { if (queue.Count > 0) queue.Dequeue()(f); });
        }

        /// <summary>frmListDialog: choose this item and OK (null: the second button, Skip / Use Original / Not Null).</summary>
        public static Action<frmListDialog> Choose(string item)
        {
            return f =>
            {
                if (item == null)
                    Click(f, "btnCancel");
                else
                {
                    f.ddlField.SelectedItem = item;
                    Click(f, "btnOK");
                }
            };
        }

        /// <summary>The message box with this title is answered with the button of this text.</summary>
        public void Reply(string title, string button)
        {
            On(title, f => f.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick());
        }

        /// <summary>The browse dialog (GxDialog) answers with this shapefile.</summary>
        public void Pick(string shp)
        {
            On("Add Data", f => { Set(f, "txtPath", shp); Click(f, "btnOK"); });
        }

        /// <summary>Fails, showing them, when message boxes or unhandled dialogs appeared.</summary>
        public void AssertNoMessages()
        {
            Assert.True(Messages.Count == 0, string.Join("\n", Messages));
        }

        private void Poll()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!form.Modal || !form.Visible || !seen.Add(form))
                    continue;
                // forgotten once hidden, so that a form shown again goes to its handler again
                form.VisibleChanged += delegate { if (!form.Visible) seen.Remove(form); };
                Action<Form> handler;
                if (!handlers.TryGetValue(form.GetType(), out handler) && !handlers.TryGetValue(form.Text, out handler))
                    handler = Record;
                // posted, so that a dialog the handler opens gets the timer too
                form.BeginInvoke(handler, form);
            }
        }

        private void Record(Form form)
        {
            FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            Messages.Add(form.Text + ": " + (text != null ? text.GetValue(form) : form.GetType().Name));
            var button = (Button)(text != null ? form.AcceptButton : form.CancelButton);
            if (button != null)
                button.PerformClick();
            else
                form.DialogResult = DialogResult.Cancel;
        }

        /// <summary>A Layers menu command that asks for a shapefile (Add Data), then list dialogs.</summary>
        public void AddLayer(string command, string shp, params Action<frmListDialog>[] lists)
        {
            Pick(shp);
            Answer(lists);
            App.Click(command);
        }

        /// <summary>
        /// Layers > Reaches as a user builds the network: the polyline shapefile, an optional filter (field and value; a null
        /// value: Not Null), the segment length, Yes to the water symbology update.
        /// </summary>
        public void ImportReaches(string shp, int segmentLength = 1000, string field = null, string value = null)
        {
            Pick(shp);
            if (field == null)
                On(Choose(null));
            else
                Answer(Choose(field), Choose(value));
            On<frmInputDialog>(f => { f.txtInput.Text = segmentLength.ToString(); Click(f, "btnOK"); });
            Reply("Water Symbology needs to be updated", "Yes");
            App.Click("WashGUI_ArcMap10_ReachesCmd");
            Assert.True(InModel(WashLayerType.Reaches));
        }

        /// <summary>Layers > Reaches > Flow Analysis, with the outflow tagging (the drawing tool) turned on.</summary>
        public frmReachFlowAnalysis OpenFlowAnalysis()
        {
            On<frmLayerActions>(f => Click(f, "btn3"));
            App.Click("WashGUI_ArcMap10_ReachesCmd");
            var form = OpenForm<frmReachFlowAnalysis>();
            Check(form, "cbOutflow");
            Assert.True(SimpleDrawTool.IsActive);
            return form;
        }

        /// <summary>Layers > Reservoirs: these polygons imported (the form stays open).</summary>
        public frmReservoirParameters ImportReservoirs(params double[][] rings)
        {
            App.Click("WashGUI_ArcMap10_ReservoirsCmd");
            var form = OpenForm<frmReservoirParameters>();
            Pick(WritePolygons(Path.Combine(Folder, "res.shp"), rings));
            Click(form, "btnImportReservoirs");
            return form;
        }

        /// <summary>Stores a new row in that table of WashModel.mdb, as entered in the table: field, value, field, value, ...</summary>
        public static void AddRow(WashTable table, params object[] values)
        {
            IRow row = Util.GetWashModelTable(table).CreateRow();
            for (int i = 0; i < values.Length; i += 2)
                row.set_Value(row.Fields.FindField((string)values[i]), values[i + 1]);
            row.Store();
        }

        /// <summary>Boundary > Rainfall: the form filled (option 0 NexRad/GridIO folder, 1 one file), OK.</summary>
        public static frmRainfallSettings Rainfall(DateTime start, DateTime end, int option, string path, int splitYear = 2002)
        {
            App.Click("WashGUI_ArcMap10_RainfallCmd");
            var form = OpenForm<frmRainfallSettings>();
            Control<DateTimePicker>(form, "dpStartDate").Value = start;
            Control<DateTimePicker>(form, "dpEndDate").Value = end;
            Control<ComboBox>(form, "ddlRainfallOption").SelectedIndex = option;
            Control<ComboBox>(form, "ddlSplitYear").SelectedIndex = splitYear - 2000;
            Set(form, "txtPath", path);
            Click(form, "btnOK");
            return form;
        }

        /// <summary>Simulation > Export into the folder offered (the model's), as often as asked, each completing; that folder.</summary>
        public string Export(int times = 1)
        {
            On("Browse For Folder", f => ((Button)f.AcceptButton).PerformClick());
            for (int i = 0; i < times; i++)
                App.Click("WashGUI_ArcMap10_ExportCmd");
            Assert.Equal(Enumerable.Repeat(": Export Completed Successfully", times), Messages);
            return Active.ModelFolder;
        }

        /// <summary>The lines of a file in the model folder (where Export writes).</summary>
        public static string[] Lines(string file)
        {
            return File.ReadAllLines(Path.Combine(Active.ModelFolder, file));
        }

        /// <summary>Rows of a query on the model's WashModel.mdb; the values are its parameters @p0, @p1, ...</summary>
        public static List<object[]> Rows(string sql, params object[] values)
        {
            using (var db = new SqliteConnection("Data Source=" + Path.Combine(Active.ModelFolder, "Core", "WashModel.mdb")))
            {
                db.Open();
                using (SqliteCommand cmd = db.CreateCommand())
                {
                    cmd.CommandText = sql;
                    for (int i = 0; i < values.Length; i++)
                        cmd.Parameters.AddWithValue("@p" + i, values[i]);
                    var rows = new List<object[]>();
                    using (SqliteDataReader r = cmd.ExecuteReader())
                        while (r.Read())
                        {
                            var row = new object[r.FieldCount];
                            r.GetValues(row);
                            rows.Add(row);
                        }
                    return rows;
                }
            }
        }

        /// <summary>These fields of every feature ("Area": the shape's area, rounded to 100000).</summary>
        public static List<object[]> Features(IFeatureClass fc, params string[] fields)
        {
            var rows = new List<object[]>();
            IFeatureCursor cursor = fc.Search(null, false);
            for (IFeature f = cursor.NextFeature(); f != null; f = cursor.NextFeature())
                rows.Add(fields.Select(n => n == "Area" ? Math.Round(((IArea)f.Shape).Area / 1e5) * 1e5 : f.get_Value(fc.FindField(n))).ToArray());
            return rows;
        }

        /// <summary>A field of every stored grid cell (or feature of another class with Row_Col), by Row_Col.</summary>
        public static Dictionary<string, object> Grid(string field, IFeatureClass fc = null)
        {
            return Features(fc ?? Active.TheWashGrid.FeatureClass, "Row_Col", field).ToDictionary(r => (string)r[0], r => r[1]);
        }

        /// <summary>"row-col=value" of every stored grid cell, in Row_Col order.</summary>
        public static string Cells(string field)
        {
            return string.Join(" ", Grid(field).OrderBy(c => c.Key).Select(c => c.Key + "=" + c.Value));
        }

        public static bool InModel(WashLayerType type)
        {
            return Active.Layers.Contains(type);
        }

        /// <summary>The centre of grid cell row-col of the 1000 ft grid on the test basin.</summary>
        public static double[] Centre(int row, int col)
        {
            return new[] { 502000 + (col - 0.5) * 1000, 606000 - (row - 0.5) * 1000 };
        }

        public virtual void Dispose()
        {
            // closed first, so that forms holding the drawing tool let it go in FormClosing; while the model is open
            // (the table editors read it as they close) and the timer runs (an error box they show is closed)
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != App.MainWindow).ToList())
            {
                form.Close();
                form.Dispose();
            }
            if (WashGUI_ArcMap10.WashGUI.IsModelActive)
                App.Click("WashGUI_ArcMap10_CloseModelCmd");
            timer.Dispose();
            // a shapefile write still pending may race with the delete
            for (int i = 0; i < 3 && Directory.Exists(Folder); i++)
            {
                try
                {
                    Directory.Delete(Folder, true);
                }
                catch (IOException)
                {
                    System.Threading.Thread.Sleep(200);
                }
            }
        }
    }
}
