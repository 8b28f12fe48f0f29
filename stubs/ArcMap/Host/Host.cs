// Stand-in for ArcMap 10: the application object (IApplication) that reads the add-in manifest, loads the
// add-in library, creates its commands once and hands itself to the add-in; plus the small API the tests use.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using ESRI.ArcGIS.Desktop.AddIns;
using ESRI.ArcGIS.Framework;

namespace ArcMapHost
{
    /// <summary>Starts the stand-in ArcMap, once per process.</summary>
    public static class Host
    {
        private static HostApplication application;

        /// <summary>
        /// Creates the application and its main window (hidden unless showWindow; its handle exists either way),
        /// reads Config.esriaddinx beside ArcMap.exe, loads the add-in and creates its commands.
        /// Later calls return the same application.
        /// </summary>
        public static HostApplication Start(bool showWindow)
        {
            if (application == null)
                application = new HostApplication();
            if (showWindow)
                application.MainWindow.Show();
            return application;
        }
    }

    /// <summary>A menu or toolbar of the manifest, with the commands it holds.</summary>
    internal class CommandBar
    {
        internal string Caption;
        internal List<CommandItem> Items = new List<CommandItem>();
    }

    /// <summary>The ArcMap application: the object the add-in gets as its hook.</summary>
    public class HostApplication : IApplication
    {
        internal const string SelectToolId = "esriArcMapUI.SelectFeaturesTool";

        internal readonly HostMap Map = new HostMap();
        internal readonly MainForm Form;
        internal readonly Dictionary<string, CommandItem> Commands = new Dictionary<string, CommandItem>();
        internal readonly List<CommandBar> Menus = new List<CommandBar>();
        internal readonly List<CommandBar> Toolbars = new List<CommandBar>();
        private readonly HostDocument document;
        private CommandItem currentTool;

        internal HostApplication()
        {
            Form = new MainForm(this);
            IntPtr handle = Form.Handle; // the window exists, hidden until shown, before any command is created
            Map.View = Form.MapPanel;
            document = new HostDocument(this);
            AddInHost.Hook = this;
            string folder = Path.GetDirectoryName(new Uri(typeof(HostApplication).Assembly.CodeBase).LocalPath);
            LoadAddIn(folder, Path.Combine(folder, "Config.esriaddinx"));
            Commands[SelectToolId] = new CommandItem(this, SelectToolId, new SelectFeaturesTool(this), "Select Features", "Select features by clicking on the map");
            Form.BuildBars();
        }

        private void LoadAddIn(string folder, string manifestPath)
        {
            XElement root = XDocument.Load(manifestPath).Root;
            XNamespace ns = root.Name.Namespace;
            XElement addIn = root.Element(ns + "AddIn");
            Assembly library = Assembly.LoadFrom(Path.Combine(folder, (string)addIn.Attribute("library")));
            string prefix = (string)addIn.Attribute("namespace");
            XElement arcMap = addIn.Element(ns + "ArcMap");

            foreach (XElement element in arcMap.Element(ns + "Commands").Elements())
            {
                string id = (string)element.Attribute("id");
                string className = (string)element.Attribute("class");
                Type type = library.GetType(string.IsNullOrEmpty(prefix) ? className : prefix + "." + className);
                if (type == null)
                {
                    Trace.WriteLine("ArcMap: the add-in has no class " + className + " for " + id);
                    continue;
                }
                try
                {
                    Commands[id] = new CommandItem(this, id, Activator.CreateInstance(type),
                        (string)element.Attribute("caption"), (string)element.Attribute("tip"));
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("ArcMap: could not create " + id + ": " + ex);
                }
            }

            ReadBars(arcMap.Element(ns + "Menus"), ns + "Menu", Menus);
            ReadBars(arcMap.Element(ns + "Toolbars"), ns + "Toolbar", Toolbars);
        }

        private void ReadBars(XElement parent, XName name, List<CommandBar> bars)
        {
            if (parent == null)
                return;
            foreach (XElement element in parent.Elements(name))
            {
                var bar = new CommandBar { Caption = (string)element.Attribute("caption") };
                XElement items = element.Element(name.Namespace + "Items");
                if (items != null)
                {
                    foreach (XElement item in items.Elements())
                    {
                        CommandItem command;
                        if (Commands.TryGetValue((string)item.Attribute("refID") ?? "", out command))
                            bar.Items.Add(command);
                    }
                }
                bars.Add(bar);
            }
        }

