/*
 * Builds and manages a grid of square polygon cells that are clipped to a basin outline and stored
 * as a shapefile. It keeps an in-memory collection of cell objects loaded from that shapefile, and
 * a map layer over it that is created on first use. CreateWashGridLayer makes the shapefile with
 * the schema from GenerateFields, clips each square from GenerateShape to the basin, stores the
 * pieces, indexes them, loads Cells, adds the layer and saves the cell size to the model. The path
 * constructor opens an existing shapefile instead. SetAllValues, DeleteInactiveCells,
 * CalculateWaterSym and LoadLegend then change the table, the cells or the layer's rendering, and
 * all of them rely on FeatureClass already being set.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.DataSourcesGDB;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.DataSourcesRaster;
using ESRI.ArcGIS.DataSourcesFile;




namespace WashGUI_ArcMap10
{
    /// <summary>
    /// A grid starts either empty, followed by CreateWashGridLayer, or opened from an existing
    /// shapefile through the path constructor.
    /// </summary>
    public class WashGrid
    {
        /// <summary>
        /// In-memory cell objects read from FeatureClass; DeleteInactiveCells replaces the whole
        /// collection rather than editing it.
        /// </summary>
        public WashGridCellCollection Cells;
        /// <summary>
        /// The shapefile feature class behind the grid; it is null before creation and again after
        /// a cancelled CreateWashGridLayer.
        /// </summary>
        public IFeatureClass FeatureClass;
        private ESRI.ArcGIS.Carto.IFeatureLayer _MapLayer;
        /// <summary>
        /// Built on the first read and bound to whatever FeatureClass holds at that moment; once
        /// built, the layer is never rebuilt, so it keeps that feature class.
        /// </summary>
        public ESRI.ArcGIS.Carto.IFeatureLayer MapLayer
        {
            get
            {
                if (_MapLayer == null)
                {
                    _MapLayer = new ESRI.ArcGIS.Carto.FeatureLayerClass();
                    _MapLayer.FeatureClass = FeatureClass;
                    _MapLayer.Name = "WashGrid";
                }
                return _MapLayer;
            }
        }

        /// <summary>
        /// FeatureClass stays null here until CreateWashGridLayer sets it, so reading MapLayer
        /// first would bind the layer to null.
        /// </summary>
        public WashGrid()
        {
            Cells = new WashGridCellCollection();
        }

        public WashGrid(string path)
        {
            try
            {
                //Opens a workspace at the specified layer.
                string dir = path.Substring(0, path.LastIndexOf("\\"));
                // The path splits at its last backslash, so "C:\m\grid.shp" gives folder "C:\m"
                // and name "grid.shp"; a path with no backslash makes Substring(0, -1) throw,
                // which is logged and rethrown below.
                string name = path.Substring(path.LastIndexOf("\\") + 1);
                // The folder is opened as a shapefile workspace, with ArcMap's window handle
                // passed as the parent window.
                IFeatureWorkspace workspace = (IFeatureWorkspace)new ShapefileWorkspaceFactoryClass().OpenFromFile(dir, ArcMap.Application.hWnd);
                FeatureClass = workspace.OpenFeatureClass(name);

                //Loads all of the cells into memory as a WashGridCell object.  This allows for much faster processing.
                Cells = new WashGridCellCollection();
                // Every feature is read once into Cells here, before the layer is added to the
                // map.
                Cells.AddCellsFromFeatureClass(FeatureClass);

                //Adds the WashGrid to the map.
                AddToMap();
            }
            catch (Exception exc)
            {
                // Each catch in this class logs the message and stack trace and flushes the trace;
                // most then rethrow with throw;, which keeps the original stack for the caller.
                Trace.WriteLine("Error in WashGrid.WashGrid: " + WashGUI.GetError(exc));
                Trace.WriteLine(exc.StackTrace);
                Trace.Flush();
                throw;
            }
        }

        public void AddToMap()
        {
            try
            {
                ESRI.ArcGIS.ArcMapUI.IMxDocument mxdocument = ArcMap.Document;
                // The layer is added and the table of contents updated only when Util.IsInTOC
                // returns false for it.
                if (!Util.IsInTOC(this.MapLayer))
                {
                    mxdocument.AddLayer(this.MapLayer);
                    mxdocument.UpdateContents();
                }
            }
            catch (Exception exc)
            {
                Trace.WriteLine("Error in WashGrid.AddToMap: " + WashGUI.GetError(exc));
                Trace.WriteLine(exc.StackTrace);
                Trace.Flush();
                throw;
            }
        }

        /// <summary>
        /// MinX..MaxX and MinY..MaxY bound the grid, CellSize is the side of each square, and
        /// BasinShape clips every square; rows are numbered from 1 at MaxY downward and columns
        /// from 1 at MinX rightward.
        /// </summary>
        public void CreateWashGridLayer(double MinX, double MinY, double MaxX, double MaxY, double CellSize, ITopologicalOperator BasinShape)
        {
            ProgressDialogSimplified progress = null;
            try
            {
                Trace.WriteLine("Creating WashGrid");
                Trace.Flush();
                // The settings path is appended directly to the model folder with no separator
                // inserted, then split at its last backslash as in the path constructor.
                string fullpath = WashGUI.ActiveModel.ModelFolder + WashGUI.mySettings.WashGridPath;
                string dir = fullpath.Substring(0, fullpath.LastIndexOf("\\"));
                string name = fullpath.Substring(fullpath.LastIndexOf("\\") + 1);

                // The folder must exist before it can be opened as a workspace.
                Util.EnsureFoldersExist(dir);
                IFeatureWorkspace workspace = (IFeatureWorkspace)new ShapefileWorkspaceFactoryClass().OpenFromFile(dir, ArcMap.Application.hWnd);

                // The shape field name "Shape" must match the geometry field defined in
                // GenerateFields.
                FeatureClass = workspace.CreateFeatureClass(name, GenerateFields(), null, null, esriFeatureType.esriFTSimple, "Shape", "");

                // Counts round up, so MinX 0, MaxX 1050 and CellSize 100 give 10.5, which becomes
                // 11 columns; the last column reaches 1100 and the basin clip trims it.
                int ColumnCount = Convert.ToInt32(Math.Ceiling((MaxX - MinX) / CellSize));
                int RowCount = Convert.ToInt32(Math.Ceiling((MaxY - MinY) / CellSize));

                progress = new ProgressDialogSimplified();
                progress.Title = "Creating Shapefile " + fullpath;
                progress.Show();

                // MaxCount counts every square tested, including those dropped later because they
                // lie outside the basin.
                int MaxCount = ColumnCount * RowCount;
                int Count = 0;
                progress.MaxRange = MaxCount;

                // Field indexes are looked up once, before the loop, rather than for each feature.
                int Row_Col = FeatureClass.FindField("Row_Col");
                int gridRow = FeatureClass.FindField("gridRow");
                int gridCol = FeatureClass.FindField("gridCol");
                int CentroidX = FeatureClass.FindField("CentroidX");
                int CentroidY = FeatureClass.FindField("CentroidY");
                int GridArea = FeatureClass.FindField("GridArea");
                int Active = FeatureClass.FindField("Active");
                int HasCanal = FeatureClass.FindField("HasCanal");
                int HasRes = FeatureClass.FindField("HasRes");
                int AllRes = FeatureClass.FindField("AllRes");
                int HasReach = FeatureClass.FindField("HasReach");

                int i = 1;
                // row is the top edge of the current row of squares and moves down one cell size
                // per pass; i counts rows in step with it.
                for (double row = MaxY; row > MinY; row -= CellSize, i++)
                {
                    int j = 1;
                    for (double column = MinX; column < MaxX; column += CellSize, j++)
                    {
                        // Each square's top-left corner is (column, row).
                        IGeometry g = GenerateShape(row, column, CellSize);
                        try
                        {
                            // If Intersect throws, the error is only logged and g keeps the
                            // unclipped square, which is then stored as a full cell.
                            g = BasinShape.Intersect(g, esriGeometryDimension.esriGeometry2Dimension);
                        }
                        catch (Exception exc)
                        {
                            Trace.WriteLine("Error Intersecting the Basin to the Grid at " + i.ToString() + "-" + j.ToString() + ": " + WashGUI.GetError(exc));
                            Trace.WriteLine(exc.StackTrace);
                            Trace.Flush();
                        }
                        // Squares wholly outside the basin give an empty geometry and are skipped,
                        // but i and j still advance, so the stored Row_Col numbers can have gaps.
                        if (g != null && !g.IsEmpty)
                        {
                            IFeature feature = FeatureClass.CreateFeature();
                            feature.Shape = g;
                            // Area and centroid come from the clipped shape, so edge cells record
                            // a smaller GridArea than CellSize squared.
                            IArea area = (IArea)feature.Shape;

                            // Row_Col joins row and column with a dash, for example "3-7" for row
                            // 3, column 7.
                            feature.set_Value(Row_Col, i.ToString() + "-" + j.ToString());
                            feature.set_Value(gridRow, i);
                            feature.set_Value(gridCol, j);
                            feature.set_Value(GridArea, area.Area);
                            feature.set_Value(CentroidX, area.Centroid.X);
                            feature.set_Value(CentroidY, area.Centroid.Y);
                            // All flags start as "N"; the other fields from GenerateFields are
                            // left unset here.
                            feature.set_Value(Active, "N");
                            feature.set_Value(HasCanal, "N");
                            feature.set_Value(HasRes, "N");
                            feature.set_Value(AllRes, "N");
                            feature.set_Value(HasReach, "N");
                            feature.Store();
                        }
                        // Count advances for every square, stored or not, so the progress reaches
                        // MaxCount.
                        Count++;

                        progress.Position = Count;
                        progress.Message = Count.ToString() + " of " + MaxCount.ToString() + " cells created";
                        // Cancel is checked after each square; the inner break is followed by the
                        // outer check so both loops stop.
                        if (progress.isCanceled)
                            break;
                    }
                    if (progress.isCanceled)
                        break;
                }
                // On cancel the partial feature class is deleted with all of its files and dropped,
                // and the method returns before the cell size is saved to the model.
                if (progress.isCanceled)
                {
                    progress.Hide();
                    ((IDataset)FeatureClass).Delete();
                    FeatureClass = null;
                    return;
                }

                // This step runs only after a full, uncancelled pass.
                progress.Title = "Creating Spatial Index";
                progress.Message = "Creating Spatial Index (this could take several minutes).";
                IIndexEdit indexEdit = new IndexClass();
                // The spatial index is built over the shape field under the name "SI", after every
                // feature is stored.
                IFieldsEdit indexFields = new FieldsClass();
                indexFields.AddField(FeatureClass.Fields.get_Field(FeatureClass.FindField(FeatureClass.ShapeFieldName)));
                indexEdit.Fields_2 = indexFields;
                indexEdit.Name_2 = "SI";
                FeatureClass.AddIndex((IIndex)indexEdit);

                // New cells are added to the existing collection, which the empty constructor
                // leaves empty.
                Cells.AddCellsFromFeatureClass(FeatureClass);

                progress.Hide();
                AddToMap();

                // The cell size is saved to the model and the XML rewritten only after the grid
                // has been built and added to the map.
                WashGUI.ActiveModel.CellSize = CellSize;
                WashGUI.ActiveModel.WriteToXML();

                // Each successful creation appends a new parameters row when the table is found;
                // nothing is written when it returns null.
                ITable tbl = Util.GetWashModelTable(WashTable.ModelWide_Parameters);
                if (tbl != null)
                {
                    IRow row = tbl.CreateRow();
                    row.set_Value(tbl.FindField("ModelName"), WashGUI.ActiveModel.ModelName);
                    row.set_Value(tbl.FindField("ModelDescription"), WashGUI.ActiveModel.ModelDescription);
                    row.set_Value(tbl.FindField("CellSize"), CellSize);
                    row.Store();
                }    
            }
            catch (Exception exc)
            {
                // progress can still be null if the failure happened before the dialog was
                // created.
                if (progress != null)
                    progress.Hide();
                Trace.WriteLine("Error in WashGrid.CreateWashGridLayer: " + WashGUI.GetError(exc));
                Trace.WriteLine(exc.StackTrace);
                Trace.Flush();
                throw;
            }
        }
        /// <summary>
        /// Builds a square with its top-left corner at (left, top); top 500, left 200 and size 100
        /// give corners (200,500), (300,500), (300,400) and (200,400), added clockwise, which
        /// ArcObjects treats as an outer ring.
        /// </summary>
        private static IGeometry GenerateShape(double top, double left, double size)
        {
            try
            {
                IPoint ul = new PointClass();
                IPoint ur = new PointClass();
                IPoint ll = new PointClass();
                IPoint lr = new PointClass();
                IPointCollection pc = new PolygonClass();

                ul.X = left;
                ul.Y = top;
                ur.X = left + size;
                ur.Y = top;
                ll.X = left;
                ll.Y = top - size;
                lr.X = left + size;
                lr.Y = top - size;

                // Passing Type.Missing for both the before and after arguments appends each point
                // at the end of the collection.
                object missing = Type.Missing;
                pc.AddPoint(ul, ref missing, ref missing);
                pc.AddPoint(ur, ref missing, ref missing);
                pc.AddPoint(lr, ref missing, ref missing);
                pc.AddPoint(ll, ref missing, ref missing);

                IPolygon pl = (IPolygon)pc;
                // Close adds the segment from the last point back to the first.
                pl.Close();
                return pl;
            }
            catch (Exception exc)
            {
                Trace.WriteLine("Error in WashGrid.GenerateShape: " + WashGUI.GetError(exc));
                Trace.WriteLine(exc.StackTrace);
                Trace.Flush();
                throw;
            }
        }

        /// <summary>
        /// Defines the grid schema: a polygon Shape field in Util.DefaultSpatialReference, followed
        /// by the attribute fields that CreateWashGridLayer and later steps fill in.
        /// </summary>
        private static IFields GenerateFields()
        {
            try
            {
                IFieldsEdit wFieldsEdit = new FieldsClass();

                IFieldEdit wFieldEdit;
                wFieldEdit = new FieldClass();
                wFieldEdit.Name_2 = "Shape";
                wFieldEdit.Type_2 = esriFieldType.esriFieldTypeGeometry;
                IGeometryDefEdit geomDef = new GeometryDefClass();
                geomDef.GeometryType_2 = esriGeometryType.esriGeometryPolygon;
                geomDef.SpatialReference_2 = Util.DefaultSpatialReference;
                wFieldEdit.GeometryDef_2 = geomDef;
                wFieldsEdit.AddField(wFieldEdit);
                // Row_Col holds the "row-column" key that CalculateWaterSym passes to the
                // flow-line command.
                wFieldsEdit.AddField(Util.CreateNewField("Row_Col", esriFieldType.esriFieldTypeString, 20));
                wFieldsEdit.AddField(Util.CreateNewField("gridRow", esriFieldType.esriFieldTypeInteger));
                wFieldsEdit.AddField(Util.CreateNewField("gridCol", esriFieldType.esriFieldTypeInteger));
                wFieldsEdit.AddField(Util.CreateNewField("Active", esriFieldType.esriFieldTypeString, 1));
                
                wFieldsEdit.AddField(Util.CreateNewField("HasReach", esriFieldType.esriFieldTypeString, 1));
                wFieldsEdit.AddField(Util.CreateNewField("HasCanal", esriFieldType.esriFieldTypeString, 1));
                wFieldsEdit.AddField(Util.CreateNewField("HasRes", esriFieldType.esriFieldTypeString, 1));
                wFieldsEdit.AddField(Util.CreateNewField("AllRes", esriFieldType.esriFieldTypeString, 1));

                //Features
                wFieldsEdit.AddField(Util.CreateNewField("CAN_LENGTH", esriFieldType.esriFieldTypeDouble));
                wFieldsEdit.AddField(Util.CreateNewField("ResArea", esriFieldType.esriFieldTypeDouble));

                //Land Use
                wFieldsEdit.AddField(Util.CreateNewField("LULEVEL1", esriFieldType.esriFieldTypeInteger));
                wFieldsEdit.AddField(Util.CreateNewField("LULEVEL2", esriFieldType.esriFieldTypeInteger));
                wFieldsEdit.AddField(Util.CreateNewField("LULEVEL3", esriFieldType.esriFieldTypeInteger));

                //Soils
                wFieldsEdit.AddField(Util.CreateNewField("Soil", esriFieldType.esriFieldTypeString, 10));

                //Temporary Fields
                wFieldsEdit.AddField(Util.CreateNewField("CentroidX", esriFieldType.esriFieldTypeDouble));
                wFieldsEdit.AddField(Util.CreateNewField("CentroidY", esriFieldType.esriFieldTypeDouble));
                wFieldsEdit.AddField(Util.CreateNewField("DrainRow", esriFieldType.esriFieldTypeInteger));
                wFieldsEdit.AddField(Util.CreateNewField("DrainCol", esriFieldType.esriFieldTypeInteger));

                wFieldsEdit.AddField(Util.CreateNewField("Elev", esriFieldType.esriFieldTypeDouble, 16, 2));
                wFieldsEdit.AddField(Util.CreateNewField("Slope", esriFieldType.esriFieldTypeDouble, 8, 2));

                wFieldsEdit.AddField(Util.CreateNewField("Basin", esriFieldType.esriFieldTypeString, 25));
                wFieldsEdit.AddField(Util.CreateNewField("SubBasin", esriFieldType.esriFieldTypeString, 25));
                wFieldsEdit.AddField(Util.CreateNewField("GridArea", esriFieldType.esriFieldTypeDouble));

                wFieldsEdit.AddField(Util.CreateNewField("NexRad_ID", esriFieldType.esriFieldTypeInteger));
                wFieldsEdit.AddField(Util.CreateNewField("GridIO_ID", esriFieldType.esriFieldTypeInteger));
                wFieldsEdit.AddField(Util.CreateNewField("Mix_RF_ID", esriFieldType.esriFieldTypeInteger));
                wFieldsEdit.AddField(Util.CreateNewField("WaterSym", esriFieldType.esriFieldTypeString, 25));

                return wFieldsEdit;
            }
            catch (Exception exc)
            {
                Trace.WriteLine("Error in WashGrid.GenerateFields: " + WashGUI.GetError(exc));
                Trace.WriteLine(exc.StackTrace);
                Trace.Flush();
                throw;
            }
       }

        /// <summary>
        /// UpdateSearchedRows with a null filter writes the value to every row of the table in a
        /// single call.
        /// </summary>
        public void SetAllValues(string fieldName, object value)
        {
            try
            {
                //Sets the value of 'fieldName' to 'value' for all cells in the WashGrid
                ITable table = (ITable)FeatureClass;

                IRowBuffer rowbuffer = table.CreateRowBuffer();
                rowbuffer.set_Value(table.FindField(fieldName), value);
                table.UpdateSearchedRows(null, rowbuffer);
                // Cells already loaded into memory get the value too, or their next Store would
                // write the old one back.
                foreach (WashGridCell cell in Cells)
                    cell.GridCellShape.set_Value(cell.GridCellShape.Fields.FindField(fieldName), value);
            }
            catch(Exception exc)
            {
                Trace.WriteLine("Error in WashGrid.SetAllValues: " + WashGUI.GetError(exc));
                Trace.WriteLine(exc.StackTrace);
                Trace.Flush();
                throw;
            }
        }

        public void DeleteInactiveCells()
        {
            try
            {
                //Delete cells that are no longer in the model.
                IQueryFilter filter = new QueryFilterClass();
                // CreateWashGridLayer stores every cell with Active "N", so running this before
                // any cell is set to "Y" deletes every feature.
                filter.WhereClause = "Active = 'N'";

                ITable table = (ITable)FeatureClass;
                table.DeleteSearchedRows(filter);

                //Load cells into memory.
                Cells = new WashGridCellCollection();
                Cells.AddCellsFromFeatureClass(FeatureClass);

                //Refresh the data.
                IMxDocument pMxDoc = (IMxDocument)ArcMap.Application.Document;
                // The active view is redrawn so the deleted cells disappear from the map.
                pMxDoc.ActiveView.Refresh();
            }
            catch (Exception exc)
            {
                Trace.WriteLine("Error in WashGrid.DeleteInactiveCells: " + WashGUI.GetError(exc));
                Trace.WriteLine(exc.StackTrace);
                Trace.Flush();
                throw;
            }
        }

        /// <summary>
        /// Sets WaterSym on each in-memory cell using a fixed order of precedence: AllRes first,
        /// then HasReach, then HasCanal, then HasRes; for example HasReach "Y", HasCanal "N" and
        /// HasRes "Y" gives "Reach-Res".
        /// </summary>
        public void CalculateWaterSym()
        {
            try
            {
                // The flow-line command is first called with null and "Y"; cells with a closed
                // reservoir, a reach, a canal with a reservoir, or a reservoir alone are then each
                // called with their Row_Col and "N".
                LayersMenu.FlowLinesCmd.SetIsActive(null, "Y");
                using (ProgressDialogSimplified prg = new ProgressDialogSimplified())
                {
                    // The total is fixed into the text once; {0} is filled with the running count
                    // for each cell.
                    string message = "Processed {0} of " + Cells.Count.ToString() + " cells";

                    prg.MaxRange = Cells.Count;
                    prg.Title = "Calculating WaterSym";
                    prg.Message = string.Format(message, 0);
                    prg.Show();

                    int idx = 1;
                    foreach (WashGridCell cell in Cells)
                    {
                        // On cancel the method returns; the using block disposes the dialog, and
                        // cells already processed keep their new WaterSym.
                        if (prg.isCanceled) return;
                        // Flags match only when a value's text is exactly "Y".
                        if ((cell.GetValue("AllRes").ToString() == "Y"))
                        {
                            //Cell contains a closed reservoir.
                            cell.SetValue("WaterSym", "Inactive");
                            LayersMenu.FlowLinesCmd.SetIsActive(cell.GetValue("Row_Col").ToString(), "N");
                        }
                        else if (cell.GetValue("HasReach").ToString() == "Y")
                        {
                            //Cell contains a reach.
                            LayersMenu.FlowLinesCmd.SetIsActive(cell.GetValue("Row_Col").ToString(), "N");
                            if (cell.GetValue("HasCanal").ToString() == "Y")
                            {
                                if (cell.GetValue("HasRes").ToString() == "Y")
                                {
                                    cell.SetValue("WaterSym", "Reach-Canal-Res");
                                }
                                else
                                {
                                    cell.SetValue("WaterSym", "Reach-Canal");
                                }
                            }
                            else if (cell.GetValue("HasRes").ToString() == "Y")
                            {
                                cell.SetValue("WaterSym", "Reach-Res");
                            }
                            else
                            {
                                cell.SetValue("WaterSym", "Reach");
                            }
                        }
                        else if (cell.GetValue("HasCanal").ToString() == "Y")
                        {
                            //Cell contains a canal.
                            if (cell.GetValue("HasRes").ToString() == "Y")
                            {
                                cell.SetValue("WaterSym", "Canal-Res");
                                LayersMenu.FlowLinesCmd.SetIsActive(cell.GetValue("Row_Col").ToString(), "N");
                            }
                            else
                            {
                                cell.SetValue("WaterSym", "Canal");
                            }
                        }
                        else if (cell.GetValue("HasRes").ToString() == "Y")
                        {
                            //Cell contains a reservoir with no input reach.
                            cell.SetValue("WaterSym", "Reservoir");
                            LayersMenu.FlowLinesCmd.SetIsActive(cell.GetValue("Row_Col").ToString(), "N");
                        }
                        else
                        {
                            //Cell contains none of the above.
                            cell.SetValue("WaterSym", "No Features");
                        }
                        // Only the message text is updated here; the dialog's Position is not set
                        // in this loop.
                        prg.Message = string.Format(message, idx++);
                    }
                }
            }
            catch (Exception exc)
            {
                // Unlike the other methods, errors here are reported through Util.ReportException
                // and are not rethrown.
                Util.ReportException("Error processing Water Symbology", exc);
            }
        }

        /// <summary>
        /// Opens a layer file at path and copies only its renderer onto MapLayer; the layer read
        /// from the file is used for nothing else.
        /// </summary>
        public void LoadLegend(string path)
        {
            try
            {
                //Copies the layer definition from the specified layer file so that different themes
                //can exist for the WashGridLayer.

                ESRI.ArcGIS.Catalog.IGxLayer gxLayer = new ESRI.ArcGIS.Catalog.GxLayerClass(); 
                ESRI.ArcGIS.Catalog.IGxFile gxFile = (ESRI.ArcGIS.Catalog.IGxFile)gxLayer;
                gxFile.Path = path;
                gxFile.Open();

                ESRI.ArcGIS.Carto.IGeoFeatureLayer geoFeatureLayer = (ESRI.ArcGIS.Carto.IGeoFeatureLayer)gxLayer.Layer;
                ESRI.ArcGIS.Carto.IFeatureRenderer f = geoFeatureLayer.Renderer;
                
                IMxDocument mxDocument = (IMxDocument)ArcMap.Application.Document;
                geoFeatureLayer = (ESRI.ArcGIS.Carto.IGeoFeatureLayer)this.MapLayer;
                // The renderer taken from the file's layer is assigned directly to the grid layer.
                geoFeatureLayer.Renderer = f;
                
                // The table of contents is updated so the legend matches, then the view is redrawn
                // with the new symbols.
                mxDocument.UpdateContents();
                mxDocument.ActiveView.Refresh();
            }
            catch (Exception exc)
            {
                Trace.WriteLine("Error in WashGrid.LoadLegend: " + WashGUI.GetError(exc));
                Trace.WriteLine(exc.StackTrace);
                Trace.Flush();
                throw;
            }
         }

      
    }
}
