// Stand-in for ArcObjects (ESRI.ArcGIS.CatalogUI): the browse dialog.
using ESRI.ArcGIS.Catalog;

namespace ESRI.ArcGIS.CatalogUI
{
    /// <summary>
    /// ArcObjects' IGxDialog also has Title and DoModalSave.
    /// </summary>
    public interface IGxDialog
    {
        void AddFilter(IGxObjectFilter filter, bool isDefault);
        bool AllowMultiSelect { get; set; }
        bool DoModalOpen(int parentWindow, out IEnumGxObject selection);
    }

    public interface GxDialog : IGxDialog
    {
    }
}
