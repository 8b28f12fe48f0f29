/*
 * Handles the Land Use layer button. If the active model already has that layer, a dialog chooses
 * between toggling its visibility and removing it after confirmation, then saving the model.
 * Otherwise the user picks a feature class, a land-use level and the field holding that level's
 * codes, and the layer is added, shown on the map and processed. If processing fails, the layer is
 * removed and the model saved. OnUpdate enables the button only while a model is active and checks
 * it while the layer is visible.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Catalog;
using ESRI.ArcGIS.CatalogUI;
using ESRI.ArcGIS.Geodatabase;
using System.Windows.Forms;
using WashGUI_ArcMap10.Forms;

namespace WashGUI_ArcMap10.LayersMenu
{
    public class LandUsesCmd : ESRI.ArcGIS.Desktop.AddIns.Button
    {

        public LandUsesCmd()
        {
        }

        protected override void OnClick()
        {
            //if it already exists, toggle visibility or remove it
            try
            {
                if (WashGUI.ActiveModel.Layers.Contains(WashLayerType.LandUses))
                {
                    frmLayerActions lActions = new frmLayerActions();
                    // In the layer-actions dialog, OK means toggle, Abort means remove, and any
                    // other result does nothing.
                    DialogResult actionResult = lActions.ShowDialog();
                    lActions.Dispose();
                    if (actionResult == DialogResult.OK)
                    {
                        WashGUI.ActiveModel.Layers[WashLayerType.LandUses].ToggleVisible();
                    }
                    else if (actionResult == DialogResult.Abort)
                    {
                        if (MessageBox.Show("Are you sure you want to remove the Land Use Layer?", "Confirm Delete",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            WashGUI.ActiveModel.Layers.Remove(WashLayerType.LandUses);
                            // The model is written out after removal so the saved state no longer
                            // lists the layer.
                            WashGUI.ActiveModel.WriteToXML();
                        }
                    }
                }
                else
                {
                    //Create a new one
                    GxDialogClass dlg = new GxDialogClass();
                    dlg.AddFilter(new GxFilterFeatureClassesClass(), true);
                    dlg.AllowMultiSelect = false;
                    IEnumGxObject enumGXObj;
                    // This returns false when the browse dialog is cancelled, which ends the
                    // command.
                    bool success = dlg.DoModalOpen(ArcMap.Application.hWnd, out enumGXObj);
                    if (success == false)
                    {
                        return;
                    }
                    
                    enumGXObj.Reset();
                    IGxObject gxFeatClass = enumGXObj.Next();
                    if (gxFeatClass == null) { return; }
                    // Opening the catalog item's name object yields the feature class whose fields
                    // fill the next list.
                    IFeatureClass land_featureClass = (IFeatureClass)gxFeatClass.InternalObjectName.Open();
                    IField land_field;
                    frmListDialog lForm = new frmListDialog();
                    FieldNameCollection land_fnc = new FieldNameCollection();
                    lForm.ddlField.Items.Add("Level 1");
                    lForm.ddlField.Items.Add("Level 2");
                    lForm.ddlField.Items.Add("Level 3");
                    lForm.lblInfo.Text = "Select Land Use Level to use";
                    // OK with no level selected ends the command as Cancel does.
                    if (lForm.ShowDialog() == DialogResult.Cancel || lForm.ddlField.SelectedIndex < 0) { lForm.Dispose(); return; }
                    // SelectedIndex is zero-based, so picking "Level 2" gives level 2.
                    int level = lForm.ddlField.SelectedIndex + 1;
                    lForm.lblInfo.Text = "Select the Field that contains the Land Use Level " + level.ToString() + " Codes";
                    // The same dialog is reused for the second question, so the level list is
                    // replaced by the feature class's field names.
                    lForm.ddlField.Items.Clear();
                    for (int i = 0; i < land_featureClass.Fields.FieldCount; i++)
                    {
                        land_field = land_featureClass.Fields.get_Field(i);
                        lForm.ddlField.Items.Add(land_field.Name);
                    }
                    if (lForm.ShowDialog() == DialogResult.Cancel) { lForm.Dispose(); return; }

                    // The key records the level, so choosing Level 2 and field X stores LULEVEL2 =
                    // X.
                    land_fnc.Add("LULEVEL" + level.ToString(), lForm.ddlField.SelectedItem.ToString());
                    lForm.Dispose();

                    // The layer is registered first with its category, parent path and base name,
                    // and only then given the already opened feature class and put on the map.
                    WashGUI.ActiveModel.Layers.AddNewLayer(WashLayerType.LandUses, gxFeatClass.Category, 
                        gxFeatClass.Parent.FullName, gxFeatClass.BaseName, land_fnc);
                    WashGUI.ActiveModel.Layers[WashLayerType.LandUses].FeatureClass = land_featureClass;
                    WashGUI.ActiveModel.Layers[WashLayerType.LandUses].AddToMap();

                    // Processing runs only after the layer is on the map; any result other than OK
                    // undoes the add, so the model does not keep an unprocessed layer.
                    if (SpatialAnalysisProcessor.ExecuteProcessing(WashLayerType.LandUses) != SpatialAnalysisResult.OK)
                    {
                        WashGUI.ActiveModel.Layers.Remove(WashLayerType.LandUses);
                        WashGUI.ActiveModel.WriteToXML();
                    }

                }
            }
            catch (Exception ex)
            {
                // Any failure in the steps above is reported here instead of escaping the button
                // handler.
                Util.ReportException("Error in LandUsesCmd", ex);
            }
        }

        protected override void OnUpdate()
        {
            if (WashGUI.IsModelActive)
            {
                this.Enabled = true;
                if (WashGUI.ActiveModel.Layers.Contains(WashLayerType.LandUses))
                {
                    this.Checked = WashGUI.ActiveModel.Layers[WashLayerType.LandUses].IsVisible;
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
