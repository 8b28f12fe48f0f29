/*
 * Provides an ArcMap dialog for drawing, importing, selecting and deleting reservoir polygons, and
 * for linking the selected reservoir to reaches or to another reservoir with connection lines. Ten
 * toggle buttons act as mutually exclusive modes. The checked one tells the shared SimpleDrawTool
 * which geometry to collect, and every finished shape comes back through AddShape, which acts on
 * whichever mode is still checked. SelectedReservoir is the shared state: it mirrors the picked
 * feature into the text boxes and the map selection, and the six modes that create connections
 * refuse to arm until it is set. Adding, importing or deleting a reservoir raises a flag that
 * makes closing the form offer to run reservoir processing; a successful run clears it.
 */
using System;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Controls;
using ESRI.ArcGIS.Catalog;
using ESRI.ArcGIS.CatalogUI;
using System.Diagnostics;

namespace WashGUI_ArcMap10.Forms
{
    public partial class frmReservoirParameters : Form, IUseSimpleDrawTool
    {
        #region Private Variables

        /// <summary>
        /// Backing store for SelectedGeometryType. Each mode handler writes point or polygon here
        /// when its button is checked, so the draw tool collects the right kind of shape for that
        /// mode.
        /// </summary>
        private esriGeometryType _SelectedGeometryType;
        /// <summary>
        /// Backing store for SelectedReservoir. Only that property touches it directly; every other
        /// member goes through the property, so the text boxes and map selection stay in step with
        /// it.
        /// </summary>
        private IFeature m_SelectedReservoir;
        /// <summary>
        /// Set when reservoirs are added, imported or deleted, and cleared only when reservoir
        /// processing returns OK. Closing the form while it is true prompts to process. Editing the
        /// name, bottom elevation or conductance, and adding or deleting connections, leave it
        /// untouched.
        /// </summary>
        private bool blnProcessReservoirs = false;


#endregion

        #region Form Constructor

        /// <summary>
        /// Puts the reservoir and connection layers on the map before the form is shown, because
        /// every mode reads their feature classes. Any failure is reported rather than thrown, so
        /// construction still completes.
        /// </summary>
        public frmReservoirParameters()
        {
            try
            {
                InitializeComponent();
                WashGUI.ActiveModel.Layers[WashLayerType.Reservoirs].AddToMap();
                WashGUI.ActiveModel.Layers[WashLayerType.Connections].AddToMap();
                // The reach layer is optional. Without it, the five reach-connection buttons are
                // disabled, while discharge to reservoir, edit, delete and the reservoir buttons
                // stay usable.
                if(WashGUI.ActiveModel.Layers.Contains(WashLayerType.Reaches))
                    WashGUI.ActiveModel.Layers[WashLayerType.Reaches].AddToMap();
                else
                {
                    cbEmergencyReleaseToReach.Enabled = false;
                    cbInflowFromReach.Enabled = false;
                    cbIrrigationReleaseToReach.Enabled = false;
                    cbOutflowToReach.Enabled = false;
                    cbSeepageFlowsToReach.Enabled = false;
                }
                // Redraws so the layers just added appear at once.
                ArcMap.Document.ActiveView.Refresh();
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in frmReservoirParameters.frmReservoirParameters",ex);
            }
        }

        #endregion

        #region Form Event Handlers

        private void frmReservoirParameters_Load(object sender, EventArgs e)
        {
            // Registers the form with the shared draw tool once it loads; FormClosing undoes this.
            SimpleDrawTool.RegisterActiveUser(this);
        }

