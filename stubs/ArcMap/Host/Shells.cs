// SHELL: replaced by the real stand-in classes (issues 2 and 5).
using System;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Catalog;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Carto
{
    public class FeatureLayerClass : IFeatureLayer, IGeoFeatureLayer, IFeatureSelection, IFeatureLayerSelectionEvents_Event
    {
        public string Name { get; set; }
        public bool Visible { get; set; }
        public IEnvelope AreaOfInterest { get { throw new NotImplementedException(); } }
        public IFeatureClass FeatureClass { get; set; }
        public bool Selectable { get; set; }
        public IFeatureRenderer Renderer { get; set; }
        public void Clear() { throw new NotImplementedException(); }
        public void Add(IFeature feature) { throw new NotImplementedException(); }
        public ISelectionSet SelectionSet { get; set; }
        public void SelectFeatures(IQueryFilter filter, esriSelectionResultEnum method, bool justOne) { throw new NotImplementedException(); }
        public event IFeatureLayerSelectionEvents_FeatureLayerSelectionChangedEventHandler FeatureLayerSelectionChanged;
    }
}

namespace ESRI.ArcGIS.Display
{
    public class NewPolygonFeedback : INewPolygonFeedback
    {
        public IScreenDisplay Display { get; set; }
        public void MoveTo(IPoint point) { throw new NotImplementedException(); }
        public void Refresh(int hDC) { throw new NotImplementedException(); }
        public void Start(IPoint point) { throw new NotImplementedException(); }
        public void AddPoint(IPoint point) { throw new NotImplementedException(); }
        public IPolygon Stop() { throw new NotImplementedException(); }
    }

    public class NewEnvelopeFeedback : INewEnvelopeFeedback2
    {
        public IScreenDisplay Display { get; set; }
        public void MoveTo(IPoint point) { throw new NotImplementedException(); }
        public void Refresh(int hDC) { throw new NotImplementedException(); }
        public void Start(IPoint point) { throw new NotImplementedException(); }
        public IEnvelope Stop() { throw new NotImplementedException(); }
    }

    public class CancelTrackerClass : CancelTracker
    {
        public bool Continue() { throw new NotImplementedException(); }
        public void Cancel() { throw new NotImplementedException(); }
    }
}

namespace ESRI.ArcGIS.Framework
{
    public class ProgressDialogFactoryClass
    {
        public IStepProgressor Create(ITrackCancel trackCancel, int hWnd) { throw new NotImplementedException(); }
    }
}

namespace ESRI.ArcGIS.Catalog
{
    public class GxFilterFeatureClassesClass : IGxObjectFilter
    {
    }

    public class GxLayerClass : IGxLayer, IGxFile
    {
        public ILayer Layer { get { throw new NotImplementedException(); } }
        public string Path { get; set; }
        public void Open() { throw new NotImplementedException(); }
    }
}

namespace ESRI.ArcGIS.CatalogUI
{
    public class GxDialogClass : GxDialog
    {
        public void AddFilter(ESRI.ArcGIS.Catalog.IGxObjectFilter filter, bool isDefault) { throw new NotImplementedException(); }
        public bool AllowMultiSelect { get; set; }
        public bool DoModalOpen(int parentWindow, out ESRI.ArcGIS.Catalog.IEnumGxObject selection) { throw new NotImplementedException(); }
    }
}
