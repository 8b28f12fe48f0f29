// Stand-in for ArcObjects (ESRI.ArcGIS.Catalog, ESRI.ArcGIS.CatalogUI): the browse dialog (a plain dialog asking
// for a shapefile), its feature class filter, the shapefile item it gives, and layer files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Catalog;
using ESRI.ArcGIS.DataSourcesFile;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;

namespace ESRI.ArcGIS.Catalog
{
    public class GxFilterFeatureClassesClass : IGxObjectFilter
    {
    }

    /// <summary>A shapefile (Category "Shapefile") or the folder that holds it.</summary>
    internal class GxItem : IGxObject, IName
    {
        private readonly bool isShapefile;

        internal GxItem(string fullName, bool isShapefile)
        {
            FullName = fullName;
            this.isShapefile = isShapefile;
        }

        public string FullName { get; private set; }

        public string Category
        {
            get { return isShapefile ? "Shapefile" : "Folder"; }
        }

        public string BaseName
        {
            get { return isShapefile ? System.IO.Path.GetFileNameWithoutExtension(FullName) : System.IO.Path.GetFileName(FullName); }
        }

        public string Name
        {
            get { return BaseName; }
        }

        public IGxObject Parent
        {
            get { return isShapefile ? new GxItem(System.IO.Path.GetDirectoryName(FullName), false) : null; }
        }

        public IName InternalObjectName
        {
            get { return isShapefile ? this : null; }
        }

        /// <summary>The shapefile's feature class.</summary>
        public object Open()
        {
            var workspace = (IFeatureWorkspace)new ShapefileWorkspaceFactoryClass().OpenFromFile(System.IO.Path.GetDirectoryName(FullName), 0);
            return workspace.OpenFeatureClass(System.IO.Path.GetFileName(FullName));
        }
    }

    internal class GxItems : IEnumGxObject
    {
        private readonly List<IGxObject> items;
        private int next;

        internal GxItems(params IGxObject[] items)
        {
            this.items = new List<IGxObject>(items);
        }

        public void Reset()
        {
            next = 0;
        }

        public IGxObject Next()
        {
            return next < items.Count ? items[next++] : null;
        }
    }

    /// <summary>The renderer of a layer file: kept as an opaque object, not rebuilt from the file.</summary>
    internal class LayerFileRenderer : IFeatureRenderer
    {
    }

    public class GxLayerClass : IGxLayer, IGxFile
    {
        private FeatureLayerClass layer;

        public string Path { get; set; }

        /// <summary>The layer of the opened file: a feature layer with a plain renderer.</summary>
        public ILayer Layer
        {
            get { return layer; }
        }

        public void Open()
        {
            if (!File.Exists(Path))
                throw new FileNotFoundException("Layer file not found: " + Path, Path);
            // The file is only checked to exist: the layer gets no feature class and takes its
            // name from the file name, unlike ArcObjects, which reads the stored layer, with its
            // data source and renderer, from the file.
            layer = new FeatureLayerClass();
            layer.Name = System.IO.Path.GetFileNameWithoutExtension(Path);
            layer.Renderer = new LayerFileRenderer();
        }
    }
}

namespace ESRI.ArcGIS.CatalogUI
{
    public class GxDialogClass : GxDialog
    {
        /// <summary>The dialog only offers shapefiles.</summary>
        public void AddFilter(IGxObjectFilter filter, bool isDefault)
        {
        }

        /// <summary>
        /// Stored but ignored here, since DoModalOpen returns at most one item, unlike ArcObjects,
        /// where true lets the user pick several.
        /// </summary>
        public bool AllowMultiSelect { get; set; }

        /// <summary>Asks for a shapefile; false on cancel.</summary>
        public bool DoModalOpen(int parentWindow, out IEnumGxObject selection)
        {
            selection = null;
            using (var dialog = new GxDialogForm())
            {
                Control parent = Control.FromHandle(new IntPtr(parentWindow));
                DialogResult result = parent != null && parent.Visible ? dialog.ShowDialog(parent) : dialog.ShowDialog();
                string path = dialog.PathBox.Text.Trim();
                if (result != DialogResult.OK || path.Length == 0)
                    return false;
                // The typed path is taken as a shapefile without checking that it exists or ends
                // in .shp, unlike the ArcObjects dialog, which returns only items picked from the
                // catalog.
                selection = new GxItems(new GxItem(Path.GetFullPath(path), true));
                return true;
            }
        }
    }

    /// <summary>The browse window: a path box (txtPath), Browse, OK (btnOK) and Cancel (btnCancel).</summary>
    internal class GxDialogForm : Form
    {
        internal readonly TextBox PathBox = new TextBox { Name = "txtPath" };

        internal GxDialogForm()
        {
            Name = "GxDialog";
            Text = "Add Data";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(470, 90);
            var label = new Label { Text = "Shapefile:", AutoSize = true };
            var browse = new System.Windows.Forms.Button { Name = "btnBrowse", Text = "Browse..." };
            var ok = new System.Windows.Forms.Button { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK };
            var cancel = new System.Windows.Forms.Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel };
            label.Location = new System.Drawing.Point(12, 15);
            PathBox.SetBounds(80, 12, 290, 22);
            browse.SetBounds(380, 11, 78, 24);
            ok.SetBounds(299, 52, 75, 26);
            cancel.SetBounds(383, 52, 75, 26);
            browse.Click += (s, e) =>
            {
                using (var open = new OpenFileDialog { Filter = "Shapefiles (*.shp)|*.shp" })
                {
                    if (open.ShowDialog(this) == DialogResult.OK)
                        PathBox.Text = open.FileName;
                }
            };
            Controls.AddRange(new Control[] { label, PathBox, browse, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
