using System;
using System.Diagnostics;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace WashGUI_ArcMap10.LayersMenu
{
    /// <summary>
    /// Opens the reservoir and connection editor, first creating the Reservoirs and Connections
    /// feature classes in the model geodatabase when the model lacks them.
    /// </summary>
    public class ReservoirsCmd : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        public ReservoirsCmd()
        {
        }

        protected override void OnClick()
        {
            try
            {
                // Only one form may use the draw tool at a time.
                if (SimpleDrawTool.ActiveUser != null)
                {
                    MessageBox.Show("You can not edit the Reservoirs while the '" + SimpleDrawTool.ActiveUser.Text + "' form is in use.");
                    return;
                }

                if (!WashGUI.ActiveModel.Layers.Contains(WashLayerType.Reservoirs))
                    AddModelLayer(WashLayerType.Reservoirs, "Reservoirs", ReservoirFields());

                if (!WashGUI.ActiveModel.Layers.Contains(WashLayerType.Connections))
                    AddModelLayer(WashLayerType.Connections, "Connections", ConnectionFields());

                Forms.frmReservoirParameters f = new Forms.frmReservoirParameters();
                f.Show(WashGUI.ArcMapParent);
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in ReservoirsCmd", ex);
            }
        }

        protected override void OnUpdate()
        {
            Enabled = WashGUI.IsModelActive;
        }

        /// <summary>
        /// Creates the feature class in the model geodatabase and adds it to the model as a layer
        /// of that type, as ReachesCmd does for the reaches.
        /// </summary>
        internal static void AddModelLayer(WashLayerType type, string name, IFields fields)
        {
            IFeatureClass fc = Util.CreateWashModelFeatureClass(name, fields);
            WashGUI.ActiveModel.Layers.AddNewLayer(type, "WashModel", WashGUI.ActiveModel.ModelFolder + WashGUI.mySettings.ModelMDBPath, name, new FieldNameCollection()).FeatureClass = fc;
        }

        /// <summary>
        /// A Shape field of the given geometry type and an OID field, for a new model feature class.
        /// </summary>
        internal static IFieldsEdit ShapeFields(esriGeometryType geometryType)
        {
            IFieldsEdit fields = new FieldsClass();

            IFieldEdit shapeField = new FieldClass();
            shapeField.Name = "Shape";
            shapeField.Type = esriFieldType.esriFieldTypeGeometry;

            IGeometryDefEdit geometryDef = new GeometryDefClass();
            geometryDef.GeometryType_2 = geometryType;
            geometryDef.SpatialReference_2 = Util.DefaultSpatialReference;
            shapeField.GeometryDef_2 = geometryDef;

            fields.AddField(shapeField);
            fields.AddField(Util.CreateNewField("OID", esriFieldType.esriFieldTypeOID));
            return fields;
        }

        /// <summary>
        /// Reservoir polygons. frmReservoirParameters sets the fields before isCustom itself and
        /// copies the seed ReachData defaults into the fields after it (SetDefaults), so the
        /// parameters must stay after isCustom.
        /// </summary>
        private static IFields ReservoirFields()
        {
            try
            {
                IFieldsEdit fields = ShapeFields(esriGeometryType.esriGeometryPolygon);
                fields.AddField(Util.CreateNewField("RES_ID", esriFieldType.esriFieldTypeInteger));
                fields.AddField(Util.CreateNewField("ResName", esriFieldType.esriFieldTypeString, 50));
                fields.AddField(Util.CreateNewField("xCenter", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("yCenter", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("ResArea", esriFieldType.esriFieldTypeInteger));
                fields.AddField(Util.CreateNewField("isCustom", esriFieldType.esriFieldTypeString, 1));
                fields.AddField(Util.CreateNewField("botElev", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("conduct", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("OffSysName", esriFieldType.esriFieldTypeString, 50));
                fields.AddField(Util.CreateNewField("WeirElev", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("WeirWidth", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("WeirCoeff", esriFieldType.esriFieldTypeDouble));
                fields.AddField(Util.CreateNewField("WeirExp", esriFieldType.esriFieldTypeDouble));
                return fields;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Error in ReservoirsCmd.ReservoirFields: " + WashGUI.GetError(ex));
                Trace.WriteLine(ex.StackTrace);
                Trace.Flush();
                throw;
            }
        }

        /// <summary>
        /// Connection lines from a reservoir (RES_ID) to a reach segment (SEG_ID) or to another
        /// reservoir (RES_ID2), as frmReservoirParameters draws them.
        /// </summary>
        private static IFields ConnectionFields()
        {
            try
            {
                IFieldsEdit fields = ShapeFields(esriGeometryType.esriGeometryPolyline);
                fields.AddField(Util.CreateNewField("CONNECTION_ID", esriFieldType.esriFieldTypeInteger));
                fields.AddField(Util.CreateNewField("RES_ID", esriFieldType.esriFieldTypeInteger));
                fields.AddField(Util.CreateNewField("CONNECTION_TYPE_ID", esriFieldType.esriFieldTypeInteger));
                fields.AddField(Util.CreateNewField("CONNECTION_TYPE", esriFieldType.esriFieldTypeString, 50));
                fields.AddField(Util.CreateNewField("SEG_ID", esriFieldType.esriFieldTypeInteger));
                fields.AddField(Util.CreateNewField("RES_ID2", esriFieldType.esriFieldTypeInteger));
                return fields;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Error in ReservoirsCmd.ConnectionFields: " + WashGUI.GetError(ex));
                Trace.WriteLine(ex.StackTrace);
                Trace.Flush();
                throw;
            }
        }
    }
}
