/*
 * Adds an ArcMap button that lets the user pick one of fourteen parameter views and then opens a
 * table editor over the matching group of model columns. OnClick shows a list dialog and maps the
 * chosen position to one of two cell tables and a list of heading and column pairs. It builds the
 * editor from that pair and shows it modelessly over the ArcMap window before returning. OnUpdate
 * enables the button only while a model is active and holds both land-use and soil-type layers. No
 * state survives between clicks, because each click builds a fresh dialog, collection and editor.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;

using ESRI.ArcGIS.Geometry;



namespace WashGUI_ArcMap10.ModelMenu
{
    /// <summary>
    /// An add-in button with no fields of its own, so every click starts from scratch and different
    /// views can be opened one after another without interfering with each other's setup.
    /// </summary>
    public class OpenModelTableCmd : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        /// <summary>
        /// Nothing to prepare here; the dialog, field list and editor are all created inside
        /// OnClick on each click, so the button holds no state between clicks.
        /// </summary>
        public OpenModelTableCmd()
        {
        }

        /// <summary>
        /// Runs a fixed pipeline: fill the chooser dialog, wait for OK, translate the chosen
        /// position into a table plus column list, build the editor, adjust it for the evaporation
        /// view, release the dialog, then show the editor. Every early exit (Cancel, or an index
        /// with no branch) disposes the dialog and returns without creating an editor.
        /// </summary>
        protected override void OnClick()
        {
            // One try block wraps dialog, column setup and editor creation, so a failure at any
            // step ends the click and is routed to one of the two handlers below instead of
            // escaping into ArcMap.
            try
            {
                // Left unassigned here on purpose: each numbered branch below assigns it, and the
                // final else returns, so it is definitely assigned on every path that reaches the
                // editor constructor.
                WashTable theTable;
                // Filled by exactly one branch below with heading and column pairs for the chosen
                // view; the order of the Add calls is the order handed to the editor.
                FieldNameCollection fieldNames = new FieldNameCollection();

                // A generic list dialog reused as a view picker; only its label, its list control
                // and its OK/Cancel result are used here.
                Forms.frmListDialog dlg = new Forms.frmListDialog();
                // The prompt must match the list items added next, since the user chooses by
                // reading these item texts.
                dlg.lblInfo.Text = "Select which view you want to see:";
                // The position of each item is what the branches below test, not its text: this
                // first item is index 0 and the last, "Atmospheric Deposition: Phosphorus", is
                // index 13. Inserting, removing or reordering an item shifts every later index, so
                // the matching branch numbers and the index 10 test further down must be changed
                // together.
                dlg.ddlField.Items.Add("Surface Inputs: Hydrology");
                dlg.ddlField.Items.Add("Surface Inputs: Water Quality Basic");
                dlg.ddlField.Items.Add("Surface Inputs: Water Quality Advanced");
                dlg.ddlField.Items.Add("Groundwater Inputs: Hydrology");
                dlg.ddlField.Items.Add("Groundwater Inputs: Water Quality Basic");
                dlg.ddlField.Items.Add("Groundwater Inputs: Water Quality Advanced");
                dlg.ddlField.Items.Add("Tertiary Canal Inputs: Hydraulics and Hydrology");
                dlg.ddlField.Items.Add("Tertiary Canals: Water Quality Basic");
                dlg.ddlField.Items.Add("Tertiary Canals: Water Quality Advanced");
                dlg.ddlField.Items.Add("Local Retention/Detention Pond Inputs");
                dlg.ddlField.Items.Add("Seasonal Evaporation Coefficient Inputs");
                dlg.ddlField.Items.Add("Irrigation Parameter Inputs");
                dlg.ddlField.Items.Add("Atmospheric Deposition: Nitrogen");
                dlg.ddlField.Items.Add("Atmospheric Deposition: Phosphorus");

                // Anything other than OK (Cancel or closing the window) disposes the dialog and
                // leaves without touching any table.
                if (dlg.ShowDialog() != DialogResult.OK) { dlg.Dispose(); return; }
                // The selection is read only after the dialog has closed with OK; its list control
                // is still usable because the dialog is disposed only later, after the last read.
                if (dlg.ddlField.SelectedIndex == 0)
                {
                    // Views 0 through 8 all read from CellData_1; views 9 through 13 switch to
                    // CellData_2, so a new view must pick the table that actually holds its
                    // columns.
                    theTable = WashTable.CellData_1;

                    // Most views start with the same four identifying columns (type, land use,
                    // soil, subbasin) so each row can be matched to its cell while editing; views
                    // 3, 7, 8, 10 and 12 depart from this set.
                    fieldNames.Add("Cell Type", "TYPE");
                    fieldNames.Add("Land Use", "LandUse");
                    fieldNames.Add("Soil Type", "Soil");
                    fieldNames.Add("Subbasin ID", "SubBasin");
                    fieldNames.Add("Interception Storage Capacity", "CEPSC");
                    fieldNames.Add("Upper Zone Nominal Storage", "UZSN");
                    fieldNames.Add("Manning’s n", "NSUR");
                    fieldNames.Add("Interflow Coefficient", "INTFW");
                    fieldNames.Add("Interflow Recession Constant", "IRC");
                    fieldNames.Add("Lower Zone Evapotranspiration Potential", "LZETP");
                    fieldNames.Add("Lower Zone Nominal Storage", "LZSN");
                    fieldNames.Add("Infiltration Rate", "INFILT");
                    fieldNames.Add("Infiltration Distribution", "INFILD");
                    fieldNames.Add("Length of Land Segment", "LSUR");
                    fieldNames.Add("Slope of Land Surface", "SLSUR");
                    fieldNames.Add("Deep Fraction", "DEEPFR");
                    fieldNames.Add("Impervious Fraction", "IFRAC");
                    fieldNames.Add("Impervious Retention Storage Capacity", "IRETSC");
                    fieldNames.Add("HSPF Runoff or Rating Curve", "RO_OPT");
                    fieldNames.Add("Impervious Roughness Coefficient", "INSUR");
                    // The rating-curve flows and heights come as five numbered pairs: flow Q1 goes
                    // with height D1, and so on up to Q5 and D5, giving 30 pairs in this view in
                    // all.
                    fieldNames.Add("Wetland Rating Curve Flow 1", "Q1");
                    fieldNames.Add("Wetland Rating Curve Flow 2", "Q2");
                    fieldNames.Add("Wetland Rating Curve Flow 3", "Q3");
                    fieldNames.Add("Wetland Rating Curve Flow 4", "Q4");
                    fieldNames.Add("Wetland Rating Curve Flow 5", "Q5");
                    fieldNames.Add("Wetland Rating Curve Height 1", "D1");
                    fieldNames.Add("Wetland Rating Curve Height 2", "D2");
                    fieldNames.Add("Wetland Rating Curve Height 3", "D3");
                    fieldNames.Add("Wetland Rating Curve Height 4", "D4");
                    fieldNames.Add("Wetland Rating Curve Height 5", "D5");

                }
                else if (dlg.ddlField.SelectedIndex == 1)
                {
                    // The basic surface water-quality view uses the same table as hydrology but a
                    // separate block of BWQ_SW_ columns.
                    theTable = WashTable.CellData_1;

                    fieldNames.Add("Cell Type", "TYPE");
                    fieldNames.Add("Land Use", "LandUse");
                    fieldNames.Add("Soil Type", "Soil");
                    fieldNames.Add("Subbasin ID", "SubBasin");

                    // Two concentration coefficients sit between the identifying columns and the
                    // monthly blocks; they appear in this basic surface view only.
                    fieldNames.Add("Concentration Coefficient 1", "C1");
                    fieldNames.Add("Concentration Coefficient 2", "C2");

                    // Each monthly block is twelve columns whose names end in a three-letter month
                    // suffix, Jan through Dec; for example "March Total Nitrogen EMC Coeff." maps
                    // to BWQ_SW_TN_EMC_Mar.
                    fieldNames.Add("January Total Nitrogen EMC Coeff.", "BWQ_SW_TN_EMC_Jan");
                    fieldNames.Add("February Total Nitrogen EMC Coeff.", "BWQ_SW_TN_EMC_Feb");
                    fieldNames.Add("March Total Nitrogen EMC Coeff.", "BWQ_SW_TN_EMC_Mar");
                    fieldNames.Add("April Total Nitrogen EMC Coeff.", "BWQ_SW_TN_EMC_Apr");
                    fieldNames.Add("May Total Nitrogen EMC Coeff.", "BWQ_SW_TN_EMC_May");
                    fieldNames.Add("June Total Nitrogen EMC Coeff.", "BWQ_SW_TN_EMC_Jun");
                    fieldNames.Add("July Total Nitrogen EMC Coeff.", "BWQ_SW_TN_EMC_Jul");
                    fieldNames.Add("August Total Nitrogen EMC Coeff.", "BWQ_SW_TN_EMC_Aug");
                    fieldNames.Add("September Total Nitrogen EMC Coeff.", "BWQ_SW_TN_EMC_Sep");
                    fieldNames.Add("October Total Nitrogen EMC Coeff.", "BWQ_SW_TN_EMC_Oct");
                    fieldNames.Add("November Total Nitrogen EMC Coeff.", "BWQ_SW_TN_EMC_Nov");
                    fieldNames.Add("December Total Nitrogen EMC Coeff.", "BWQ_SW_TN_EMC_Dec");

                    // A single dissolved-fraction column follows each nitrogen and phosphorus
                    // monthly block, so this view lists 4 + 2 + 12 + 1 + 12 + 1 + 12 = 44 pairs.
                    fieldNames.Add("Fraction of TN that is dissolved", "BWQ_SW_N_Dissolved_Fraction");

                    // The column names here are the exact spellings passed to the editor,
                    // including the upper-case suffix on the March entry, so any edit has to match
                    // the table's field names character for character.
                    fieldNames.Add("January Total Phosphorus EMC Coeff.", "BWQ_SW_TP_EMC_Jan");
                    fieldNames.Add("February Total Phosphorus EMC Coeff.", "BWQ_SW_TP_EMC_Feb");
                    fieldNames.Add("March Total Phosphorus EMC Coeff.", "BWQ_SW_TP_EMC_MAR");
                    fieldNames.Add("April Total Phosphorus EMC Coeff.", "BWQ_SW_TP_EMC_Apr");
                    fieldNames.Add("May Total Phosphorus EMC Coeff.", "BWQ_SW_TP_EMC_May");
                    fieldNames.Add("June Total Phosphorus EMC Coeff.", "BWQ_SW_TP_EMC_Jun");
                    fieldNames.Add("July Total Phosphorus EMC Coeff.", "BWQ_SW_TP_EMC_Jul");
                    fieldNames.Add("August Total Phosphorus EMC Coeff.", "BWQ_SW_TP_EMC_Aug");
                    fieldNames.Add("September Total Phosphorus EMC Coeff.", "BWQ_SW_TP_EMC_Sep");
                    fieldNames.Add("October Total Phosphorus EMC Coeff.", "BWQ_SW_TP_EMC_Oct");
                    fieldNames.Add("November Total Phosphorus EMC Coeff.", "BWQ_SW_TP_EMC_Nov");
                    fieldNames.Add("December Total Phosphorus EMC Coeff.", "BWQ_SW_TP_EMC_Dec");

                    fieldNames.Add("Fraction of TP that is dissolved", "BWQ_SW_P_Dissolved_Fraction");

                    // The TSS block closes the basic surface view and has no fraction column after
                    // it, unlike the nitrogen and phosphorus blocks.
                    fieldNames.Add("January TSS EMC Coeff.", "BWQ_SW_TSS_EMC_Jan");
                    fieldNames.Add("February TSS EMC Coeff.", "BWQ_SW_TSS_EMC_Feb");
                    fieldNames.Add("March TSS EMC Coeff.", "BWQ_SW_TSS_EMC_MAR");
                    fieldNames.Add("April TSS EMC Coeff.", "BWQ_SW_TSS_EMC_Apr");
                    fieldNames.Add("May TSS EMC Coeff.", "BWQ_SW_TSS_EMC_May");
                    fieldNames.Add("June TSS EMC Coeff.", "BWQ_SW_TSS_EMC_Jun");
                    fieldNames.Add("July TSS EMC Coeff.", "BWQ_SW_TSS_EMC_Jul");
                    fieldNames.Add("August TSS EMC Coeff.", "BWQ_SW_TSS_EMC_Aug");
                    fieldNames.Add("September TSS EMC Coeff.", "BWQ_SW_TSS_EMC_Sep");
                    fieldNames.Add("October TSS EMC Coeff.", "BWQ_SW_TSS_EMC_Oct");
                    fieldNames.Add("November TSS EMC Coeff.", "BWQ_SW_TSS_EMC_Nov");
                    fieldNames.Add("December TSS EMC Coeff.", "BWQ_SW_TSS_EMC_Dec");

                }
                else if (dlg.ddlField.SelectedIndex == 2)
                {
                    // The advanced surface view reads the same table but uses the AWQ_SW_ prefix,
                    // so it never overlaps with the BWQ_SW_ columns of view 1.
                    theTable = WashTable.CellData_1;

                    fieldNames.Add("Cell Type", "TYPE");
                    fieldNames.Add("Land Use", "LandUse");
                    fieldNames.Add("Soil Type", "Soil");
                    fieldNames.Add("Subbasin ID", "SubBasin");

                    // This monthly nitrogen block has the same shape as in view 1, with the AWQ
                    // prefix in place of BWQ.
                    fieldNames.Add("January Total Nitrogen EMC Coeff.", "AWQ_SW_TN_EMC_Jan");
                    fieldNames.Add("February Total Nitrogen EMC Coeff.", "AWQ_SW_TN_EMC_Feb");
                    fieldNames.Add("March Total Nitrogen EMC Coeff.", "AWQ_SW_TN_EMC_Mar");
                    fieldNames.Add("April Total Nitrogen EMC Coeff.", "AWQ_SW_TN_EMC_Apr");
                    fieldNames.Add("May Total Nitrogen EMC Coeff.", "AWQ_SW_TN_EMC_May");
                    fieldNames.Add("June Total Nitrogen EMC Coeff.", "AWQ_SW_TN_EMC_Jun");
                    fieldNames.Add("July Total Nitrogen EMC Coeff.", "AWQ_SW_TN_EMC_Jul");
                    fieldNames.Add("August Total Nitrogen EMC Coeff.", "AWQ_SW_TN_EMC_Aug");
                    fieldNames.Add("September Total Nitrogen EMC Coeff.", "AWQ_SW_TN_EMC_Sep");
                    fieldNames.Add("October Total Nitrogen EMC Coeff.", "AWQ_SW_TN_EMC_Oct");
                    fieldNames.Add("November Total Nitrogen EMC Coeff.", "AWQ_SW_TN_EMC_Nov");
                    fieldNames.Add("December Total Nitrogen EMC Coeff.", "AWQ_SW_TN_EMC_Dec");

                    // The nitrogen block here is followed by two split fractions (ammonia and
                    // nitrate) instead of the single dissolved fraction used in the basic view.
                    fieldNames.Add("Fraction of TN that is Ammonia", "AWQ_SW_Amm_Frac");
                    fieldNames.Add("Fraction of TN that is Nitrate", "AWQ_SW_Nitrate_Frac");

                    fieldNames.Add("January Total Phosphorus EMC Coeff.", "AWQ_SW_TP_EMC_Jan");
                    fieldNames.Add("February Total Phosphorus EMC Coeff.", "AWQ_SW_TP_EMC_Feb");
                    fieldNames.Add("March Total Phosphorus EMC Coeff.", "AWQ_SW_TP_EMC_MAR");
                    fieldNames.Add("April Total Phosphorus EMC Coeff.", "AWQ_SW_TP_EMC_Apr");
                    fieldNames.Add("May Total Phosphorus EMC Coeff.", "AWQ_SW_TP_EMC_May");
                    fieldNames.Add("June Total Phosphorus EMC Coeff.", "AWQ_SW_TP_EMC_Jun");
                    fieldNames.Add("July Total Phosphorus EMC Coeff.", "AWQ_SW_TP_EMC_Jul");
                    fieldNames.Add("August Total Phosphorus EMC Coeff.", "AWQ_SW_TP_EMC_Aug");
                    fieldNames.Add("September Total Phosphorus EMC Coeff.", "AWQ_SW_TP_EMC_Sep");
                    fieldNames.Add("October Total Phosphorus EMC Coeff.", "AWQ_SW_TP_EMC_Oct");
                    fieldNames.Add("November Total Phosphorus EMC Coeff.", "AWQ_SW_TP_EMC_Nov");
                    fieldNames.Add("December Total Phosphorus EMC Coeff.", "AWQ_SW_TP_EMC_Dec");

                    // A single inorganic fraction follows the phosphorus months in this view.
                    fieldNames.Add("Fraction of TP that is inorganic", "AWQ_SW_Inorganic_P_Frac");

                    // BOD appears as a third monthly block, one column per month, only in the
                    // advanced views (surface here, groundwater in view 5).
                    fieldNames.Add("January BOD EMC Coeff.", "AWQ_SW_BOD_EMC_Jan");
                    fieldNames.Add("February BOD EMC Coeff.", "AWQ_SW_BOD_EMC_Feb");
                    fieldNames.Add("March BOD EMC Coeff.", "AWQ_SW_BOD_EMC_Mar");
                    fieldNames.Add("April BOD EMC Coeff.", "AWQ_SW_BOD_EMC_Apr");
                    fieldNames.Add("May BOD EMC Coeff.", "AWQ_SW_BOD_EMC_May");
                    fieldNames.Add("June BOD EMC Coeff.", "AWQ_SW_BOD_EMC_Jun");
                    fieldNames.Add("July BOD EMC Coeff.", "AWQ_SW_BOD_EMC_Jul");
                    fieldNames.Add("August BOD EMC Coeff.", "AWQ_SW_BOD_EMC_Aug");
                    fieldNames.Add("September BOD EMC Coeff.", "AWQ_SW_BOD_EMC_Sep");
                    fieldNames.Add("October BOD EMC Coeff.", "AWQ_SW_BOD_EMC_Oct");
                    fieldNames.Add("November BOD EMC Coeff.", "AWQ_SW_BOD_EMC_Nov");
                    fieldNames.Add("December BOD EMC Coeff.", "AWQ_SW_BOD_EMC_Dec");

                    // A single seed value closes the surface advanced view, bringing it to 4 + 12
                    // + 2 + 12 + 1 + 12 + 1 = 44 pairs.
                    fieldNames.Add("PhytoPlankton Seed value", "AWQ_SW_Phyt_Seed");
                }

                else if (dlg.ddlField.SelectedIndex == 3)
                {
                    // Groundwater hydrology is the smallest view on CellData_1 that still carries
                    // identifying columns, at eight pairs in all.
                    theTable = WashTable.CellData_1;

                    // Only cell type and soil identify rows here; land use and subbasin are not
                    // listed for this view.
                    fieldNames.Add("Cell Type", "TYPE");
                    fieldNames.Add("Soil Type", "Soil");
                    fieldNames.Add("Hydraulic Conductivity", "HYDCON");
                    fieldNames.Add("Aquifer Base", "AQFR_BASE");
                    fieldNames.Add("Ground Water Evapotranspiration", "AGWETP");
                    fieldNames.Add("Porosity", "POROSITY");
                    // The last two columns describe small drainage features: a bottom elevation
                    // and a conductance.
                    fieldNames.Add("Small Drainage Features Bottom Elevation", "GW_HD");
                    fieldNames.Add("Small Drainage Features- Conductance", "GW_CD");
                }
                else if (dlg.ddlField.SelectedIndex == 4)
                {
                    // The basic groundwater view mirrors view 1 with BWQ_GW_ names: four
                    // identifying columns, then nitrogen months, a fraction, phosphorus months and
                    // a fraction, for 30 pairs.
                    theTable = WashTable.CellData_1;

                    fieldNames.Add("Cell Type", "TYPE");
                    fieldNames.Add("Land Use", "LandUse");
                    fieldNames.Add("Soil Type", "Soil");
                    fieldNames.Add("Subbasin ID", "SubBasin");

                    fieldNames.Add("January Total Nitrogen EMC Coeff.", "BWQ_GW_TN_EMC_Jan");
                    fieldNames.Add("February Total Nitrogen EMC Coeff.", "BWQ_GW_TN_EMC_Feb");
                    fieldNames.Add("March Total Nitrogen EMC Coeff.", "BWQ_GW_TN_EMC_Mar");
                    fieldNames.Add("April Total Nitrogen EMC Coeff.", "BWQ_GW_TN_EMC_Apr");
                    fieldNames.Add("May Total Nitrogen EMC Coeff.", "BWQ_GW_TN_EMC_May");
                    fieldNames.Add("June Total Nitrogen EMC Coeff.", "BWQ_GW_TN_EMC_Jun");
                    fieldNames.Add("July Total Nitrogen EMC Coeff.", "BWQ_GW_TN_EMC_Jul");
                    fieldNames.Add("August Total Nitrogen EMC Coeff.", "BWQ_GW_TN_EMC_Aug");
                    fieldNames.Add("September Total Nitrogen EMC Coeff.", "BWQ_GW_TN_EMC_Sep");
                    fieldNames.Add("October Total Nitrogen EMC Coeff.", "BWQ_GW_TN_EMC_Oct");
                    fieldNames.Add("November Total Nitrogen EMC Coeff.", "BWQ_GW_TN_EMC_Nov");
                    fieldNames.Add("December Total Nitrogen EMC Coeff.", "BWQ_GW_TN_EMC_Dec");

                    // The groundwater fraction columns end in _Frac, whereas the surface view 1
                    // spelled them _Fraction; each name is passed as written.
                    fieldNames.Add("Fraction of TN that is dissolved", "BWQ_GW_N_Dissolved_Frac");

                    fieldNames.Add("January Total Phosphorus EMC Coeff.", "BWQ_GW_TP_EMC_Jan");
                    fieldNames.Add("February Total Phosphorus EMC Coeff.", "BWQ_GW_TP_EMC_Feb");
                    fieldNames.Add("March Total Phosphorus EMC Coeff.", "BWQ_GW_TP_EMC_MAR");
                    fieldNames.Add("April Total Phosphorus EMC Coeff.", "BWQ_GW_TP_EMC_Apr");
                    fieldNames.Add("May Total Phosphorus EMC Coeff.", "BWQ_GW_TP_EMC_May");
                    fieldNames.Add("June Total Phosphorus EMC Coeff.", "BWQ_GW_TP_EMC_Jun");
                    fieldNames.Add("July Total Phosphorus EMC Coeff.", "BWQ_GW_TP_EMC_Jul");
                    fieldNames.Add("August Total Phosphorus EMC Coeff.", "BWQ_GW_TP_EMC_Aug");
                    fieldNames.Add("September Total Phosphorus EMC Coeff.", "BWQ_GW_TP_EMC_Sep");
                    fieldNames.Add("October Total Phosphorus EMC Coeff.", "BWQ_GW_TP_EMC_Oct");
                    fieldNames.Add("November Total Phosphorus EMC Coeff.", "BWQ_GW_TP_EMC_Nov");
                    fieldNames.Add("December Total Phosphorus EMC Coeff.", "BWQ_GW_TP_EMC_Dec");

                    fieldNames.Add("Fraction of TP that is dissolved", "BWQ_GW_P_Dissolved_Frac");

                }

                else if (dlg.ddlField.SelectedIndex == 5)
                {
                    // The advanced groundwater view is the largest on CellData_1, at 4 + 9 + 12 +
                    // 2 + 12 + 1 + 12 = 52 pairs.
                    theTable = WashTable.CellData_1;

                    fieldNames.Add("Cell Type", "TYPE");
                    fieldNames.Add("Land Use", "LandUse");
                    fieldNames.Add("Soil Type", "Soil");
                    fieldNames.Add("Subbasin ID", "SubBasin");
                    // An option column comes first, then eight columns each giving a fraction of a
                    // surface constituent, as their labels state.
                    fieldNames.Add("Groundwater Input Option", "GW_WQ_opt");
                    fieldNames.Add("Fraction of Surface Organic Nitrogen", "GW_ON_Frac");
                    fieldNames.Add("Fraction of Surface Ammonia", "GW_Amm_Frac");
                    // The name is passed with its mixed-case spelling exactly as written.
                    fieldNames.Add("Fraction of Surface Nitrate", "GW_NItrate_Frac");
                    fieldNames.Add("Fraction of Surface Organic Phosphorus", "GW_OP_Frac");
                    fieldNames.Add("Fraction of Surface OrthoPhosphate", "GW_OrthoP_Frac");
                    fieldNames.Add("Fraction of Surface Dissolved Oxygen", "GW_DO_Frac");
                    fieldNames.Add("Fraction of Surface BOD", "GW_BOD_Frac");
                    fieldNames.Add("Fraction of Surface PhytoPlankton", "GW_Phyt_Frac");

                    // The monthly blocks below follow the same shape as the advanced surface view
                    // with AWQ_GW_ names, but there is no seed column at the end.
                    fieldNames.Add("January Total Nitrogen EMC Coeff.", "AWQ_GW_TN_EMC_Jan");
                    fieldNames.Add("February Total Nitrogen EMC Coeff.", "AWQ_GW_TN_EMC_Feb");
                    fieldNames.Add("March Total Nitrogen EMC Coeff.", "AWQ_GW_TN_EMC_Mar");
                    fieldNames.Add("April Total Nitrogen EMC Coeff.", "AWQ_GW_TN_EMC_Apr");
                    fieldNames.Add("May Total Nitrogen EMC Coeff.", "AWQ_GW_TN_EMC_May");
                    fieldNames.Add("June Total Nitrogen EMC Coeff.", "AWQ_GW_TN_EMC_Jun");
                    fieldNames.Add("July Total Nitrogen EMC Coeff.", "AWQ_GW_TN_EMC_Jul");
                    fieldNames.Add("August Total Nitrogen EMC Coeff.", "AWQ_GW_TN_EMC_Aug");
                    fieldNames.Add("September Total Nitrogen EMC Coeff.", "AWQ_GW_TN_EMC_Sep");
                    fieldNames.Add("October Total Nitrogen EMC Coeff.", "AWQ_GW_TN_EMC_Oct");
                    fieldNames.Add("November Total Nitrogen EMC Coeff.", "AWQ_GW_TN_EMC_Nov");
                    fieldNames.Add("December Total Nitrogen EMC Coeff.", "AWQ_GW_TN_EMC_Dec");

                    fieldNames.Add("Fraction of TN that is Ammonia", "AWQ_GW_Amm_Frac");
                    fieldNames.Add("Fraction of TN that is Nitrate", "AWQ_GW_Nitrate_Frac");

                    fieldNames.Add("January Total Phosphorus EMC Coeff.", "AWQ_GW_TP_EMC_Jan");
                    fieldNames.Add("February Total Phosphorus EMC Coeff.", "AWQ_GW_TP_EMC_Feb");
                    fieldNames.Add("March Total Phosphorus EMC Coeff.", "AWQ_GW_TP_EMC_MAR");
                    fieldNames.Add("April Total Phosphorus EMC Coeff.", "AWQ_GW_TP_EMC_Apr");
                    fieldNames.Add("May Total Phosphorus EMC Coeff.", "AWQ_GW_TP_EMC_May");
                    fieldNames.Add("June Total Phosphorus EMC Coeff.", "AWQ_GW_TP_EMC_Jun");
                    fieldNames.Add("July Total Phosphorus EMC Coeff.", "AWQ_GW_TP_EMC_Jul");
                    fieldNames.Add("August Total Phosphorus EMC Coeff.", "AWQ_GW_TP_EMC_Aug");
                    fieldNames.Add("September Total Phosphorus EMC Coeff.", "AWQ_GW_TP_EMC_Sep");
                    fieldNames.Add("October Total Phosphorus EMC Coeff.", "AWQ_GW_TP_EMC_Oct");
                    fieldNames.Add("November Total Phosphorus EMC Coeff.", "AWQ_GW_TP_EMC_Nov");
                    fieldNames.Add("December Total Phosphorus EMC Coeff.", "AWQ_GW_TP_EMC_Dec");

                    fieldNames.Add("Fraction of TP that is inorganic", "AWQ_GW_Inorganic_P_Frac");

                    // BOD months close this view; the surface phytoplankton fraction was already
                    // listed among the fractions above.
                    fieldNames.Add("January BOD EMC Coeff.", "AWQ_GW_BOD_EMC_Jan");
                    fieldNames.Add("February BOD EMC Coeff.", "AWQ_GW_BOD_EMC_Feb");
                    fieldNames.Add("March BOD EMC Coeff.", "AWQ_GW_BOD_EMC_Mar");
                    fieldNames.Add("April BOD EMC Coeff.", "AWQ_GW_BOD_EMC_Apr");
                    fieldNames.Add("May BOD EMC Coeff.", "AWQ_GW_BOD_EMC_May");
                    fieldNames.Add("June BOD EMC Coeff.", "AWQ_GW_BOD_EMC_Jun");
                    fieldNames.Add("July BOD EMC Coeff.", "AWQ_GW_BOD_EMC_Jul");
                    fieldNames.Add("August BOD EMC Coeff.", "AWQ_GW_BOD_EMC_Aug");
                    fieldNames.Add("September BOD EMC Coeff.", "AWQ_GW_BOD_EMC_Sep");
                    fieldNames.Add("October BOD EMC Coeff.", "AWQ_GW_BOD_EMC_Oct");
                    fieldNames.Add("November BOD EMC Coeff.", "AWQ_GW_BOD_EMC_Nov");
                    fieldNames.Add("December BOD EMC Coeff.", "AWQ_GW_BOD_EMC_Dec");

                }

                else if (dlg.ddlField.SelectedIndex == 6)
                {
                    // The tertiary canal hydraulics view adds eleven canal, pump and weir columns
                    // after the four identifying ones.
                    theTable = WashTable.CellData_1;

                    fieldNames.Add("Cell Type", "TYPE");
                    fieldNames.Add("Land Use", "LandUse");
                    fieldNames.Add("Soil Type", "Soil");
                    fieldNames.Add("Subbasin ID", "SubBasin");
                    fieldNames.Add("Canal Length", "CAN_LENGTH");
                    fieldNames.Add("Canal Depth", "CAN_DEPTH");
                    fieldNames.Add("Canal Width", "CAN_WIDTH");
                    fieldNames.Add("Conductance", "CAN_CONDUCTANCE");
                    // Per its label, this column picks the discharge option; the pump columns and
                    // the weir columns that follow are listed together regardless of which option
                    // a row uses.
                    fieldNames.Add("Discharge Option", "WEIR_OR_PUMP");
                    fieldNames.Add("Canal Pump Rate", "CANPMPPARM");
                    // The pump is described by a rate and an upper and a lower critical elevation.
                    fieldNames.Add("Upper Critical Pumping Elevation", "PMP_UC");
                    fieldNames.Add("Lower Critical Pumping Elevation", "PMP_LC");
                    // The weir is described by elevation, width and coefficient, which closes this
                    // view at 15 pairs.
                    fieldNames.Add("Weir Elevation", "WEIR_ELEV");
                    fieldNames.Add("Weir Width", "WEIR_WIDTH");
                    fieldNames.Add("Weir Coefficient", "WEIR_COEFF");

                }

                else if (dlg.ddlField.SelectedIndex == 7)
                {
                    // This canal water-quality view adds no identifying columns at all, so the
                    // editor receives only these six decay, settling and production columns.
                    theTable = WashTable.CellData_1;
                    fieldNames.Add("Dissolved Nitrogen Decay", "DN_DEC");
                    fieldNames.Add("Dissolved Phosphorus Decay", "DP_DEC");
                    fieldNames.Add("Particulate Nitrogen Settling Speed", "PN_SETTLING");
                    fieldNames.Add("Particulate Phosphorus Settling Speed", "PP_SETTLING");
                    fieldNames.Add("Total Suspended Solids Production", "TSSPROD");
                    fieldNames.Add("Total Suspended Solids Settling Speed", "TSS_SETTLING");

                }

                else if (dlg.ddlField.SelectedIndex == 8)
                {
                    // The advanced canal view also has no identifying columns and is a flat list
                    // of 38 coefficient columns.
                    theTable = WashTable.CellData_1;

                    // Most names here are short codes; where a label says "Temperature
                    // Coefficient", its column pairs a THETA prefix with the rate it adjusts, for
                    // example K71 with THETA71 and K12 with THETA12.
                    fieldNames.Add("Extinction Coefficient (fixed)", "KE1");
                    fieldNames.Add("Extinction Coefficient (variable)", "KE2");
                    fieldNames.Add("Fraction Daylight", "FRAC_DAYLIGHT");
                    fieldNames.Add("Maximum Phytoplankton Growth Rate", "GP");
                    fieldNames.Add("Max Growth Temperature Coefficient", "THETAGP");
                    fieldNames.Add("Carbon-Chlorophyll Ratio", "EC");
                    fieldNames.Add("Light Intensity at Saturation", "LIS");
                    fieldNames.Add("Half-Saturation Nitrogen", "KMN");
                    fieldNames.Add("Half-Saturation Phosphorus", "KMP");
                    fieldNames.Add("Endogenous Respiration", "K1R");
                    fieldNames.Add("End. Resp. Temperature Coefficient", "THETA1R");
                    fieldNames.Add("Phytoplankton Settling Velocity", "VS4");
                    fieldNames.Add("Phytoplankton Death Rate", "KDP");
                    fieldNames.Add("Phytoplankton Nitrogen to Carbon Ratio", "ANC");
                    fieldNames.Add("Organic Nitrogen Mineralization Rate", "K71");
                    fieldNames.Add("ON Min Rate Temperature Coefficient", "THETA71");
                    fieldNames.Add("Nitrification Rate", "K12");
                    fieldNames.Add("Nitrification Rate Temp. Coefficient", "THETA12");
                    fieldNames.Add("Half-Saturation Constant- Oxygen", "KNIT");
                    // The trailing space inside this label, and in a few others below, is part of
                    // the heading text passed to the editor; the column names have no such spaces.
                    fieldNames.Add("Denitrification Rate ", "K2D");
                    fieldNames.Add("Den. Rate Temperature Coefficient", "THETA2D");
                    fieldNames.Add("Michaelis Constant", "KNO3");
                    fieldNames.Add("Fraction of Phytoplankton Released N going to ON", "FON");
                    fieldNames.Add("Organic Nitrogen Settling Velocity", "VS3");
                    fieldNames.Add("Phytoplankton Phosphorus to Carbon Ratio", "APC");
                    fieldNames.Add("Phosphate Mineralization Rate", "K83");
                    fieldNames.Add("OP Min. Rate Temperature Coefficient", "THETA83");
                    fieldNames.Add("Half-Saturation Constant", "KMPC");
                    fieldNames.Add("Fraction of Phytoplankton Released P going to OP", "FOP");
                    fieldNames.Add("Organic Phosphorus Settling Velocity", "VS2");
                    fieldNames.Add("CBOD-Oxygen to Carbon Ratio", "AOC");
                    fieldNames.Add("BOD Settling Velocity", "VS5");
                    fieldNames.Add("Deoxygenation Rate", "KD");
                    fieldNames.Add("Deoxy Rate Temperature Coefficient ", "THETAD");
                    fieldNames.Add("Half-Saturation Constant- Oxygen (BOD)", "KBOD");
                    fieldNames.Add("Sediment Oxygen Demand", "SOD");
                    fieldNames.Add("SOD Temperature Coefficient ", "THETA2");
                    fieldNames.Add("Reaeration Rate", "K2");

                }

                else if (dlg.ddlField.SelectedIndex == 9)
                {
                    // From here on every view reads CellData_2; the pond view lists four
                    // identifying columns and eight pond columns.
                    theTable = WashTable.CellData_2;

                    fieldNames.Add("Cell Type", "TYPE");
                    fieldNames.Add("Land Use", "LandUse");
                    fieldNames.Add("Soil Type", "Soil");
                    fieldNames.Add("Subbasin ID", "SubBasin");
                    // The pond columns cover volume, recession, surface area, three settling
                    // speeds and two decay rates.
                    fieldNames.Add("Pond Volume", "Pnd_Vol");
                    fieldNames.Add("Recession Constant", "Pnd_Rec");
                    fieldNames.Add("Surface Area of Pond", "Area");
                    fieldNames.Add("Settling Speed – Particulate N", "V_PN");
                    fieldNames.Add("Settling Speed – Particulate P", "V_PP");
                    fieldNames.Add("Settling Speed – TSS", "V_TSS");
                    fieldNames.Add("Decay Rate Dissolved P", "DEC_P");
                    fieldNames.Add("Decay Rate Dissolved N", "DEC_N");
                }
                else if (dlg.ddlField.SelectedIndex == 10)
                {
                    // The seasonal evaporation view is the only one that opens with land use
                    // alone; it is also the one the editor gets extra setup for after it is built.
                    theTable = WashTable.CellData_2;
                    fieldNames.Add("Land Use", "LandUse");
                    // Months are numbered 1 through 12 in the column names rather than
                    // abbreviated, so "Pan Coefficient- Jun" maps to PAN_COEF6 and "Pan
                    // Coefficient- Dec" to PAN_COEF12.
                    fieldNames.Add("Pan Coefficient- Jan", "PAN_COEF1");
                    fieldNames.Add("Pan Coefficient- Feb", "PAN_COEF2");
                    fieldNames.Add("Pan Coefficient- Mar", "PAN_COEF3");
                    fieldNames.Add("Pan Coefficient- Apr", "PAN_COEF4");
                    fieldNames.Add("Pan Coefficient- May", "PAN_COEF5");
                    fieldNames.Add("Pan Coefficient- Jun", "PAN_COEF6");
                    fieldNames.Add("Pan Coefficient- Jul", "PAN_COEF7");
                    fieldNames.Add("Pan Coefficient- Aug", "PAN_COEF8");
                    fieldNames.Add("Pan Coefficient- Sep", "PAN_COEF9");
                    fieldNames.Add("Pan Coefficient- Oct", "PAN_COEF10");
                    fieldNames.Add("Pan Coefficient- Nov", "PAN_COEF11");
                    fieldNames.Add("Pan Coefficient- Dec", "PAN_COEF12");

                }

                else if (dlg.ddlField.SelectedIndex == 11)
                {
                    // The irrigation view keeps the four identifying columns and adds fourteen
                    // irrigation columns, 18 pairs in all.
                    theTable = WashTable.CellData_2;

                    fieldNames.Add("Cell Type", "TYPE");
                    fieldNames.Add("Land Use", "LandUse");
                    fieldNames.Add("Soil Type", "Soil");
                    fieldNames.Add("Subbasin ID", "SubBasin");
                    // Rate, the fraction of demand met, minimum moisture and root depth describe
                    // how much water is applied.
                    fieldNames.Add("Irrigation Rate", "IRATE");
                    fieldNames.Add("Fraction of Irrigation Demand that is met", "AZRI");
                    fieldNames.Add("Minimum Allowable Moisture", "MinCap");
                    fieldNames.Add("Crop Root Depth", "DR");
                    // Three source fractions follow, from canals, the shallow aquifer and the deep
                    // aquifer; they are listed as separate columns with nothing here tying them
                    // together.
                    fieldNames.Add("Source fraction from Canals", "S_CANAL");
                    fieldNames.Add("Source fraction from Shallow Aquifer", "S_SH_AQ");
                    fieldNames.Add("Source fraction from Deep Aquifer", "S_EXT");
                    // Five application targets follow, from spraying down to the shallow aquifer,
                    // then two pore-space columns close the view.
                    fieldNames.Add("Application by Spraying", "SPRAY");
                    fieldNames.Add("Application to Surface Storage", "SURF");
                    fieldNames.Add("Application to Upper Soil Zone", "UPPER_Z");
                    fieldNames.Add("Application to Lower Soil Zone", "LOWER_Z");
                    fieldNames.Add("Application to Shallow Aquifer", "SHALLOW");
                    fieldNames.Add("Macro Pore Space", "n_macro");
                    fieldNames.Add("Micro Pore Space", "n_micro");

                }

                else if (dlg.ddlField.SelectedIndex == 12)
                {
                    // The nitrogen deposition view has no identifying columns and lists 48 monthly
                    // columns: wet then dry for one species, then wet then dry for the other.
                    theTable = WashTable.CellData_2;

                    // Deposition columns number the months 1 to 12 like the pan coefficients, so
                    // "N03 Wet Deposition- Sep" maps to N03_WETDEP9.
                    fieldNames.Add("N03 Wet Deposition- Jan", "N03_WETDEP1");
                    fieldNames.Add("N03 Wet Deposition- Feb", "N03_WETDEP2");
                    fieldNames.Add("N03 Wet Deposition- Mar", "N03_WETDEP3");
                    fieldNames.Add("N03 Wet Deposition- Apr", "N03_WETDEP4");
                    fieldNames.Add("N03 Wet Deposition- May", "N03_WETDEP5");
                    fieldNames.Add("N03 Wet Deposition- Jun", "N03_WETDEP6");
                    fieldNames.Add("N03 Wet Deposition- Jul", "N03_WETDEP7");
                    fieldNames.Add("N03 Wet Deposition- Aug", "N03_WETDEP8");
                    fieldNames.Add("N03 Wet Deposition- Sep", "N03_WETDEP9");
                    fieldNames.Add("N03 Wet Deposition- Oct", "N03_WETDEP10");
                    fieldNames.Add("N03 Wet Deposition- Nov", "N03_WETDEP11");
                    fieldNames.Add("N03 Wet Deposition- Dec", "N03_WETDEP12");
                    fieldNames.Add("N03 Dry Deposition- Jan", "N03_DRYDEP1");
                    fieldNames.Add("N03 Dry Deposition- Feb", "N03_DRYDEP2");
                    fieldNames.Add("N03 Dry Deposition- Mar", "N03_DRYDEP3");
                    fieldNames.Add("N03 Dry Deposition- Apr", "N03_DRYDEP4");
                    fieldNames.Add("N03 Dry Deposition- May", "N03_DRYDEP5");
                    fieldNames.Add("N03 Dry Deposition- Jun", "N03_DRYDEP6");
                    fieldNames.Add("N03 Dry Deposition- Jul", "N03_DRYDEP7");
                    fieldNames.Add("N03 Dry Deposition- Aug", "N03_DRYDEP8");
                    fieldNames.Add("N03 Dry Deposition- Sep", "N03_DRYDEP9");
                    fieldNames.Add("N03 Dry Deposition- Oct", "N03_DRYDEP10");
                    fieldNames.Add("N03 Dry Deposition- Nov", "N03_DRYDEP11");
                    fieldNames.Add("N03 Dry Deposition- Dec", "N03_DRYDEP12");

                    // The second species repeats the same 24-column layout with the AMM_ prefix.
                    fieldNames.Add("Amm Wet Deposition- Jan", "AMM_WETDEP1");
                    fieldNames.Add("Amm Wet Deposition- Feb", "AMM_WETDEP2");
                    fieldNames.Add("Amm Wet Deposition- Mar", "AMM_WETDEP3");
                    fieldNames.Add("Amm Wet Deposition- Apr", "AMM_WETDEP4");
                    fieldNames.Add("Amm Wet Deposition- May", "AMM_WETDEP5");
                    fieldNames.Add("Amm Wet Deposition- Jun", "AMM_WETDEP6");
                    fieldNames.Add("Amm Wet Deposition- Jul", "AMM_WETDEP7");
                    fieldNames.Add("Amm Wet Deposition- Aug", "AMM_WETDEP8");
                    fieldNames.Add("Amm Wet Deposition- Sep", "AMM_WETDEP9");
                    fieldNames.Add("Amm Wet Deposition- Oct", "AMM_WETDEP10");
                    fieldNames.Add("Amm Wet Deposition- Nov", "AMM_WETDEP11");
                    fieldNames.Add("Amm Wet Deposition- Dec", "AMM_WETDEP12");
                    fieldNames.Add("Amm Dry Deposition- Jan", "AMM_DRYDEP1");
                    fieldNames.Add("Amm Dry Deposition- Feb", "AMM_DRYDEP2");
                    fieldNames.Add("Amm Dry Deposition- Mar", "AMM_DRYDEP3");
                    fieldNames.Add("Amm Dry Deposition- Apr", "AMM_DRYDEP4");
                    fieldNames.Add("Amm Dry Deposition- May", "AMM_DRYDEP5");
                    fieldNames.Add("Amm Dry Deposition- Jun", "AMM_DRYDEP6");
                    fieldNames.Add("Amm Dry Deposition- Jul", "AMM_DRYDEP7");
                    fieldNames.Add("Amm Dry Deposition- Aug", "AMM_DRYDEP8");
                    fieldNames.Add("Amm Dry Deposition- Sep", "AMM_DRYDEP9");
                    fieldNames.Add("Amm Dry Deposition- Oct", "AMM_DRYDEP10");
                    fieldNames.Add("Amm Dry Deposition- Nov", "AMM_DRYDEP11");
                    fieldNames.Add("Amm Dry Deposition- Dec", "AMM_DRYDEP12");


                }

                else if (dlg.ddlField.SelectedIndex == 13)
                {
                    // The phosphorus deposition view, unlike the nitrogen one, keeps the four
                    // identifying columns before its 24 monthly columns.
                    theTable = WashTable.CellData_2;

                    fieldNames.Add("Cell Type", "TYPE");
                    fieldNames.Add("Land Use", "LandUse");
                    fieldNames.Add("Soil Type", "Soil");
                    fieldNames.Add("Subbasin ID", "SubBasin");
                    // Wet months 1 to 12 come first, then dry months 1 to 12, matching the layout
                    // of the nitrogen view.
                    fieldNames.Add("IP Wet Deposition- Jan", "IP_WETDEP1");
                    fieldNames.Add("IP Wet Deposition- Feb", "IP_WETDEP2");
                    fieldNames.Add("IP Wet Deposition- Mar", "IP_WETDEP3");
                    fieldNames.Add("IP Wet Deposition- Apr", "IP_WETDEP4");
                    fieldNames.Add("IP Wet Deposition- May", "IP_WETDEP5");
                    fieldNames.Add("IP Wet Deposition- Jun", "IP_WETDEP6");
                    fieldNames.Add("IP Wet Deposition- Jul", "IP_WETDEP7");
                    fieldNames.Add("IP Wet Deposition- Aug", "IP_WETDEP8");
                    fieldNames.Add("IP Wet Deposition- Sep", "IP_WETDEP9");
                    fieldNames.Add("IP Wet Deposition- Oct", "IP_WETDEP10");
                    fieldNames.Add("IP Wet Deposition- Nov", "IP_WETDEP11");
                    fieldNames.Add("IP Wet Deposition- Dec", "IP_WETDEP12");
                    fieldNames.Add("IP Dry Deposition- Jan", "IP_DRYDEP1");
                    fieldNames.Add("IP Dry Deposition- Feb", "IP_DRYDEP2");
                    fieldNames.Add("IP Dry Deposition- Mar", "IP_DRYDEP3");
                    fieldNames.Add("IP Dry Deposition- Apr", "IP_DRYDEP4");
                    fieldNames.Add("IP Dry Deposition- May", "IP_DRYDEP5");
                    fieldNames.Add("IP Dry Deposition- Jun", "IP_DRYDEP6");
                    fieldNames.Add("IP Dry Deposition- Jul", "IP_DRYDEP7");
                    fieldNames.Add("IP Dry Deposition- Aug", "IP_DRYDEP8");
                    fieldNames.Add("IP Dry Deposition- Sep", "IP_DRYDEP9");
                    fieldNames.Add("IP Dry Deposition- Oct", "IP_DRYDEP10");
                    fieldNames.Add("IP Dry Deposition- Nov", "IP_DRYDEP11");
                    fieldNames.Add("IP Dry Deposition- Dec", "IP_DRYDEP12");
                }

                else
                {
                    // Reached only when the index matches no branch (for example -1 if no item was
                    // selected); the dialog is released and no editor opens.
                    dlg.Dispose();
                    return;
                }

                // The editor is built from the collection and table chosen above; this is the one
                // point where the chosen view is handed on.
                Forms.frmTableEditor frm = new Forms.frmTableEditor(fieldNames, theTable);
                // The window title reuses the list item text, so it must be read here, before the
                // dialog is disposed.
                frm.Text = dlg.ddlField.SelectedItem.ToString();

                // This is the same position as the seasonal evaporation item added to the list
                // above; moving that item means changing this number too.
                if (dlg.ddlField.SelectedIndex == 10)
                {
                    // The extra setup is applied after construction and before the editor is
                    // shown, so it is in place when the window first appears.
                    frm.ShowGlobalCoef();
                }
                // Disposal waits until after the last reads of the dialog's list (the title and
                // the index check above), since these reads depend on it.
                dlg.Dispose();

                // Show with an owner is modeless, so OnClick returns at once while the editor
                // stays open over the ArcMap window; the editor is not disposed here.
                frm.Show(WashGUI.ArcMapParent);
            }
            catch (System.RankException rex)
            {
                // A RankException from anything in the try block is only written to the trace
                // output with its stack trace; the user sees no message and no editor opens.
                System.Diagnostics.Trace.WriteLine(WashGUI.GetError(rex));
                System.Diagnostics.Trace.WriteLine(rex.StackTrace);
                // Flushing pushes the two trace lines out at once rather than leaving them
                // buffered.
                System.Diagnostics.Trace.Flush();

                //no lus in model - do nothing
            }
            catch (Exception ex)
            {
                // Every other exception is passed to the shared reporter with a label naming this
                // command, so the click ends without an editor.
                Util.ReportException("Error in OpenModelTableCmd", ex);
            }
        }

        /// <summary>
        /// Runs whenever ArcMap refreshes the button's state, and sets Enabled from the model state
        /// only.
        /// </summary>
        protected override void OnUpdate()
        {
            // The && chain stops at the first false test, so ActiveModel and its layers are read
            // only when a model is active; the button needs both the land-use and the soil-type
            // layer to be present.
            Enabled = WashGUI.IsModelActive &&
                WashGUI.ActiveModel.Layers.Contains(WashLayerType.LandUses) &&
                WashGUI.ActiveModel.Layers.Contains(WashLayerType.SoilTypes);
          
        }
    }
}
