/*
 * Runs an ArcMap button that builds, shows, hides or deletes the reach network of the active
 * model. When a Reaches layer already exists, an action dialog offers three choices: toggle the
 * reach and end point layers, delete the reaches with their dependent tables and layers, or open
 * the flow analysis form. Otherwise the user picks a line feature class, may filter it by one
 * field value, and enters a segment length. The features are unioned and each resulting path is
 * cut into near-equal segments in a new Reaches feature class, seeded by SetDefaults with the
 * ReachFields schema. A second pass searches each segment's two end points against the other
 * segments to fill the connected-segments and connected-branches tables and an EndPointFields
 * feature class of dangling ends, after which both layers are registered, mapped and passed to
 * spatial processing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ESRI.ArcGIS.Catalog;
using ESRI.ArcGIS.CatalogUI;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.DataSourcesFile;
using ESRI.ArcGIS.DataSourcesGDB;
using ESRI.ArcGIS.DataSourcesRaster;
using ESRI.ArcGIS.GeoAnalyst;
using ESRI.ArcGIS.Framework;

using WashGUI_ArcMap10.Forms;

namespace WashGUI_ArcMap10.LayersMenu
{
   /// <summary>
   /// Holds no state of its own; everything it reads or changes lives on WashGUI.ActiveModel, its
   /// layer collection and the model database tables.
   /// </summary>
   public class ReachesCmd : ESRI.ArcGIS.Desktop.AddIns.Button
   {
      public ReachesCmd()
      {
      }

      /// <summary>
      /// Branches on whether the model already has a Reaches layer; any exception that escapes
      /// either branch is passed to Util.ReportException instead of reaching ArcMap.
      /// </summary>
      protected override void OnClick()
      {
         try
         {
            if (WashGUI.ActiveModel.Layers.Contains(WashLayerType.Reaches))
            {
               // If they already have reaches, ask if they want to delete or view fields of existing reaches

               frmLayerActions ActionForm = new frmLayerActions();
               // The third button is reused for flow analysis; the Retry case below is the one
               // that opens that form.
               ActionForm.btn3.Visible = true;
               ActionForm.btn3.Text = "Flow Analysis";

               switch (ActionForm.ShowDialog())
               {
                  case DialogResult.OK: // Toggle Visibility
                     // Visibility is judged from the end point layer alone, and both layers are
                     // then removed or added together, so they end up in the same state even if
                     // they differed before.
                     if (WashGUI.ActiveModel.Layers[WashLayerType.ReachEndPoints].IsVisible)
                     {
                        WashGUI.ActiveModel.Layers[WashLayerType.Reaches].RemoveFromMap();
                        WashGUI.ActiveModel.Layers[WashLayerType.ReachEndPoints].RemoveFromMap();
                     }
                     else
                     {
                        WashGUI.ActiveModel.Layers[WashLayerType.Reaches].AddToMap();
                        WashGUI.ActiveModel.Layers[WashLayerType.ReachEndPoints].AddToMap();
                     }
                     break;

                  case DialogResult.Abort: // Remove Reaches

                     // The stronger warning is shown only when structures or non-type-6
                     // connections exist; answering No in either prompt leaves everything
                     // untouched.
                     if (HasStructuresOrConnections())
                     {
                        if (MessageBox.Show("You already have Structures and/or Connections on the Reaches.\nDeleting the Reaches will delete the Structures and any Connections targeting a Reach Segment.\nAre you sure you wish to Delete the Reaches?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                           return;
                     }
                     else
                     {
                        if (MessageBox.Show("Are you sure you want to remove the Reaches?", "Confirm Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                           return;
                     }

                     // Each removal has its own empty catch, so a failure in one step is ignored
                     // and every later step still runs; the Structures layer goes too because it
                     // depends on the reaches.
                     try { WashGUI.ActiveModel.Layers.Remove(WashLayerType.Reaches); }
                     catch { }

                     try { WashGUI.ActiveModel.Layers.Remove(WashLayerType.ReachEndPoints); }
                     catch { }

                     try { WashGUI.ActiveModel.Layers.Remove(WashLayerType.Structures); }
                     catch { }

                     // The reach connection tables, the reach grid table and the four structure
                     // tables are dropped in turn.
                     try { Util.DeleteWashModelTable(Util.GetWashModelTableName(WashTable.ReachCrawler_Connected_Branches)); }
                     catch { }

                     try { Util.DeleteWashModelTable(Util.GetWashModelTableName(WashTable.ReachCrawler_Connected_Segments)); }
                     catch { }

                     try { Util.DeleteWashModelTable(Util.GetWashModelTableName(WashTable.ReachGrid)); }
                     catch { }
                     
                     try { Util.DeleteWashModelTable(Util.GetWashModelTableName(WashTable.Structure_Culvert)); }
                     catch { }

                     try { Util.DeleteWashModelTable(Util.GetWashModelTableName(WashTable.Structure_Gate)); }
                     catch { }

                     try { Util.DeleteWashModelTable(Util.GetWashModelTableName(WashTable.Structure_Pump)); }
                     catch { }

                     try { Util.DeleteWashModelTable(Util.GetWashModelTableName(WashTable.Structure_Weir)); }
                     catch { }

                     // Connections with CONNECTION_TYPE_ID 6 are kept and every other connection
                     // row is deleted, the same filter HasStructuresOrConnections counts with.
                     if (WashGUI.ActiveModel.Layers.Contains(WashLayerType.Connections))
                     {
                        ITable pTable = (ITable)WashGUI.ActiveModel.Layers[WashLayerType.Connections].FeatureClass;
                        IQueryFilter pQFilter = new QueryFilterClass();
                        pQFilter.WhereClause = "CONNECTION_TYPE_ID <> 6";
                        pTable.DeleteSearchedRows(pQFilter);
                     }

                     // The model state is written out only after all removals, so the saved file
                     // no longer lists the dropped layers.
                     WashGUI.ActiveModel.WriteToXML();
                     break;

                  case DialogResult.Retry: // Open the Reach Report Form

                     // The form is a single shared instance, so a second click reuses it rather
                     // than opening another copy.
                     Forms.frmReachFlowAnalysis frmFlowAnalysis = Forms.frmReachFlowAnalysis.Singleton;

                     //Make sure there are no other forms active
                     if (SimpleDrawTool.ActiveUser != null && SimpleDrawTool.ActiveUser != frmFlowAnalysis)
                     {
                        // Another form holding SimpleDrawTool blocks this one; the command returns
                        // without showing anything.
                        MessageBox.Show("You can not edit the Reaches while the '" + SimpleDrawTool.ActiveUser.Text + "' form is in use.");
                        return;
                     }

                     // An already visible form is brought to the front; otherwise it is shown
                     // owned by the ArcMap window.
                     if (frmFlowAnalysis.Visible)
                     {
                        frmFlowAnalysis.Activate();
                     }
                     else
                     {
                        frmFlowAnalysis.Show(WashGUI.ArcMapParent);
                     }

                     break;

                  // Cancel, or any other dialog result, does nothing.
                  default: // Cancel
                     break;
               }
            }
            else
            {
               // 1. Select a reach FC from the map

               GxDialogClass pOpenDialog = new GxDialogClass();
               // Only feature classes are offered and a single selection is allowed; the chosen
               // class is later read as polylines.
               IGxObjectFilter pFilter = new GxFilterFeatureClassesClass();
               pOpenDialog.AddFilter(pFilter, true);
               pOpenDialog.AllowMultiSelect = false;

               IEnumGxObject pEnumGx = null;
               // Closing the browse dialog without a choice ends the command before anything is
               // created.
               if (!pOpenDialog.DoModalOpen(ArcMap.Application.hWnd, out pEnumGx))
                  return;

               pEnumGx.Reset();
               IGxObject pInGxDataset = pEnumGx.Next();
               if (pInGxDataset == null)
                  return;

               // The selected catalog item is opened through its name object to get the feature
               // class itself.
               IFeatureClass pInputFeatureClass = (IFeatureClass)pInGxDataset.InternalObjectName.Open();

               // 2. Filter the features to be used in the creation of the reaches
               IField pField;
               // The first pass of this dialog lists every field name; OK picks a filter field,
               // while the relabelled cancel button leaves pFilteredQuery null and it is passed as
               // is to BindGeometrySource.
               frmListDialog pForm = new frmListDialog();
               for (int i = 0; i < pInputFeatureClass.Fields.FieldCount; i++)
               {
                  pField = pInputFeatureClass.Fields.get_Field(i);
                  pForm.ddlField.Items.Add(pField.Name);
               }
               pForm.lblInfo.Text = "Select the Field you want to filter by, or click Use Original";
               pForm.btnCancel.Text = "Use Original";

               IQueryFilter pFilteredQuery = null;
               if (pForm.ShowDialog(WashGUI.ArcMapParent) == DialogResult.OK)
               {
                  pFilteredQuery = new QueryFilterClass();

                  string pFieldName = pForm.ddlField.SelectedItem.ToString();
                  // The same dialog is refilled with the field's distinct values for a second
                  // pass; only the list and labels change.
                  List<string> pValues = Util.GetListOfDistinctValues((ITable)pInputFeatureClass, pFieldName);
                  string pFieldValue;

                  pForm.lblInfo.Text = "Select the value to filter " + pFieldName + " by or click Not Null to accept any non-null value";
                  pForm.btnCancel.Text = "Not Null";
                  pForm.ddlField.Items.Clear();
                  foreach (string v in pValues)
                  {
                     pFieldValue = v;
                     pForm.ddlField.Items.Add(pFieldValue);
                  }

                  // OK builds an equality clause for the chosen value; the Not Null button takes
                  // the else branch.
                  if (pForm.ShowDialog(WashGUI.ArcMapParent) == DialogResult.OK)
                  {
                     pFieldValue = pForm.ddlField.SelectedItem.ToString();

                     // String fields need quoting; the type is looked up through the field index
                     // of the chosen name.
                     if (pInputFeatureClass.Fields.get_Field(pInputFeatureClass.FindField(pFieldName)).Type == esriFieldType.esriFieldTypeString)
                     {
                        // The list shows string values in quotes ('Main'); that one pair is taken off, and
                        // the value quoted with embedded single quotes doubled so a value such as O'Brien
                        // still forms a valid clause.
                        if (pFieldValue.StartsWith("'"))
                           pFieldValue = pFieldValue.Substring(1, pFieldValue.Length - 2);
                        pFilteredQuery.WhereClause = pFieldName + " = '" + pFieldValue.Replace("'", "''") + "'";
                     }
                     else
                     {
                        // Non-string values go in unquoted, giving a clause such as BRANCH = 3.
                        pFilteredQuery.WhereClause = pFieldName + " = " + pFieldValue;
                     }
                  }
                  else
                  {
                     // Choosing Not Null keeps rows whose value is not null and, in a string
                     // field, not a single space.
                     pFilteredQuery.WhereClause = pFieldName + " IS NOT NULL";
                     // Only string fields get the extra blank test added to the IS NOT NULL
                     // clause.
                     if (pInputFeatureClass.Fields.get_Field(pInputFeatureClass.FindField(pFieldName)).Type == esriFieldType.esriFieldTypeString)
                        pFilteredQuery.WhereClause += " AND " + pFieldName + " <> ' '";
                  }
               }

               // 3. Get the segment length

               frmInputDialog pInputForm = new frmInputDialog(inputValidationType.validInteger);
               // Cancelling this dialog also ends the command before any feature class is created.
               pInputForm.Text = "Segment Length";
               pInputForm.lblInfo.Text = "Enter the segment length you would like to use. (Default is 1000)";
               pInputForm.txtInput.Text = "1000";
               if (pInputForm.ShowDialog(WashGUI.ArcMapParent) != DialogResult.OK)
                  return;

               // Starts at zero so a failed parse is caught by the test below.
               double pLength = 0;
               // Text that fails to parse, or a length not above zero, falls back to the 1000
               // default.
               if (!Double.TryParse(pInputForm.txtInput.Text, out pLength) || pLength <= 0)
                  pLength = 1000;

               // 4. Perform the Reach Conversions

               ProgressDialogSimplified pProgressBar = new ProgressDialogSimplified();
               // The same progress dialog serves both the segmenting pass and the end point pass;
               // its title, range and message are reset between them.
               pProgressBar.Title = "Creating the Reach Network";
               pProgressBar.Show();

               pProgressBar.Message = "Merging the shapes into one";
               try
               {
                  // Binds the geometries of the filtered features as the input to ConstructUnion,
                  // which merges them into one polyline.
                  EnumFeatureGeometryClass pEnumPolylines = new EnumFeatureGeometryClass();
                  pEnumPolylines.BindGeometrySource(pFilteredQuery, pInputFeatureClass);

                  ITopologicalOperator pTopo = new ESRI.ArcGIS.Geometry.PolylineClass();
                  pTopo.ConstructUnion(pEnumPolylines);

                  // Each part of the unioned polyline is read as one path and becomes one branch.
                  IGeometryCollection pGeomColl = (IGeometryCollection)pTopo;
                  // Creates the Reaches feature class in the model database with the schema from
                  // ReachFields.
                  IFeatureClass pOutputFClass = Util.CreateWashModelFeatureClass("Reaches", ReachFields());
                  IFeatureBuffer pFBuffer = pOutputFClass.CreateFeatureBuffer();
                  // A buffered insert cursor; rows are held until Flush below.
                  IFeatureCursor pFCursor = pOutputFClass.Insert(true);

                  // Defaults are set once on the shared buffer; the loop only overwrites geometry
                  // and id fields, so every inserted segment carries the same seed values.
                  SetDefaults(pFBuffer);

                  object missingType = Type.Missing;

                  // SEG_ID is never reset between branches, so each segment id is unique across
                  // the whole network; the end point searches rely on that.
                  int BranchID = 1;
                  int BranchCount = pGeomColl.GeometryCount;
                  int SegID = 1;
                  bool hasProblemReaches = false;

                  pProgressBar.MaxRange = BranchCount;
                  pProgressBar.Message = "Creating Branch 1 of " + BranchCount.ToString();

                  for (int i = 0; i < BranchCount; i++)
                  {
                     IPath pPath = (IPath)pGeomColl.get_Geometry(i);

                     // Example: a 2500 path with length 1000 gives 3 pieces of Ceiling(833.3) =
                     // 834; rounding up means the pieces always cover the path with no sliver
                     // piece at the end.
                     int pNumCurves = Convert.ToInt32(Math.Ceiling(pPath.Length / pLength));
                     double pSegLength = Math.Ceiling(pPath.Length / pNumCurves);

                     // Paths up to 10% longer than the target stay whole; a 1050 path is one 1050
                     // segment rather than two of 525.
                     if (pPath.Length <= pLength * 1.1)
                     {
                        pNumCurves = 1;
                        pSegLength = pPath.Length;
                     }
                     // With length 1000, any path under 300 is flagged; it is still written as a
                     // single segment.
                     if (pPath.Length < pLength * 0.3)
                     {
                        hasProblemReaches = true;
                     }

                     // Cuts run from 0 to pSegLength, then advance by pSegLength; for 2500 they
                     // are 0-834, 834-1668 and 1668-2500.
                     double pCurFrom = 0, pCurTo = pSegLength;
                     while (pCurFrom < pPath.Length)
                     {
                        ICurve subcurve;
                        if (pCurTo > pPath.Length)
                        {
                           // The last cut is clamped to the path length because pCurTo can pass
                           // the end after rounding up.
                           pPath.GetSubcurve(pCurFrom, pPath.Length, false, out subcurve);
                        }
                        else
                        {
                           // Distances, not ratios, are passed, since asRatio is false.
                           pPath.GetSubcurve(pCurFrom, pCurTo, false, out subcurve);
                        }

                        //Create the geometry of the Polyline
                        IGeometryCollection pNewGeomColl = new ESRI.ArcGIS.Geometry.PolylineClass();
                        pNewGeomColl.AddGeometry(subcurve, ref missingType, ref missingType);
                        pFBuffer.Shape = (IGeometry)pNewGeomColl;

                        // Each segment's length, its branch and segment ids and its end
                        // coordinates are stored on the buffer before the insert.
                        pFBuffer.set_Value(pFBuffer.Fields.FindField("SegLength"), subcurve.Length);
                        pFBuffer.set_Value(pFBuffer.Fields.FindField("BRANCH_ID"), BranchID);
                        pFBuffer.set_Value(pFBuffer.Fields.FindField("SEG_ID"), SegID);
                        pFBuffer.set_Value(pFBuffer.Fields.FindField("FromX"), subcurve.FromPoint.X);
                        pFBuffer.set_Value(pFBuffer.Fields.FindField("FromY"), subcurve.FromPoint.Y);
                        pFBuffer.set_Value(pFBuffer.Fields.FindField("ToX"), subcurve.ToPoint.X);
                        pFBuffer.set_Value(pFBuffer.Fields.FindField("ToY"), subcurve.ToPoint.Y);
                        // EvenOdd alternates with SEG_ID: 1 for odd ids, 0 for even.
                        pFBuffer.set_Value(pFBuffer.Fields.FindField("EvenOdd"), SegID % 2);

                        // The buffer's current values are queued as one new row; the same buffer
                        // is then refilled for the next segment.
                        pFCursor.InsertFeature(pFBuffer);
                        SegID++;

                        pCurFrom = pCurTo;
                        pCurTo = pCurTo + pSegLength;

                     }
                     // After the increment BranchID is the next branch's number, which the
                     // progress message and position show.
                     BranchID++;

                     pProgressBar.Message = "Creating Branch " + BranchID.ToString() + " of " + BranchCount.ToString();
                     pProgressBar.Position = BranchID;

                     // Cancel here releases the cursor and returns before the layers are
                     // registered or added to the map.
                     if (pProgressBar.isCanceled)
                     {
                        pProgressBar.Hide();
                        Util.ReleaseComObject(pFCursor);
                        return;
                     }

                  }

                  // One warning covers all short paths found in the loop.
                  if (hasProblemReaches)
                  {
                     MessageBox.Show("Found one or more segments that is less than 30% of the desired segment length.");
                  }

                  // The insert cursor buffers its rows, so it is flushed before the count and the
                  // searches below; the count then reflects every segment just written.
                  pFCursor.Flush();
                  // Released before the searches below open cursors of their own on the same
                  // class.
                  Util.ReleaseComObject(pFCursor);
                  // The count sets the range of the end point pass.
                  int pTotalSegments = pOutputFClass.FeatureCount(null);
                  int pProcessedSegments = 0;

                  pProgressBar.Position = 0;
                  pProgressBar.MaxRange = pTotalSegments;
                  pProgressBar.Message = "Processed 0 out of " + pTotalSegments.ToString() + " segments";
                  pProgressBar.Title = "Processing End Points";

                  // Both connection tables are fetched, but only the segment table is checked for
                  // null before use.
                  ITable pSegmentTable = Util.GetWashModelTable(WashTable.ReachCrawler_Connected_Segments);
                  ITable pBranchTable = Util.GetWashModelTable(WashTable.ReachCrawler_Connected_Branches);
                  if (pSegmentTable == null)
                  {
                     pProgressBar.Hide();
                     MessageBox.Show("Couldn't open the ReachCrawler_Connected_Segments table in " + WashGUI.ActiveModel.ModelFolder + WashGUI.mySettings.ModelMDBPath);
                     return;
                  }

                  // Erase existing records
                  pSegmentTable.DeleteSearchedRows(null);
                  pBranchTable.DeleteSearchedRows(null);

                  // Holds only dangling end points, those that touch no other segment.
                  IFeatureClass pEndPointFC = Util.CreateWashModelFeatureClass("ReachEndPoints", EndPointFields());

                  // A recycling cursor; each feature's id values and shape are read before the
                  // next call reuses the object.
                  IFeatureCursor pPolylineCursor = pOutputFClass.Search(null, true);
                  ISpatialFilter pSpatialFilter = new SpatialFilterClass();

                  // Field indices are looked up once and also used on the features returned by the
                  // nested searches of the same class.
                  int pBranchIndex = pOutputFClass.FindField("BRANCH_ID");
                  int pSegIndex = pOutputFClass.FindField("SEG_ID");

                  IFeature pOriginalFeature = pPolylineCursor.NextFeature();
                  while (pOriginalFeature != null)
                  {
                     BranchID = Convert.ToInt32(pOriginalFeature.get_Value(pBranchIndex));
                     SegID = Convert.ToInt32(pOriginalFeature.get_Value(pSegIndex));
                     IPolyline pCurrentLine = (IPolyline)pOriginalFeature.Shape;

                     // The where clause drops the segment itself, which always touches its own
                     // end; this works because SEG_ID is unique network-wide.
                     pSpatialFilter.Geometry = (IGeometry)pCurrentLine.FromPoint;
                     pSpatialFilter.SpatialRel = esriSpatialRelEnum.esriSpatialRelIntersects;
                     pSpatialFilter.WhereClause = "SEG_ID <> " + SegID.ToString();
                     IFeatureCursor pIntersectCursor = pOutputFClass.Search(pSpatialFilter, true);
                     IFeature pIntersectFeature = pIntersectCursor.NextFeature();

                     #region Save "from" end point
                     // No other segment touches this end, so it is stored as an end point feature
                     // with the segment and branch ids.
                     if (pIntersectFeature == null) // Dangling segment end
                     {
                        IFeature pEndPoint = pEndPointFC.CreateFeature();
                        pEndPoint.Shape = ((IPolyline)pOriginalFeature.Shape).FromPoint;
                        pEndPoint.set_Value(pEndPoint.Fields.FindField("SEG_ID"), SegID);
                        pEndPoint.set_Value(pEndPoint.Fields.FindField("BRANCH_ID"), BranchID);
                        pEndPoint.Store();
                     }

                     // One row per touching segment: this segment's id, the neighbour's id in
                     // KIN_ID, and which end matched.
                     while (pIntersectFeature != null) // save all the segments this FROM point intersects.
                     {
                        IRow pSegmentRow = pSegmentTable.CreateRow();
                        pSegmentRow.set_Value(pSegmentRow.Fields.FindField("SEG_ID"), SegID);
                        pSegmentRow.set_Value(pSegmentRow.Fields.FindField("KIN_ID"), pIntersectFeature.get_Value(pSegIndex));
                        pSegmentRow.set_Value(pSegmentRow.Fields.FindField("NODE_MATCHED"), "From");
                        pSegmentRow.set_Value(pSegmentRow.Fields.FindField("BRANCH_ID"), BranchID);
                        pSegmentRow.Store();

                        // Neighbours on the same branch add no branch row; ids are compared as
                        // strings. A junction is recorded again from the other branch's side when
                        // that segment is processed.
                        if (!pIntersectFeature.get_Value(pBranchIndex).ToString().Equals(BranchID.ToString()))
                        {
                           IRow pBranchRow = pBranchTable.CreateRow();
                           pBranchRow.set_Value(pBranchTable.FindField("BRANCH_ID"), BranchID);
                           pBranchRow.set_Value(pBranchTable.FindField("KIN_ID"), pIntersectFeature.get_Value(pBranchIndex));
                           pBranchRow.set_Value(pBranchTable.FindField("NODE_MATCHED"), "From");
                           pBranchRow.Store();
                        }

                        pIntersectFeature = pIntersectCursor.NextFeature();
                     }
                     // The nested cursor is released before the next search opens another one.
                     Util.ReleaseComObject(pIntersectCursor);
                     GC.Collect();
                     #endregion

                     #region Save "to" end point
                     // Only the search geometry changes; the filter keeps the relation and the
                     // where clause that excludes this segment.
                     pSpatialFilter.Geometry = (IGeometry)pCurrentLine.ToPoint;
                     pIntersectCursor = pOutputFClass.Search(pSpatialFilter, true);
                     pIntersectFeature = pIntersectCursor.NextFeature();

                     // The to end follows the same rules as the from end, tagged "To".
                     if (pIntersectFeature == null) // dangling segment end
                     {
                        IFeature pEndPoint = pEndPointFC.CreateFeature();
                        pEndPoint.Shape = ((IPolyline)pOriginalFeature.Shape).ToPoint;
                        pEndPoint.set_Value(pEndPoint.Fields.FindField("SEG_ID"), SegID);
                        pEndPoint.set_Value(pEndPoint.Fields.FindField("BRANCH_ID"), BranchID);
                        pEndPoint.Store();
                     }

                     while (pIntersectFeature != null)
                     {
                        IRow pSegmentRow = pSegmentTable.CreateRow();
                        pSegmentRow.set_Value(pSegmentRow.Fields.FindField("SEG_ID"), SegID);
                        pSegmentRow.set_Value(pSegmentRow.Fields.FindField("KIN_ID"), pIntersectFeature.get_Value(pSegIndex));
                        pSegmentRow.set_Value(pSegmentRow.Fields.FindField("NODE_MATCHED"), "To");
                        pSegmentRow.set_Value(pSegmentRow.Fields.FindField("BRANCH_ID"), BranchID);
                        pSegmentRow.Store();

                        if (!pIntersectFeature.get_Value(pBranchIndex).ToString().Equals(BranchID.ToString()))
                        {
                           IRow pBranchRow = pBranchTable.CreateRow();
                           pBranchRow.set_Value(pBranchTable.FindField("BRANCH_ID"), BranchID);
                           pBranchRow.set_Value(pBranchTable.FindField("KIN_ID"), pIntersectFeature.get_Value(pBranchIndex));
                           pBranchRow.set_Value(pBranchTable.FindField("NODE_MATCHED"), "To");
                           pBranchRow.Store();
                        }

                        pIntersectFeature = pIntersectCursor.NextFeature();
                     }
                     Util.ReleaseComObject(pIntersectCursor);
                     GC.Collect();
                     #endregion

                     // The next feature is fetched before the counters and progress are updated.
                     pOriginalFeature = pPolylineCursor.NextFeature();
                     pProcessedSegments++;
                     pProgressBar.Position = pProcessedSegments;
                     pProgressBar.Message = "Processed " + pProcessedSegments.ToString() + " out of " + pTotalSegments.ToString() + " segments";

                     // Cancel here returns with the connection tables partly filled and the layers
                     // not yet registered.
                     if (pProgressBar.isCanceled)
                     {
                        pProgressBar.Hide();
                        Util.ReleaseComObject(pPolylineCursor);
                        return;
                     }
                  }
                  Util.ReleaseComObject(pPolylineCursor);

                  pProgressBar.Hide();

                  // 3. Load the FC
                  WashGUI.ActiveModel.Layers.AddNewLayer(WashLayerType.Reaches, "WashModel", WashGUI.ActiveModel.ModelFolder + WashGUI.mySettings.ModelMDBPath, "Reaches", new FieldNameCollection());
                  WashGUI.ActiveModel.Layers[WashLayerType.Reaches].FeatureClass = pOutputFClass;
                  WashGUI.ActiveModel.Layers[WashLayerType.Reaches].AddToMap();

                  WashGUI.ActiveModel.Layers.AddNewLayer(WashLayerType.ReachEndPoints, "WashModel", WashGUI.ActiveModel.ModelFolder + WashGUI.mySettings.ModelMDBPath, "ReachEndPoints", new FieldNameCollection());
                  WashGUI.ActiveModel.Layers[WashLayerType.ReachEndPoints].FeatureClass = pEndPointFC;
                  WashGUI.ActiveModel.Layers[WashLayerType.ReachEndPoints].AddToMap();

                  // Runs the model's spatial processing for the new Reaches layer once both layers
                  // are on the map.
                  SpatialAnalysisProcessor.ExecuteProcessing(WashLayerType.Reaches);
               }
               catch
               {
                  // Hides the progress dialog and shows a short message, then rethrows so the
                  // outer handler still reports the exception.
                  pProgressBar.Hide();
                  MessageBox.Show("Process Failed");
                  throw;
               }
            }
         }
         catch (Exception e)
         {
            Util.ReportException("Error in ReachesCmd", e);
         }
      }

      /// <summary>
      /// Fills the buffer from the first row of the ReachData seed table. isCustom is set to "N",
      /// then each seed column from index 1 on is copied into the buffer field of the same name,
      /// but only when that field sits after isCustom; names not found return -1 and are skipped. A
      /// failure is traced and shown but not rethrown, so the reaches are still built without
      /// defaults.
      /// </summary>
      private static void SetDefaults(IFeatureBuffer buffer)
      {
         try
         {
            ITable pParamTable = Util.GetSeedTable("ReachData");
            IRow pDefaultValues = pParamTable.Search(null, false).NextRow();

            int pFieldIndex = buffer.Fields.FindField("isCustom");
            buffer.set_Value(pFieldIndex, "N");

            int pFieldIndex2;
            // Seed column 0 is skipped; the rest are matched by name.
            for (int i = 1; i < pParamTable.Fields.FieldCount; i++)
            {
               pFieldIndex2 = buffer.Fields.FindField(pParamTable.Fields.get_Field(i).Name);
               // Limits copying to fields after isCustom, the parameter block in ReachFields, so
               // ids, lengths and coordinates are never overwritten by seed values.
               if (pFieldIndex2 > pFieldIndex)
               {
                  buffer.set_Value(pFieldIndex2, pDefaultValues.get_Value(i));
               }
            }
         }
         catch (Exception ex)
         {
            Trace.WriteLine("Error in ReachesCmd.SetDefaults: " + WashGUI.GetError(ex));
            Trace.WriteLine(ex.StackTrace);
            Trace.Flush();
            MessageBox.Show("Failed to set Default Params for Reach Segments");
         }
      }

      /// <summary>
      /// Builds the Reaches schema: a polyline shape field, an OID, the id, length and coordinate
      /// bookkeeping fields, then isCustom and the parameter fields SetDefaults fills. Errors are
      /// traced and rethrown for OnClick to handle.
      /// </summary>
      private static IFields ReachFields()
      {
         try
         {
            IFieldsEdit pEditFields = new FieldsClass();
            IFieldEdit pEditField = new FieldClass();

            // First, create the shape field
            pEditField.Name = "Shape";
            pEditField.Type = esriFieldType.esriFieldTypeGeometry;

            // Apply the same spatial referance as grid
            // A geodatabase will automatically define the "next" OID for each row inserted
            IGeometryDefEdit pGeomDef = new GeometryDefClass();
            pGeomDef.GeometryType = esriGeometryType.esriGeometryPolyline;
            pGeomDef.SpatialReference = Util.DefaultSpatialReference;
            double XMin, YMin, XMax, YMax;
            // The domain is read from the geometry definition of field 1 of the wash grid feature
            // class and applied to the new shape field, so reaches share the grid's coordinate
            // extent.
            WashGUI.ActiveModel.TheWashGrid.FeatureClass.Fields.get_Field(1).GeometryDef.SpatialReference.GetDomain(out XMin, out YMin, out XMax, out YMax);
            pGeomDef.SpatialReference.SetDomain(XMin, YMin, XMax, YMax);
            pEditField.GeometryDef = (IGeometryDef)pGeomDef;
            pEditFields.AddField(pEditField);

            pEditFields.AddField(Util.CreateNewField("OID", esriFieldType.esriFieldTypeOID));
            pEditFields.AddField(Util.CreateNewField("BRANCH_ID", esriFieldType.esriFieldTypeInteger));
            pEditFields.AddField(Util.CreateNewField("SEG_ID", esriFieldType.esriFieldTypeInteger));
            pEditFields.AddField(Util.CreateNewField("SegLength", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("FromX", esriFieldType.esriFieldTypeDouble, 16, 2));
            pEditFields.AddField(Util.CreateNewField("FromY", esriFieldType.esriFieldTypeDouble, 16, 2));
            pEditFields.AddField(Util.CreateNewField("ToX", esriFieldType.esriFieldTypeDouble, 16, 2));
            pEditFields.AddField(Util.CreateNewField("ToY", esriFieldType.esriFieldTypeDouble, 16, 2));
            pEditFields.AddField(Util.CreateNewField("EvenOdd", esriFieldType.esriFieldTypeInteger));
            pEditFields.AddField(Util.CreateNewField("UpOrDown", esriFieldType.esriFieldTypeString, 1));
            #region ParamsSetAtDefaults
            // isCustom must stay ahead of every parameter field, since SetDefaults copies only
            // into fields positioned after it.
            pEditFields.AddField(Util.CreateNewField("isCustom", esriFieldType.esriFieldTypeString, 1));
            pEditFields.AddField(Util.CreateNewField("WIDTH", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("ELEVATION", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("MANNINGS_N", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("CONDUCTANCE", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("DN_DEC", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("DP_DEC", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("PN_SETTLING", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("PP_SETTLING", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("TSSPROD", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("TSS_SETTLING", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("D_LATERAL", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("T_CRIT", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("EROS", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("Mix_Lateral", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("Mix_Vertical", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("KE1", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("KE2", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("FRAC_DAYLIGHT", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("GP", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("THETAGP", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("EC", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("LIS", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("KMN", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("KMP", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("K1R", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("THETA1R", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("VS4", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("KDP", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("ANC", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("K71", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("THETA71", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("K12", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("THETA12", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("KNIT", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("K2D", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("THETA2D", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("KNO3", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("FON", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("VS3", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("APC", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("K83", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("THETA83", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("KMPC", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("FOP", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("VS2", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("AOC", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("VS5", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("KD", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("THETAD", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("KBOD", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("SOD", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("THETA2", esriFieldType.esriFieldTypeDouble));
            pEditFields.AddField(Util.CreateNewField("K2", esriFieldType.esriFieldTypeDouble));
            #endregion
            return (IFields)pEditFields;
         }
         catch (Exception ex)
         {
            Trace.WriteLine("Error in ReachesCmd.ReachFields: " + WashGUI.GetError(ex));
            Trace.WriteLine(ex.StackTrace);
            Trace.Flush();
            throw;
         }
      }

      /// <summary>
      /// Builds the ReachEndPoints schema: a point shape field with the same grid domain, an OID,
      /// the branch and segment ids and a 9-character Status field that nothing here fills. Errors
      /// are traced and rethrown.
      /// </summary>
      private static IFields EndPointFields()
      {
         try
         {
            IFieldsEdit pEditFields = new FieldsClass();
            IFieldEdit pEditField = new FieldClass();

            // First, create the shape field
            pEditField.Name = "Shape";
            pEditField.Type = esriFieldType.esriFieldTypeGeometry;

            // Apply the same spatial referance as grid
            // A geodatabase will automatically define the "next" OID for each row inserted
            IGeometryDefEdit pGeomDef = new GeometryDefClass();
            pGeomDef.GeometryType = esriGeometryType.esriGeometryPoint;
            pGeomDef.SpatialReference = Util.DefaultSpatialReference;
            double XMin, YMin, XMax, YMax;
            WashGUI.ActiveModel.TheWashGrid.FeatureClass.Fields.get_Field(1).GeometryDef.SpatialReference.GetDomain(out XMin, out YMin, out XMax, out YMax);
            pGeomDef.SpatialReference.SetDomain(XMin, YMin, XMax, YMax);
            pEditField.GeometryDef = (IGeometryDef)pGeomDef;
            pEditFields.AddField(pEditField);

            pEditFields.AddField(Util.CreateNewField("OID", esriFieldType.esriFieldTypeOID));
            pEditFields.AddField(Util.CreateNewField("BRANCH_ID", esriFieldType.esriFieldTypeInteger));
            pEditFields.AddField(Util.CreateNewField("SEG_ID", esriFieldType.esriFieldTypeInteger));
            pEditFields.AddField(Util.CreateNewField("Status", esriFieldType.esriFieldTypeString, 9));
            return (IFields)pEditFields;
         }
         catch (Exception ex)
         {
            Trace.WriteLine("Error in ReachesCmd.EndPointFields: " + WashGUI.GetError(ex));
            Trace.WriteLine(ex.StackTrace);
            Trace.Flush();
            throw;
         }
      }

      /// <summary>
      /// Returns true when the Structures layer holds any feature or the Connections layer holds
      /// any row whose CONNECTION_TYPE_ID is not 6; a missing layer counts as empty.
      /// </summary>
      public bool HasStructuresOrConnections()
      {
         if (WashGUI.ActiveModel.Layers.Contains(WashLayerType.Structures))
         {
            IFeatureClass pFClass = WashGUI.ActiveModel.Layers[WashLayerType.Structures].FeatureClass;
            if (pFClass.FeatureCount(null) > 0)
            {
               return true;
            }
         }

         if (WashGUI.ActiveModel.Layers.Contains(WashLayerType.Connections))
         {
            IQueryFilter pQFilter = new QueryFilterClass();
            IFeatureClass pFClass = WashGUI.ActiveModel.Layers[WashLayerType.Connections].FeatureClass;
            pQFilter.WhereClause = "CONNECTION_TYPE_ID <> 6";
            if (pFClass.FeatureCount(pQFilter) > 0)
            {
               return true;
            }
         }

         return false;
      }

      /// <summary>
      /// The button is enabled only while a model is active, and shows as checked when the end
      /// point layer exists and is visible.
      /// </summary>
      protected override void OnUpdate()
      {
         // Not sure of preformance affects disabling/enabling button on each update
         // Currently, these events don't trigger too often are are pretty quick to process
         if (WashGUI.IsModelActive)
         {
            Enabled = true;

            if(WashGUI.ActiveModel.Layers.Contains(WashLayerType.ReachEndPoints))
            {
               // Mirrors the same layer the toggle action reads, so the check state matches what a
               // click would toggle.
               Checked = WashGUI.ActiveModel.Layers[WashLayerType.ReachEndPoints].IsVisible;
            }
            else Checked = false;
         }
         else Enabled = false;
      }
   }
}
