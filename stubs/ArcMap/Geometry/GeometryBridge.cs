// Stand-in for ArcObjects (ESRI.ArcGIS.Geometry): the bridge between the stand-in's geometry objects and
// NetTopologySuite, used by the other parts of the stand-in (storage, drawing, spatial filters).
// A spatial reference is stored as WKT text: the text it was read from (a shapefile's .prj) when there is one,
// otherwise PROJCS["name",AUTHORITY["EPSG",code]] with only its name and factory code.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using ESRI.ArcGIS.esriSystem;

namespace ESRI.ArcGIS.Geometry
{
    internal static class GeometryBridge
    {
        /// <summary>The NTS geometry of a stand-in geometry (an envelope gives its polygon); null gives null.</summary>
        internal static NetTopologySuite.Geometries.Geometry ToNts(IGeometry geometry)
        {
            if (geometry == null)
                return null;
            GeometryClassBase g = geometry as GeometryClassBase;
            if (g == null)
                throw new ArgumentException("Not a stand-in geometry: " + geometry.GetType().Name);
            return g.Nts;
        }

        /// <summary>A new stand-in geometry of the given type (point, polyline, polygon, envelope) holding g, with that spatial reference.</summary>
        internal static IGeometry FromNts(NetTopologySuite.Geometries.Geometry g, esriGeometryType type, ISpatialReference spatialReference)
        {
            GeometryClassBase result;
            switch (type)
            {
                case esriGeometryType.esriGeometryPoint:
                    result = new PointClass();
                    break;
                case esriGeometryType.esriGeometryPolyline:
                case esriGeometryType.esriGeometryLine:
                    result = new PolylineClass();
                    break;
                case esriGeometryType.esriGeometryPolygon:
                    result = new PolygonClass();
                    break;
                case esriGeometryType.esriGeometryEnvelope:
                    result = new EnvelopeClass();
                    break;
                default:
                    throw new ArgumentException("FromNts: unsupported geometry type " + type);
            }
            if (g != null)
                result.SetNts(g);
            result.SpatialReference = spatialReference;
            return (IGeometry)result;
        }

        /// <summary>A stand-in envelope of e (null: an empty envelope), with that spatial reference.</summary>
        internal static IEnvelope FromEnvelope(NetTopologySuite.Geometries.Envelope e, ISpatialReference spatialReference)
        {
            var result = new EnvelopeClass { SpatialReference = spatialReference };
            if (e != null && !e.IsNull)
            {
                result.XMin = e.MinX;
                result.YMin = e.MinY;
                result.XMax = e.MaxX;
                result.YMax = e.MaxY;
            }
            return result;
        }

        /// <summary>The text that stores a spatial reference (also the content of a shapefile's .prj); null gives null.</summary>
        internal static string ToWkt(ISpatialReference spatialReference)
        {
            if (spatialReference == null)
                return null;
            SpatialReferenceClass own = spatialReference as SpatialReferenceClass;
            if (own != null && own.Wkt != null)
                return own.Wkt;
            string name = (spatialReference.Name ?? "").Replace("\"", "");
            if (spatialReference.FactoryCode == 0)
                return "PROJCS[\"" + name + "\"]";
            return "PROJCS[\"" + name + "\",AUTHORITY[\"EPSG\"," + spatialReference.FactoryCode + "]]";
        }

        /// <summary>The spatial reference that ToWkt wrote, or that a shapefile's .prj holds; null or empty gives null.</summary>
        internal static ISpatialReference FromWkt(string wkt)
        {
            if (string.IsNullOrWhiteSpace(wkt))
                return null;
            wkt = wkt.Trim();
            Match m = Regex.Match(wkt, "^(PROJCS|GEOGCS)\\s*\\[\\s*\"([^\"]*)\"", RegexOptions.IgnoreCase);
            string name = m.Success ? m.Groups[2].Value : "Unknown";
            int code = SpatialReferenceEnvironmentClass.Names.Where(n => n.Value == name).Select(n => n.Key).FirstOrDefault();
            if (code == 0)
            {
                // The last AUTHORITY is the one of the whole system (the inner ones belong to its parts).
                MatchCollection authorities = Regex.Matches(wkt, "AUTHORITY\\s*\\[\\s*\"EPSG\"\\s*,\\s*\"?(\\d+)\"?\\s*\\]", RegexOptions.IgnoreCase);
                if (authorities.Count > 0)
                    code = int.Parse(authorities[authorities.Count - 1].Groups[1].Value);
            }
            if (m.Success && m.Groups[1].Value.ToUpperInvariant() == "GEOGCS")
                return new SpatialReferenceClass(name, code, wkt);
            return new ProjectedCoordinateSystemClass(name, code, wkt);
        }
    }
}
