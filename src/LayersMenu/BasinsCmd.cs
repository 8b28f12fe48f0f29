/*
 * Adds a basins layer to the active model or, when one is already there, shows or hides it. For a
 * new layer the user picks a feature class, then optionally the fields holding basin and sub-basin
 * names. The layer is registered with the model, given the opened feature class and added to the
 * map. When spatial processing of basins succeeds, the grid drops its inactive cells, and OnUpdate
 * keeps the button checked while the basins layer is in the map.
 */
using System;
using WashGUI_ArcMap10.Forms;
using ESRI.ArcGIS.CatalogUI;
using ESRI.ArcGIS.Catalog;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Desktop.AddIns;
using ESRI.ArcGIS.Controls;

namespace WashGUI_ArcMap10.LayersMenu
{
    /// <summary>
    /// Adds the basins layer, or toggles its visibility if it already exists.
    /// </summary>
    public class BasinsCmd : Button
    {
        public BasinsCmd()
        {
        }

        protected override void OnClick()
        {
            try
            {
                if (WashGUI.ActiveModel.Layers.Contains(WashLayerType.Basins))
                {
                    WashGUI.ActiveModel.Layers[WashLayerType.Basins].ToggleVisible();
                }
                else
                {
                    GxDialog dlg = new GxDialogClass();
                    dlg.AddFilter(new GxFilterFeatureClassesClass(), true);
                    // Find the Location of the basins feature class
                    dlg.AllowMultiSelect = false;
                    IEnumGxObject gxObject;			// Out value to receive location of the basins feature class
                    // A false result means the user cancelled, so nothing is added.
                    if (!dlg.DoModalOpen(ArcMap.Application.hWnd, out gxObject))	// User Clicked Cancel
                        return;
                    gxObject.Reset();

                    IGxObject fc = gxObject.Next();		// Receives the basins feature class
                    if (fc == null)
                        return;
                    // The filter admits only feature classes, which makes this cast hold.
                    IFeatureClass featureClass = (IFeatureClass)fc.InternalObjectName.Open();
                    IField field;
                    // Ask the user to select the Field for the Basin names
                    frmListDialog form = new frmListDialog();
                    for (int i = 0; i < featureClass.Fields.FieldCount; i++)
                    {
                        field = featureClass.Fields.get_Field(i);
                        form.ddlField.Items.Add(field.Name);
                    }
                    FieldNameCollection dataFields = new FieldNameCollection();
                    form.lblInfo.Text = "(Optional) Select the Field you want to use for the Basin Names";
                    form.btnCancel.Text = "Skip";
                    // The same list form is shown twice, once for basin names and once for
                    // sub-basin names, and choosing Skip leaves that name out of the collection.
                    if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        dataFields.Add("Basin", form.ddlField.SelectedItem.ToString());
                    }
                    form.lblInfo.Text = "(Optional) Select the Field you want to use for the Sub Basin Names";
                    if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        dataFields.Add("SubBasin", form.ddlField.SelectedItem.ToString());
                    }
                    // The catalog category becomes the layer's class type, which WashLayer matches
                    // against Shapefile, WashModel or MDB when it loads data.
                    WashGUI.ActiveModel.Layers.AddNewLayer(WashLayerType.Basins, fc.Category, fc.Parent.FullName, fc.BaseName, dataFields);
                    // Passing the opened feature class makes the setter build the map layer,
                    // unless the layer already holds one, so AddToMap adds that layer rather than
                    // reopening the source.
                    WashGUI.ActiveModel.Layers[WashLayerType.Basins].FeatureClass = featureClass;
                    // Add the layer to the map
                    WashGUI.ActiveModel.Layers[WashLayerType.Basins].AddToMap();

                    // Inactive cells are deleted only when the basin processing reports OK.
                    if (SpatialAnalysisProcessor.ExecuteProcessing(WashLayerType.Basins) == SpatialAnalysisResult.OK)
                    {
                        WashGUI.ActiveModel.TheWashGrid.DeleteInactiveCells();
                    }
                }
            }
            catch (Exception exc)
            {
                Util.ReportException("Error in BasinsCmd", exc);
            }
        }

        protected override void OnUpdate()
        {
            if (WashGUI.IsModelActive)
            {
                Enabled = true;
                if (WashGUI.ActiveModel.Layers.Contains(WashLayerType.Basins))
                    Checked = WashGUI.ActiveModel.Layers[WashLayerType.Basins].IsVisible;
                else
                    Checked = false;
            }
            else
                Enabled = false;
        }
    }
}