        private void frmReservoirParameters_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Unregisters from the draw tool before any prompt, so no shapes are routed here
                // while the question is open.
                SimpleDrawTool.UnregisterActiveUser(this);
                if (blnProcessReservoirs)
                {
                    DialogResult result;
                    // Yes runs processing and clears the flag only on an OK result; the form
                    // closes whether or not processing succeeds. No closes without processing and
                    // leaves the flag set. Cancel sets e.Cancel, so the form stays open.
                    result = MessageBox.Show("You have made changes to the Reservoirs.\nDo you want to process them into the Wash Grid?", "Changes Made", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (result == DialogResult.Yes)
                    {
                        if (SpatialAnalysisProcessor.ExecuteProcessing(WashLayerType.Reservoirs) == SpatialAnalysisResult.OK)
                            blnProcessReservoirs = false;
                    }
                    else if (result == DialogResult.Cancel)
                        e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in frmReservoirParameters.frmReservoirParameters_FormClosing", ex);
            }
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Callback for each shape the draw tool finishes. The checks run in a fixed order: select,
        /// add, the six connection modes, edit, then delete. Because the CheckedChanged handlers
        /// keep the buttons mutually exclusive, at most one branch applies. A successful action
        /// unchecks its button, and that button's handler then switches the draw tool off. A miss
        /// leaves the button down so the user can click again. Exceptions from any branch end up in
        /// ReportException here, including those rethrown by AddNewReservoir and AddNewConnection.
        /// </summary>
        public void AddShape(IGeometry shape)
        {
            try
            {
                if (cbSelectReservoir.Checked)
                {
                    // Selection uses a single clicked point. A miss assigns null, which clears the
                    // current selection and the text boxes, and leaves the button down.
                    SelectedReservoir = Util.GetFeatureClosestToShape(WashGUI.ActiveModel.Layers[WashLayerType.Reservoirs].FeatureClass, shape);
                    if (SelectedReservoir != null)
                        cbSelectReservoir.Checked = false;
                }
                else if (cbAddReservoir.Checked)
                {
                    // If this lookup against the drawn polygon returns any existing reservoir, the
                    // add fails with the overlap message before anything is created.
                    if (Util.GetFeatureClosestToShape(WashGUI.ActiveModel.Layers[WashLayerType.Reservoirs].FeatureClass, shape, 1, 0) != null)
                    {
                        MessageBox.Show("You can not have overlapping Reservoirs");
                        return;
                    }
                    // AddNewReservoir creates and stores the feature. Assigning it to
                    // SelectedReservoir loads its fields into the form and highlights it, so
                    // connections can be drawn from it right away.
                    SelectedReservoir = AddNewReservoir(shape);
                    if (SelectedReservoir != null)
                        cbAddReservoir.Checked = false;
                }
                else
                {
                    IFeature featConnectingFeature;
                    IPolyline polyline;
                    IFeature featConnection;
                    frmConnectionProperties frmProps;
                    // The five reach modes share one pattern. Find the reach nearest the click;
                    // null ends the call with the button still down. Draw a straight two-point
                    // line between the center points of the two shapes and create the connection.
                    // Then write its type id, type text and the reach's SEG_ID, and store again.
                    if (cbInflowFromReach.Checked)
                    {
                        featConnectingFeature = Util.GetFeatureClosestToShape(WashGUI.ActiveModel.Layers[WashLayerType.Reaches].FeatureClass, shape);
                        if (featConnectingFeature == null)
                            return;
                        polyline = new PolylineClass();
                        // Line direction follows flow. For inflow the line starts at the reach and
                        // ends at the reservoir; the other reach modes run from reservoir to
                        // reach.
                        polyline.FromPoint = GetCenterPoint(featConnectingFeature.Shape);
                        polyline.ToPoint = GetCenterPoint(SelectedReservoir.Shape);
                        featConnection = AddNewConnection(polyline);
                        // AddNewConnection stored the feature with only CONNECTION_ID and RES_ID,
                        // so these three values need the Store that follows.
                        featConnection.set_Value(featConnection.Fields.FindField("CONNECTION_TYPE_ID"), (int)ConnectionType.InflowFromReach);
                        featConnection.set_Value(featConnection.Fields.FindField("CONNECTION_TYPE"), "Inflow from Reach");
                        featConnection.set_Value(featConnection.Fields.FindField("SEG_ID"), featConnectingFeature.get_Value(featConnectingFeature.Fields.FindField("SEG_ID")));
                        featConnection.Store();
                        ArcMap.Document.ActiveView.Refresh();
                        // The properties dialog is modeless with this form as owner, so it stays
                        // above the form while the user goes on working.
                        frmProps = new frmConnectionProperties(featConnection, ConnectionType.InflowFromReach);
                        frmProps.Show(this); 
                        // Unchecking the button raises its handler, which turns the draw tool off
                        // until a mode is chosen again.
                        cbInflowFromReach.Checked = false;
                    }
                    else if (cbIrrigationReleaseToReach.Checked)
                    {
                        featConnectingFeature = Util.GetFeatureClosestToShape(WashGUI.ActiveModel.Layers[WashLayerType.Reaches].FeatureClass, shape);
                        if (featConnectingFeature == null)
                            return;
                        polyline = new PolylineClass();
                        // Irrigation release runs from the selected reservoir to the reach.
                        polyline.FromPoint = GetCenterPoint(SelectedReservoir.Shape);
                        polyline.ToPoint = GetCenterPoint(featConnectingFeature.Shape);
                        featConnection = AddNewConnection(polyline);
                        featConnection.set_Value(featConnection.Fields.FindField("CONNECTION_TYPE_ID"), (int)ConnectionType.IrrigationReleaseToReach);
                        featConnection.set_Value(featConnection.Fields.FindField("CONNECTION_TYPE"), "Irrigation Release to Reach");
                        featConnection.set_Value(featConnection.Fields.FindField("SEG_ID"), featConnectingFeature.get_Value(featConnectingFeature.Fields.FindField("SEG_ID")));
                        featConnection.Store();
                        ArcMap.Document.ActiveView.Refresh();
                        frmProps = new frmConnectionProperties(featConnection, ConnectionType.IrrigationReleaseToReach);
                        frmProps.Show(this);
                        cbIrrigationReleaseToReach.Checked = false;
                    }
                    else if (cbEmergencyReleaseToReach.Checked)
                    {
                        featConnectingFeature = Util.GetFeatureClosestToShape(WashGUI.ActiveModel.Layers[WashLayerType.Reaches].FeatureClass, shape);
                        if (featConnectingFeature == null)
                            return;
                        polyline = new PolylineClass();
                        // Emergency release runs from the selected reservoir to the reach.
                        polyline.FromPoint = GetCenterPoint(SelectedReservoir.Shape);
                        polyline.ToPoint = GetCenterPoint(featConnectingFeature.Shape);
                        featConnection = AddNewConnection(polyline);
                        featConnection.set_Value(featConnection.Fields.FindField("CONNECTION_TYPE_ID"), (int)ConnectionType.EmergencyReleaseToReach);
                        featConnection.set_Value(featConnection.Fields.FindField("CONNECTION_TYPE"), "Emergency Release to Reach");
                        featConnection.set_Value(featConnection.Fields.FindField("SEG_ID"), featConnectingFeature.get_Value(featConnectingFeature.Fields.FindField("SEG_ID")));
                        featConnection.Store();
                        ArcMap.Document.ActiveView.Refresh();
                        frmProps = new frmConnectionProperties(featConnection, ConnectionType.EmergencyReleaseToReach);
                        frmProps.Show(this);
                        cbEmergencyReleaseToReach.Checked = false;
                    }
                    else if (cbSeepageFlowsToReach.Checked)
                    {
                        featConnectingFeature = Util.GetFeatureClosestToShape(WashGUI.ActiveModel.Layers[WashLayerType.Reaches].FeatureClass, shape);
                        if (featConnectingFeature == null)
                            return;
                        polyline = new PolylineClass();
                        // Seepage runs from the selected reservoir to the reach.
                        polyline.FromPoint = GetCenterPoint(SelectedReservoir.Shape);
                        polyline.ToPoint = GetCenterPoint(featConnectingFeature.Shape);
                        featConnection = AddNewConnection(polyline);
                        featConnection.set_Value(featConnection.Fields.FindField("CONNECTION_TYPE_ID"), (int)ConnectionType.SeepageFlowToReach);
                        featConnection.set_Value(featConnection.Fields.FindField("CONNECTION_TYPE"), "Seepage Flow to Reach");
                        featConnection.set_Value(featConnection.Fields.FindField("SEG_ID"), featConnectingFeature.get_Value(featConnectingFeature.Fields.FindField("SEG_ID")));
                        featConnection.Store();
                        ArcMap.Document.ActiveView.Refresh();
                        frmProps = new frmConnectionProperties(featConnection, ConnectionType.SeepageFlowToReach);
                        frmProps.Show(this);
                        cbSeepageFlowsToReach.Checked = false;
                    }
                    else if (cbOutflowToReach.Checked)
                    {
                        featConnectingFeature = Util.GetFeatureClosestToShape(WashGUI.ActiveModel.Layers[WashLayerType.Reaches].FeatureClass, shape);
                        if (featConnectingFeature == null)
                            return;
                        polyline = new PolylineClass();
                        // Outflow runs from the selected reservoir to the reach.
                        polyline.FromPoint = GetCenterPoint(SelectedReservoir.Shape);
                        polyline.ToPoint = GetCenterPoint(featConnectingFeature.Shape);
                        featConnection = AddNewConnection(polyline);
                        featConnection.set_Value(featConnection.Fields.FindField("CONNECTION_TYPE_ID"), (int)ConnectionType.OutflowToReach);
                        featConnection.set_Value(featConnection.Fields.FindField("CONNECTION_TYPE"), "Outflow to Reach");
                        featConnection.set_Value(featConnection.Fields.FindField("SEG_ID"), featConnectingFeature.get_Value(featConnectingFeature.Fields.FindField("SEG_ID")));
                        featConnection.Store();
                        ArcMap.Document.ActiveView.Refresh();
                        frmProps = new frmConnectionProperties(featConnection, ConnectionType.OutflowToReach);
                        frmProps.Show(this); 
                        cbOutflowToReach.Checked = false;
                    }
                    else if (cbDischargeToReservoir.Checked)
                    {
                        // The second reservoir is found with the same lookup AddShape uses for the
                        // overlap check.
                        IFeature featConnectingReservoir = Util.GetFeatureClosestToShape(WashGUI.ActiveModel.Layers[WashLayerType.Reservoirs].FeatureClass, shape, 1, 0);
                        if (featConnectingReservoir == null)
                            return;
                        polyline = new PolylineClass();
                        polyline.FromPoint = GetCenterPoint(SelectedReservoir.Shape);
                        polyline.ToPoint = GetCenterPoint(featConnectingReservoir.Shape);
                        featConnection = AddNewConnection(polyline);
                        featConnection.set_Value(featConnection.Fields.FindField("CONNECTION_TYPE_ID"), (int)ConnectionType.DischargeToReservoir);
                        featConnection.set_Value(featConnection.Fields.FindField("CONNECTION_TYPE"), "Discharge to Reservoir");
                        // The other reservoir's RES_ID goes into RES_ID2. AddNewConnection has
                        // already put the selected reservoir's id in RES_ID, so the line links
                        // both ends.
                        featConnection.set_Value(featConnection.Fields.FindField("RES_ID2"), featConnectingReservoir.get_Value(featConnectingReservoir.Fields.FindField("RES_ID")));
                        featConnection.Store();
                        ArcMap.Document.ActiveView.Refresh();
                        frmProps = new frmConnectionProperties(featConnection, ConnectionType.DischargeToReservoir);
                        frmProps.Show(this);
                        cbDischargeToReservoir.Checked = false;
                    }
                    else if (cbEditConnection.Checked)
                    {
                        // Edit needs no selected reservoir. It takes the connection nearest the
                        // click and reopens the properties dialog with the type stored on that
                        // connection.
                        IFeature featConnection2 = Util.GetFeatureClosestToShape(WashGUI.ActiveModel.Layers[WashLayerType.Connections].FeatureClass, shape);
                        if (featConnection2 != null)
                        {
                            object connID = featConnection2.get_Value(featConnection2.Fields.FindField("CONNECTION_TYPE_ID"));
                            // A connection without a type id is ignored, and the button stays
                            // checked.
                            if (connID == null || connID == DBNull.Value)
                                return;
                            int cID = Convert.ToInt32(connID);
                            // Values outside the span from InflowFromReach to DischargeToReservoir
                            // are dropped here, so the cast below only gets numbers in that span.
                            if (cID < (int)ConnectionType.InflowFromReach || cID > (int)ConnectionType.DischargeToReservoir)
                                return;
                            frmProps = new frmConnectionProperties(featConnection2, (ConnectionType)cID);
                            frmProps.Show(this);
                            cbEditConnection.Checked = false;
                        }
                    }
                    else if (cbDeleteFeature.Checked)
                    {
                        // Delete tries connections first. Confirming deletes only that connection
                        // and returns. Answering No, or finding no connection, falls through to
                        // look for a reservoir under the same click.
                        IFeature featureToDelete = Util.GetFeatureClosestToShape(WashGUI.ActiveModel.Layers[WashLayerType.Connections].FeatureClass, shape);
                        if (featureToDelete != null)
                        {
                            if (MessageBox.Show("Do you want to delete Connection " + featureToDelete.OID.ToString() + "?", "Confirm Delete",
                                            MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                            {
                                featureToDelete.Delete();
                                cbDeleteFeature.Checked = false;
                                ArcMap.Document.ActiveView.Refresh();
                                return;
                            }
                        }
                        // No reservoir under the click ends the call with the button still down.
                        featureToDelete = Util.GetFeatureClosestToShape(WashGUI.ActiveModel.Layers[WashLayerType.Reservoirs].FeatureClass, shape, 1, 0);
                        if (featureToDelete == null)
                            return;
                        // RES_ID is read as text because it goes into both the prompt and the
                        // where clause below.
                        string resID = featureToDelete.get_Value(featureToDelete.Fields.FindField("RES_ID")).ToString();
                        if (MessageBox.Show("Do you want to delete Reservoir " + resID + "?", "Confirm Delete",
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                            return;

                        //First delete all Connections with the ResID of this feature
                        IQueryFilter qf = new QueryFilterClass();
                        // Connections that name the reservoir at either end are removed before the
                        // reservoir itself, so no connection is left pointing at a deleted id. For
                        // RES_ID 4 the clause is "RES_ID = 4 or RES_ID2 = 4".
                        qf.WhereClause = "RES_ID = " + resID + " or RES_ID2 = " + resID;
                        ITable tableConn = WashGUI.ActiveModel.Layers[WashLayerType.Connections].FeatureClass as ITable;
                        tableConn.DeleteSearchedRows(qf);
                        featureToDelete.Delete();
                        cbDeleteFeature.Checked = false;
                        ArcMap.Document.ActiveView.Refresh();
                        // Only the reservoir delete sets the processing flag; the connection-only
                        // delete above does not.
                        blnProcessReservoirs = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in frmReservoirParameters.drawTool_ShapeDrawn", ex);
            }
        }

        /// <summary>
        /// Every mode handler follows this pattern. When its button is checked, it unchecks the
        /// other nine and picks the geometry type; its last line then sets the draw tool's state
        /// from its own Checked value. Each button that was checked raises its own handler as it is
        /// unchecked, and that handler sets IsActive to false. The last line runs after those
        /// cascades, so the newly checked mode wins. Unchecking a mode simply turns the tool off.
        /// </summary>
        private void cbSelectReservoir_CheckedChanged(object sender, EventArgs e)
        {
            if (cbSelectReservoir.Checked)
            {
                cbAddReservoir.Checked = false;
                cbDeleteFeature.Checked = false;
                cbDischargeToReservoir.Checked = false;
                cbEditConnection.Checked = false;
                cbEmergencyReleaseToReach.Checked = false;
                cbInflowFromReach.Checked = false;
                cbIrrigationReleaseToReach.Checked = false;
                cbOutflowToReach.Checked = false;
                cbSeepageFlowsToReach.Checked = false;
                SelectedGeometryType = esriGeometryType.esriGeometryPoint;
            }
            SimpleDrawTool.IsActive = cbSelectReservoir.Checked;
        }

        private void cbAddReservoir_CheckedChanged(object sender, EventArgs e)
        {
            if (cbAddReservoir.Checked)
            {
                cbDeleteFeature.Checked = false;
                cbDischargeToReservoir.Checked = false;
                cbEditConnection.Checked = false;
                cbEmergencyReleaseToReach.Checked = false;
                cbInflowFromReach.Checked = false;
                cbIrrigationReleaseToReach.Checked = false;
                cbOutflowToReach.Checked = false;
                cbSeepageFlowsToReach.Checked = false;
                cbSelectReservoir.Checked = false;
                // Adding a reservoir is the only mode that asks the draw tool for a polygon; every
                // other mode collects a point.
                SelectedGeometryType = esriGeometryType.esriGeometryPolygon;
            }
            SimpleDrawTool.IsActive = cbAddReservoir.Checked;
        }

        /// <summary>
        /// The six modes that create connections refuse to arm without a selected reservoir,
        /// because AddNewConnection reads its RES_ID.
        /// </summary>
        private void cbInflowFromReach_CheckedChanged(object sender, EventArgs e)
        {
            if (cbInflowFromReach.Checked)
            {
                cbAddReservoir.Checked = false;
                cbDeleteFeature.Checked = false;
                cbDischargeToReservoir.Checked = false;
                cbEditConnection.Checked = false;
                cbEmergencyReleaseToReach.Checked = false;
                cbIrrigationReleaseToReach.Checked = false;
                cbOutflowToReach.Checked = false;
                cbSeepageFlowsToReach.Checked = false;
                cbSelectReservoir.Checked = false;
                if (SelectedReservoir == null)
                {
                    MessageBox.Show("You must first select a Reservoir before you can make connections");
                    // Unchecking itself re-enters this handler with Checked false, which sets
                    // IsActive to false. The early return therefore skips nothing that still needs
                    // doing.
                    cbInflowFromReach.Checked = false;
                    return;
                }
                SelectedGeometryType = esriGeometryType.esriGeometryPoint;
            }
            SimpleDrawTool.IsActive = cbInflowFromReach.Checked;
        }

        private void cbIrrigationReleases_CheckedChanged(object sender, EventArgs e)
        {
            if (cbIrrigationReleaseToReach.Checked)
            {
                cbAddReservoir.Checked = false;
                cbDeleteFeature.Checked = false;
                cbDischargeToReservoir.Checked = false;
                cbEditConnection.Checked = false;
                cbEmergencyReleaseToReach.Checked = false;
                cbInflowFromReach.Checked = false;
                cbOutflowToReach.Checked = false;
                cbSeepageFlowsToReach.Checked = false;
                cbSelectReservoir.Checked = false;
                if (SelectedReservoir == null)
                {
                    MessageBox.Show("You must first select a Reservoir before you can make connections");
                    cbIrrigationReleaseToReach.Checked = false;
                    return;
                }
                SelectedGeometryType = esriGeometryType.esriGeometryPoint;
            }
            SimpleDrawTool.IsActive = cbIrrigationReleaseToReach.Checked;
        }

        private void cbEmergencyReleaseToReach_CheckedChanged(object sender, EventArgs e)
        {
            if (cbEmergencyReleaseToReach.Checked)
            {
                cbAddReservoir.Checked = false;
                cbDeleteFeature.Checked = false;
                cbDischargeToReservoir.Checked = false;
                cbEditConnection.Checked = false;
                cbInflowFromReach.Checked = false;
                cbIrrigationReleaseToReach.Checked = false;
                cbOutflowToReach.Checked = false;
                cbSeepageFlowsToReach.Checked = false;
                cbSelectReservoir.Checked = false;
                if (SelectedReservoir == null)
                {
                    MessageBox.Show("You must first select a Reservoir before you can make connections");
                    cbEmergencyReleaseToReach.Checked = false;
                    return;
                }
                SelectedGeometryType = esriGeometryType.esriGeometryPoint;
            }
            SimpleDrawTool.IsActive = cbEmergencyReleaseToReach.Checked;
        }

        private void cbSeepageFlowsToReach_CheckedChanged(object sender, EventArgs e)
        {
            if (cbSeepageFlowsToReach.Checked)
            {
                cbAddReservoir.Checked = false;
                cbDeleteFeature.Checked = false;
                cbDischargeToReservoir.Checked = false;
                cbEditConnection.Checked = false;
                cbEmergencyReleaseToReach.Checked = false;
                cbInflowFromReach.Checked = false;
                cbIrrigationReleaseToReach.Checked = false;
                cbOutflowToReach.Checked = false;
                cbSelectReservoir.Checked = false;
                if (SelectedReservoir == null)
                {
                    MessageBox.Show("You must first select a Reservoir before you can make connections");
                    cbSeepageFlowsToReach.Checked = false;
                    return;
                }
                SelectedGeometryType = esriGeometryType.esriGeometryPoint;
            }
            SimpleDrawTool.IsActive = cbSeepageFlowsToReach.Checked;
        }

        private void cbOutflowToReach_CheckedChanged(object sender, EventArgs e)
        {
            if (cbOutflowToReach.Checked)
            {
                cbAddReservoir.Checked = false;
                cbDeleteFeature.Checked = false;
                cbDischargeToReservoir.Checked = false;
                cbEditConnection.Checked = false;
                cbEmergencyReleaseToReach.Checked = false;
                cbInflowFromReach.Checked = false;
                cbIrrigationReleaseToReach.Checked = false;
                cbSeepageFlowsToReach.Checked = false;
                cbSelectReservoir.Checked = false;
                if (SelectedReservoir == null)
                {
                    MessageBox.Show("You must first select a Reservoir before you can make connections");
                    cbOutflowToReach.Checked = false;
                    return;
                }
                SelectedGeometryType = esriGeometryType.esriGeometryPoint;
            }
            SimpleDrawTool.IsActive = cbOutflowToReach.Checked;
        }

        private void cbDischargeToReservoir_CheckedChanged(object sender, EventArgs e)
        {
            if (cbDischargeToReservoir.Checked)
            {
                cbAddReservoir.Checked = false;
                cbDeleteFeature.Checked = false;
                cbEditConnection.Checked = false;
                cbEmergencyReleaseToReach.Checked = false;
                cbInflowFromReach.Checked = false;
                cbIrrigationReleaseToReach.Checked = false;
                cbOutflowToReach.Checked = false;
                cbSeepageFlowsToReach.Checked = false;
                cbSelectReservoir.Checked = false;
                if (SelectedReservoir == null)
                {
                    MessageBox.Show("You must first select a Reservoir before you can make connections");
                    cbDischargeToReservoir.Checked = false;
                    return;
                }
                SelectedGeometryType = esriGeometryType.esriGeometryPoint;
            }
            SimpleDrawTool.IsActive = cbDischargeToReservoir.Checked;
        }

        /// <summary>
        /// Edit and delete do not require a selected reservoir, since they act on whatever feature
        /// is clicked.
        /// </summary>
        private void cbEditConnection_CheckedChanged(object sender, EventArgs e)
        {
            if (cbEditConnection.Checked)
            {
                cbAddReservoir.Checked = false;
                cbDeleteFeature.Checked = false;
                cbDischargeToReservoir.Checked = false;
                cbEmergencyReleaseToReach.Checked = false;
                cbInflowFromReach.Checked = false;
                cbIrrigationReleaseToReach.Checked = false;
                cbOutflowToReach.Checked = false;
                cbSeepageFlowsToReach.Checked = false;
                cbSelectReservoir.Checked = false;
                SelectedGeometryType = esriGeometryType.esriGeometryPoint;
            }
            SimpleDrawTool.IsActive = cbEditConnection.Checked;
        }

        private void cbDeleteFeature_CheckedChanged(object sender, EventArgs e)
        {
            if (cbDeleteFeature.Checked)
            {
                cbAddReservoir.Checked = false;
                cbDischargeToReservoir.Checked = false;
                cbEditConnection.Checked = false;
                cbEmergencyReleaseToReach.Checked = false;
                cbInflowFromReach.Checked = false;
                cbIrrigationReleaseToReach.Checked = false;
                cbOutflowToReach.Checked = false;
                cbSeepageFlowsToReach.Checked = false;
                cbSelectReservoir.Checked = false;
                SelectedGeometryType = esriGeometryType.esriGeometryPoint;
            }
            SimpleDrawTool.IsActive = cbDeleteFeature.Checked;
        }
        #endregion

        #region Internal Functions

        /// <summary>
        /// The setter is where the form and the map mirror the current reservoir. It clears the
        /// layer's selection, then adds back just this feature, loads the text boxes from its
        /// fields, and makes bottom elevation and conductance editable. Null resets the text and
        /// locks those two boxes; Area is read-only either way. A null field value shows as empty
        /// text, because DBNull converts to an empty string.
        /// </summary>
        private IFeature SelectedReservoir
        {
            get { return m_SelectedReservoir; }
            set
            {
                try
                {
                    m_SelectedReservoir = value;
                    // The reservoir layer doubles as a feature selection, so the highlight on the
                    // map follows the property.
                    IFeatureSelection fSelection = (IFeatureSelection)WashGUI.ActiveModel.Layers[WashLayerType.Reservoirs].MapLayer;
                    fSelection.Clear();
                    if (m_SelectedReservoir == null)
                    {
                        lblReservoirID.Text = "No Reservoir Selected";
                        txtResName.Text = "";
                        txtArea.Text = "";
                        txtBotElev.Text = "";
                        txtBotElev.ReadOnly = true;
                        txtConduct.Text = "";
                        txtConduct.ReadOnly = true;
                    }
                    else {
                        // Reads through the getter, which already returns the value assigned
                        // above.
                        lblReservoirID.Text = "Reservoir " +SelectedReservoir.get_Value(SelectedReservoir.Fields.FindField("RES_ID")).ToString();
                        txtResName.Text = SelectedReservoir.get_Value(SelectedReservoir.Fields.FindField("ResName")).ToString();
                        txtArea.Text = SelectedReservoir.get_Value(SelectedReservoir.Fields.FindField("ResArea")).ToString();
                        txtBotElev.Text = SelectedReservoir.get_Value(SelectedReservoir.Fields.FindField("botElev")).ToString();
                        txtBotElev.ReadOnly = false;
                        txtConduct.Text = SelectedReservoir.get_Value(SelectedReservoir.Fields.FindField("conduct")).ToString();
                        txtConduct.ReadOnly = false;
                        fSelection.Add(value);
                    }
                    // Redraws so the selection change is visible immediately.
                    ArcMap.Document.ActiveView.Refresh();
                }
                catch (Exception ex)
                {
                    Util.ReportException("Error in frmReservoirParameters.setSelectedReservoir",ex);
                }
            }
        }

        #region Add Features to Reservoirs and Connections

        /// <summary>
        /// Copies default parameters onto a new reservoir from the first row of the ReachData seed
        /// table. The seed table's field 0 is skipped. A seed field is copied only when the
        /// reservoir has a field of the same name placed after isCustom. With isCustom at position
        /// 10, a match at 12 is copied and one at 5 is not. Names absent from the reservoir give -1
        /// and are skipped. Failures are traced and shown as a message rather than thrown, so the
        /// reservoir keeps what AddNewReservoir stored.
        /// </summary>
        private void SetDefaults(IFeature feat)
        {
            try
            {
                ITable tblReachData = Util.GetSeedTable("ReachData");
                ICursor seedCursor = tblReachData.Search(null, false);
                // Only the first row is used. The cursor is released once that row is fetched, and
                // values are read from the row object afterwards.
                IRow seedRow = seedCursor.NextRow();
                Util.ReleaseComObject(seedCursor);
                int isCustomPos = feat.Fields.FindField("isCustom");
                feat.set_Value(isCustomPos, "N");
                int fPos;
                for(int i=1;i < tblReachData.Fields.FieldCount;i++)
                {
                    fPos = feat.Fields.FindField(tblReachData.Fields.get_Field(i).Name);
                    if (fPos > isCustomPos)
                        feat.set_Value(fPos, seedRow.get_Value(i));
                }
                // Persists isCustom and the copied defaults in one Store.
                feat.Store();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Error in frmReservoirParameters.SetDefaults: " + WashGUI.GetError(ex));
                Trace.WriteLine(ex.StackTrace);
                Trace.Flush();
                MessageBox.Show("Failed to set Default Params for new Reservoir");
            }
        }

        /// <summary>
        /// Creates and stores a reservoir polygon with an id, a default name, its centroid and its
        /// area in acres, then applies the seed defaults and raises the processing flag. It returns
        /// the stored feature so callers can select it or write more fields. Exceptions are traced
        /// and rethrown, so AddShape or the import handler reports them.
        /// </summary>
        public IFeature AddNewReservoir(IGeometry shape)
        {
            try
            {
                IFeature feat = WashGUI.ActiveModel.Layers[WashLayerType.Reservoirs].FeatureClass.CreateFeature();
                IPolygon p = (IPolygon)shape;
                IArea area = (IArea)p;
                // An ArcObjects polygon whose ring runs the other way reports a negative area.
                // Rebuilding the ring with its points in reverse order flips the sign, so the
                // centroid and acreage below are computed from a positive area.
                if (area.Area < 0)
                {
                    IPointCollection pColl = (IPointCollection)p;
                    PolygonClass newShape = new PolygonClass();
                    // Type.Missing fills AddPoint's optional before and after arguments, so each
                    // point is appended at the end.
                    object missing = Type.Missing;
                    // Walks from the last point to the first. A ring A, B, C, A becomes A, C, B,
                    // A.
                    for(int i=pColl.PointCount-1;i >=0; i--)
                        newShape.AddPoint(pColl.get_Point(i),ref missing, ref missing);
                    p = newShape;
                    area = (IArea)p;
                }
                feat.Shape = p;
                // RES_ID is the new object id plus one. OID 7 gives RES_ID 8 and the name Res8.
                int resID = feat.OID+1;
                feat.set_Value(feat.Fields.FindField("RES_ID"), resID);
                feat.set_Value(feat.Fields.FindField("ResName"), "Res" + resID.ToString());
                feat.set_Value(feat.Fields.FindField("xCenter"), area.Centroid.X);
                feat.set_Value(feat.Fields.FindField("yCenter"), area.Centroid.Y);
                // Treats the area as square feet and divides by 43,560 square feet per acre,
                // rounding to a whole number: 217,800 gives 5. Math.Round rounds halves to even,
                // so 2.5 acres stores 2 and 3.5 stores 4.
                feat.set_Value(feat.Fields.FindField("ResArea"), Convert.ToInt32(Math.Round(area.Area / 43560)));
                // Stored here, and again in SetDefaults after the seed values are copied.
                feat.Store();
                SetDefaults(feat);
                blnProcessReservoirs = true;
                return feat;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("Error in frmReservoirParameters.AddNewReservoir: " + WashGUI.GetError(ex));
                System.Diagnostics.Trace.WriteLine(ex.StackTrace);
                System.Diagnostics.Trace.Flush();
                throw;
            }
        }

        /// <summary>
        /// Creates and stores a connection line carrying CONNECTION_ID (object id plus one, so OID
        /// 12 gives 13) and the selected reservoir's RES_ID. The callers in AddShape then write the
        /// connection type and the far end's id, and store again. Exceptions are traced and
        /// rethrown.
        /// </summary>
        public IFeature AddNewConnection(IGeometry shape)
        {
            try
            {
                IFeature feat = WashGUI.ActiveModel.Layers[WashLayerType.Connections].FeatureClass.CreateFeature();
                feat.Shape = shape;
                feat.set_Value(feat.Fields.FindField("CONNECTION_ID"),feat.OID+1);
                // SelectedReservoir must be non-null here; the connection mode handlers check this
                // before they arm.
                int ResID = Convert.ToInt32(SelectedReservoir.get_Value(SelectedReservoir.Fields.FindField("RES_ID")));
                feat.set_Value(feat.Fields.FindField("RES_ID"), ResID);
                feat.Store();
                return feat;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("Error in frmReservoirParameters.AddNewConnection: " + WashGUI.GetError(ex));
                System.Diagnostics.Trace.WriteLine(ex.StackTrace);
                System.Diagnostics.Trace.Flush();
                throw;
            }
        }

        /// <summary>
        /// Returns the point used as a connection end. A polygon gives its centroid, and a point is
        /// returned as itself. Any other geometry is treated as a curve and gives the point halfway
        /// along it: 0.5 with asRatio true means half the curve's length. A geometry that is not a
        /// curve fails the cast, and the exception is traced and rethrown.
        /// </summary>
        private IPoint GetCenterPoint(IGeometry shape)
        {
            try
            {
                switch (shape.GeometryType)
                {
                    case esriGeometryType.esriGeometryPolygon:
                        return ((IArea)shape).Centroid;
                    case esriGeometryType.esriGeometryPoint:
                        return (IPoint)shape;
                    default:
                        ICurve p = (ICurve)shape;
                        IPoint pClose = new PointClass();
                        p.QueryPoint(esriSegmentExtension.esriNoExtension, 0.5, true, pClose);
                        return pClose;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("Error in frmReservoirParameters.GetCenterPoint: " + WashGUI.GetError(ex));
                System.Diagnostics.Trace.WriteLine(ex.StackTrace);
                System.Diagnostics.Trace.Flush();
                throw;
            }
        }

        #endregion

        #endregion

        #region Form GUI Handlers

        /// <summary>
        /// Lets the user pick one feature class and rejects it unless its shape type is polygon.
        /// Each source feature is then added through AddNewReservoir, so it gets a new RES_ID,
        /// name, centroid, area and seed defaults. Imported polygons skip the overlap lookup that
        /// AddShape performs when a reservoir is drawn.
        /// </summary>
        private void btnImportReservoirs_Click(object sender, EventArgs e)
        {
            try
            {
                GxDialogClass dlg = new GxDialogClass();
                dlg.AddFilter(new GxFilterFeatureClassesClass(), true);
                dlg.AllowMultiSelect = false;
                IEnumGxObject enumObject;
                // DoModalOpen returns false when the dialog is dismissed, and the handler returns
                // without changes.
                bool okPressed = dlg.DoModalOpen(ArcMap.Application.hWnd, out enumObject);
                if (okPressed == false) return;
                enumObject.Reset();
                IGxObject selectlayer = enumObject.Next();
                if (selectlayer == null) return;
                // Opening the chosen object's name yields the feature class itself; the dialog
                // filter limits the choices to feature classes.
                IFeatureClass fCImport = (IFeatureClass)selectlayer.InternalObjectName.Open();
                // Only polygon sources are accepted, because AddNewReservoir casts each shape to
                // IPolygon.
                if (fCImport.ShapeType != esriGeometryType.esriGeometryPolygon)
                {
                    MessageBox.Show("This file does not have Polygons. Select a different file.",
                            "Invalid File", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                IFeatureCursor cursor = fCImport.Search(null, false);
                IFeature fImportReservoir = cursor.NextFeature();
                while (fImportReservoir != null)
                {
                    // Ids from the source are not carried over. Each feature gets a fresh RES_ID,
                    // and only the seven named attributes below are copied.
                    IFeature newReservoir = AddNewReservoir(fImportReservoir.Shape);
                    // Each optional attribute overwrites the seed default when the source has a
                    // field of that name. FindField returns -1 for an absent field, which the >= 0
                    // checks skip.
                    int fPos = fImportReservoir.Fields.FindField("botElev");
                    if (fPos >= 0) newReservoir.set_Value(newReservoir.Fields.FindField("botElev"), fImportReservoir.get_Value(fPos));
                    fPos = fImportReservoir.Fields.FindField("conduct");
                    if (fPos >= 0) newReservoir.set_Value(newReservoir.Fields.FindField("conduct"), fImportReservoir.get_Value(fPos));
                    fPos = fImportReservoir.Fields.FindField("OffSysName");
                    if (fPos >= 0) newReservoir.set_Value(newReservoir.Fields.FindField("OffSysName"), fImportReservoir.get_Value(fPos));
                    fPos = fImportReservoir.Fields.FindField("WeirElev");
                    if (fPos >= 0) newReservoir.set_Value(newReservoir.Fields.FindField("WeirElev"), fImportReservoir.get_Value(fPos));
                    fPos = fImportReservoir.Fields.FindField("WeirWidth");
                    if (fPos >= 0) newReservoir.set_Value(newReservoir.Fields.FindField("WeirWidth"), fImportReservoir.get_Value(fPos));
                    fPos = fImportReservoir.Fields.FindField("WeirCoeff");
                    if (fPos >= 0) newReservoir.set_Value(newReservoir.Fields.FindField("WeirCoeff"), fImportReservoir.get_Value(fPos));
                    fPos = fImportReservoir.Fields.FindField("WeirExp");
                    if (fPos >= 0) newReservoir.set_Value(newReservoir.Fields.FindField("WeirExp"), fImportReservoir.get_Value(fPos));
                    // A second Store writes the copied attributes over what AddNewReservoir
                    // stored.
                    newReservoir.Store();
                    fImportReservoir = cursor.NextFeature();
                }
                // Released once every source feature has been read.
                Util.ReleaseComObject(cursor);
                ArcMap.Document.ActiveView.Refresh();
                blnProcessReservoirs = true;
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in frmReservoirParameters.btnImportReservoirs_Click", ex);
            }
        }

        /// <summary>
        /// Writes the name, bottom elevation and conductance back to the selected reservoir. Both
        /// numbers are parsed with decimal.TryParse first and marked on the error provider when
        /// invalid. Nothing is stored unless both parse, so a blank or non-numeric box blocks the
        /// whole save. With no reservoir selected it does nothing, and it never changes the
        /// processing flag.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                if (SelectedReservoir != null)
                {
                    // Clears error icons from the previous attempt, so only current problems show.
                    ep.Clear();
                    decimal botElev, conduct;
                    bool blnPass = true;
                    if (!decimal.TryParse(txtBotElev.Text, out botElev))
                    {
                        ep.SetError(txtBotElev, "Invalid Bottom Elevation");
                        blnPass = false;
                    }

                    if (!decimal.TryParse(txtConduct.Text, out conduct))
                    {
                        ep.SetError(txtConduct, "Invalid Conductance");
                        blnPass = false;
                    }

                    if (blnPass)
                    {
                        // The name is saved as typed, with no check.
                        SelectedReservoir.set_Value(SelectedReservoir.Fields.FindField("ResName"), txtResName.Text);
                        SelectedReservoir.set_Value(SelectedReservoir.Fields.FindField("botElev"), botElev);
                        SelectedReservoir.set_Value(SelectedReservoir.Fields.FindField("conduct"), conduct);
                        SelectedReservoir.Store();
                    }
                }
            }
            catch(Exception ex)
            {
                Util.ReportException("Error in frmReservoirParameters.btnSave_Click", ex);
            }
        }

        private void btnDone_Click(object sender, EventArgs e)
        {
            try
            {
                // Saves, then closes. Closing happens even when validation marked errors and
                // skipped the save, and FormClosing still asks about processing.
                btnSave_Click(sender, e);
                this.Close();
            }
            catch (Exception ex)
            {
                Util.ReportException("Error in frmReservoirParameters.btnDone_Click", ex);
            }
        }

        private void btnProcess_Click(object sender, EventArgs e)
        {
            // Hides the form while reservoir processing runs; DoEvents lets the hide take effect
            // on screen before the call blocks. The flag is cleared only on an OK result, and the
            // form is shown again once the call returns.
            this.Hide();
            Application.DoEvents();
            if (SpatialAnalysisProcessor.ExecuteProcessing(WashLayerType.Reservoirs) == SpatialAnalysisResult.OK)
                blnProcessReservoirs = false;
            this.Show();
        }

#endregion

        #region IUseSimpleDrawTool implementation

        /// <summary>
        /// Reports whether any valid digitize buttons are selected.  Signals the drawTool to draw a shape.
        /// </summary>
        public bool DigitizeEnabled
        {
            get
            {
                // The mode handlers keep the buttons mutually exclusive, so this is true exactly
                // when one mode is armed.
                return (cbAddReservoir.Checked || cbDeleteFeature.Checked || cbDischargeToReservoir.Checked || cbEditConnection.Checked ||
                    cbEmergencyReleaseToReach.Checked || cbInflowFromReach.Checked || cbIrrigationReleaseToReach.Checked || cbOutflowToReach.Checked
                    || cbSeepageFlowsToReach.Checked || cbSelectReservoir.Checked);
            }
        }

        /// <summary>
        /// Property to set and query the shape type the drawTool is to create
        /// </summary>
        public esriGeometryType SelectedGeometryType
        {
            get
            {
                return this._SelectedGeometryType;
            }
            set
            {
                this._SelectedGeometryType = value;
            }
        }

        /// <summary>
        /// Method that specifies what actions to take when this drawTool is activated or deactivated.
        /// </summary>
        public void DrawToolIsActiveChanged(bool IsActive)
        {
            // Activation needs no action here, since the handlers have already chosen the mode. On
            // deactivation every button is released, so no button stays down while the tool is
            // off. Each button that was checked raises its handler, which sets IsActive to false
            // again.
            if (IsActive == false)
            {
                cbAddReservoir.Checked = false;
                cbDeleteFeature.Checked = false;
                cbDischargeToReservoir.Checked = false;
                cbEditConnection.Checked = false;
                cbEmergencyReleaseToReach.Checked = false;
                cbInflowFromReach.Checked = false;
                cbIrrigationReleaseToReach.Checked = false;
                cbOutflowToReach.Checked = false;
                cbSeepageFlowsToReach.Checked = false;
                cbSelectReservoir.Checked = false;
            }
        }
        #endregion
    }
}
