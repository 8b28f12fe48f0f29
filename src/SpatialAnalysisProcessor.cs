using ESRI.ArcGIS.Controls;
using ESRI.ArcGIS.DataSourcesGDB;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
namespace WashGUI_ArcMap10
{
  /// <summary>
  /// Overlays every model grid cell with the features of one layer and writes the dominant values,
  /// areas or lengths back to the cell. Returns Canceled when the progress dialog is cancelled,
  /// Error after logging and showing a message on any failure, and OK otherwise.
  /// </summary>
  public static class SpatialAnalysisProcessor
  {
    #region Class Functions
    public static SpatialAnalysisResult ExecuteProcessing(WashLayerType layerType)
    {
      ITable aTable = null;
      try
      {
        // Reaches and reservoirs also write rows to an intersection table, so old rows are cleared
        // first; otherwise a rerun would leave duplicate rows for the same cells.
        if (layerType == WashLayerType.Reaches)
        {
          aTable = Util.GetWashModelTable(WashTable.ReachGrid);
          if (aTable != null)
          {
            // A null query filter deletes every row in the table.
            aTable.DeleteSearchedRows(null);
          }
        }
        else if (layerType == WashLayerType.Reservoirs)
        {
          // We are going to create a column called "AllRes", that will be used to determine
          // if a grid cell is entirely inside a reservoir.  We will reset that column.
          WashGUI.ActiveModel.TheWashGrid.SetAllValues("AllRes", "N");

          // Get the reference to the reservoir grid intersection table and delete all rows in that table.
          aTable = Util.GetWashModelTable(WashTable.ResGrid);
          if (aTable != null)
          {
            aTable.DeleteSearchedRows(null);
          }
        }

        // Create the Process layer dialog and show it
        ProgressDialogSimplified aProgessDialog = new ProgressDialogSimplified();
        aProgessDialog.Title = "Processing the " + WashLayer.GetLayerName(layerType) + " Layer";
        aProgessDialog.Message = "Creating the Process Layer (This can take a while)";
        aProgessDialog.Show();
        try
        {
          Trace.WriteLine(aProgessDialog.Title);
          // Get the reference to the feature class specified by the layertype parameter
          IFeatureClass aFClass = WashGUI.ActiveModel.Layers[layerType].FeatureClass;
          FieldNameCollection aFields = WashGUI.ActiveModel.Layers[layerType].DataFields;
          WashGridCellCollection aCells = WashGUI.ActiveModel.TheWashGrid.Cells;

          IArea aIArea = null;
          IPolyline IPolyLine = null;

          // One filter is reused for every cell; only its geometry changes inside the loop.
          ISpatialFilter aSpFilter = new SpatialFilterClass();
          aSpFilter.SpatialRel = esriSpatialRelEnum.esriSpatialRelIntersects;
          aSpFilter.GeometryField = aFClass.ShapeFieldName;

          // Get the "HasCan", "HasRes", "HasRd" field index in the WashModel Grid FeatureClass here
          int hasFeatureIndex = WashGUI.ActiveModel.TheWashGrid.FeatureClass.FindField(
              WashLayer.GetHasFeatureColumn(layerType));

          WashGridCell aCell;
          // i runs one ahead of a, so it counts the cells processed, including the current one,
          // for the progress bar and message.
          int i = 1;

          aProgessDialog.MaxRange = aCells.Count;
          for (int a = 0; a < aCells.Count; a++,i++)
          {
            aCell = aCells[a];
            aSpFilter.Geometry = aCell.GridCellShape.Shape;
            IFeatureCursor aFCursor = null;
            try
            {
              // The search uses a recycling cursor, so the feature it returns is reused by the
              // next NextFeature call and must not be kept across iterations.
              aFCursor = aFClass.Search(aSpFilter, true); // All features that intersect the grid cell
            }
            catch (Exception ex1)
            {
              Trace.WriteLine("Error while searching the output feature class: " + WashGUI.GetError(ex1));
              try
              {
                Trace.WriteLine("Count in output feature class: " + aFClass.FeatureCount(null));
              }
              catch (Exception ex2)
              {
                Trace.WriteLine("Couldn't get count from output feature class: " + ex2.Message);
              }
              try
              {
                Trace.WriteLine("Count from query in output feature class: " + aFClass.FeatureCount(aSpFilter));
              }
              catch (Exception ex2)
              {
                Trace.WriteLine("Couldn't get count from query from the output feature class: " + ex2.Message);
              }
              // The counts above are only written to the trace to help diagnose the failure; the
              // original exception is still rethrown to the outer handlers.
              throw;
            }
            IFeature aFeature = aFCursor.NextFeature();
            if (aFeature != null)
            {
              FieldValueAreaCollection fvaAreaCollection;
              fvaAreaCollection = new FieldValueAreaCollection();

              // If any feature intersects the grid cell, then the "HasCan", "HasRes", "HasRd" field is set to 'Y'
              if (hasFeatureIndex >= 0)
              {
                aCell.GridCellShape.set_Value(hasFeatureIndex, "Y");
                aCell.GridCellShape.Store();
              }

              // Store intesected areas for the features that intesect in the grid cell
              while (aFeature != null)
              {
                if (aFeature.Shape.GeometryType == esriGeometryType.esriGeometryPolygon)
                {
                  // Polygon features give an intersection area and line features give an
                  // intersection length. The branches below read aIArea or IPolyLine to match, so
                  // both variables carry over from earlier features and are not reset.
                  aIArea = (IArea)IntersectFeatures(
                          aCell.GridCellShape,
                          aFeature, esriGeometryDimension.esriGeometry2Dimension);
                }
                else if (aFeature.Shape.GeometryType == esriGeometryType.esriGeometryPolyline
                  || aFeature.Shape.GeometryType == esriGeometryType.esriGeometryLine)
                {
                  IPolyLine = (IPolyline)IntersectFeatures(
                          aCell.GridCellShape,
                          aFeature, esriGeometryDimension.esriGeometry1Dimension);
                }
                // Canals add all their lengths under one fixed key, so the cell's CAN_LENGTH comes
                // from whatever that collection holds under "Line" and "Length".
                if (layerType == WashLayerType.Canals)
                {
                  // We are not using the length field in canals.  We will just calculate the length ourselves.
                  fvaAreaCollection.Add("Line", "Length", IPolyLine.Length);
                }
                else if (layerType == WashLayerType.Basins)
                {
                  // If we are processing basins, we are going to keep track of the areas of all fields, not just the greatest value
                  for (int b = 0; b < aFields.Count; b++)
                  {
                    fvaAreaCollection.Add(aFields.GetKey(b),
                              aFeature.get_Value(aFeature.Fields.FindField(
                                  aFields[b])), aIArea.Area);
                  }
                }
                else if (layerType == WashLayerType.SoilTypes)
                {
                  string aSoilGroup;
                  aSoilGroup = aFeature.get_Value(aFeature.Fields.FindField(aFields[0])).ToString();
                  if (aSoilGroup.Equals("A", StringComparison.InvariantCultureIgnoreCase))
                  {
                    fvaAreaCollection.Add(aFields.GetKey(0), "A", aIArea.Area);
                  }
                  else if (aSoilGroup.Equals("B", StringComparison.InvariantCultureIgnoreCase))
                  {
                    fvaAreaCollection.Add(aFields.GetKey(0), "B", aIArea.Area);
                  }
                  else if (aSoilGroup.Equals("C", StringComparison.InvariantCultureIgnoreCase))
                  {
                    fvaAreaCollection.Add(aFields.GetKey(0), "C", aIArea.Area);
                  }
                  else if (aSoilGroup.Equals("D", StringComparison.InvariantCultureIgnoreCase))
                  {
                    fvaAreaCollection.Add(aFields.GetKey(0), "D", aIArea.Area);
                  }
                  else if (aSoilGroup.Equals("B/D", StringComparison.InvariantCultureIgnoreCase))
                  {
                    fvaAreaCollection.Add(aFields.GetKey(0), "B/D", aIArea.Area);
                  }
                  else if (aSoilGroup.Equals("C/D", StringComparison.InvariantCultureIgnoreCase))
                  {
                    fvaAreaCollection.Add(aFields.GetKey(0), "C/D", aIArea.Area);
                  }
                  else
                  {
                    // A group that is not one of the listed values is stored with a weight of 1
                    // instead of its area.
                    fvaAreaCollection.Add(aFields.GetKey(0), aSoilGroup, 1);
                  }
                }
                else if (layerType == WashLayerType.Reservoirs)
                {
                  // Store the area of the intersected reservoir.
                  fvaAreaCollection.Add("Reservoir", "Area", aIArea.Area);

                  // If the intersected area is equal to the area of the grid cell, then the reservoir
                  // is entirely within the grid cell and we cannot use the bounding table to calculate
                  // reservoir inflow.  We will store a column called "AllRes" to tell us if this grid
                  // overlaps the entire reservoir.

                  IArea aWashCellArea = (IArea)aCell.GridCellShape.Shape;
                  // Both areas are rounded to whole units before they are compared, so small
                  // floating-point differences still count as a full overlap. For example, 899.6
                  // and 900.4 both round to 900.
                  if (Math.Round(aWashCellArea.Area) == Math.Round(aIArea.Area))
                  {
                    // A cell fully covered by a reservoir gets no row in the intersection table;
                    // it is only marked with "AllRes".
                    fvaAreaCollection.Add("AllRes", "Y", aIArea.Area);
                  }
                  else
                  {
                    // Store the intersect area in the reservoir/grid intersect table
                    if (aTable != null)
                    {
                      IRow aResRow = aTable.CreateRow();
                      aResRow.set_Value(aResRow.Fields.FindField("RES_ID"),
                                aFeature.get_Value(aFeature.Fields.FindField("RES_ID")));
                      aResRow.set_Value(aResRow.Fields.FindField("Row_Col"), aCell.GetValue("Row_Col"));
                      aResRow.set_Value(aResRow.Fields.FindField("ISectArea"), aIArea.Area);
                      aResRow.Store();
                    }
                  }
                }
                else if (aFeature.Shape.GeometryType == esriGeometryType.esriGeometryPolyline)
                {
                  // Store the length of the Reach in the Canal/Reach intersect table
                  for (int b = 0; b < aFields.Count; b++)
                  {
                    fvaAreaCollection.Add(aFields.GetKey(b),
                              aFeature.get_Value(aFeature.Fields.FindField(
                                  aFields[b])), IPolyLine.Length);
                  }
                  // Other polyline layers only add to the value collection; only reaches write a
                  // row to the intersection table.
                  if (aTable != null && layerType == WashLayerType.Reaches)
                  {
                    IRow aReachRow = aTable.CreateRow();
                    aReachRow.set_Value(aReachRow.Fields.FindField("SEG_ID"),
                              aFeature.get_Value(aFeature.Fields.FindField("SEG_ID")));
                    aReachRow.set_Value(aReachRow.Fields.FindField("Row_Col"), aCell.GetValue("Row_Col"));
                    aReachRow.set_Value(aReachRow.Fields.FindField("ISectLength"), IPolyLine.Length);
                    aReachRow.Store();
                  }
                }
                else
                {
                  // We are processing LULEVEL3, LULEVEL2, or Elevation layer

                  // If we are processing(LU, Elev), we are going to keep track of the areas of all fields,
                  // not just the greatest value
                  for (int b = 0; b < aFields.Count; b++)
                  {
                    fvaAreaCollection.Add(aFields.GetKey(b),
                              aFeature.get_Value(aFeature.Fields.FindField(
                                  aFields[b])), aIArea.Area);
                  }
                }
                aFeature = aFCursor.NextFeature();
              }
              // Save the greatest intersected areas for the features that were intersected with the grid cell
              // Handle each layer type independently
              if (layerType == WashLayerType.LandUses)
              {
                // The LULEVEL1 field will get a value that is the first three digits of the land use code with zeroes filled in
                // The LULEVEL2 field will get the same value with only the first two digits stored
                // The LULEVEL3 field will get the same value with only the first digit stored
                // i.e. the land use code 3297 would result in the following values: 300, 330, 329

                string keyName = aFields.GetKey(0);
                // A land-use code outside 100–999 is scaled to three digits by its digit count.
                // For example, 35 has 2 digits and becomes 35 × 10^(3−2) = 350. A four-digit code
                // gives 10^−1, so 3297 becomes 329.7, which the cast cuts to 329.
                int aLandUse = Convert.ToInt32(fvaAreaCollection.GetGreatestValue(keyName));
                if (aLandUse < 100 || aLandUse > 999)
                {
                  int aLength = Convert.ToString(aLandUse).Length;
                  aLandUse = (int)(aLandUse * Math.Pow(10, (3 - aLength)));
                }

                    // Integer division truncates, so 329 gives LULEVEL1 = 300, LULEVEL2 = 320 and
                    // LULEVEL3 = 329.
                    aCell.SetValue("LULEVEL1", (aLandUse / 100) * 100);
                    aCell.SetValue("LULEVEL2", (aLandUse / 10) * 10);
                    aCell.SetValue("LULEVEL3", aLandUse);
              }
              else if (layerType == WashLayerType.Canals)
              {
                if (fvaAreaCollection.ContainsKey("Line"))
                {
                  aCell.SetValue("CAN_LENGTH", fvaAreaCollection["Line"]["Length"]);
                }
                else
                {
                  aCell.SetValue("CAN_LENGTH", 0);
                }
              }
              else if (layerType == WashLayerType.Reservoirs)
              {
                // Get the reservoir that has the greatest intesected area
                if (fvaAreaCollection.ContainsKey("Reservoir"))
                {
                  aCell.SetValue("ResArea", fvaAreaCollection["Reservoir"]["Area"]);
                  if (fvaAreaCollection.ContainsKey("AllRes"))
                  {
                    aCell.SetValue("AllRes", "Y");
                  }

                }
                else
                {
                  aCell.SetValue("ResArea", 0);
                }
              }
              else
              {
                for (int b = 0; b < aFields.Count; b++)
                {
                  aCell.SetValue(aFields.GetKey(b), fvaAreaCollection.GetGreatestValue(aFields.GetKey(b)));
                }
              }
            }
            else
            {
              // If this feature does not intersect the grid cell, then the "Has??" field is set to 'N'
              if (hasFeatureIndex > 0)
              {
                // When no feature intersects the cell, the Has flag is set to 'N' and the cell is
                // stored right away, as 'Y' is on the intersecting path.
                aCell.GridCellShape.set_Value(hasFeatureIndex, "N");
                aCell.GridCellShape.Store();

              }
            }
            // The cursor is released every iteration so that COM cursors do not pile up over a
            // large grid.
            Util.ReleaseComObject(aFCursor);


            // Increment the global process layer progress bar
            aProgessDialog.Position = i;
            aProgessDialog.Message = i.ToString() + " of " + aCells.Count.ToString() + " cells processed";

            // If the cancel button is clicked, then cancel
            if (aProgessDialog.isCanceled)
            {
              aProgessDialog.Hide();
              return SpatialAnalysisResult.Canceled;
            }
          }
          aProgessDialog.Hide();
        }
        catch (Exception ex1)
        {
          Trace.WriteLine("Error in SpatialAnalysisProcessor (Inner Block): " + WashGUI.GetError(ex1));
          Trace.WriteLine(ex1.StackTrace);
          Trace.Flush();
          aProgessDialog.Hide();
          throw;
        }
      }
      catch (Exception ex)
      {
        Trace.WriteLine("Error in SpatialAnalysisProcessor: " + WashGUI.GetError(ex));
        Trace.WriteLine(ex.StackTrace);
        Trace.Flush();
        MessageBox.Show("Process Failed");
        return SpatialAnalysisResult.Error;
      }
      // Only water layers affect the water symbology, so only they offer to recalculate it, and
      // only after a successful run.
      switch (layerType)
      {
        case WashLayerType.Reaches:
        case WashLayerType.Canals:
        case WashLayerType.Reservoirs:
          if (MessageBox.Show(
              "Would you like to update the Water Symbology to reflect the new values?",
              "Water Symbology needs to be updated",
              MessageBoxButtons.YesNo, MessageBoxIcon.Question,
              MessageBoxDefaultButton.Button1) == DialogResult.Yes)
          {
            WashGUI.ActiveModel.TheWashGrid.CalculateWaterSym();
          }
          break;
      }

      // If we successfully got through all the features, then return OK
      return SpatialAnalysisResult.OK;
    }
    #endregion

