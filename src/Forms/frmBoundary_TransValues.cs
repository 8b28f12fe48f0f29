/*
 * Shows and edits the transport values of one geodatabase row, in one of three layouts chosen by a
 * TransportOption. The constructor reshapes the designed two-group form for that option and fills
 * each text box from its matching row field. btnOK_Click later writes the boxes back to the same
 * fields through Util.ParseNumber and then calls Store once. The two private fields carry the
 * option and the row from the constructor to the click handler, so both methods always use the
 * same field-to-box mapping. Basic uses five boxes, Advanced_Single eight, and every other option
 * sixteen across both layers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;

namespace WashGUI_ArcMap10.Forms
{
    public partial class frmBoundary_TransValues : Form
    {
        #region Private Fields

        /// <summary>
        /// Set once in the constructor and read again in btnOK_Click, so the save writes exactly
        /// the field set the form displayed.
        /// </summary>
        private TransportOption TransOpt;
        /// <summary>
        /// The form reads from and writes to this same row object; nothing is persisted until
        /// btnOK_Click reaches Store.
        /// </summary>
        private IRow TransRow;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Builds the controls, adapts the layout to opt, and loads the current row values into the
        /// boxes that stay visible.
        /// </summary>
        public frmBoundary_TransValues(TransportOption opt, IRow TransportRow)
        {
            // Any exception is reported instead of rethrown, so the form is still created,
            // possibly with some boxes left empty.
            try
            {
                // Must run first, because every control used below is created here.
                InitializeComponent();

                TransOpt = opt;
                TransRow = TransportRow;

                // Reused by every parse below; only a successful parse writes it to a box.
                decimal val;

                // Basic keeps only the upper group and its first five rows, and relabels them for
                // five different fields.
                if (TransOpt == TransportOption.Basic)
                {
                    // The buttons are anchored Bottom|Left and gb_1 is anchored Top|Bottom|Left,
                    // so the smaller size moves the buttons up and shrinks the group with the
                    // form.
                    this.Controls.Remove(gb_2);

                    this.Width = 291;
                    this.Height = 237;
                    this.Text = "Basic Transport Options";
                    gb_1.Text = "Basic Values";

                    // Rows 6 to 8 are not used in Basic mode, so their boxes and labels are taken
                    // out of the group.
                    gb_1.Controls.Remove(txt_1_6);
                    gb_1.Controls.Remove(txt_1_7);
                    gb_1.Controls.Remove(txt_1_8);
                    gb_1.Controls.Remove(lbl_1_6);
                    gb_1.Controls.Remove(lbl_1_7);
                    gb_1.Controls.Remove(lbl_1_8);

                    // The same five boxes txt_1_1 to txt_1_5 now stand for Basic fields; the
                    // advanced branches map them to other fields.
                    lbl_1_1.Text = "Total Standard Solids";
                    lbl_1_2.Text = "Particulate Nitrogen";
                    lbl_1_3.Text = "Particulate Phosphorus";
                    lbl_1_4.Text = "Soluble Nitrogen";
                    lbl_1_5.Text = "Soluble Phosphorus";

                    // Each field value is turned to text and parsed as a decimal; text that does
                    // not parse, such as an empty string, leaves the box blank. A stored 2.5
                    // appears as "2.5".
                    if (decimal.TryParse(TransRow.get_Value(TransRow.Fields.FindField("Transport_TSS")).ToString(), out val))
                        txt_1_1.Text = val.ToString();
                    if (decimal.TryParse(TransRow.get_Value(TransRow.Fields.FindField("Transport_PartNitro")).ToString(), out val))
                        txt_1_2.Text = val.ToString();
                    if (decimal.TryParse(TransRow.get_Value(TransRow.Fields.FindField("Transport_PartPhos")).ToString(), out val))
                        txt_1_3.Text = val.ToString();
                    if (decimal.TryParse(TransRow.get_Value(TransRow.Fields.FindField("Transport_SolNitro")).ToString(), out val))
                        txt_1_4.Text = val.ToString();
                    if (decimal.TryParse(TransRow.get_Value(TransRow.Fields.FindField("Transport_SolPhos")).ToString(), out val))
                        txt_1_5.Text = val.ToString();
                }
                else if (TransOpt == TransportOption.Advanced_Single)
                {
                    // Advanced_Single keeps all eight upper rows at full height and only drops the
                    // lower group.
                    this.Controls.Remove(gb_2);

                    this.Width = 291;
                    this.Text = "Advanced Transport Options";
                    gb_1.Text = "Advanced Values";

                    // Fields ending in 1 feed the upper group, in the order of the designed
                    // labels: ammonia, nitrate, orthophosphate, and so on.
                    if (decimal.TryParse(TransRow.get_Value(TransRow.Fields.FindField("Transport_Ammonia1")).ToString(), out val))
                        txt_1_1.Text = val.ToString();
                    if (decimal.TryParse(TransRow.get_Value(TransRow.Fields.FindField("Transport_Nitrate1")).ToString(), out val))
                        txt_1_2.Text = val.ToString();
                    if (decimal.TryParse(TransRow.get_Value(TransRow.Fields.FindField("Transport_Orthophos1")).ToString(), out val))
                        txt_1_3.Text = val.ToString();
                    if (decimal.TryParse(TransRow.get_Value(TransRow.Fields.FindField("Transport_DisOxygen1")).ToString(), out val))
                        txt_1_4.Text = val.ToString();
                    if (decimal.TryParse(TransRow.get_Value(TransRow.Fields.FindField("Transport_PhytoCarb1")).ToString(), out val))
                        txt_1_5.Text = val.ToString();
                    if (decimal.TryParse(TransRow.get_Value(TransRow.Fields.FindField("Transport_CBOD1")).ToString(), out val))
                        txt_1_6.Text = val.ToString();
                    if (decimal.TryParse(TransRow.get_Value(TransRow.Fields.FindField("Transport_OrganNitro1")).ToString(), out val))
                        txt_1_7.Text = val.ToString();
                    if (decimal.TryParse(TransRow.get_Value(TransRow.Fields.FindField("Transport_OrganPhos1")).ToString(), out val))
                        txt_1_8.Text = val.ToString();
                }
                else
                {
                    // Every option that is neither Basic nor Advanced_Single keeps the full
                    // designed layout with both groups.
                    if (decimal.TryParse(TransRow.get_Value(TransRow.Fields.FindField("Transport_Ammonia1")).ToString(), out val))
                        txt_1_1.Text = val.ToString();
                    if (decimal.TryParse(TransRow.get_Value(TransRow.Fields.FindField("Transport_Nitrate1")).ToString(), out val))
                        txt_1_2.Text = val.ToString();
                    if (decimal.TryParse(TransRow.get_Value(TransRow.Fields.FindField("Transport_Orthophos1")).ToString(), out val))
                        txt_1_3.Text = val.ToString();
                    if (decimal.TryParse(TransRow.get_Value(TransRow.Fields.FindField("Transport_DisOxygen1")).ToString(), out val))
                        txt_1_4.Text = val.ToString();
                    if (decimal.TryParse(TransRow.get_Value(TransRow.Fields.FindField("Transport_PhytoCarb1")).ToString(), out val))
                        txt_1_5.Text = val.ToString();
                    if (decimal.TryParse(TransRow.get_Value(TransRow.Fields.FindField("Transport_CBOD1")).ToString(), out val))
                        txt_1_6.Text = val.ToString();
                    if (decimal.TryParse(TransRow.get_Value(TransRow.Fields.FindField("Transport_OrganNitro1")).ToString(), out val))
                        txt_1_7.Text = val.ToString();
                    if (decimal.TryParse(TransRow.get_Value(TransRow.Fields.FindField("Transport_OrganPhos1")).ToString(), out val))
                        txt_1_8.Text = val.ToString();

                    // Fields ending in 2 feed the lower group in the same row order as the upper
                    // one.
                    if (decimal.TryParse(TransRow.get_Value(TransRow.Fields.FindField("Transport_Ammonia2")).ToString(), out val))
                        txt_2_1.Text = val.ToString();
                    if (decimal.TryParse(TransRow.get_Value(TransRow.Fields.FindField("Transport_Nitrate2")).ToString(), out val))
                        txt_2_2.Text = val.ToString();
                    if (decimal.TryParse(TransRow.get_Value(TransRow.Fields.FindField("Transport_Orthophos2")).ToString(), out val))
                        txt_2_3.Text = val.ToString();
                    if (decimal.TryParse(TransRow.get_Value(TransRow.Fields.FindField("Transport_DisOxygen2")).ToString(), out val))
                        txt_2_4.Text = val.ToString();
                    if (decimal.TryParse(TransRow.get_Value(TransRow.Fields.FindField("Transport_PhytoCarb2")).ToString(), out val))
                        txt_2_5.Text = val.ToString();
                    if (decimal.TryParse(TransRow.get_Value(TransRow.Fields.FindField("Transport_CBOD2")).ToString(), out val))
                        txt_2_6.Text = val.ToString();
                    if (decimal.TryParse(TransRow.get_Value(TransRow.Fields.FindField("Transport_OrganNitro2")).ToString(), out val))
                        txt_2_7.Text = val.ToString();
                    if (decimal.TryParse(TransRow.get_Value(TransRow.Fields.FindField("Transport_OrganPhos2")).ToString(), out val))
                        txt_2_8.Text = val.ToString();
                }
            }
            catch (Exception ex)
            {
                // The message names this constructor so the report shows where loading failed.
                Util.ReportException("Error in frmBoundary_TransValues.frmBoundary_TransValues", ex);
            }
        }

        #endregion Public Constructors

        #region Private Methods

        /// <summary>
        /// Writes the boxes back to the row with the same field-to-box mapping the constructor used
        /// for TransOpt, then stores the row and closes with OK. Each visible box is written,
        /// whether or not the user changed it.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // If a step throws, Store and Close are not reached and the form stays open, but the
            // set_Value calls made before the failure remain on the row object.
            try
            {
                if (TransOpt == TransportOption.Basic)
                {
                    // The five Basic fields, matching the five boxes kept by the constructor.
                    TransRow.set_Value(TransRow.Fields.FindField("Transport_TSS"), Util.ParseNumber(txt_1_1.Text));
                    TransRow.set_Value(TransRow.Fields.FindField("Transport_PartNitro"), Util.ParseNumber(txt_1_2.Text));
                    TransRow.set_Value(TransRow.Fields.FindField("Transport_PartPhos"), Util.ParseNumber(txt_1_3.Text));
                    TransRow.set_Value(TransRow.Fields.FindField("Transport_SolNitro"), Util.ParseNumber(txt_1_4.Text));
                    TransRow.set_Value(TransRow.Fields.FindField("Transport_SolPhos"), Util.ParseNumber(txt_1_5.Text));
                }
                else if (TransOpt == TransportOption.Advanced_Single)
                {
                    // Upper-layer fields only; the lower-layer fields on the row are left
                    // untouched in this mode.
                    TransRow.set_Value(TransRow.Fields.FindField("Transport_Ammonia1"), Util.ParseNumber(txt_1_1.Text));
                    TransRow.set_Value(TransRow.Fields.FindField("Transport_Nitrate1"), Util.ParseNumber(txt_1_2.Text));
                    TransRow.set_Value(TransRow.Fields.FindField("Transport_Orthophos1"), Util.ParseNumber(txt_1_3.Text));
                    TransRow.set_Value(TransRow.Fields.FindField("Transport_DisOxygen1"), Util.ParseNumber(txt_1_4.Text));
                    TransRow.set_Value(TransRow.Fields.FindField("Transport_PhytoCarb1"), Util.ParseNumber(txt_1_5.Text));
                    TransRow.set_Value(TransRow.Fields.FindField("Transport_CBOD1"), Util.ParseNumber(txt_1_6.Text));
                    TransRow.set_Value(TransRow.Fields.FindField("Transport_OrganNitro1"), Util.ParseNumber(txt_1_7.Text));
                    TransRow.set_Value(TransRow.Fields.FindField("Transport_OrganPhos1"), Util.ParseNumber(txt_1_8.Text));
                }
                else
                {
                    // Both layers are written, upper first and then lower, in matching row order.
                    TransRow.set_Value(TransRow.Fields.FindField("Transport_Ammonia1"), Util.ParseNumber(txt_1_1.Text));
                    TransRow.set_Value(TransRow.Fields.FindField("Transport_Nitrate1"), Util.ParseNumber(txt_1_2.Text));
                    TransRow.set_Value(TransRow.Fields.FindField("Transport_Orthophos1"), Util.ParseNumber(txt_1_3.Text));
                    TransRow.set_Value(TransRow.Fields.FindField("Transport_DisOxygen1"), Util.ParseNumber(txt_1_4.Text));
                    TransRow.set_Value(TransRow.Fields.FindField("Transport_PhytoCarb1"), Util.ParseNumber(txt_1_5.Text));
                    TransRow.set_Value(TransRow.Fields.FindField("Transport_CBOD1"), Util.ParseNumber(txt_1_6.Text));
                    TransRow.set_Value(TransRow.Fields.FindField("Transport_OrganNitro1"), Util.ParseNumber(txt_1_7.Text));
                    TransRow.set_Value(TransRow.Fields.FindField("Transport_OrganPhos1"), Util.ParseNumber(txt_1_8.Text));


                    // Lower-layer boxes map to the fields ending in 2.
                    TransRow.set_Value(TransRow.Fields.FindField("Transport_Ammonia2"), Util.ParseNumber(txt_2_1.Text));
                    TransRow.set_Value(TransRow.Fields.FindField("Transport_Nitrate2"), Util.ParseNumber(txt_2_2.Text));
                    TransRow.set_Value(TransRow.Fields.FindField("Transport_Orthophos2"), Util.ParseNumber(txt_2_3.Text));
                    TransRow.set_Value(TransRow.Fields.FindField("Transport_DisOxygen2"), Util.ParseNumber(txt_2_4.Text));
                    TransRow.set_Value(TransRow.Fields.FindField("Transport_PhytoCarb2"), Util.ParseNumber(txt_2_5.Text));
                    TransRow.set_Value(TransRow.Fields.FindField("Transport_CBOD2"), Util.ParseNumber(txt_2_6.Text));
                    TransRow.set_Value(TransRow.Fields.FindField("Transport_OrganNitro2"), Util.ParseNumber(txt_2_7.Text));
                    TransRow.set_Value(TransRow.Fields.FindField("Transport_OrganPhos2"), Util.ParseNumber(txt_2_8.Text));
                }

                // One Store after all the set_Value calls writes the edits to the geodatabase
                // together.
                TransRow.Store();

                // Sets OK before closing so a caller using ShowDialog can tell a completed save
                // from Cancel.
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                // The message names this handler so a failed save can be told apart from a failed
                // load.
                Util.ReportException("Error in frmBoundary_TransValues.btnOK_Click", ex);
            }
        }

        #endregion Private Methods
    }
}
