// Stand-in for ArcObjects (ESRI.ArcGIS.Geometry): points, polylines, paths, polygons, envelopes and spatial
// references, computed with NetTopologySuite.
// Project(sr): between references with the same Name it changes nothing. With a null or a different reference
// nothing is reprojected either: the coordinates stay as they are and only the reference is set.
// Area is signed as in ArcObjects: a clockwise ring is positive, a counter-clockwise ring negative; polygons that
// come from NetTopologySuite (storage, Intersect, Buffer, union, Simplify) get clockwise shells and
// counter-clockwise holes.
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.esriSystem;
using NetTopologySuite.Geometries;
using NetTopologySuite.Geometries.Utilities;
using NetTopologySuite.LinearReferencing;
using NetTopologySuite.Operation.Linemerge;
using NetTopologySuite.Operation.Union;
using NtsGeometry = NetTopologySuite.Geometries.Geometry;
using NtsArea = NetTopologySuite.Algorithm.Area;
using NtsOrientation = NetTopologySuite.Algorithm.Orientation;

namespace ESRI.ArcGIS.Geometry
{
    /// <summary>What every stand-in geometry shares: its NTS shape, spatial reference and the operators.</summary>
    public abstract class GeometryClassBase
    {
        internal static readonly GeometryFactory Factory = new GeometryFactory();

        internal GeometryClassBase()
        {
        }

        public abstract esriGeometryType GeometryType { get; }

        /// <summary>The shape as an NTS geometry (never null; empty when there is no shape).</summary>
        internal abstract NtsGeometry Nts { get; }

        /// <summary>Replaces the shape with g (components of other dimensions are dropped).</summary>
        internal abstract void SetNts(NtsGeometry g);

        public ISpatialReference SpatialReference { get; set; }

        public bool IsEmpty
        {
            get { return Nts.IsEmpty; }
        }

        public void Project(ISpatialReference newReferenceSystem)
        {
            if (newReferenceSystem != null && SpatialReference != null && newReferenceSystem.Name == SpatialReference.Name)
                return;
            SpatialReference = newReferenceSystem;
        }

        // ITopologicalOperator

        public IGeometry Intersect(IGeometry other, esriGeometryDimension resultDimension)
        {
            NtsGeometry result = Nts.Intersection(GeometryBridge.ToNts(other));
            switch (resultDimension)
            {
                case esriGeometryDimension.esriGeometry2Dimension:
                    return GeometryBridge.FromNts(result, esriGeometryType.esriGeometryPolygon, SpatialReference);
                case esriGeometryDimension.esriGeometry1Dimension:
                    return GeometryBridge.FromNts(result, esriGeometryType.esriGeometryPolyline, SpatialReference);
                // An esriGeometry0Dimension (point) result throws here, unlike ArcObjects, where
                // Intersect also supports a 0-dimension result and returns a multipoint.
                default:
                    throw new ArgumentException("Intersect: unsupported result dimension " + resultDimension);
            }
        }

        public IGeometry Buffer(double distance)
        {
            // A zero buffer of a point or a line is the shape itself, so that a click finds what lies under it.
            if (distance == 0 && (GeometryType == esriGeometryType.esriGeometryPoint || GeometryType == esriGeometryType.esriGeometryPolyline))
                return GeometryBridge.FromNts(Nts, GeometryType, SpatialReference);
            return GeometryBridge.FromNts(Nts.Buffer(distance), esriGeometryType.esriGeometryPolygon, SpatialReference);
        }

        public void ConstructUnion(IEnumGeometry geometries)
        {
            List<NtsGeometry> all = new List<NtsGeometry>();
            if (!IsEmpty)
                all.Add(Nts);
            geometries.Reset();
            for (IGeometry g = geometries.Next(); g != null; g = geometries.Next())
                all.Add(GeometryBridge.ToNts(g));
            NtsGeometry union = UnaryUnionOp.Union(all) ?? Factory.CreateGeometryCollection();
            if (GeometryType == esriGeometryType.esriGeometryPolyline)
            {
                // The union is noded at every crossing; merging joins the pieces between junctions and ends.
                LineMerger merger = new LineMerger();
                merger.Add(union);
                union = Factory.BuildGeometry(merger.GetMergedLineStrings());
            }
            SetNts(union);
        }

        public void Simplify()
        {
            SetNts(GeometryFixer.Fix(Nts));
        }

        // ITopologicalOperator4
        public bool IsKnownSimple { get; set; }

