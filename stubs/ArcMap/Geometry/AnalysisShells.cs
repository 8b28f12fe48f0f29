// SHELL: replaced by the real stand-in classes (issue 3: statistics, feature geometry enumeration, field calculator).
using System;
using System.Collections;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;

namespace ESRI.ArcGIS.Geodatabase
{
    public class DataStatistics : IDataStatistics
    {
        public string Field { get; set; }
        public ICursor Cursor { get; set; }
        public IEnumerator UniqueValues { get { throw new NotImplementedException(); } }
        public IStatisticsResults Statistics { get { throw new NotImplementedException(); } }
    }

    public class EnumFeatureGeometryClass : IEnumGeometry
    {
        public void BindGeometrySource(IQueryFilter outputFilter, object source) { throw new NotImplementedException(); }
        public void Reset() { throw new NotImplementedException(); }
        public IGeometry Next() { throw new NotImplementedException(); }
    }
}

namespace ESRI.ArcGIS.GeoDatabaseUI
{
    public class CalculatorUIClass : ICalculatorUI2
    {
        public ITable Table { get; set; }
        public string Field { get; set; }
        public ISelectionSet SelectionSet { get; set; }
        public bool DoModal(int hWnd) { throw new NotImplementedException(); }
        public string Expression { get; set; }
        public string PreExpression { get; set; }
    }

    public class CalculatorClass : ICalculator
    {
        public ICursor Cursor { get; set; }
        public string Field { get; set; }
        public string PreExpression { get; set; }
        public string Expression { get; set; }
        public object Calculate() { throw new NotImplementedException(); }
    }
}
