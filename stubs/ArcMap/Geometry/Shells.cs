// SHELL: replaced by the real stand-in classes (issue 4).
using System;
using ESRI.ArcGIS.esriSystem;

namespace ESRI.ArcGIS.Geometry
{
    public class PointClass : IPoint
    {
        public double X { get; set; }
        public double Y { get; set; }
        public esriGeometryType GeometryType { get { return esriGeometryType.esriGeometryPoint; } }
        public bool IsEmpty { get { throw new NotImplementedException(); } }
        public ISpatialReference SpatialReference { get; set; }
        public void Project(ISpatialReference sr) { throw new NotImplementedException(); }
    }

    public class PolygonClass : IPolygon, IPointCollection
    {
        public esriGeometryType GeometryType { get { return esriGeometryType.esriGeometryPolygon; } }
        public bool IsEmpty { get { throw new NotImplementedException(); } }
        public ISpatialReference SpatialReference { get; set; }
        public void Project(ISpatialReference sr) { throw new NotImplementedException(); }
        public void Close() { throw new NotImplementedException(); }
        public void AddPoint(IPoint inPoint, ref object before, ref object after) { throw new NotImplementedException(); }
        public int PointCount { get { throw new NotImplementedException(); } }
        public IPoint get_Point(int i) { throw new NotImplementedException(); }
    }

    public class PolylineClass : IPolyline, IPointCollection, IGeometryCollection, ITopologicalOperator
    {
        public esriGeometryType GeometryType { get { return esriGeometryType.esriGeometryPolyline; } }
        public bool IsEmpty { get { throw new NotImplementedException(); } }
        public ISpatialReference SpatialReference { get; set; }
        public void Project(ISpatialReference sr) { throw new NotImplementedException(); }
        public double Length { get { throw new NotImplementedException(); } }
        public IPoint FromPoint { get; set; }
        public IPoint ToPoint { get; set; }
        public void QueryPoint(esriSegmentExtension extension, double distanceAlongCurve, bool asRatio, IPoint outPoint) { throw new NotImplementedException(); }
        public void AddPoint(IPoint inPoint, ref object before, ref object after) { throw new NotImplementedException(); }
        public int PointCount { get { throw new NotImplementedException(); } }
        public IPoint get_Point(int i) { throw new NotImplementedException(); }
        public int GeometryCount { get { throw new NotImplementedException(); } }
        public IGeometry get_Geometry(int index) { throw new NotImplementedException(); }
        public void AddGeometry(IGeometry inGeometry, ref object before, ref object after) { throw new NotImplementedException(); }
        public IGeometry Intersect(IGeometry other, esriGeometryDimension resultDimension) { throw new NotImplementedException(); }
        public IGeometry Buffer(double distance) { throw new NotImplementedException(); }
        public void ConstructUnion(IEnumGeometry geometries) { throw new NotImplementedException(); }
        public void Simplify() { throw new NotImplementedException(); }
    }

    public class SpatialReferenceEnvironmentClass
    {
        public IProjectedCoordinateSystem CreateProjectedCoordinateSystem(int factoryCode) { throw new NotImplementedException(); }
    }
}