        // IProximityOperator
        public double ReturnDistance(IGeometry other)
        {
            return Nts.Distance(GeometryBridge.ToNts(other));
        }

        // IRelationalOperator
        public bool Disjoint(IGeometry other)
        {
            return Nts.Disjoint(GeometryBridge.ToNts(other));
        }

        internal PointClass NewPoint(Coordinate c)
        {
            PointClass p = new PointClass();
            if (c != null)
            {
                p.X = c.X;
                p.Y = c.Y;
            }
            p.SpatialReference = SpatialReference;
            return p;
        }
    }

    public class PointClass : GeometryClassBase, IPoint, IProximityOperator, ITopologicalOperator, IRelationalOperator
    {
        public double X { get; set; } = double.NaN;
        public double Y { get; set; } = double.NaN;

        public override esriGeometryType GeometryType
        {
            get { return esriGeometryType.esriGeometryPoint; }
        }

        internal override NtsGeometry Nts
        {
            get { return double.IsNaN(X) || double.IsNaN(Y) ? Factory.CreatePoint() : Factory.CreatePoint(new Coordinate(X, Y)); }
        }

        internal override void SetNts(NtsGeometry g)
        {
            X = g.IsEmpty ? double.NaN : g.Coordinate.X;
            Y = g.IsEmpty ? double.NaN : g.Coordinate.Y;
        }
    }

    public class EnvelopeClass : GeometryClassBase, IEnvelope, IRelationalOperator
    {
        public double XMin { get; set; } = double.NaN;
        public double YMin { get; set; } = double.NaN;
        public double XMax { get; set; } = double.NaN;
        public double YMax { get; set; } = double.NaN;

        public override esriGeometryType GeometryType
        {
            get { return esriGeometryType.esriGeometryEnvelope; }
        }

        internal override NtsGeometry Nts
        {
            get
            {
                if (double.IsNaN(XMin) || double.IsNaN(YMin) || double.IsNaN(XMax) || double.IsNaN(YMax))
                    return Factory.CreatePolygon();
                return Factory.ToGeometry(new Envelope(XMin, XMax, YMin, YMax));
            }
        }

        internal override void SetNts(NtsGeometry g)
        {
            Envelope e = g.EnvelopeInternal;
            XMin = e.IsNull ? double.NaN : e.MinX;
            YMin = e.IsNull ? double.NaN : e.MinY;
            XMax = e.IsNull ? double.NaN : e.MaxX;
            YMax = e.IsNull ? double.NaN : e.MaxY;
        }
    }

    /// <summary>Polylines and paths: a list of parts, each a list of vertices.</summary>
    public abstract class CurveClassBase : GeometryClassBase
    {
        internal List<List<Coordinate>> Parts = new List<List<Coordinate>>();

        internal CurveClassBase()
        {
        }

        internal override NtsGeometry Nts
        {
            get
            {
                LineString[] lines = Parts.Where(p => p.Count >= 2).Select(p => Factory.CreateLineString(p.ToArray())).ToArray();
                if (lines.Length == 0)
                    return Factory.CreateLineString();
                if (lines.Length == 1)
                    return lines[0];
                return Factory.CreateMultiLineString(lines);
            }
        }

        internal override void SetNts(NtsGeometry g)
        {
            Parts = LinearComponentExtracter.GetLines(g).Where(l => !l.IsEmpty).Select(l => l.Coordinates.Select(c => c.Copy()).ToList()).ToList();
        }

        // ICurve

        public double Length
        {
            get { return Nts.Length; }
        }

        public IPoint FromPoint
        {
            get { return NewPoint(Parts.Count == 0 || Parts[0].Count == 0 ? null : Parts[0][0]); }
            set
            {
                // On a new curve, setting FromPoint and then ToPoint (or the other way round) makes a 2-point line.
                Coordinate c = new Coordinate(value.X, value.Y);
                if (Parts.Count == 0)
                    Parts.Add(new List<Coordinate>());
                if (Parts[0].Count < 2)
                    Parts[0].Insert(0, c);
                else
                    Parts[0][0] = c;
            }
        }

        public IPoint ToPoint
        {
            get
            {
                List<Coordinate> last = Parts.Count == 0 ? null : Parts[Parts.Count - 1];
                return NewPoint(last == null || last.Count == 0 ? null : last[last.Count - 1]);
            }
            set
            {
                Coordinate c = new Coordinate(value.X, value.Y);
                if (Parts.Count == 0)
                    Parts.Add(new List<Coordinate>());
                List<Coordinate> last = Parts[Parts.Count - 1];
                if (last.Count < 2)
                    last.Add(c);
                else
                    last[last.Count - 1] = c;
            }
        }

