// Stand-in for ArcObjects (ESRI.ArcGIS.Carto): the feature layer, with its selection.
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using NetTopologySuite.Geometries;

namespace ESRI.ArcGIS.Carto
{
    public class FeatureLayerClass : IFeatureLayer, IGeoFeatureLayer, IFeatureSelection, IFeatureLayerSelectionEvents_Event
    {
        private IFeatureClass featureClass;
        private ISelectionSet selection;

        public string Name { get; set; }
        public bool Visible { get; set; } = true;
        public bool Selectable { get; set; } = true;
        public IFeatureRenderer Renderer { get; set; }

        public IFeatureClass FeatureClass
        {
            get { return featureClass; }
            set
            {
                featureClass = value;
                selection = null;
            }
        }

        /// <summary>The extent of the class's features, with the class's spatial reference.</summary>
        public IEnvelope AreaOfInterest
        {
            get
            {
                var dataset = featureClass as IGeoDataset;
                return GeometryBridge.FromEnvelope(ExtentOf(featureClass), dataset == null ? null : dataset.SpatialReference);
            }
        }

        /// <summary>The extent of the features of a class, or null when it has none.</summary>
        internal static Envelope ExtentOf(IFeatureClass featureClass)
        {
            Envelope extent = null;
            IFeatureCursor cursor = featureClass.Search(null, false);
            for (IFeature feature = cursor.NextFeature(); feature != null; feature = cursor.NextFeature())
            {
                var shape = GeometryBridge.ToNts(feature.Shape);
                if (shape == null || shape.IsEmpty)
                    continue;
                if (extent == null)
                    extent = new Envelope(shape.EnvelopeInternal);
                else
                    extent.ExpandToInclude(shape.EnvelopeInternal);
            }
            return extent;
        }

        #region Selection

        public event IFeatureLayerSelectionEvents_FeatureLayerSelectionChangedEventHandler FeatureLayerSelectionChanged;

        /// <summary>The selected features (an empty set at first); setting it replaces the selection.</summary>
        public ISelectionSet SelectionSet
        {
            get
            {
                if (selection == null && featureClass != null)
                    selection = NewSet();
                return selection;
            }
            set
            {
                selection = value;
                OnSelectionChanged();
            }
        }

        public void Clear()
        {
            SelectionSet = NewSet();
        }

        public void Add(IFeature feature)
        {
            SelectionSet.Add(feature.OID);
            OnSelectionChanged();
        }

        /// <summary>Selects the features the filter finds (all for a null filter): a new selection, added to it, or kept where both agree.</summary>
        public void SelectFeatures(IQueryFilter filter, esriSelectionResultEnum method, bool justOne)
        {
            var found = new List<int>();
            IFeatureCursor cursor = featureClass.Search(filter, false);
            for (IFeature feature = cursor.NextFeature(); feature != null; feature = cursor.NextFeature())
            {
                found.Add(feature.OID);
                if (justOne)
                    break;
            }
            // Only New, Add and And are handled, so Subtract and XOR give a new selection of the
            // found features in this stub, unlike ArcObjects, where Subtract removes them from the
            // current selection and XOR toggles them.
            HashSet<int> old = SelectedIds();
            if (method == esriSelectionResultEnum.esriSelectionResultAdd)
                found.AddRange(old);
            else if (method == esriSelectionResultEnum.esriSelectionResultAnd)
                found.RemoveAll(oid => !old.Contains(oid));

            ISelectionSet set = NewSet();
            foreach (int oid in found)
                set.Add(oid);
            SelectionSet = set;
        }

        /// <summary>The OIDs of the selected features.</summary>
        internal HashSet<int> SelectedIds()
        {
            var ids = new HashSet<int>();
            if (selection == null)
                return ids;
            IEnumIDs e = selection.IDs;
            e.Reset();
            for (int oid = e.Next(); oid != -1; oid = e.Next())
                ids.Add(oid);
            return ids;
        }

        private ISelectionSet NewSet()
        {
            return ((ITable)featureClass).Select(null, esriSelectionType.esriSelectionTypeIDSet, esriSelectionOption.esriSelectionOptionEmpty, null);
        }

        private void OnSelectionChanged()
        {
            var handler = FeatureLayerSelectionChanged;
            if (handler != null)
                handler();
        }

        #endregion
    }
}
