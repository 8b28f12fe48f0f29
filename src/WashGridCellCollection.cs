/*
 * Holds a model's grid cells, each backed by a feature, and ties removal of a cell to deleting its
 * feature. Cells are loaded from a feature class by walking a cursor over all its features.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Diagnostics;

using ESRI.ArcGIS.Geodatabase;

namespace WashGUI_ArcMap10
{
    [ComVisible(false)]
    public class WashGridCellCollection : List<WashGridCell>
    {
        /// <summary>
        /// Hides List&lt;T&gt;.Remove rather than overriding it, so the feature is deleted only
        /// when the call is made through a WashGridCellCollection reference.
        /// </summary>
        public bool Remove(WashGridCell item)
        {
            item.GridCellShape.Delete();
            return base.Remove(item);
        }

        public void RemoveAt(int index)
        {
            // The cell is read first so its feature can be deleted before the index is removed.
            WashGridCell myGridCell = this[index];
            myGridCell.GridCellShape.Delete();
            base.RemoveAt(index);
        }

        public int RemoveAll(Predicate<WashGridCell> match)
        {
            return 0;
        }

        public void AddCellFromFeature(IFeature feature)
        {
            try
            {
                WashGridCell myCell = new WashGridCell();
                myCell.GridCellShape = feature;
                Add(myCell);
            }
            catch (Exception ex)
            {
                // Any failure is traced with its stack and rethrown to the caller.
                Trace.WriteLine("Error in WashGridCellCollection.AddCellFromFeature: " + WashGUI.GetError(ex));
                Trace.WriteLine(ex.StackTrace);
                Trace.Flush();
                throw;
            }
        }

        /// <summary>
        /// Add cells from a feature class.
        /// </summary>
        /// <param name="featureClass"></param>
        public void AddCellsFromFeatureClass(IFeatureClass featureClass)
        {
            try
            {
                // A null filter visits every feature; the cursor is non-recycling, so each cell
                // keeps its own feature object.
                IFeatureCursor myCursor = featureClass.Search(null, false);
                IFeature myRow = myCursor.NextFeature();

                while (myRow != null)
                {
                    this.AddCellFromFeature(myRow);
                    myRow = myCursor.NextFeature();
                }
                Util.ReleaseComObject(myCursor);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Error in WashGridCellCollection.AddCellsFromFeatureClass: " + WashGUI.GetError(ex));
                Trace.WriteLine(ex.StackTrace);
                Trace.Flush();
                throw;
            }
        }
    }
}
