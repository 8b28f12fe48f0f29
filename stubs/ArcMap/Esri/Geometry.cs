// Stand-in for ArcObjects (ESRI.ArcGIS.Geometry): the geometry interfaces the add-in calls.
using ESRI.ArcGIS.esriSystem;

namespace ESRI.ArcGIS.Geometry
{
    public enum esriGeometryType
    {
        esriGeometryNull = 0,
        esriGeometryPoint = 1,
        esriGeometryMultipoint = 2,
        esriGeometryPolyline = 3,
        esriGeometryPolygon = 4,
        esriGeometryEnvelope = 5,
        esriGeometryPath = 6,
        esriGeometryLine = 13,
        esriGeometryRing = 11
    }

    public enum esriGeometryDimension
    {
        esriGeometry0Dimension = 1,
        esriGeometry1Dimension = 2,
        esriGeometry2Dimension = 4
    }

    public enum esriSegmentExtension
    {
        esriNoExtension = 0
    }

    public interface ISpatialReference
    {
        string Name { get; }
        int FactoryCode { get; }
        void GetDomain(out double xMin, out double xMax, out double yMin, out double yMax);
        void SetDomain(double xMin, double xMax, double yMin, double yMax);
    }

    public interface IProjectedCoordinateSystem : ISpatialReference
    {
    }

    public interface IGeometry
    {
        esriGeometryType GeometryType { get; }
        bool IsEmpty { get; }
        ISpatialReference SpatialReference { get; set; }
        void Project(ISpatialReference newReferenceSystem);
    }

    public interface IPoint : IGeometry
    {
        double X { get; set; }
        double Y { get; set; }
    }

    public interface IEnvelope : IGeometry
    {
        double XMin { get; set; }
        double YMin { get; set; }
        double XMax { get; set; }
        double YMax { get; set; }
    }

    public interface ICurve : IGeometry
    {
        double Length { get; }
        IPoint FromPoint { get; set; }
        IPoint ToPoint { get; set; }
        void QueryPoint(esriSegmentExtension extension, double distanceAlongCurve, bool asRatio, IPoint outPoint);
    }

    public interface IPath : ICurve
    {
        void GetSubcurve(double fromDistance, double toDistance, bool asRatio, out ICurve outSubcurve);
    }

    public interface IPolyline : ICurve
    {
    }

    public interface IPolygon : IGeometry
    {
        void Close();
    }

    public interface IPointCollection
    {
        void AddPoint(IPoint inPoint, ref object before, ref object after);
        int PointCount { get; }
        IPoint get_Point(int i);
    }

    public interface IGeometryCollection
    {
        int GeometryCount { get; }
        IGeometry get_Geometry(int index);
        void AddGeometry(IGeometry inGeometry, ref object before, ref object after);
    }

    public interface IArea
    {
        double Area { get; }
        IPoint Centroid { get; }
    }

    public interface IEnumGeometry
    {
        void Reset();
        IGeometry Next();
    }

    public interface ITopologicalOperator
    {
        IGeometry Intersect(IGeometry other, esriGeometryDimension resultDimension);
        IGeometry Buffer(double distance);
        void ConstructUnion(IEnumGeometry geometries);
        void Simplify();
    }

    public interface ITopologicalOperator4 : ITopologicalOperator
    {
        bool IsKnownSimple { get; set; }
    }

    public interface IProximityOperator
    {
        double ReturnDistance(IGeometry other);
    }

    public interface IRelationalOperator
    {
        bool Disjoint(IGeometry other);
    }
}
