// Stand-in for ArcObjects (ESRI.ArcGIS.Carto): layers, the map and its view.
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Carto
{
    public interface ILayer
    {
        string Name { get; set; }
        bool Visible { get; set; }
        IEnvelope AreaOfInterest { get; }
    }

    public interface IFeatureLayer : ILayer
    {
        IFeatureClass FeatureClass { get; set; }
        bool Selectable { get; set; }
    }

    public interface IFeatureRenderer
    {
    }

    public interface IGeoFeatureLayer
    {
        IFeatureRenderer Renderer { get; set; }
    }

    public enum esriSelectionResultEnum
    {
        esriSelectionResultNew,
        esriSelectionResultAdd,
        esriSelectionResultSubtract,
        esriSelectionResultAnd,
        esriSelectionResultXOR
    }

    public interface IFeatureSelection
    {
        void Clear();
        void Add(IFeature feature);
        ISelectionSet SelectionSet { get; set; }
        void SelectFeatures(IQueryFilter filter, esriSelectionResultEnum method, bool justOne);
    }

    public delegate void IFeatureLayerSelectionEvents_FeatureLayerSelectionChangedEventHandler();

    public interface IFeatureLayerSelectionEvents_Event
    {
        event IFeatureLayerSelectionEvents_FeatureLayerSelectionChangedEventHandler FeatureLayerSelectionChanged;
    }

    /// <summary>
    /// Only these members are declared; ArcObjects' IMap also has others, such as get_Layers and
    /// SelectFeature.
    /// </summary>
    public interface IMap
    {
        int LayerCount { get; }
        ILayer get_Layer(int index);
        void AddLayer(ILayer layer);
        void DeleteLayer(ILayer layer);
        void ClearLayers();
        ISpatialReference SpatialReference { get; set; }
    }

    public interface IActiveView
    {
        void Refresh();
        IScreenDisplay ScreenDisplay { get; }
    }
}
