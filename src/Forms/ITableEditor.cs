/*
 * Declares the query, field and value lookups that a table editor must supply, plus enums whose
 * explicit numbers fix each option's stored value.
 */
using System.Collections.Generic;

namespace WashGUI_ArcMap10.Forms
{
  public interface ITableEditor
    {
    int ValidateQuery(string where);

    FieldNameCollection GetFields(bool AllFields);

    /// <summary>
    /// Generic List&lt;T&gt; cannot be exported to COM, so this member is hidden from COM callers.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    List<string> GetValues(string field);
    }

  public enum TransportOption : byte
    {
    None=0,
    Basic=1,
    Advanced_Single=2,
    Advanced_Multiple=3,
    Toxic=4
    }

  public enum ConnectionType : int
    {
    InflowFromReach = 1,
    IrrigationReleaseToReach = 2,
    EmergencyReleaseToReach = 3,
    SeepageFlowToReach = 4,
    OutflowToReach = 5,
    DischargeToReservoir = 6
    }

  
}
