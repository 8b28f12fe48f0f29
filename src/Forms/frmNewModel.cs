using System;
using System.IO;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace WashGUI_ArcMap10.Forms
{
    /// <summary>
    /// Makes a new model: its folder, .cid, grid cut from a basin polygon shapefile and model
    /// database, and makes it the active model.
    /// </summary>
    public partial class frmNewModel : Form
    {
        public frmNewModel()
        {
            InitializeComponent();

            // The seed folder of the last model made is offered again.
            this.txtSeedFolder.Text = WashGUI.mySettings.LastSeedPath;
        }

        private void btnBrowseFolder_Click(object sender, EventArgs e)
        {
            BrowseFolder(this.txtModelFolder, "Choose the folder of the new model");
        }

        private void btnBrowseSeed_Click(object sender, EventArgs e)
        {
            BrowseFolder(this.txtSeedFolder, "Choose the seed folder");
        }

        private void btnBrowseBasin_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = "Choose the basin polygon shapefile";
            dlg.Filter = "Shapefiles (*.shp)|*.shp";
            if (dlg.ShowDialog(this) == DialogResult.OK)
                this.txtBasin.Text = dlg.FileName;
        }

        private void BrowseFolder(TextBox box, string description)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.Description = description;
            dlg.SelectedPath = box.Text;
            if (dlg.ShowDialog(this) == DialogResult.OK)
                box.Text = dlg.SelectedPath;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Set once the new model is made, so a failure after that point takes it down again.
            bool modelMade = false;
            try
            {
                string folder = this.txtModelFolder.Text.Trim();
                string name = this.txtModelName.Text.Trim();
                string seed = this.txtSeedFolder.Text.Trim();
                string basinPath = this.txtBasin.Text.Trim();
                double cellSize;

                if (folder.Length == 0 || name.Length == 0)
                {
                    MessageBox.Show("Enter the model folder and the model name.");
                    return;
                }
                if (!Directory.Exists(seed))
                {
                    MessageBox.Show("The seed folder \"" + seed + "\" could not be found.");
                    return;
                }
                if (!double.TryParse(this.txtCellSize.Text, out cellSize) || cellSize <= 0)
                {
                    MessageBox.Show("The cell size needs to be a number greater than 0.");
                    return;
                }

                IFeatureClass basin = null;
                if (File.Exists(basinPath))
                    basin = Util.OpenFeatureClassFromFile(Path.GetDirectoryName(basinPath), Path.GetFileName(basinPath));
                if (basin == null || basin.ShapeType != esriGeometryType.esriGeometryPolygon || basin.FeatureCount(null) == 0)
                {
                    MessageBox.Show("The basin \"" + basinPath + "\" could not be opened as a polygon shapefile.");
                    return;
                }

                // The basin is the union of its polygons.
                EnumFeatureGeometryClass polygons = new EnumFeatureGeometryClass();
                polygons.BindGeometrySource(null, basin);
                ITopologicalOperator basinShape = (ITopologicalOperator)new PolygonClass();
                basinShape.ConstructUnion(polygons);

                // The grid covers the extent of the basin shapefile.
                IFeatureLayer basinLayer = new FeatureLayerClass();
                basinLayer.FeatureClass = basin;
                IEnvelope extent = basinLayer.AreaOfInterest;

                // The model replaces whatever is on the map; its log lives in the model folder.
                Util.EnsureFoldersExist(folder);
                ModelMenu.OpenModelCmd.StartLog(folder + "\\" + name + ".log");
                WashGUI.ClearLayers();
                modelMade = true;

                // The grid, the .cid and the model database are written by CreateWashGridLayer,
                // which reads the active model.
                WashGUI.ActiveModel = new WashModel(folder, name, this.txtDescription.Text, seed);
                WashGUI.ActiveModel.TheWashGrid.CreateWashGridLayer(extent.XMin, extent.YMin, extent.XMax, extent.YMax, cellSize, basinShape);

                // A grid cancelled in its progress dialog leaves no feature class and no model.
                if (WashGUI.ActiveModel.TheWashGrid.FeatureClass == null)
                {
                    ModelMenu.CloseModelCmd.CloseModel();
                    return;
                }

                WashGUI.mySettings.LastSeedPath = seed;
                WashGUI.mySettings.SaveConfigFile();

                Close();
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in frmNewModel.btnOK_Click", ex);
                if (modelMade)
                    ModelMenu.CloseModelCmd.CloseModel();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