        public void QueryPoint(esriSegmentExtension extension, double distanceAlongCurve, bool asRatio, IPoint outPoint)
        {
            NtsGeometry line = Nts;
            double length = line.Length;
            // The extension argument is ignored and distances outside the curve are clamped to its
            // ends, whereas ArcObjects with esriExtendTangents places such a point on the extended
            // tangent beyond the end.
            double at = Math.Max(0, Math.Min(length, asRatio ? distanceAlongCurve * length : distanceAlongCurve));
            Coordinate c = line.IsEmpty ? new Coordinate(double.NaN, double.NaN) : new LengthIndexedLine(line).ExtractPoint(at);
            outPoint.X = c.X;
            outPoint.Y = c.Y;
            outPoint.SpatialReference = SpatialReference;
        }

        // IPointCollection

        public void AddPoint(IPoint inPoint, ref object before, ref object after)
        {
            if (Parts.Count == 0)
                Parts.Add(new List<Coordinate>());
            // The before and after arguments are ignored and the point always goes to the end of
            // the last part, unlike ArcObjects, where a given index inserts the point at that
            // position.
            Parts[Parts.Count - 1].Add(new Coordinate(inPoint.X, inPoint.Y));
        }

        public int PointCount
        {
            get { return Parts.Sum(p => p.Count); }
        }

        public IPoint get_Point(int i)
        {
            return NewPoint(Parts.SelectMany(p => p).ElementAt(i));
        }
    }

    public class PathClass : CurveClassBase, IPath
    {
        public override esriGeometryType GeometryType
        {
            get { return esriGeometryType.esriGeometryPath; }
        }

        public void GetSubcurve(double fromDistance, double toDistance, bool asRatio, out ICurve outSubcurve)
        {
            NtsGeometry line = Nts;
            double scale = asRatio ? line.Length : 1;
            PathClass sub = new PathClass();
            sub.SetNts(new LengthIndexedLine(line).ExtractLine(fromDistance * scale, toDistance * scale));
            sub.SpatialReference = SpatialReference;
            outSubcurve = sub;
        }
    }

    public class PolylineClass : CurveClassBase, IPolyline, IPointCollection, IGeometryCollection, ITopologicalOperator, IProximityOperator, IRelationalOperator
    {
        public override esriGeometryType GeometryType
        {
            get { return esriGeometryType.esriGeometryPolyline; }
        }

        // IGeometryCollection: the parts (paths)

        public int GeometryCount
        {
            get { return Parts.Count; }
        }

        public IGeometry get_Geometry(int index)
        {
            PathClass path = new PathClass();
            path.Parts.Add(new List<Coordinate>(Parts[index].Select(c => c.Copy())));
            path.SpatialReference = SpatialReference;
            return path;
        }

        public void AddGeometry(IGeometry inGeometry, ref object before, ref object after)
        {
            // The before and after arguments are ignored and the parts are always appended, unlike
            // ArcObjects, where a given index inserts the part at that position.
            CurveClassBase curve = inGeometry as CurveClassBase;
            if (curve != null)
                Parts.AddRange(curve.Parts.Select(p => p.Select(c => c.Copy()).ToList()));
            else
                Parts.AddRange(LinearComponentExtracter.GetLines(GeometryBridge.ToNts(inGeometry)).Select(l => l.Coordinates.Select(c => c.Copy()).ToList()));
        }
    }

    public class PolygonClass : GeometryClassBase, IPolygon, IPointCollection, IArea, ITopologicalOperator4, IProximityOperator, IRelationalOperator
    {
        // The shape, when it came from NTS; null while a ring is being built with AddPoint.
        private NtsGeometry shape = Factory.CreatePolygon();
        private List<Coordinate> ring;

        public override esriGeometryType GeometryType
        {
            get { return esriGeometryType.esriGeometryPolygon; }
        }

        internal override NtsGeometry Nts
        {
            get
            {
                if (ring == null)
                    return shape;
                List<Coordinate> closed = new List<Coordinate>(ring);
                if (closed.Count > 0 && !closed[0].Equals2D(closed[closed.Count - 1]))
                    closed.Add(closed[0].Copy());
                if (closed.Count < 4)
                    return Factory.CreatePolygon();
                return Factory.CreatePolygon(closed.ToArray());
            }
        }

