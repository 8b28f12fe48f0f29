// Stand-in for ArcMap 10: the map document (IDocument, IMxDocument, ICommandBars), its focus map (IMap) and
// the map panel that draws it (IActiveView, IScreenDisplay, IDisplayTransformation) and passes mouse events to the current tool.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using NetTopologySuite.Geometries;

namespace ArcMapHost
{
    /// <summary>The map document: the focus map, its view and the command bars.</summary>
    internal class HostDocument : IDocument, IMxDocument, ICommandBars
    {
        private readonly HostApplication application;

        internal HostDocument(HostApplication application)
        {
            this.application = application;
        }

        public ICommandBars CommandBars
        {
            get { return this; }
        }

        /// <summary>The command with this id (a UID or a string): the add-in's commands and the select tool; null otherwise.</summary>
        public ICommandItem Find(object identifier, bool noRecurse, bool noCreate)
        {
            // noRecurse and noCreate change nothing in this stub, and only the add-in's commands
            // and the select tool can be found. In ArcMap, Find also returns the built-in
            // commands, and these flags keep the search to top-level bars and keep a command that
            // is not yet created from being created.
            var uid = identifier as UID;
            string id = Convert.ToString(uid != null ? uid.Value : identifier);
            CommandItem item;
            return id != null && application.Commands.TryGetValue(id, out item) ? item : null;
        }

        public IMap FocusMap
        {
            get { return application.Map; }
        }

        public IActiveView ActiveView
        {
            get { return application.Panel; }
        }

        public void AddLayer(ILayer layer)
        {
            application.Map.AddLayer(layer);
        }

        /// <summary>The stand-in has no table of contents to update.</summary>
        public void UpdateContents()
        {
        }
    }

    /// <summary>The focus map: its layers, index 0 on top.</summary>
    internal class HostMap : IMap
    {
        private readonly List<ILayer> layers = new List<ILayer>();
        internal MapPanel View;

        public int LayerCount
        {
            get { return layers.Count; }
        }

        public ILayer get_Layer(int index)
        {
            return layers[index];
        }

        /// <summary>Adds the layer on top; the first layer with a spatial reference gives the map its own.</summary>
        public void AddLayer(ILayer layer)
        {
            layers.Insert(0, layer);
            var featureLayer = layer as IFeatureLayer;
            var dataset = featureLayer == null ? null : featureLayer.FeatureClass as IGeoDataset;
            if (SpatialReference == null && dataset != null)
                SpatialReference = dataset.SpatialReference;
            var events = layer as IFeatureLayerSelectionEvents_Event;
            if (events != null)
                events.FeatureLayerSelectionChanged += View.Redraw;
            View.LayersChanged();
        }

        public void DeleteLayer(ILayer layer)
        {
            if (layers.Remove(layer))
            {
                var events = layer as IFeatureLayerSelectionEvents_Event;
                if (events != null)
                    events.FeatureLayerSelectionChanged -= View.Redraw;
            }
            View.LayersChanged();
        }

        public void ClearLayers()
        {
            foreach (ILayer layer in layers.ToArray())
                DeleteLayer(layer);
        }

        public ISpatialReference SpatialReference { get; set; }
    }

    /// <summary>Something drawn over the map, such as the rubber band of a drawing feedback.</summary>
    internal interface IMapOverlay
    {
        void Draw(Graphics graphics, MapPanel panel);
    }

    /// <summary>
    /// The map panel: draws the visible feature layers (bottom layer first, selected features highlighted) over the
    /// extent of all visible layers with a margin, and gives the current tool its mouse events in pixels.
    /// </summary>
    internal class MapPanel : Control, IActiveView, IScreenDisplay, IDisplayTransformation
    {
        private static readonly Color[] LayerColors =
        {
            Color.DarkGreen, Color.Blue, Color.SaddleBrown, Color.Purple, Color.DarkOrange, Color.Teal, Color.Firebrick, Color.Olive
        };

        private readonly HostApplication application;
        private Envelope extent;
        private double scale, offsetX, offsetY;
        private Bitmap picture;
        private IMapOverlay overlay;