    /// <summary>
    /// Intersects two feature geometries together and returns the intersect geometry.
    /// </summary>
    /// <param name="feat1">The first feature</param>
    /// <param name="feat2">The second feature</param>
    /// <param name="dimension">Parameter defines the geometry output. If equal to esriGeometry2Dimension,
    /// then the polygon that is the intersected area is returned.  If equal to esriGeometry1Dimension,
    /// then the polyline that is the intersected length is returned.</param>
    public static IGeometry IntersectFeatures(IFeature feat1,
          IFeature feat2, esriGeometryDimension dimension)
    {
      // The intersection is computed in feat1's spatial reference.
      ESRI.ArcGIS.Geometry.ITopologicalOperator ITopoOper = (ITopologicalOperator)feat1.Shape;
      // Spatial references are matched by name only; when the names differ, a copy of feat2's
      // shape is projected so that the stored feature is not altered.
      if (feat1.Shape.SpatialReference.Name != feat2.Shape.SpatialReference.Name)
      {
        IGeometry Feat2ShapeCopy = feat2.ShapeCopy;
        //Make sure that the feature classes are in the same Projection
        Feat2ShapeCopy.Project(feat1.Shape.SpatialReference);
        return ITopoOper.Intersect(Feat2ShapeCopy, dimension);
      }
      else
      {
        return ITopoOper.Intersect(feat2.Shape, dimension);
      }
    }
  }
}
