// Stand-in for ArcObjects (ESRI.ArcGIS.Display): the polygon and envelope drawing feedbacks (a rubber band on
// the map panel) and the cancel tracker.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using ArcMapHost;
using ESRI.ArcGIS.Geometry;
using NetTopologySuite.Geometries;

namespace ESRI.ArcGIS.Display
{
    /// <summary>The points of a feedback and the mouse position, drawn over the map panel as a polygon or a rectangle.</summary>
    internal class RubberBand : IMapOverlay
    {
        private readonly bool polygon;
        internal readonly List<IPoint> Points = new List<IPoint>();
        internal IPoint Current;
        internal IScreenDisplay Display;

        internal RubberBand(bool polygon)
        {
            this.polygon = polygon;
        }

        internal void Start(IPoint point)
        {
            Points.Clear();
            Points.Add(point);
            MoveTo(point);
        }

        internal void MoveTo(IPoint point)
        {
            Current = point;
            Show(true);
        }

        internal void Show(bool show)
        {
            var panel = Display as MapPanel;
            if (panel != null)
                panel.ShowOverlay(this, show);
        }

        void IMapOverlay.Draw(Graphics graphics, MapPanel panel)
        {
            if (Points.Count == 0 || Current == null)
                return;
            using (var pen = new Pen(Color.Black, 1) { DashStyle = DashStyle.Dash })
            {
                PointF current = panel.ToPixel(Current.X, Current.Y);
                if (polygon)
                {
                    var pixels = new List<PointF>();
                    foreach (IPoint point in Points)
                        pixels.Add(panel.ToPixel(point.X, point.Y));
                    pixels.Add(current);
                    pixels.Add(pixels[0]);
                    graphics.DrawLines(pen, pixels.ToArray());
                }
                else
                {
                    PointF start = panel.ToPixel(Points[0].X, Points[0].Y);
                    graphics.DrawRectangle(pen, Math.Min(start.X, current.X), Math.Min(start.Y, current.Y),
                        Math.Abs(start.X - current.X), Math.Abs(start.Y - current.Y));
                }
            }
        }
    }

    public class NewPolygonFeedback : INewPolygonFeedback
    {
        private readonly RubberBand band = new RubberBand(true);

        public IScreenDisplay Display
        {
            get { return band.Display; }
            set { band.Display = value; }
        }

        public void Start(IPoint point)
        {
            band.Start(point);
        }

        public void AddPoint(IPoint point)
        {
            band.Points.Add(point);
            band.MoveTo(point);
        }

        public void MoveTo(IPoint point)
        {
            band.MoveTo(point);
        }

        /// <summary>The map panel draws the rubber band at each repaint, so there is nothing to redraw here.</summary>
        public void Refresh(int hDC)
        {
        }

        /// <summary>The polygon of the points given (closed); empty with fewer than three. The feedback can be started again.</summary>
        public IPolygon Stop()
        {
            IPolygon polygon = new PolygonClass();
            List<IPoint> points = band.Points;
            if (points.Count >= 3)
            {
                var collection = (IPointCollection)polygon;
                foreach (IPoint point in points)
                {
                    object before = Type.Missing, after = Type.Missing;
                    collection.AddPoint(point, ref before, ref after);
                }
                polygon.SpatialReference = points[0].SpatialReference;
                polygon.Close();
            }
            points.Clear();
            band.Show(false);
            return polygon;
        }
    }

    public class NewEnvelopeFeedback : INewEnvelopeFeedback2
    {
        private readonly RubberBand band = new RubberBand(false);

        public IScreenDisplay Display
        {
            get { return band.Display; }
            set { band.Display = value; }
        }

        public void Start(IPoint point)
        {
            band.Start(point);
        }

        public void MoveTo(IPoint point)
        {
            band.MoveTo(point);
        }

        /// <summary>The map panel draws the rubber band at each repaint, so there is nothing to redraw here.</summary>
        public void Refresh(int hDC)
        {
        }

        /// <summary>The envelope from the start point to the last point moved to. The feedback can be started again.</summary>
        public IEnvelope Stop()
        {
            IPoint a = band.Points.Count > 0 ? band.Points[0] : band.Current;
            IPoint b = band.Current;
            band.Points.Clear();
            band.Show(false);
            return GeometryBridge.FromEnvelope(a == null ? null : new Envelope(a.X, b.X, a.Y, b.Y), a == null ? null : a.SpatialReference);
        }
    }

    public class CancelTrackerClass : CancelTracker
    {
        private bool cancelled;

        public bool Continue()
        {
            return !cancelled;
        }

        public void Cancel()
        {
            cancelled = true;
        }
    }
}