        internal MapPanel(HostApplication application)
        {
            this.application = application;
            BackColor = Color.White;
            DoubleBuffered = true;
        }

        #region IActiveView, IScreenDisplay

        /// <summary>Redraws the map, over the extent of the layers as they are now.</summary>
        void IActiveView.Refresh()
        {
            // Dropping the extent makes the view refit to all visible layers. This differs from
            // ArcMap, where Refresh redraws at the current extent.
            LayersChanged();
            CommandItem tool = application.CurrentToolItem;
            if (tool != null)
                tool.Tool.Refresh(0);
        }

        public IScreenDisplay ScreenDisplay
        {
            get { return this; }
        }

        public IDisplayTransformation DisplayTransformation
        {
            get { return this; }
        }

        #endregion

        #region IDisplayTransformation (panel pixels, which also stand for points)

        public IPoint ToMapPoint(int x, int y)
        {
            Fit();
            IPoint point = new PointClass();
            point.X = extent.MinX + (x - offsetX) / scale;
            point.Y = extent.MaxY - (y - offsetY) / scale;
            point.SpatialReference = application.Map.SpatialReference;
            return point;
        }

        public double ToPoints(double mapDistance)
        {
            Fit();
            return mapDistance * scale;
        }

        public double FromPoints(double points)
        {
            Fit();
            return points / scale;
        }

        internal PointF ToPixel(double x, double y)
        {
            Fit();
            return new PointF((float)(offsetX + (x - extent.MinX) * scale), (float)(offsetY + (extent.MaxY - y) * scale));
        }

        internal ESRI.ArcGIS.Desktop.AddIns.Tool.MouseEventArgs MouseArgs(double x, double y)
        {
            PointF p = ToPixel(x, y);
            return new ESRI.ArcGIS.Desktop.AddIns.Tool.MouseEventArgs(MouseButtons.Left, false, (int)Math.Round(p.X), (int)Math.Round(p.Y));
        }

        /// <summary>Fits the extent (computed when the layers changed) into the panel, keeping its proportions.</summary>
        private void Fit()
        {
            if (extent == null)
                extent = LayersExtent();
            Size size = ClientSize.Width > 0 && ClientSize.Height > 0 ? ClientSize : new Size(800, 600);
            scale = Math.Min(size.Width / extent.Width, size.Height / extent.Height);
            offsetX = (size.Width - extent.Width * scale) / 2;
            offsetY = (size.Height - extent.Height * scale) / 2;
        }

        private Envelope LayersExtent()
        {
            var all = new Envelope();
            foreach (IFeatureLayer layer in VisibleLayers())
            {
                try
                {
                    Envelope e = FeatureLayerClass.ExtentOf(layer.FeatureClass);
                    if (e != null)
                        all.ExpandToInclude(e);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("ArcMap: no extent for layer " + layer.Name + ": " + ex.Message);
                }
            }
            if (all.IsNull)
                all = new Envelope(0, 100, 0, 100);
            double margin = Math.Max(all.Width, all.Height) * 0.05;
            all.ExpandBy(margin > 0 ? margin : 1);
            return all;
        }

        private IEnumerable<IFeatureLayer> VisibleLayers()
        {
            HostMap map = application.Map;
            for (int i = map.LayerCount - 1; i >= 0; i--)
            {
                var layer = map.get_Layer(i) as IFeatureLayer;
                if (layer != null && layer.Visible && layer.FeatureClass != null)
                    yield return layer;
            }
        }

        #endregion

        #region Drawing

        /// <summary>The layers changed: a new extent and a new picture.</summary>
        internal void LayersChanged()
        {
            extent = null;
            Redraw();
        }

        /// <summary>Draws the layers anew at the next paint (for instance when a selection changed).</summary>
        internal void Redraw()
        {
            if (picture != null)
                picture.Dispose();
            picture = null;
            Invalidate();
        }

