using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Diagnostics;
using System.Xml;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Catalog;
using ESRI.ArcGIS.Display;

using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.GeoDatabaseUI;

namespace WashGUI_ArcMap10
{
    /// <summary>
    /// An object that represents a layer in the Washington GUI.
    /// </summary>
    public class WashLayer
    {
        /// <summary>
        /// The WashGUI layer type.
        /// </summary>
        private WashLayerType _LayerType;
        /// <summary>
        /// The type of class the layer data can be loaded from.
        /// </summary>
        protected String classType;
        /// <summary>
        /// The fields this layer requires
        /// </summary>
        public readonly FieldNameCollection DataFields;
        /// <summary>
        /// [Psuedo-optional] If ArcMapLayer is null, must be the base directory that will contain OR contains source
        /// IF ArcMapLayer is loaded, it is unknown if it will be set
        /// </summary>
        protected String parent;
        /// <summary>
        /// [Psuedo-optional] If ArcMapLayer is null, the name of the resource (typically with extension ".shp" or ".mdb")
        /// IF ArcMapLayer is loaded, it is unknown if it will be set
        /// </summary>
        protected String source;
        /// <summary>
        /// The feature class from a .shp file or a .mdb file.
        /// </summary>
        private IFeatureClass _FeatureClass;
        /// <summary>
        /// The layer that ArcMap loads.
        /// </summary>
        private IFeatureLayer _MapLayer;

        public WashLayerType LayerType
        {
            get
            {
                return _LayerType;
            }
        }
        /// <summary>
        /// Reading MapLayer loads the layer from parent and source on first use, so it can throw if
        /// the source cannot be opened.
        /// </summary>
        public IFeatureLayer MapLayer
        {
            get
            {
                EnsureLoaded();
                return _MapLayer;
            }
        }
        /// <summary>
        /// The full path to the gdb or shapefile
        /// </summary>
        public string GetPath()
        {
            // For MDB layers parent is the database file and source is the feature class name, for
            // example "C:\m\Model.mdb" and "Reaches" give "C:\m\Model.mdb\Reaches".
            return parent + "\\" + source;
        }

        /// <summary>
        /// Is this type of layer deleteable from the table of contents
        /// </summary>
        public bool CanDelete()
        {
            // Only layers already stored in the model database can be deleted from the table of
            // contents.
            return classType == "WashModel";
        }
        /// <summary>
        /// The feature class from a .shp file or a .mdb file.
        /// </summary>
        public IFeatureClass FeatureClass
        {
            get
            {
                EnsureLoaded();
                return _FeatureClass;
            }
            set
            {
                try
                {
                    //If the feature class is already set or is null, exit.
                    if (_FeatureClass != null || value == null)
                        return;
                    _FeatureClass = value;
                    // A new map layer is created for the feature class and named after the layer
                    // type, and the type's legend is then applied to it.
                    _MapLayer = new FeatureLayerClass();
                    _MapLayer.FeatureClass = _FeatureClass;

                    _MapLayer.Name = WashLayer.GetLayerName(_LayerType);
                    //Each one of the sections in the below switch loads the legend file for that type of layer.
                    switch (LayerType)
                    {
                        case WashLayerType.Connections:
                            {
                                LoadLegend("Connections.lyr");
                                break;
                            }
                        case WashLayerType.FlowLines:
                            {
                                string fileName = "FlowLines.lyr";
                                // Feature classes without an IsActive field get the older legend
                                // file, whose renderer presumably does not use that field.
                                if (_FeatureClass.FindField("IsActive") < 0)
                                    fileName = "FlowLines_Old.lyr";
                                LoadLegend(fileName);
                                break;
                            }
                        case WashLayerType.Reaches:
                            {
                                LoadLegend("Reaches.lyr");
                                break;
                            }
                        case WashLayerType.ReachEndPoints:
                            {
                                LoadLegend("ReachEndPoints.lyr");
                                break;
                            }
                        case WashLayerType.Structures:
                            {
                                LoadLegend("Structures.lyr");
                                break;
                            }

                        default:
                            break;
                    }
                }
                catch (Exception exc)
                {
                    Trace.WriteLine("Error in WashLayer.setFeatureClass: " + WashGUI.GetError(exc));
                    Trace.WriteLine(exc.StackTrace);
                    Trace.Flush();
                    throw;
                }
            }
        }

