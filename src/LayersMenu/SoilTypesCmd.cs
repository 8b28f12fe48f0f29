/*
 * Handles the Soil Types layer button like the land-use button, but asks only one question: after
 * picking a feature class, the user picks the single field holding soil types, which is stored
 * under the key "Soil". An existing layer is toggled or removed through the layer-actions dialog.
 * If processing fails, the new layer is removed and the model saved. OnUpdate enables the button
 * only while a model is active and checks it while the layer is visible.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Catalog;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.CatalogUI;
using System.Windows.Forms;
using WashGUI_ArcMap10.Forms;

namespace WashGUI_ArcMap10.LayersMenu
{
    public class SoilTypesCmd : ESRI.ArcGIS.Desktop.AddIns.Button
    {

        public SoilTypesCmd()
        {
        }

        protected override void OnClick()
        {
            try
            {
                if (WashGUI.ActiveModel.Layers.Contains(WashLayerType.SoilTypes))
                {
                    frmLayerActions lActions = new frmLayerActions();
                    // OK toggles visibility, Abort asks to remove the layer, and any other result
                    // leaves it as it is.
                    DialogResult actionResult = lActions.ShowDialog();
                    if (actionResult == DialogResult.OK)
                    {
                        WashGUI.ActiveModel.Layers[WashLayerType.SoilTypes].ToggleVisible();
                    }
                    else if (actionResult == DialogResult.Abort)
                    {
                        if (MessageBox.Show("Are you sure you want to remove the Soil Types Layer?", "Confirm Delete",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            WashGUI.ActiveModel.Layers.Remove(WashLayerType.SoilTypes);
                            // Saving right after removal keeps the stored model in step with its
                            // layer list.
                            WashGUI.ActiveModel.WriteToXML();
                        }
                    }

                }
                else
                {
                    GxDialogClass dlg = new GxDialogClass();
                    dlg.AddFilter(new GxFilterFeatureClassesClass(), true);
                    dlg.AllowMultiSelect = false;
                    IEnumGxObject enumGXObj;
                    // A cancelled browse dialog returns false and ends the command with nothing
                    // added.
                    bool success = dlg.DoModalOpen(ArcMap.Application.hWnd, out enumGXObj);
                    if (success == false)
                    {
                        return;
                    }

                    enumGXObj.Reset();
                    IGxObject gxFeatClass = enumGXObj.Next();
                    if (gxFeatClass == null) { return; }
                    IFeatureClass soil_featureClass = (IFeatureClass)gxFeatClass.InternalObjectName.Open();
                    IField soil_field;
                    frmListDialog lForm = new frmListDialog();
                    // Every field of the chosen feature class is offered, whatever its type.
                    for (int i = 0; i < soil_featureClass.Fields.FieldCount; i++)
                    {
                        soil_field = soil_featureClass.Fields.get_Field(i);
                        lForm.ddlField.Items.Add(soil_field.Name);
                    }
                    FieldNameCollection soil_fnc = new FieldNameCollection();
                    lForm.lblInfo.Text = "Select the Field you want to use for the Soil Types";
                    // Any result but OK ends the command before the layer is registered.
                    if (lForm.ShowDialog() != DialogResult.OK) { return; }
                    soil_fnc.Add("Soil", (string)lForm.ddlField.SelectedItem);

                    // The layer is recorded by its catalog category, parent path and base name,
                    // together with the soil field map.
                    WashGUI.ActiveModel.Layers.AddNewLayer(WashLayerType.SoilTypes, gxFeatClass.Category, 
                        gxFeatClass.Parent.FullName, gxFeatClass.BaseName, soil_fnc);
                    WashGUI.ActiveModel.Layers[WashLayerType.SoilTypes].FeatureClass = soil_featureClass;
                    WashGUI.ActiveModel.Layers[WashLayerType.SoilTypes].AddToMap();

                    // A result other than OK takes the layer back out and saves the model, so it
                    // does not keep a failed layer.
                    if (SpatialAnalysisProcessor.ExecuteProcessing(WashLayerType.SoilTypes) != SpatialAnalysisResult.OK)
                    {
                        WashGUI.ActiveModel.Layers.Remove(WashLayerType.SoilTypes);
                        WashGUI.ActiveModel.WriteToXML();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from any dialog, catalog or processing step are reported here.
                Util.ReportException("Error in SoilTypesCmd", ex);
            }
        }
        protected override void OnUpdate()
        {
            if (WashGUI.IsModelActive)
            {
                this.Enabled = true;
                if (WashGUI.ActiveModel.Layers.Contains(WashLayerType.SoilTypes))
                {
                    this.Checked = WashGUI.ActiveModel.Layers[WashLayerType.SoilTypes].IsVisible;
                }
                else
                {
                    this.Checked = false;
                }
            }
            else
            {
                this.Enabled = false;
            }
        }
    }
}
