// Stand-in for ArcObjects (ESRI.ArcGIS.Geometry): the bridge between the stand-in's geometry objects and
// NetTopologySuite, used by the other parts of the stand-in (storage, drawing, spatial filters).
using System;
using ESRI.ArcGIS.esriSystem;

namespace ESRI.ArcGIS.Geometry
{
    internal static class GeometryBridge
    {
        /// <summary>The NTS geometry of a stand-in geometry (an envelope gives its polygon); null gives null.</summary>
        internal static NetTopologySuite.Geometries.Geometry ToNts(IGeometry geometry)
        {
            throw new NotImplementedException();
        }

        /// <summary>A new stand-in geometry of the given type (point, polyline, polygon, envelope) holding g, with that spatial reference.</summary>
        internal static IGeometry FromNts(NetTopologySuite.Geometries.Geometry g, esriGeometryType type, ISpatialReference spatialReference)
        {
            throw new NotImplementedException();
        }

        /// <summary>The text that stores a spatial reference (also the content of a shapefile's .prj); null gives null.</summary>
        internal static string ToWkt(ISpatialReference spatialReference)
        {
            throw new NotImplementedException();
        }

        /// <summary>The spatial reference that ToWkt wrote, or that a shapefile's .prj holds; null or empty gives null.</summary>
        internal static ISpatialReference FromWkt(string wkt)
        {
            throw new NotImplementedException();
        }
    }
}
