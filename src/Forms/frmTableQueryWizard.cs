/*
 * Shows a dialog where the user builds a where clause from the fields and values that the
 * ITableEditor passed to the constructor supplies, then hands the clause and a selection mode back
 * to the caller. The constructor fills the field list. Picking a field asks the editor for that
 * field's values. Double-clicks and the operator buttons append text to the where box. Validate
 * asks the editor to run the query and reports the row count. Each of the three selection buttons
 * copies the text into `where`, stores a mode in `selType`, sets DialogResult.OK and closes, so
 * the caller should read those fields only after an OK result.
 */
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using System;
using System.Windows.Forms;
namespace WashGUI_ArcMap10.Forms
{
  public class frmTableQueryWizard:Form
  {
    #region Variable declarations
    /// <summary>
    /// Required designer variable
    /// </summary>
    private System.ComponentModel.IContainer components = null;
        private ListBox lbFields;
        private ListBox lbValues;
        private TextBox txtWhere;
        private Button btnSelect;
        private Button btnValidate;
    public Button btnCancel;
    public Button btnAddSelection;
    public Button btnSelectFromSelection;
    /// <summary>
    /// The editor supplies field names, per-field values and query validation. It is set in the
    /// constructor and used by every handler that reads data.
    /// </summary>
    public ITableEditor TableForm;
    /// <summary>
    /// Filled only by a selection button. After Cancel it keeps its previous value, which is null
    /// if no selection button was ever clicked.
    /// </summary>
    public string where;
    /// <summary>
    /// New, And or Add, depending on which selection button closed the dialog.
    /// </summary>
    public ESRI.ArcGIS.Carto.esriSelectionResultEnum selType;
        #endregion

    #region Dispose Function
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }
    #endregion

    #region Constructors
    public frmTableQueryWizard(ITableEditor parent)
    {
      try
      {
        // InitializeComponent must run first because it creates lbFields, which the loop below
        // fills.
        this.InitializeComponent();
        this.TableForm = parent;
        FieldNameCollection t = this.TableForm.GetFields(true);
        for (var a = 0; a < t.Count; a++)
        {
          lbFields.Items.Add(t[a]);
        }
      }
      catch (Exception ex)
      {
        // A failure is reported rather than rethrown, so the form still opens, possibly with a
        // partial or empty field list.
        Util.ReportException("Error in frmTableQueryWizard.frmTableQueryWizard", ex);
      }
    }
    #endregion

    #region Event handlers
    private void lbFields_DoubleClick(object sender, System.EventArgs e)
    {
      if (lbFields.SelectedIndex >= 0)
      {
        // The field name is wrapped in square brackets and followed by a space. For example, a
        // field Area appends "[Area] ".
        txtWhere.Text += "[" + lbFields.SelectedItem.ToString() + "] ";
        txtWhere.Select();
        // Focus is given first, then the caret is moved to the end so that typing continues after
        // the inserted text.
        txtWhere.Select(txtWhere.Text.Length, 0);
      }
    }