        internal void ShowOverlay(IMapOverlay value, bool show)
        {
            if (show)
                overlay = value;
            else if (overlay == value)
                overlay = null;
            Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Redraw();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (ClientSize.Width < 1 || ClientSize.Height < 1)
                return;
            if (picture == null)
            {
                picture = new Bitmap(ClientSize.Width, ClientSize.Height);
                using (Graphics g = Graphics.FromImage(picture))
                {
                    g.Clear(BackColor);
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    int n = 0;
                    foreach (IFeatureLayer layer in VisibleLayers())
                        DrawLayer(g, layer, LayerColors[n++ % LayerColors.Length]);
                }
            }
            e.Graphics.DrawImageUnscaled(picture, 0, 0);
            if (overlay != null)
                overlay.Draw(e.Graphics, this);
        }

        private void DrawLayer(Graphics g, IFeatureLayer layer, Color color)
        {
            try
            {
                var featureLayer = layer as FeatureLayerClass;
                HashSet<int> selected = featureLayer != null ? featureLayer.SelectedIds() : new HashSet<int>();
                using (var pen = new Pen(color, 1))
                using (var selectedPen = new Pen(Color.Cyan, 3))
                using (var selectedFill = new SolidBrush(Color.FromArgb(80, Color.Cyan)))
                {
                    IFeatureCursor cursor = layer.FeatureClass.Search(null, false);
                    for (IFeature feature = cursor.NextFeature(); feature != null; feature = cursor.NextFeature())
                    {
                        bool isSelected = selected.Contains(feature.OID);
                        DrawGeometry(g, GeometryBridge.ToNts(feature.Shape), isSelected ? selectedPen : pen, isSelected ? selectedFill : null);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("ArcMap: could not draw layer " + layer.Name + ": " + ex.Message);
            }
        }

        private void DrawGeometry(Graphics g, NetTopologySuite.Geometries.Geometry geometry, Pen pen, Brush fill)
        {
            if (geometry == null || geometry.IsEmpty)
                return;
            if (geometry is GeometryCollection)
            {
                for (int i = 0; i < geometry.NumGeometries; i++)
                    DrawGeometry(g, geometry.GetGeometryN(i), pen, fill);
            }
            else if (geometry is Polygon)
            {
                var polygon = (Polygon)geometry;
                using (var path = new GraphicsPath(FillMode.Alternate))
                {
                    path.AddPolygon(Pixels(polygon.ExteriorRing.Coordinates));
                    foreach (LineString hole in polygon.InteriorRings)
                        path.AddPolygon(Pixels(hole.Coordinates));
                    if (fill != null)
                        g.FillPath(fill, path);
                    g.DrawPath(pen, path);
                }
            }
            else if (geometry is LineString)
            {
                PointF[] points = Pixels(geometry.Coordinates);
                if (points.Length > 1)
                    g.DrawLines(pen, points);
            }
            else if (geometry is NetTopologySuite.Geometries.Point)
            {
                PointF p = ToPixel(geometry.Coordinate.X, geometry.Coordinate.Y);
                g.FillRectangle(pen.Brush, p.X - 3, p.Y - 3, 6, 6);
            }
        }

        internal PointF[] Pixels(Coordinate[] coordinates)
        {
            var points = new PointF[coordinates.Length];
            for (int i = 0; i < coordinates.Length; i++)
                points[i] = ToPixel(coordinates[i].X, coordinates[i].Y);
            return points;
        }

        #endregion

        #region Mouse events for the current tool

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Clicks == 1)
                ToTool(tool => tool.MouseDown(Args(e)));
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            ToTool(tool => tool.MouseUp(Args(e)));
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            ToTool(tool => tool.MouseMove(Args(e)));
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            ToTool(tool => tool.DoubleClick());
        }

        private static ESRI.ArcGIS.Desktop.AddIns.Tool.MouseEventArgs Args(MouseEventArgs e)
        {
            return new ESRI.ArcGIS.Desktop.AddIns.Tool.MouseEventArgs(e.Button, (ModifierKeys & Keys.Shift) != 0, e.X, e.Y);
        }

        private void ToTool(Action<ESRI.ArcGIS.Desktop.AddIns.Tool> send)
        {
            CommandItem item = application.CurrentToolItem;
            if (item == null)
                return;
            try
            {
                send(item.Tool);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("ArcMap: the tool " + item.Id + " failed: " + ex);
                MessageBox.Show(this, ex.Message, "ArcMap", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion
    }
}