        /// <summary>
        /// Creates a new WashLayer variable but does not attempt to load any resources.
        /// </summary>
        /// <param name="layerType">The layer type represented in the Washington GUI</param>
        /// <param name="clsType">The layer class type [Shapefile | WashModel | MDB]</param>
        /// <param name="parent">[Optional] The folder that stores the source resource</param>
        /// <param name="source">[Optional] The name of the resource</param>
        public WashLayer(WashLayerType layerType, String clsType, String parent, String source, FieldNameCollection fields)
        {
            _LayerType = layerType;
            DataFields = fields;
            this.classType = clsType;
            this.parent = parent;
            this.source = source;
            // Shapefile sources always carry the ".shp" extension, for example "Reaches" becomes
            // "Reaches.shp". A null source throws here for Shapefile layers.
            if (this.classType == "Shapefile" && !this.source.ToLower().EndsWith(".shp"))
                this.source += ".shp";
        }
        /// <summary>
        /// Adds the layer to the MapLayer from the ArcMap document.
        /// </summary>
        public void AddToMap()
        {
            try
            {
                //If it hasn't been loaded -- load it and add it to the current document
                if (_MapLayer == null)
                {
                    LoadLayer();
                    ArcMap.Document.AddLayer(_MapLayer);
                    ArcMap.Document.UpdateContents();
                    ArcMap.Document.ActiveView.Refresh();
                }
                else
                {
                    if (!Util.IsInTOC(_MapLayer))
                    {
                        ArcMap.Document.AddLayer(_MapLayer);
                        ArcMap.Document.UpdateContents();
                        ArcMap.Document.ActiveView.Refresh();
                    }
                }
            }
            catch (Exception exc)
            {
                Trace.WriteLine("Error in WashLayer.AddToMap: " + WashGUI.GetError(exc));
                Trace.WriteLine(exc.StackTrace);
                Trace.Flush();
                throw;
            }
        }
        /// <summary>
        /// Removes the layer to the MapLayer from the ArcMap document.
        /// </summary>
        public void RemoveFromMap()
        {
            try
            {
                //If it does not exist, do nothing.
                if (_MapLayer == null)
                {
                }
                else
                {
                    if (Util.IsInTOC(_MapLayer))
                    {
                        ArcMap.Document.FocusMap.DeleteLayer(this._MapLayer);
                        ArcMap.Document.UpdateContents();
                    }
                }
            }
            catch (Exception exc)
            {
                Trace.WriteLine("Error in WashLayer.RemoveFromMap: " + WashGUI.GetError(exc));
                Trace.WriteLine(exc.StackTrace);
                Trace.Flush();
                throw;
            }
        }
        /// <summary>
        /// Toggle the MapLayer Visibility in the ArcMap document
        /// </summary>
        public void ToggleVisible()
        {
            try
            {
                //If it does not exist -- create it and add it.
                if (_MapLayer == null)
                {
                    LoadLayer();
                    ArcMap.Document.AddLayer(_MapLayer);
                }
                else
                {
                    if (Util.IsInTOC(_MapLayer))
                    {
                        ArcMap.Document.FocusMap.DeleteLayer(this._MapLayer);
                    }
                    else
                    {
                        ArcMap.Document.AddLayer(_MapLayer);
                    }
                }

                ArcMap.Document.UpdateContents();
            }
            catch (Exception exc)
            {
                Trace.WriteLine("Error in WashLayer.ToggleVissible: " + WashGUI.GetError(exc));
                Trace.WriteLine(exc.StackTrace);
                Trace.Flush();
                throw;
            }
        }

