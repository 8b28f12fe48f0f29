// Test support for the job tests.
// - One host for the run (Host.Start(false), shared by every test); tests run one at a time (attribute below).
// - Derive a test class from ModelTest. Each test gets Folder, a new temporary folder, holding Basin (basin.shp: a
//   4000 ft square at x 502000..506000, y 602000..606000 in factory code 2881, inside the seed Rainfall_Grid);
//   Seed is the repository's seed/ folder, Map the focus map. WritePolygons(path, Square(...), ...) writes other
//   polygon shapefiles.
// - NewModel(name, cellSize, basin) makes a model as a user does (Model > New Model, frmNewModel filled, OK) and
//   returns WashGUI.ActiveModel. Dispose closes the model (Model > Close Model) and every form but the main window.
// - Modal dialogs: register On<TForm>(f => ...) or On("Title", f => ...) before the action that shows them; while the
//   test runs, a WinForms timer hands each new modal form to its handler (fill with Set, press with Click; a Mono
//   file dialog is answered with AnswerFileDialog). Message boxes (and modal forms with no handler) are recorded in
//   Messages as "title: text" and closed with their default button (Cancel for forms): AssertNoMessages() shows
//   that no error box (Util.ReportException) appeared.
// - Modeless forms (frmNewModel, frmCopyModel, frmModelInfo) are found after the click with OpenForm<TForm>().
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
using WashGUI_ArcMap10;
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

        /// <summary>A clockwise square ring (x, y the lower left corner), as WritePolygons takes it.</summary>
        public static double[] Square(double x, double y, double size)
        {
            return new[] { x, y + size, x + size, y + size, x + size, y, x, y };
        }

        /// <summary>Writes a polygon shapefile (factory code 2881, field Name = "P1", "P2", ...), one feature per ring (x0, y0, x1, y1, ...).</summary>
        public static string WritePolygons(string shpPath, params double[][] rings)
        {
            ISpatialReference sr = Util.DefaultSpatialReference;
            IFieldsEdit fields = new FieldsClass();
            fields.AddField(new FieldClass { Name = "Shape", Type = esriFieldType.esriFieldTypeGeometry, GeometryDef = new GeometryDefClass { GeometryType = esriGeometryType.esriGeometryPolygon, SpatialReference = sr } });
            fields.AddField(new FieldClass { Name = "Name", Type = esriFieldType.esriFieldTypeString, Length = 20 });
            var ws = (IFeatureWorkspace)new ShapefileWorkspaceFactoryClass().OpenFromFile(Path.GetDirectoryName(shpPath), 0);
            IFeatureClass fc = ws.CreateFeatureClass(Path.GetFileName(shpPath), fields, null, null, esriFeatureType.esriFTSimple, "Shape", "");
            for (int r = 0; r < rings.Length; r++)
            {
                IPointCollection pc = new PolygonClass();
                object missing = Type.Missing;
                for (int i = 0; i < rings[r].Length; i += 2)
                    pc.AddPoint(new PointClass { X = rings[r][i], Y = rings[r][i + 1] }, ref missing, ref missing);
                ((IPolygon)pc).Close();
                ((IGeometry)pc).SpatialReference = sr;
                IFeature feature = fc.CreateFeature();
                feature.Shape = (IGeometry)pc;
                feature.set_Value(fc.FindField("Name"), "P" + (r + 1));
                feature.Store();
            }
            return shpPath;
        }

        /// <summary>Model > New Model: frmNewModel filled with Folder\Model, name, description, Seed, cell size and basin; OK.</summary>
        public WashModel NewModel(string name = "Test", double cellSize = 1000, string basin = null)
        {
            App.Click("WashGUI_ArcMap10_NewModelCmd");
            Form form = OpenForm<WashGUI_ArcMap10.Forms.frmNewModel>();
            Set(form, "txtModelFolder", Path.Combine(Folder, "Model"));
            Set(form, "txtModelName", name);
            Set(form, "txtDescription", name + " description");
            Set(form, "txtSeedFolder", Seed);
            Set(form, "txtCellSize", cellSize.ToString());
            Set(form, "txtBasin", basin ?? Basin);
            Click(form, "btnOK");
            Assert.True(WashGUI_ArcMap10.WashGUI.IsModelActive, "no model made: " + string.Join("; ", Messages));
            return WashGUI_ArcMap10.WashGUI.ActiveModel;
        }

        /// <summary>The last opened form of that type (null when none is open).</summary>
        public static T OpenForm<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().LastOrDefault();
        }

        public static void Set(Form form, string control, string text)
        {
            form.Controls.Find(control, true).Single().Text = text;
        }

        public static void Click(Form form, string button)
        {
            ((Button)form.Controls.Find(button, true).Single()).PerformClick();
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
