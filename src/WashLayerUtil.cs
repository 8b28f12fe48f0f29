/*
 * Shared enums for spatial analysis outcomes, model tables and layer kinds, plus the contract for
 * forms that use a simple drawing tool. WashTable members pick tables through
 * Util.GetWashModelTable, as the evaporation command does with ModelWide_Parameters. Implementers
 * of IUseSimpleDrawTool receive digitized shapes through AddShape and are told when the tool
 * becomes active or inactive.
 */
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Carto;
using System.Windows.Forms;
using ESRI.ArcGIS.Controls;

namespace WashGUI_ArcMap10
{
  public enum SpatialAnalysisResult
    {
    OK,
    Canceled,
    Error
    }

  public enum WashTable
    {
    CellData_1,
    CellData_2,
    ModelWide_Parameters,
    OutputControl,
    PointSource,
    ReachCrawler_Connected_Branches,
    ReachCrawler_Connected_Segments,
    ReachGrid,
    ResGrid,
    Structure_Culvert,
    Structure_Gate,
    Structure_Pump,
    Structure_Weir,
    Transport
    }
  
  public enum WashLayerType
    {
    FlowLines,
    Reaches,
    ReachEndPoints,
    Canals,
    Structures,
    Connections,
    Reservoirs,
    SoilTypes,
    LandUses,
    Basins,
    Elevations,
    Rainfall,
    OutputPolygons
    }

  
  public interface IUseSimpleDrawTool
    {
    string Text { get; }
    bool DigitizeEnabled { get; }
    void AddShape(ESRI.ArcGIS.Geometry.IGeometry shape);
    ESRI.ArcGIS.Geometry.esriGeometryType SelectedGeometryType { get; }
    void DrawToolIsActiveChanged(bool IsActive);
    }


}
