/*
 * Reads and writes single attribute values on one grid cell feature by field name. A missing field
 * gives null on read and false on write; read errors are traced and rethrown, while write errors
 * are traced and turned into false.
 */
using System;
using ESRI.ArcGIS.Geodatabase;

namespace WashGUI_ArcMap10
{
    public class WashGridCell
    {
        public IFeature GridCellShape;

        public object GetValue(string fieldName)
        {
            try
            {
                int fldPos = GridCellShape.Fields.FindField(fieldName);
                // FindField returns -1 for an unknown name.
                if (fldPos < 0) return null;
                return GridCellShape.get_Value(fldPos);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("Error in WashGridCell.GetValue: " + WashGUI.GetError(ex));
                System.Diagnostics.Trace.WriteLine(ex.StackTrace);
                System.Diagnostics.Trace.Flush();
                throw;
            }
        }

        public bool SetValue(string fieldName, object value)
        {
            try
            {
                int fldPos = GridCellShape.Fields.FindField(fieldName);
                if (fldPos < 0)
                {
                    return false;
                }
                GridCellShape.set_Value(fldPos, value);
                // Store commits the change to the feature immediately, so each successful SetValue
                // is one write to the feature class.
                GridCellShape.Store();
                return true;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("Error setting value on GridCell: " + WashGUI.GetError(ex));
                System.Diagnostics.Trace.WriteLine(ex.StackTrace);
                System.Diagnostics.Trace.Flush();
                return false;
            }

        }
    }
}
