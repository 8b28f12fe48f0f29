// Stand-in for ArcObjects: namespaces that the add-in imports but takes no type from.
namespace ESRI.ArcGIS.DataSourcesRaster { public class NamespacePlaceholder { } }
namespace ESRI.ArcGIS.GeoAnalyst { public class NamespacePlaceholder { } }
namespace ESRI.ArcGIS.SpatialAnalyst { public class NamespacePlaceholder { } }
namespace ESRI.ArcGIS.Geoprocessing { public class NamespacePlaceholder { } }
namespace ESRI.ArcGIS.ADF.CATIDs { public class NamespacePlaceholder { } }
namespace ESRI.ArcGIS.ADF.BaseClasses { public class NamespacePlaceholder { } }
