// Stand-in for ArcObjects (ESRI.ArcGIS.ArcMapUI): the map document.
using ESRI.ArcGIS.Carto;

namespace ESRI.ArcGIS.ArcMapUI
{
    public interface IMxDocument
    {
        IMap FocusMap { get; }
        IActiveView ActiveView { get; }
        void AddLayer(ILayer layer);
        void UpdateContents();
    }
}
