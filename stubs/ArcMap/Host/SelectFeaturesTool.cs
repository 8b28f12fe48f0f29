// Stand-in for ArcMap 10: the built-in Select Features tool (esriArcMapUI.SelectFeaturesTool).
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Desktop.AddIns;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using NetTopologySuite.Geometries;

namespace ArcMapHost
{
    /// <summary>A click selects the features of the selectable, visible layers within a few pixels of it (a new selection per click).</summary>
    internal class SelectFeaturesTool : Tool
    {
        private const int Tolerance = 3;
        private readonly HostApplication application;

        internal SelectFeaturesTool(HostApplication application)
        {
            this.application = application;
        }

        protected override void OnActivate()
        {
            Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Only the small box around the click is searched and each layer's selection is replaced,
        /// unlike ArcMap's tool, which also selects by a dragged box and adds to the selection with
        /// Shift held.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs arg)
        {
            if (arg.Button != MouseButtons.Left)
                return;
            MapPanel panel = application.Panel;
            IPoint a = panel.ToMapPoint(arg.X - Tolerance, arg.Y + Tolerance);
            IPoint b = panel.ToMapPoint(arg.X + Tolerance, arg.Y - Tolerance);
            IGeometry area = GeometryBridge.FromEnvelope(new Envelope(a.X, b.X, a.Y, b.Y), application.Map.SpatialReference);

            HostMap map = application.Map;
            for (int i = 0; i < map.LayerCount; i++)
            {
                var layer = map.get_Layer(i) as IFeatureLayer;
                if (layer == null || !layer.Visible || !layer.Selectable || layer.FeatureClass == null)
                    continue;
                ISpatialFilter filter = new SpatialFilterClass();
                filter.Geometry = area;
                filter.GeometryField = layer.FeatureClass.ShapeFieldName;
                filter.SpatialRel = esriSpatialRelEnum.esriSpatialRelIntersects;
                // each new selection redraws the map (HostMap.AddLayer)
                ((IFeatureSelection)layer).SelectFeatures(filter, esriSelectionResultEnum.esriSelectionResultNew, false);
            }
        }
    }
}
