// Stand-in for ArcObjects (ESRI.ArcGIS.Geodatabase): the data-access interfaces the add-in calls.
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Geodatabase
{
    public enum esriFieldType
    {
        esriFieldTypeSmallInteger = 0,
        esriFieldTypeInteger = 1,
        esriFieldTypeSingle = 2,
        esriFieldTypeDouble = 3,
        esriFieldTypeString = 4,
        esriFieldTypeDate = 5,
        esriFieldTypeOID = 6,
        esriFieldTypeGeometry = 7,
        esriFieldTypeBlob = 8,
        esriFieldTypeRaster = 9,
        esriFieldTypeGUID = 10,
        esriFieldTypeGlobalID = 11
    }

    public enum esriDatasetType
    {
        esriDTAny = 1,
        esriDTFeatureClass = 5,
        esriDTTable = 10
    }

    public enum esriFeatureType
    {
        esriFTSimple = 1
    }

    public enum esriSpatialRelEnum
    {
        esriSpatialRelUndefined = 0,
        esriSpatialRelIntersects = 1
    }

    public enum esriSelectionType
    {
        esriSelectionTypeIDSet = 1
    }

    public enum esriSelectionOption
    {
        esriSelectionOptionEmpty = 3
    }

    // Workspaces

    public interface IWorkspaceName : IName
    {
    }

    public interface IWorkspaceFactory
    {
        IWorkspace OpenFromFile(string fileName, int hWnd);
        bool ContainsWorkspace(string parentDirectory, IFileNames fileNames);
        bool IsWorkspace(string fileName);
        IWorkspaceName Create(string parentDirectory, string name, IPropertySet connectionProperties, int hWnd);
    }

    public interface IWorkspace
    {
        IEnumDataset get_Datasets(esriDatasetType datasetType);
    }

    public interface IWorkspace2
    {
        bool get_NameExists(esriDatasetType type, string name);
    }

    public interface IFeatureWorkspace
    {
        IFeatureClass OpenFeatureClass(string name);
        ITable OpenTable(string name);
        ITable CreateTable(string name, IFields fields, UID clsid, UID extClsid, string configKeyword);
        IFeatureClass CreateFeatureClass(string name, IFields fields, UID clsid, UID extClsid, esriFeatureType featureType, string shapeFieldName, string configKeyword);
    }

    public interface IEnumDataset
    {
        IDataset Next();
    }

    public interface IDataset
    {
        string Name { get; }
        bool CanDelete();
        void Delete();
    }

    public interface IGeoDataset
    {
        ISpatialReference SpatialReference { get; }
    }

    // Tables and feature classes

    public interface IClass
    {
        int FindField(string name);
        IFields Fields { get; }
        void AddIndex(IIndex index);
    }

    public interface ITable : IClass
    {
        ICursor Search(IQueryFilter queryFilter, bool recycling);
        IRow CreateRow();
        IRow GetRow(int oid);
        IRowBuffer CreateRowBuffer();
        void UpdateSearchedRows(IQueryFilter queryFilter, IRowBuffer buffer);
        void DeleteSearchedRows(IQueryFilter queryFilter);
        int RowCount(IQueryFilter queryFilter);
        ISelectionSet Select(IQueryFilter queryFilter, esriSelectionType selType, esriSelectionOption selOption, IWorkspace selectionContainer);
        ICursor Update(IQueryFilter queryFilter, bool recycling);
    }

    public interface IFeatureClass : IClass
    {
        string ShapeFieldName { get; }
        esriGeometryType ShapeType { get; }
        IFeatureCursor Search(IQueryFilter filter, bool recycling);
        int FeatureCount(IQueryFilter queryFilter);
        IFeature CreateFeature();
        IFeature GetFeature(int oid);
        IFeatureBuffer CreateFeatureBuffer();
        IFeatureCursor Insert(bool useBuffering);
        ISelectionSet Select(IQueryFilter queryFilter, esriSelectionType selType, esriSelectionOption selOption, IWorkspace selectionContainer);
    }

    // Rows and cursors

    public interface IRowBuffer
    {
        object get_Value(int index);
        void set_Value(int index, object value);
        IFields Fields { get; }
    }

    /// <summary>Gives IRow its indexed Value property (row.Value[i]), which C# cannot declare on an interface.</summary>
    public sealed class RowValues
    {
        private readonly IRowBuffer row;

        public RowValues(IRowBuffer row)
        {
            this.row = row;
        }

        public object this[int index]
        {
            get { return row.get_Value(index); }
            set { row.set_Value(index, value); }
        }
    }

    public interface IRow : IRowBuffer
    {
        void Store();
        void Delete();
        int OID { get; }
        ITable Table { get; }
        RowValues Value { get; }
    }

    public interface IFeature : IRow
    {
        IGeometry Shape { get; set; }
        IGeometry ShapeCopy { get; }
    }

    public interface IFeatureBuffer : IRowBuffer
    {
        IGeometry Shape { get; set; }
    }

    public interface ICursor
    {
        IRow NextRow();
    }

    public interface IFeatureCursor
    {
        IFeature NextFeature();
        object InsertFeature(IFeatureBuffer buffer);
        void Flush();
    }

    // Fields

    public interface IFields
    {
        int FieldCount { get; }
        IField get_Field(int index);
        int FindField(string name);
    }

    public interface IFieldsEdit : IFields
    {
        void AddField(IField field);
    }

    public interface IField
    {
        string Name { get; }
        esriFieldType Type { get; }
        int Length { get; }
        int Precision { get; }
        int Scale { get; }
        bool Editable { get; }
        object DefaultValue { get; }
        IGeometryDef GeometryDef { get; }
    }

    public interface IFieldEdit : IField
    {
        new string Name { get; set; }
        new esriFieldType Type { get; set; }
        new int Length { get; set; }
        new int Precision { get; set; }
        new int Scale { get; set; }
        new IGeometryDef GeometryDef { get; set; }
        string Name_2 { set; }
        esriFieldType Type_2 { set; }
        IGeometryDef GeometryDef_2 { set; }
        object DefaultValue_2 { set; }
    }

    public interface IGeometryDef
    {
        esriGeometryType GeometryType { get; }
        ISpatialReference SpatialReference { get; }
        bool HasZ { get; }
        bool HasM { get; }
    }

    public interface IGeometryDefEdit : IGeometryDef
    {
        new esriGeometryType GeometryType { get; set; }
        new ISpatialReference SpatialReference { get; set; }
        esriGeometryType GeometryType_2 { set; }
        ISpatialReference SpatialReference_2 { set; }
    }

    public interface IIndex
    {
        string Name { get; }
        IFields Fields { get; }
    }

    public interface IIndexEdit
    {
        IFields Fields_2 { set; }
        string Name_2 { set; }
    }

    // Queries and selections

    public interface IQueryFilter
    {
        string WhereClause { get; set; }
        string SubFields { get; set; }
    }

    public interface ISpatialFilter : IQueryFilter
    {
        IGeometry Geometry { get; set; }
        string GeometryField { get; set; }
        esriSpatialRelEnum SpatialRel { get; set; }
    }

    public interface IEnumIDs
    {
        int Next();
        void Reset();
    }

    public interface ISelectionSet
    {
        void Add(int oid);
        int Count { get; }
        IEnumIDs IDs { get; }
    }

    public interface ISelectionSet2 : ISelectionSet
    {
        void Update(IQueryFilter queryFilter, bool recycling, out ICursor cursor);
    }

    public interface IDataStatistics
    {
        string Field { get; set; }
        ICursor Cursor { get; set; }
        System.Collections.IEnumerator UniqueValues { get; }
        IStatisticsResults Statistics { get; }
    }
}
