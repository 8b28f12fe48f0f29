// Stand-in for ArcObjects (ESRI.ArcGIS.GeoDatabaseUI): the field calculator and its dialog.
using ESRI.ArcGIS.Geodatabase;

namespace ESRI.ArcGIS.GeoDatabaseUI
{
    public interface ICalculatorUI2
    {
        ITable Table { get; set; }
        string Field { get; set; }
        ISelectionSet SelectionSet { get; set; }
        bool DoModal(int hWnd);
        string Expression { get; set; }
        string PreExpression { get; set; }
    }

    public interface ICalculator
    {
        ICursor Cursor { get; set; }
        string Field { get; set; }
        string PreExpression { get; set; }
        string Expression { get; set; }
        object Calculate();
    }
}