        /// <summary>
        /// A layer that was never loaded counts as not visible; this does not load it.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                if (_MapLayer == null)
                    return false;
                else
                    return Util.IsInTOC(_MapLayer);
            }
        }

        /// <summary>
        /// Loads the process data information stored in the WashLayer to ensure that the 
        /// FeatureClass, _FeatureClass, and _MapLayer are all valid.
        /// </summary>
        public void EnsureLoaded()
        {
            // Loading is keyed on _MapLayer because the FeatureClass setter creates it together
            // with _FeatureClass.
            if (_MapLayer == null)
            {
                LoadLayer();
            }
        }

        /// <summary>
        /// Loads the shape file to return an IFeatureLayer in which the officially Washington ESRI 
        /// graphical legends can be loaded.
        /// </summary>
        private void LoadLayer()
        {
            try
            {
                if (classType == "Shapefile")
                {
                    // Assigning through the FeatureClass property, not the field, also builds the
                    // map layer and its legend.
                    FeatureClass = Util.OpenFeatureClassFromFile(parent, source);
                }
                else if (classType == "WashModel")
                {
                    FeatureClass = Util.OpenFeatureClassFromMDB(parent, source);
                }
                else if (classType == "MDB")
                {
                    FeatureClass = Util.OpenFeatureClassFromMDB(parent, source);
                }
                else 
                {
                    throw new Exception("Invalid Layer Type.");
                }
            }
            catch (Exception exc)
            {
                Trace.WriteLine("Error in WashLayer.LoadLayer: " + WashGUI.GetError(exc));
                Trace.WriteLine(exc.StackTrace);
                Trace.Flush();
                throw;
            }
        }
        public void LoadLegend(string path)
        {
            try
            {
                // The renderer from a layer file in the model's seed folder is copied onto this
                // layer; the rest of the layer file is not used.
                EnsureLoaded();

                IGxLayer gx = new GxLayerClass();
                IGxFile file = (IGxFile)gx;
                file.Path = WashGUI.ActiveModel.SeedFolder + @"\" + path;
                file.Open();
                IGeoFeatureLayer geolayer = (IGeoFeatureLayer)gx.Layer;
                IFeatureRenderer renderer = geolayer.Renderer;
                geolayer = (IGeoFeatureLayer)MapLayer;
                geolayer.Renderer = renderer;
                ArcMap.Document.UpdateContents();
                ArcMap.Document.ActiveView.Refresh();
            }
            catch (Exception exc)
            {
                // A missing or unreadable legend file is only logged, so the layer stays usable
                // with the default renderer.
                Trace.WriteLine("Failed to LoadLegend " + WashGUI.ActiveModel.SeedFolder + @"\" + path);
                Trace.WriteLine(exc.StackTrace);
                Trace.Flush();
            }
        }
        /// <summary>
        /// The name of the layer type.
        /// </summary>
        public string LayerTypeName
        {
            get
            {
                return GetLayerName(LayerType);
            }
        }
        /// <summary>
        /// Layers of these types are dropped when their source cannot be found on load, instead of
        /// being reported as missing.
        /// </summary>
        private static WashLayerType[] TrivialLayers = { WashLayerType.Basins, WashLayerType.LandUses, WashLayerType.SoilTypes, WashLayerType.Canals };
        public bool CanMergeIntoWashModel
        {
            // Layers already in the model database and Rainfall layers are never copied;
            // MergeIntoWashModel treats them as success.
            get { return this.classType != "WashModel" && this.LayerType != WashLayerType.Rainfall; }
        }
        /// <summary>
        /// Converts the layer to a different FeatureDataset that is stored in the WashModel database 
        /// and drops all bad fields
        /// </summary>
        /// <param name="dialog">Reports the progress of the copy</param>
        public bool MergeIntoWashModel(ProgressDialogSimplified dialog)
        {
            IFeatureCursor originalCursor = null, newCursor = null;
            try
            {
                if (!CanMergeIntoWashModel)
                    return true;
                // The layer is taken out of the map before its source is replaced, so the map
                // never keeps a layer pointing at the old data.
                RemoveFromMap();
                IFeatureClass originalClass = this.FeatureClass;
                if (originalClass == null)
                    return false;
                String myLayerTypeName = LayerTypeName;

                // The fields are cloned so that setting the spatial reference on the geometry
                // field leaves the source class unchanged.
                IFields originalFields = (IFields)((IClone)originalClass.Fields).Clone();
                originalFields = originalFields as IFieldsEdit;
                ISpatialReference spatialRef = Util.DefaultSpatialReference;
                List<int> fieldList = new List<int>();
                for (int i = 0; i < originalFields.FieldCount; i++)
                {
                    // Only editable attribute fields are copied. The geometry field gets the
                    // default spatial reference, and every shape is projected to that reference
                    // below.
                    if (Util.IsEditableField(originalFields.get_Field(i)))
                        fieldList.Add(i);
                    else if (originalFields.get_Field(i).Type == esriFieldType.esriFieldTypeGeometry)
                    {
                        IFieldEdit fieldEdit = originalFields.get_Field(i) as IFieldEdit;
                        IGeometryDefEdit geomEdit = fieldEdit.GeometryDef as IGeometryDefEdit;
                        geomEdit.SpatialReference = spatialRef;
                    }
                }
                var newFeatureClass = Util.CreateWashModelFeatureClass(myLayerTypeName, originalFields);
                ISpatialFilter filter = new SpatialFilter();
                filter.SpatialRel = esriSpatialRelEnum.esriSpatialRelIntersects;
                // Only features that intersect the grid's area of interest are copied, and the
                // progress range counts just those features.
                filter.Geometry = WashGUI.ActiveModel.TheWashGrid.MapLayer.AreaOfInterest;

                dialog.MaxRange = originalClass.FeatureCount(filter);
                originalCursor = originalClass.Search(filter, false);
                newCursor = newFeatureClass.Insert(true);
                IFeature originalFeature;
                originalFeature = originalCursor.NextFeature();
                // A single buffer is reused for every feature, so each copied field is overwritten
                // on every pass.
                IFeatureBuffer buffer = newFeatureClass.CreateFeatureBuffer();
                List<int> fieldMap = new List<int>();
                for (int i = 0; i < fieldList.Count; i++)
                {
                    // Source fields that are missing or read-only in the new class are removed
                    // from fieldList, keeping fieldList[i] and fieldMap[i] as matching source and
                    // target indexes. i is stepped back after each removal so that no entry is
                    // skipped.
                    int myIndex = buffer.Fields.FindField(originalFields.get_Field(fieldList[i]).Name);
                    if (myIndex < 0)
                    {
                        fieldList.RemoveAt(i);
                        i--;
                    }
                    else
                    {
                        if (!buffer.Fields.get_Field(myIndex).Editable)
                        {
                            fieldList.RemoveAt(i);
                            i--;
                        }
                        else
                        {
                            fieldMap.Add(myIndex);
                        }
                    }
                }
                int loc = 0;
                IGeometry geom;
                while (originalFeature != null)
                {
                    dialog.Position = loc++;
                    for (int i = 0; i < fieldList.Count; i++)
                    {
                        buffer.set_Value(fieldMap[i], originalFeature.get_Value(fieldList[i]));
                    }
                    geom = originalFeature.ShapeCopy;
                    // ShapeCopy is projected, so the source feature's geometry is left unchanged.
                    geom.Project(spatialRef);
                    buffer.Shape = geom;
                    newCursor.InsertFeature(buffer);
                    originalFeature = originalCursor.NextFeature();
                }
                // The insert cursor buffers its rows; Flush writes them and reports a failed insert.
                newCursor.Flush();
                RemoveFromMap();
                // The backing field is set directly because the setter ignores assignments once a
                // class is set. _MapLayer still refers to the old class.
                this._FeatureClass = newFeatureClass;
                this.classType = "WashModel";
                // After merging, the layer is read from the model database under its type name, so
                // it is saved as a WashModel layer.
                this.parent = WashGUI.mySettings.ModelMDBPath;
                this.source = myLayerTypeName;
                Trace.WriteLine("Merged the " + LayerTypeName + " layer into the WashModel geodatabase");
                Trace.Flush();
                return true;
            }
            catch (Exception exc)
            {
                Trace.WriteLine("Failed to Merge Layer Into WashModel");
                Trace.WriteLine(exc.ToString());
                Trace.Flush();
                return false;
            }
            finally
            {
                Util.ReleaseComObject(newCursor);
                Util.ReleaseComObject(originalCursor);
            }
        }

        /// <summary>
        /// Writes the settings of this Wash Layer to the project settings file.
        /// </summary>
        public void WriteToXML(XmlTextWriter xw)
        {
            xw.WriteStartElement(WashLayer.GetLayerName(this.LayerType));
            xw.WriteElementString("type", classType);
            // A parent that is the model folder or lies inside it is stored relative to the model, for
            // example "C:\Proj\Data" with model folder "C:\Proj" becomes "\Data". ReadFromXML
            // restores the path from the settings file's folder.
            string folder = WashGUI.ActiveModel.ModelFolder;
            bool inside = parent == folder || parent.StartsWith(folder + @"\") || parent.StartsWith(folder + "/");
            xw.WriteElementString("parent", inside ? @"\" + parent.Substring(folder.Length).TrimStart('\\', '/') : parent);
            xw.WriteElementString("source", source);
            DataFields.WriteToXML(xw);
            xw.WriteEndElement();
        }
        /// <summary>
        /// Attempts to Read in a WasLayer from an XML reader
        /// </summary>
        /// <returns>The WashLayer or null, if one did not exist.</returns>
        public static WashLayer ReadFromXML(System.Xml.XmlReader xr)
        {
            try
            {
                if (!xr.IsStartElement())
                {
                    return null;
                }
                // The element name gives the layer type; an unknown name throws, and the catch
                // below turns that into null.
                WashLayerType layerType = GetLayerType(xr.LocalName);
                xr.ReadStartElement();
                String clsType = xr.ReadElementString("type");
                String myParent = xr.ReadElementString("parent");
                String mySource = xr.ReadElementString("source");
                // A leading backslash marks a path stored relative to the settings file's folder.
                if (myParent.StartsWith(@"\"))
                {
                    Uri uri = new Uri(xr.BaseURI);
                    myParent = Path.GetDirectoryName(uri.LocalPath) + myParent;
                }
                if (clsType == "Shapefile")
                {
                    if (!mySource.ToLower().EndsWith(".shp"))
                        mySource += ".shp";
                    string myPath = Path.Combine(myParent, mySource);
                    if (!File.Exists(myPath))
                    {
                        if (TrivialLayers.Contains(layerType))
                        {
                            Trace.WriteLine("Skipping the " + WashLayer.GetLayerName(layerType) + " layer. Could not find: " + myPath);
                            return null;
                        }
                        else
                            WashGUI.MissingPaths.Add(myPath);
                    }
                }
                else
                {
                    // For non-shapefile layers, parent is the database file, so its existence is
                    // checked directly.
                    if (!File.Exists(myParent))
                    {
                        // A missing seed database is replaced by the fixed seed location when that
                        // file exists.
                        if (myParent.EndsWith(@"\SeedTables.mdb") && File.Exists(@"C:\WashGUI_Seed\SeedTables.mdb"))
                        {
                            myParent = @"C:\WashGUI_Seed\SeedTables.mdb";
                        }
                        else
                        {
                            if (TrivialLayers.Contains(layerType))
                            {
                                Trace.WriteLine("Skipping the " + WashLayer.GetLayerName(layerType) + " layer. Could not find: " + myParent);
                                return null;
                            }
                            else
                                WashGUI.MissingPaths.Add(myParent);
                        }
                    }
                }
                var dataFields = new FieldNameCollection();
                dataFields.ReadFromXML(xr);
                return new WashLayer(layerType, clsType, myParent, mySource, dataFields);
            }
            catch
            {
                // Any read error, including an unknown layer name or a missing element, returns
                // null instead of failing the whole load.
                return null;
            }
            finally
            {
                // The reader is closed in every case, so each call consumes its reader and it
                // cannot be reused for a following element.
                xr.Close();
            }
        }

        /// <summary>
        /// Returns the String representation for the Washington Layer Type
        /// </summary>
        public static string GetLayerName(WashLayerType type)
        {
            try
            {
                switch (type)
                {
                    case WashLayerType.FlowLines:
                        return "FlowLines";
                    case WashLayerType.Reaches:
                        return "Reaches";
                    case WashLayerType.ReachEndPoints:
                        return "ReachEndPoints";
                    case WashLayerType.Canals:
                        return "Canals";
                    case WashLayerType.Structures:
                        return "Structures";
                    case WashLayerType.Connections:
                        return "Connections";
                    case WashLayerType.Reservoirs:
                        return "Reservoirs";
                    case WashLayerType.SoilTypes:
                        return "SoilTypes";
                    case WashLayerType.LandUses:
                        return "LandUses";
                    case WashLayerType.Basins:
                        return "Basins";
                    case WashLayerType.Elevations:
                        return "Elevations";
                    case WashLayerType.Rainfall:
                        return "Rainfall";
                    case WashLayerType.OutputPolygons:
                        return "OutputPolygons";
                    default:
                        // Unknown types give null, which the XML writer cannot use as an element
                        // name.
                        return null;
                }
            }
            catch (Exception exc)
            {
                Trace.WriteLine("Error in WashLayer.GetLayerName: " + WashGUI.GetError(exc));
                Trace.WriteLine(exc.StackTrace);
                Trace.Flush();
                throw; 
            }
        }
        /// <summary>
        /// Returns the WashLayerType for the given String value
        /// </summary>
        public static WashLayerType GetLayerType(String layerName)
        {
            if (layerName == "FlowLines")
                return WashLayerType.FlowLines;
            else if (layerName == "Reaches")
                return WashLayerType.Reaches;
            else if (layerName == "ReachEndPoints")
                return WashLayerType.ReachEndPoints;
            else if (layerName == "Canals")
                return WashLayerType.Canals;
            else if (layerName == "Structures")
                return WashLayerType.Structures;
            else if (layerName == "Connections")
                return WashLayerType.Connections;
            else if (layerName == "Reservoirs")
                return WashLayerType.Reservoirs;
            else if (layerName == "SoilTypes")
                return WashLayerType.SoilTypes;
            else if (layerName == "LandUses")
                return WashLayerType.LandUses;
            else if (layerName == "Basins")
                return WashLayerType.Basins;
            else if (layerName == "Elevations")
                return WashLayerType.Elevations;
            else if (layerName == "Rainfall")
                return WashLayerType.Rainfall;
            else if (layerName == "OutputPolygons")
                return WashLayerType.OutputPolygons;
            else
            {
                Trace.WriteLine("Error in WashLayer.GetLayerType: The layer name provided is not valid: " + layerName);
                Trace.Flush();
                throw new ArgumentException("The layer name provided is not valid: " + layerName);
            }
        }

        /// <summary>
        /// Returns the column in the washgrid table whether or not a shape is located in this location
        /// </summary>
        public static string GetHasFeatureColumn(WashLayerType type)
        {
            // This names the grid table column that records whether a cell holds a feature of this
            // layer type. Types without such a column get an empty string.
            switch (type)
            {
                case WashLayerType.Basins:
                    return "Active";
                case WashLayerType.Canals:
                    return "HasCanal";
                case WashLayerType.Reaches:
                    return "HasReach";
                case WashLayerType.Reservoirs:
                    return "HasRes";
                case WashLayerType.ReachEndPoints:// No has column
                default:
                    return "";
            }
        }
    }
}
