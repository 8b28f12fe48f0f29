using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using ArcMapHost;
using ESRI.ArcGIS.Desktop.AddIns;
using Xunit;

namespace WashGUI.Tests
{
    /// <summary>Job 1, start: ArcMap reads the add-in manifest beside it, loads the add-in and creates its commands and menus.</summary>
    public class StartTests
    {
        [Fact]
        public void HostCreatesEveryCommandOfTheManifest()
        {
            HostApplication app = Host.Start(false);
            Assert.Same(app, AddInHost.Hook);
            Assert.Same(app, Host.Start(false));
            Assert.NotEqual(0, app.hWnd);

            XElement root = XDocument.Load(Path.Combine(Path.GetDirectoryName(new Uri(typeof(Host).Assembly.CodeBase).LocalPath), "Config.esriaddinx")).Root;
            XNamespace ns = root.Name.Namespace;
            XElement addIn = root.Element(ns + "AddIn");
            XElement arcMap = addIn.Element(ns + "ArcMap");
            Assembly library = typeof(WashGUI_ArcMap10.SimpleDrawTool).Assembly;
            Assert.Equal((string)addIn.Attribute("library"), Path.GetFileName(new Uri(library.CodeBase).LocalPath));

            int created = 0;
            foreach (XElement command in arcMap.Element(ns + "Commands").Elements())
            {
                string id = (string)command.Attribute("id");
                Type type = library.GetType((string)addIn.Attribute("namespace") + "." + (string)command.Attribute("class"));
                Assert.NotNull(type);
                object instance = app.GetCommand(id);
                Assert.IsType(type, instance);
                Assert.Same(instance, app.GetCommand(id));
                Assert.Same(app.Document.CommandBars.Find(id, false, false), app.Document.CommandBars.Find(id, false, false));
                bool enabled = app.Update(id);
                Assert.Equal(instance is Button ? ((Button)instance).Enabled : ((Tool)instance).Enabled, enabled);
                created++;
            }
            Assert.Equal(arcMap.Element(ns + "Commands").Elements().Count(), created);

            Assert.Equal(new[] { "Model", "Layers", "Boundary", "Simulation" }, app.MenuCaptions);
            foreach (XElement menu in arcMap.Element(ns + "Menus").Elements(ns + "Menu"))
            {
                var items = menu.Element(ns + "Items").Elements().Select(i => (string)i.Attribute("refID"));
                Assert.Equal(items, app.GetMenuItems((string)menu.Attribute("caption")));
            }
        }
    }
}