        internal MapPanel Panel
        {
            get { return Form.MapPanel; }
        }

        internal CommandItem CurrentToolItem
        {
            get { return currentTool; }
        }

        #region IApplication

        public int hWnd
        {
            get { return (int)Form.Handle.ToInt64(); }
        }

        public IDocument Document
        {
            get { return document; }
        }

        /// <summary>Setting it deactivates the previous tool and activates the new one; null clears it.</summary>
        public ICommandItem CurrentTool
        {
            get { return currentTool; }
            set
            {
                var item = value as CommandItem;
                if (item == currentTool || (item != null && item.Tool == null))
                    return;
                CommandItem old = currentTool;
                currentTool = null;
                if (old != null)
                    old.Tool.Deactivate();
                currentTool = item;
                if (item != null)
                    item.Tool.Activate();
                Form.ToolChanged();
            }
        }

        /// <summary>The stand-in has no extensions (so no snapping).</summary>
        public object FindExtensionByName(string extensionName)
        {
            return null;
        }

        #endregion

        #region API for tests

        /// <summary>The main window (hidden unless started with showWindow).</summary>
        public System.Windows.Forms.Form MainWindow
        {
            get { return Form; }
        }

        /// <summary>The command (add-in Button or Tool) created for a manifest id, or null.</summary>
        public object GetCommand(string id)
        {
            CommandItem item;
            return Commands.TryGetValue(id, out item) ? item.Command : null;
        }

        /// <summary>Calls the command's OnUpdate and returns its Enabled.</summary>
        public bool Update(string id)
        {
            return Commands[id].Update();
        }

        /// <summary>OnUpdate, then, when enabled, OnClick (a button) or making it the current tool (a tool).</summary>
        public void Click(string id)
        {
            if (Update(id))
                Commands[id].Execute();
        }

        /// <summary>A left click on the map at these map coordinates: mouse down and up to the current tool.</summary>
        public void ClickMap(double x, double y)
        {
            CommandItem tool = currentTool;
            if (tool == null)
                return;
            var args = Panel.MouseArgs(x, y);
            tool.Tool.MouseDown(args);
            tool.Tool.MouseUp(args);
        }

        /// <summary>A double click on the map: mouse down, up, then double click to the current tool.</summary>
        public void DoubleClickMap(double x, double y)
        {
            ClickMap(x, y);
            if (currentTool != null)
                currentTool.Tool.DoubleClick();
        }

        #endregion
    }

    /// <summary>A command of the manifest (or the built-in select tool) as ArcMap's command bars hold it.</summary>
    internal class CommandItem : ICommandItem
    {
        private readonly HostApplication application;
        internal readonly string Id;
        internal readonly object Command;
        internal readonly Button Button;
        internal readonly Tool Tool;

        internal CommandItem(HostApplication application, string id, object command, string caption, string tip)
        {
            this.application = application;
            Id = id;
            Command = command;
            Button = command as Button;
            Tool = command as Tool;
            if (Caption == null)
                Caption = caption;
            if (Tooltip == null)
                Tooltip = tip;
        }

        /// <summary>A button clicks; a tool becomes the current tool. Shapefile changes are on disk before the command runs.</summary>
        public void Execute()
        {
            ESRI.ArcGIS.Geodatabase.ShapefileStore.WriteAllChanged();
            if (Button != null)
                Button.Click();
            else
                application.CurrentTool = this;
        }

        internal bool Update()
        {
            if (Button != null)
                Button.Update();
            else
                Tool.Update();
            return Enabled;
        }

        internal bool Enabled
        {
            get { return Button != null ? Button.Enabled : Tool.Enabled; }
        }

        internal bool Checked
        {
            get { return Button != null ? Button.Checked : Tool.Checked || application.CurrentToolItem == this; }
        }

        internal string Caption
        {
            get { return Button != null ? Button.Caption : Tool.Caption; }
            set { if (Button != null) Button.Caption = value; else Tool.Caption = value; }
        }

        internal string Tooltip
        {
            get { return Button != null ? Button.Tooltip : Tool.Tooltip; }
            set { if (Button != null) Button.Tooltip = value; else Tool.Tooltip = value; }
        }
    }
}
