// Stand-in for ArcObjects (ESRI.ArcGIS.Catalog): catalog items and layer files.
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.esriSystem;

namespace ESRI.ArcGIS.Catalog
{
    public interface IGxObject
    {
        IName InternalObjectName { get; }
        string Category { get; }
        IGxObject Parent { get; }
        string FullName { get; }
        string BaseName { get; }
        string Name { get; }
    }

    public interface IEnumGxObject
    {
        void Reset();
        IGxObject Next();
    }

    /// <summary>
    /// Empty here; ArcObjects' IGxObjectFilter has CanDisplayObject and CanChooseObject.
    /// </summary>
    public interface IGxObjectFilter
    {
    }

    public interface IGxLayer
    {
        ILayer Layer { get; }
    }

    public interface IGxFile
    {
        string Path { get; set; }
        void Open();
    }
}
