using System.Collections.Generic;

namespace WashGUI_ArcMap10
{
    /// <summary>
    /// Sums area per distinct value of each field, for example land use codes falling within one
    /// grid cell.
    /// </summary>
    class FieldValueAreaCollection : Dictionary<string, Dictionary<object, double>>
    {
        public void Add(string field, object value, double area)
        {
            // See if it exists
            Dictionary<object, double> valueAreaCol;
            if (this.TryGetValue(field, out valueAreaCol))
            {
                //Exists - see if value present
                double ar;
                // Repeated values add up: area 3 then 2 for the same code leaves 5.
                if (valueAreaCol.TryGetValue(value, out ar))
                {
                    //exists, add area
                    ar += area;
                    valueAreaCol[value] = ar;
                }
                else
                {
                    //does not exist, add it
                    valueAreaCol.Add(value, area);
                }
            }
            else
            {
                //it does not exist at all, add it
                valueAreaCol = new Dictionary<object, double>();
                valueAreaCol.Add(value, area);
                this.Add(field, valueAreaCol);
            }

        }

        //This should get the Land Use Value that has the greatest area in the grid cell
        public object GetGreatestValue(string fieldName)
        {
            Dictionary<object, double> valueAreaCol;
            if ((this.TryGetValue(fieldName, out valueAreaCol) == false)) { return null; }

            // Starting at 0 means values whose total area is zero or negative are never chosen;
            // with none positive the result is null.
            double gt = 0;
            object val = null;
            Dictionary<object, double>.Enumerator landValueAEnum = valueAreaCol.GetEnumerator();
            while (landValueAEnum.MoveNext())
            {
                // The strict comparison keeps the first value met on a tie, which depends on
                // dictionary enumeration order.
                if (landValueAEnum.Current.Value > gt)
                {
                    gt = landValueAEnum.Current.Value;
                    val = landValueAEnum.Current.Key;
                }
            }
            return val;
        }
    }
}