        internal override void SetNts(NtsGeometry g)
        {
            ring = null;
            shape = Factory.BuildGeometry(PolygonExtracter.GetPolygons(g).Where(p => !p.IsEmpty).Select(p => (NtsGeometry)Orient((Polygon)p)).ToList());
            if (shape.IsEmpty)
                shape = Factory.CreatePolygon();
        }

        // The shell clockwise, the holes counter-clockwise.
        private static Polygon Orient(Polygon p)
        {
            return Factory.CreatePolygon(Ring(p.Shell, false), p.Holes.Select(h => Ring(h, true)).ToArray());
        }

        private static LinearRing Ring(LinearRing r, bool ccw)
        {
            Coordinate[] c = r.Coordinates.Select(x => x.Copy()).ToArray();
            if (NtsOrientation.IsCCW(c) != ccw)
                Array.Reverse(c);
            return Factory.CreateLinearRing(c);
        }

        public void Close()
        {
            if (ring != null && ring.Count > 0 && !ring[0].Equals2D(ring[ring.Count - 1]))
                ring.Add(ring[0].Copy());
        }

        // IPointCollection

        public void AddPoint(IPoint inPoint, ref object before, ref object after)
        {
            // The before and after arguments are ignored and the point is always appended to the
            // ring being built, unlike ArcObjects, where a given index inserts it at that
            // position.
            if (ring == null)
                ring = shape.Coordinates.Select(c => c.Copy()).ToList();
            ring.Add(new Coordinate(inPoint.X, inPoint.Y));
        }

        public int PointCount
        {
            get { return ring != null ? ring.Count : shape.NumPoints; }
        }

        public IPoint get_Point(int i)
        {
            return NewPoint(ring != null ? ring[i] : shape.Coordinates[i]);
        }

        // IArea

        public double Area
        {
            get
            {
                double area = 0;
                foreach (Polygon p in PolygonExtracter.GetPolygons(Nts))
                {
                    area += NtsArea.OfRingSigned(p.Shell.Coordinates);
                    foreach (LinearRing h in p.Holes)
                        area += NtsArea.OfRingSigned(h.Coordinates);
                }
                return area;
            }
        }

        public IPoint Centroid
        {
            get
            {
                Point c = Nts.Centroid;
                return NewPoint(c.IsEmpty ? null : c.Coordinate);
            }
        }
    }

    /// <summary>A spatial reference: a name, a factory code and an XY domain.</summary>
    internal class SpatialReferenceClass : ISpatialReference
    {
        private double[] domain = { -1e9, 1e9, -1e9, 1e9 };

        internal SpatialReferenceClass(string name, int factoryCode, string wkt)
        {
            Name = name;
            FactoryCode = factoryCode;
            Wkt = wkt;
        }

        public string Name { get; private set; }
        public int FactoryCode { get; private set; }

        /// <summary>The text this reference was read from (a .prj), null when it was created from a code.</summary>
        internal string Wkt { get; private set; }

        public void GetDomain(out double xMin, out double xMax, out double yMin, out double yMax)
        {
            xMin = domain[0];
            xMax = domain[1];
            yMin = domain[2];
            yMax = domain[3];
        }

        public void SetDomain(double xMin, double xMax, double yMin, double yMax)
        {
            domain = new[] { xMin, xMax, yMin, yMax };
        }
    }

    internal class ProjectedCoordinateSystemClass : SpatialReferenceClass, IProjectedCoordinateSystem
    {
        internal ProjectedCoordinateSystemClass(string name, int factoryCode, string wkt)
            : base(name, factoryCode, wkt)
        {
        }
    }

    public class SpatialReferenceEnvironmentClass
    {
        // The projected coordinate systems the add-in asks for by code.
        internal static readonly Dictionary<int, string> Names = new Dictionary<int, string>
        {
            { 2881, "NAD_1983_HARN_StatePlane_Florida_East_FIPS_0901_Feet" }
        };

        /// <summary>
        /// Only the codes listed in Names are known, and any other code throws; ArcObjects creates
        /// any predefined projected coordinate system from its factory code.
        /// </summary>
        public IProjectedCoordinateSystem CreateProjectedCoordinateSystem(int factoryCode)
        {
            string name;
            if (!Names.TryGetValue(factoryCode, out name))
                throw new ArgumentException("Unknown projected coordinate system code " + factoryCode);
            return new ProjectedCoordinateSystemClass(name, factoryCode, null);
        }
    }
}
