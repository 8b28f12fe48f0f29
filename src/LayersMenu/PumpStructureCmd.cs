using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using WashGUI_ArcMap10.Forms;

namespace WashGUI_ArcMap10.LayersMenu
{
    /// <summary>
    /// Adds a pump structure at the junction of two connected reach segments and opens its form.
    /// </summary>
    public class PumpStructureCmd : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        public PumpStructureCmd()
        {
        }

        protected override void OnClick()
        {
            try
            {
                // One item per pair of connected segments, from the reach crawler table. A "To"
                // match means the segment flows on into its kin, a "From" match the reverse; a
                // junction seen from both sides is listed once. Value: upstream, downstream, the
                // segment of the row and 1 when the junction is its To point.
                frmListDialog dlg = new frmListDialog();
                dlg.lblInfo.Text = "Select the upstream and downstream segments of the pump:";
                List<string> pairs = new List<string>();
                ITable segTable = Util.GetWashModelTable(WashTable.ReachCrawler_Connected_Segments);
                ICursor cursor = segTable.Search(null, false);
                IRow row = cursor.NextRow();
                while (row != null)
                {
                    int seg = Convert.ToInt32(row.get_Value(segTable.FindField("SEG_ID")));
                    int kin = Convert.ToInt32(row.get_Value(segTable.FindField("KIN_ID")));
                    bool isTo = row.get_Value(segTable.FindField("NODE_MATCHED")).ToString() == "To";
                    int up = isTo ? seg : kin;
                    int down = isTo ? kin : seg;
                    string text = "Upstream " + up + " - Downstream " + down;
                    if (!pairs.Contains(text))
                    {
                        pairs.Add(text);
                        dlg.ddlField.Items.Add(new ValuePair(new int[] { up, down, seg, isTo ? 1 : 0 }, text));
                    }
                    row = cursor.NextRow();
                }
                Util.ReleaseComObject(cursor);

                if (dlg.ddlField.Items.Count < 1)
                {
                    MessageBox.Show("No connected reach segments found.");
                    return;
                }
                if (dlg.ShowDialog(WashGUI.ArcMapParent) != DialogResult.OK)
                    return;

                int[] pair = (int[])((ValuePair)dlg.ddlField.SelectedItem).Value;

                // The junction is the end point of the row's segment that touches its kin; the segment
                // is found by comparing SEG_ID here, not in a where clause.
                IFeatureClass reaches = WashGUI.ActiveModel.Layers[WashLayerType.Reaches].FeatureClass;
                int segIdx = reaches.FindField("SEG_ID");
                IFeatureCursor reachCursor = reaches.Search(null, false);
                IFeature reach = reachCursor.NextFeature();
                while (Convert.ToInt32(reach.get_Value(segIdx)) != pair[2])
                    reach = reachCursor.NextFeature();
                Util.ReleaseComObject(reachCursor);
                IPolyline line = (IPolyline)reach.Shape;
                IPoint junction = pair[3] == 1 ? line.ToPoint : line.FromPoint;

                if (!WashGUI.ActiveModel.Layers.Contains(WashLayerType.Structures))
                    ReservoirsCmd.AddModelLayer(WashLayerType.Structures, "Structures", StructureFields());
                WashGUI.ActiveModel.Layers[WashLayerType.Structures].AddToMap();

                // The form shows the placeholder name blank and makes the user give a real one.
                IFeature feat = WashGUI.ActiveModel.Layers[WashLayerType.Structures].FeatureClass.CreateFeature();
                feat.Shape = junction;
                feat.set_Value(feat.Fields.FindField("STRUCT_NAME"), "TempStructureName");
                feat.set_Value(feat.Fields.FindField("UPSTREAM_SEG_ID"), pair[0]);
                feat.set_Value(feat.Fields.FindField("DOWNSTREAM_SEG_ID"), pair[1]);
                feat.Store();

                IRow pumpRow = Util.GetWashModelTable(WashTable.Structure_Pump).CreateRow();
                pumpRow.set_Value(pumpRow.Fields.FindField("STRUCT_NAME"), "TempStructureName");
                pumpRow.Store();

                ArcMap.Document.ActiveView.Refresh();

                frmStructures_Pump frm = new frmStructures_Pump(feat, pumpRow);
                frm.Show(WashGUI.ArcMapParent);
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in PumpStructureCmd", ex);
            }
        }

        protected override void OnUpdate()
        {
            Enabled = WashGUI.IsModelActive && WashGUI.ActiveModel.Layers.Contains(WashLayerType.Reaches);
        }

        /// <summary>
        /// Structure points; each is matched to its row in the Structure_* tables by STRUCT_NAME
        /// (ModelExporter.ExportStructures).
        /// </summary>
        private static IFields StructureFields()
        {
            try
            {
                IFieldsEdit fields = ReservoirsCmd.ShapeFields(esriGeometryType.esriGeometryPoint);
                fields.AddField(Util.CreateNewField("STRUCT_NAME", esriFieldType.esriFieldTypeString, 50));
                fields.AddField(Util.CreateNewField("UPSTREAM_SEG_ID", esriFieldType.esriFieldTypeInteger));
                fields.AddField(Util.CreateNewField("DOWNSTREAM_SEG_ID", esriFieldType.esriFieldTypeInteger));
                return fields;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Error in PumpStructureCmd.StructureFields: " + WashGUI.GetError(ex));
                Trace.WriteLine(ex.StackTrace);
                Trace.Flush();
                throw;
            }
        }
    }
}
