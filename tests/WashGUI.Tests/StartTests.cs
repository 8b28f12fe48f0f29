/*
 * Starts the ArcMap host, loads the add-in manifest Config.esriaddinx from the folder of the host
 * assembly and checks it against what the host built. Every command in the manifest must resolve
 * to a class of the add-in library, and the host must create exactly that type for the command's
 * id. Each menu's item refIDs must match, in order, the Tag values of the dropdown items under the
 * main menu with the same caption.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using ArcMapHost;
using Xunit;

namespace WashGUI.Tests
{
    /// <summary>Job 1, start: ArcMap reads the add-in manifest beside it, loads the add-in and creates its commands and menus.</summary>
    public class StartTests
    {
        [Fact]
        public void HostCreatesEveryCommandOfTheManifest_AndItsMenus()
        {
            HostApplication app = Host.Start(false);
            // CodeBase is a URI, so Uri.LocalPath turns it into a file path before taking its
            // folder.
            XElement root = XDocument.Load(Path.Combine(Path.GetDirectoryName(new Uri(typeof(Host).Assembly.CodeBase).LocalPath), "Config.esriaddinx")).Root;
            XNamespace ns = root.Name.Namespace;
            XElement addIn = root.Element(ns + "AddIn");
            XElement arcMap = addIn.Element(ns + "ArcMap");
            Assembly library = typeof(WashGUI_ArcMap10.SimpleDrawTool).Assembly;
            Assert.Equal((string)addIn.Attribute("library"), Path.GetFileName(new Uri(library.CodeBase).LocalPath));

            foreach (XElement command in arcMap.Element(ns + "Commands").Elements())
            {
                // Class names in the manifest are relative to the AddIn element's namespace
                // attribute.
                Type type = library.GetType((string)addIn.Attribute("namespace") + "." + (string)command.Attribute("class"));
                Assert.NotNull(type);
                // IsType demands the exact type, not a subclass.
                Assert.IsType(type, app.GetCommand((string)command.Attribute("id")));
            }

            var menus = app.MainWindow.MainMenuStrip.Items.Cast<ToolStripMenuItem>().ToList();
            Assert.Equal(new[] { "Model", "Layers", "Boundary", "Simulation" }, menus.Select(m => m.Text));
            foreach (XElement menu in arcMap.Element(ns + "Menus").Elements(ns + "Menu"))
            {
                var items = menu.Element(ns + "Items").Elements().Select(i => app.Document.CommandBars.Find((string)i.Attribute("refID"), false, false));
                // Each refID is looked up with Find and compared with the Tag of the dropdown item
                // at the same position.
                Assert.Equal(items, menus.Single(m => m.Text == (string)menu.Attribute("caption")).DropDownItems.Cast<ToolStripItem>().Select(i => i.Tag));
            }
        }
    }
}