    private void lbFields_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      try
      {
        if (lbFields.SelectedIndex >= 0)
        {
          // The list is cleared before refilling so that values from the previously picked field
          // do not mix in.
          lbValues.Items.Clear();
          System.Collections.Generic.List<string> aList;
          aList = this.TableForm.GetValues(lbFields.SelectedItem.ToString());
          for (var a = 0; a < aList.Count; a++)
          {
            lbValues.Items.Add(aList[a]);
          }
        }
      }
      catch (Exception ex)
      {
        Util.ReportException("Error in frmTableQueryWizard.lbFields_SelectedIndexChanged", ex);
      }
    }

    private void lbValues_DoubleClick(object sender, System.EventArgs e)
    {
      if (lbValues.SelectedIndex >= 0)
      {
        // The value is appended exactly as the list shows it, followed by a space. For example, 12
        // appends "12 ".
        txtWhere.Text += lbValues.SelectedItem.ToString() + " ";
        txtWhere.Select();
        txtWhere.Select(txtWhere.Text.Length, 0);
      }

    }

    private void btnSelect_Click(object sender, System.EventArgs e)
    {
      try
      {
        this.where = txtWhere.Text;
        this.selType = ESRI.ArcGIS.Carto.esriSelectionResultEnum.esriSelectionResultNew;
        this.DialogResult = DialogResult.OK;
        this.Close();
      }
      catch (Exception ex)
      {
        MessageBox.Show("Query is not valid: " + WashGUI.GetError(ex), "Invalid Query", MessageBoxButtons.OK, MessageBoxIcon.Hand);

      }
    }

    private void btnSelectFromSelection_Click(object sender, System.EventArgs e)
    {
      try
      {
        this.where = txtWhere.Text;
        // And keeps only rows that match the query and are already selected.
        this.selType = ESRI.ArcGIS.Carto.esriSelectionResultEnum.esriSelectionResultAnd;
        this.DialogResult = DialogResult.OK;
        this.Close();
      }
      catch (Exception ex)
      {
        MessageBox.Show("Query is not valid: " + WashGUI.GetError(ex), "Invalid Query", MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }

    }

    private void btnAddSelection_Click(object sender, System.EventArgs e)
    {
      try
      {
        this.where = txtWhere.Text;
        // Add unions the query's rows with the current selection.
        this.selType = ESRI.ArcGIS.Carto.esriSelectionResultEnum.esriSelectionResultAdd;
        this.DialogResult = DialogResult.OK;
        this.Close();
      }
      catch (Exception ex)
      {
        MessageBox.Show("Query is not valid: " + WashGUI.GetError(ex), "Invalid Query", MessageBoxButtons.OK, MessageBoxIcon.Hand);

      }
    }

    private void btnCancel_Click(object sender, System.EventArgs e)
    {
      this.DialogResult = DialogResult.Cancel;
      this.Close();
    }

    private void btnValidate_Click(object sender, System.EventArgs e)
    {
      try
      {
        // ValidateQuery returns a row count. Zero or below falls to the "no rows" message, and any
        // exception from the editor is reported as an invalid query.
        int rows = this.TableForm.ValidateQuery(txtWhere.Text);
        if (rows > 0)
        {
          MessageBox.Show("Query is valid and returned " + rows.ToString() + " rows", "Success");
        }
        else
        {
          MessageBox.Show("Query is valid, but didn't return any rows", "Success");
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show("Query is not valid: " + WashGUI.GetError(ex), "Invalid Query");
      }
    }
    private void btnOperator_Click(object sender, EventArgs e)
    {
        // Handler shared by all eight operator buttons. Each button's own Text plus a space is
        // appended, so ">=" adds ">= ". Unlike the list double-clicks, this handler does not move
        // the caret.
        Button aOp = sender as Button;
        if (aOp != null)
        {
            txtWhere.Text += aOp.Text + " ";
        }
    }

    #endregion

    #region Designer generated code

    /// <summary>
    /// The group boxes and operator buttons are locals here, so they can be reached only through
    /// Controls. ControlBox is turned off, so the title bar shows no close box.
    /// </summary>
    private void InitializeComponent()
    {
            this.lbFields = new System.Windows.Forms.ListBox();
            this.lbValues = new System.Windows.Forms.ListBox();
            this.txtWhere = new System.Windows.Forms.TextBox();
            this.btnSelect = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnValidate = new System.Windows.Forms.Button();
            this.btnAddSelection = new System.Windows.Forms.Button();
            this.btnSelectFromSelection = new System.Windows.Forms.Button();
            var gbFields = new System.Windows.Forms.GroupBox();
            var gbValues = new System.Windows.Forms.GroupBox();
            var gbWhere = new System.Windows.Forms.GroupBox();
            var button1 = new System.Windows.Forms.Button();
            var button2 = new System.Windows.Forms.Button();
            var button3 = new System.Windows.Forms.Button();
            var button4 = new System.Windows.Forms.Button();
            var button5 = new System.Windows.Forms.Button();
            var button6 = new System.Windows.Forms.Button();
            var button7 = new System.Windows.Forms.Button();
            var button8 = new System.Windows.Forms.Button();

            gbFields.SuspendLayout();
            gbValues.SuspendLayout();
            gbWhere.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbFields
            // 
            gbFields.Controls.Add(this.lbFields);
            gbFields.Location = new System.Drawing.Point(12, 12);
            gbFields.Name = "gbFields";
            gbFields.Size = new System.Drawing.Size(135, 204);
            gbFields.TabIndex = 2;
            gbFields.TabStop = false;
            gbFields.Text = "Fields";
            // 
            // gbValues
            // 
            gbValues.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            gbValues.Controls.Add(this.lbValues);
            gbValues.Location = new System.Drawing.Point(195, 12);
            gbValues.Name = "gbValues";
            gbValues.Size = new System.Drawing.Size(135, 204);
            gbValues.TabIndex = 3;
            gbValues.TabStop = false;
            gbValues.Text = "Values";
            // 
            // gbWhere
            // 
            gbWhere.Controls.Add(this.txtWhere);
            gbWhere.Location = new System.Drawing.Point(12, 222);
            gbWhere.Name = "gbWhere";
            gbWhere.Size = new System.Drawing.Size(318, 163);
            gbWhere.TabIndex = 4;
            gbWhere.TabStop = false;
            gbWhere.Text = "Where";
            // 
            // button1
            // 
            button1.Location = new System.Drawing.Point(147, 26);
            button1.Name = "button1";
            button1.Size = new System.Drawing.Size(48, 22);
            button1.TabIndex = 11;
            button1.Text = "=";
            button1.UseVisualStyleBackColor = true;
            button1.Click += new System.EventHandler(btnOperator_Click);
            // 
            // lbFields
            // 
            this.lbFields.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbFields.FormattingEnabled = true;
            this.lbFields.Location = new System.Drawing.Point(6, 19);
            this.lbFields.Name = "lbFields";
            this.lbFields.Size = new System.Drawing.Size(123, 173);
            this.lbFields.TabIndex = 0;
            this.lbFields.SelectedIndexChanged += new System.EventHandler(this.lbFields_SelectedIndexChanged);
            this.lbFields.DoubleClick += new System.EventHandler(this.lbFields_DoubleClick);
            // 
            // lbValues
            // 
            this.lbValues.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbValues.FormattingEnabled = true;
            this.lbValues.Location = new System.Drawing.Point(6, 19);
            this.lbValues.Name = "lbValues";
            this.lbValues.Size = new System.Drawing.Size(123, 173);
            this.lbValues.TabIndex = 1;
            this.lbValues.DoubleClick += new System.EventHandler(this.lbValues_DoubleClick);
            // 
            // txtWhere
            // 
            this.txtWhere.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtWhere.Location = new System.Drawing.Point(6, 19);
            this.txtWhere.Multiline = true;
            this.txtWhere.Name = "txtWhere";
            this.txtWhere.Size = new System.Drawing.Size(306, 138);
            this.txtWhere.TabIndex = 0;
            // 
            // btnSelect
            // 
            this.btnSelect.Location = new System.Drawing.Point(174, 391);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(156, 23);
            this.btnSelect.TabIndex = 6;
            this.btnSelect.Text = "New Selection";
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(12, 391);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnValidate
            // 
            this.btnValidate.Location = new System.Drawing.Point(93, 391);
            this.btnValidate.Name = "btnValidate";
            this.btnValidate.Size = new System.Drawing.Size(75, 23);
            this.btnValidate.TabIndex = 8;
            this.btnValidate.Text = "Validate";
            this.btnValidate.UseVisualStyleBackColor = true;
            this.btnValidate.Click += new System.EventHandler(this.btnValidate_Click);
            // 
            // btnAddSelection
            // 
            this.btnAddSelection.Location = new System.Drawing.Point(174, 420);
            this.btnAddSelection.Name = "btnAddSelection";
            this.btnAddSelection.Size = new System.Drawing.Size(156, 23);
            this.btnAddSelection.TabIndex = 9;
            this.btnAddSelection.Text = "Add to Selection";
            this.btnAddSelection.UseVisualStyleBackColor = true;
            this.btnAddSelection.Click += new System.EventHandler(this.btnAddSelection_Click);
            // 
            // btnSelectFromSelection
            // 
            this.btnSelectFromSelection.Location = new System.Drawing.Point(12, 420);
            this.btnSelectFromSelection.Name = "btnSelectFromSelection";
            this.btnSelectFromSelection.Size = new System.Drawing.Size(156, 23);
            this.btnSelectFromSelection.TabIndex = 10;
            this.btnSelectFromSelection.Text = "Select From Selection";
            this.btnSelectFromSelection.UseVisualStyleBackColor = true;
            this.btnSelectFromSelection.Click += new System.EventHandler(this.btnSelectFromSelection_Click);
            // 
            // button2
            // 
            button2.Location = new System.Drawing.Point(147, 49);
            button2.Name = "button2";
            button2.Size = new System.Drawing.Size(48, 22);
            button2.TabIndex = 12;
            button2.Text = "<>";
            button2.UseVisualStyleBackColor = true;
            button2.Click += new System.EventHandler(btnOperator_Click);
            // 
            // button3
            // 
            button3.Location = new System.Drawing.Point(147, 72);
            button3.Name = "button3";
            button3.Size = new System.Drawing.Size(48, 22);
            button3.TabIndex = 13;
            button3.Text = ">";
            button3.UseVisualStyleBackColor = true;
            button3.Click += new System.EventHandler(btnOperator_Click);
            // 
            // button4
            // 
            button4.Location = new System.Drawing.Point(147, 95);
            button4.Name = "button4";
            button4.Size = new System.Drawing.Size(48, 22);
            button4.TabIndex = 14;
            button4.Text = "<";
            button4.UseVisualStyleBackColor = true;
            button4.Click += new System.EventHandler(btnOperator_Click);
            // 
            // button5
            // 
            button5.Location = new System.Drawing.Point(147, 118);
            button5.Name = "button5";
            button5.Size = new System.Drawing.Size(48, 22);
            button5.TabIndex = 15;
            button5.Text = ">=";
            button5.UseVisualStyleBackColor = true;
            button5.Click += new System.EventHandler(btnOperator_Click);
            // 
            // button6
            // 
            button6.Location = new System.Drawing.Point(147, 141);
            button6.Name = "button6";
            button6.Size = new System.Drawing.Size(48, 22);
            button6.TabIndex = 16;
            button6.Text = "<=";
            button6.UseVisualStyleBackColor = true;
            button6.Click += new System.EventHandler(btnOperator_Click);
            // 
            // button7
            // 
            button7.Location = new System.Drawing.Point(147, 164);
            button7.Name = "button7";
            button7.Size = new System.Drawing.Size(48, 22);
            button7.TabIndex = 12;
            button7.Text = "AND";
            button7.UseVisualStyleBackColor = true;
            button7.Click += new System.EventHandler(btnOperator_Click);
            // 
            // button8
            // 
            button8.Location = new System.Drawing.Point(147, 187);
            button8.Name = "button8";
            button8.Size = new System.Drawing.Size(48, 22);
            button8.TabIndex = 12;
            button8.Text = "OR";
            button8.UseVisualStyleBackColor = true;
            button8.Click += new System.EventHandler(btnOperator_Click);
            // 
            // frmTableQueryWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(342, 450);
            this.ControlBox = false;
            this.Controls.Add(button8);
            this.Controls.Add(button7);
            this.Controls.Add(button6);
            this.Controls.Add(button5);
            this.Controls.Add(button4);
            this.Controls.Add(button3);
            this.Controls.Add(button2);
            this.Controls.Add(button1);
            this.Controls.Add(this.btnSelectFromSelection);
            this.Controls.Add(this.btnAddSelection);
            this.Controls.Add(this.btnValidate);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(gbWhere);
            this.Controls.Add(gbValues);
            this.Controls.Add(gbFields);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTableQueryWizard";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Query Wizard";
            gbFields.ResumeLayout(false);
            gbValues.ResumeLayout(false);
            gbWhere.ResumeLayout(false);
            gbWhere.PerformLayout();
            this.ResumeLayout(false);

    }
    #endregion
  }
}
