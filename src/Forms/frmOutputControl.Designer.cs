namespace WashGUI_ArcMap10.Forms {
    partial class frmOutputControl {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label label1;
            System.Windows.Forms.Label label2;
            System.Windows.Forms.Label label3;
            this.gvOutputs = new System.Windows.Forms.DataGridView();
            this.colType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOptions = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ddlFeatureType = new System.Windows.Forms.ComboBox();
            this.ddlFeatureID = new System.Windows.Forms.ComboBox();
            this.lblFeatureID = new System.Windows.Forms.Label();
            this.ddlOptions = new System.Windows.Forms.ComboBox();
            this.txtName = new System.Windows.Forms.TextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.cbSelectTool = new System.Windows.Forms.CheckBox();
            this.ep = new System.Windows.Forms.ErrorProvider(this.components);
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.gvOutputs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ep)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 190);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(31, 13);
            label1.TabIndex = 2;
            label1.Text = "Type";
            // 
            // label2
            // 
            label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(12, 244);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(43, 13);
            label2.TabIndex = 6;
            label2.Text = "Options";
            // 
            // label3
            // 
            label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(12, 271);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(82, 13);
            label3.TabIndex = 8;
            label3.Text = "Name of Output";
            // 
            // gvOutputs
            // 
            this.gvOutputs.AllowUserToAddRows = false;
            this.gvOutputs.AllowUserToDeleteRows = false;
            this.gvOutputs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gvOutputs.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.gvOutputs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gvOutputs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colType,
            this.colID,
            this.colOptions,
            this.colName});
            this.gvOutputs.Location = new System.Drawing.Point(12, 12);
            this.gvOutputs.MultiSelect = false;
            this.gvOutputs.Name = "gvOutputs";
            this.gvOutputs.ReadOnly = true;
            this.gvOutputs.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvOutputs.Size = new System.Drawing.Size(360, 157);
            this.gvOutputs.TabIndex = 0;
            this.gvOutputs.SelectionChanged += new System.EventHandler(this.gvOutputs_SelectionChanged);
            // 
            // colType
            // 
            this.colType.HeaderText = "Type";
            this.colType.Name = "colType";
            this.colType.ReadOnly = true;
            // 
            // colID
            // 
            this.colID.FillWeight = 80F;
            this.colID.HeaderText = "ID";
            this.colID.Name = "colID";
            this.colID.ReadOnly = true;
            // 
            // colOptions
            // 
            this.colOptions.HeaderText = "Options";
            this.colOptions.Name = "colOptions";
            this.colOptions.ReadOnly = true;
            // 
            // colName
            // 
            this.colName.HeaderText = "Name";
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            // 
            // ddlFeatureType
            // 
            this.ddlFeatureType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ddlFeatureType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlFeatureType.FormattingEnabled = true;
            this.ep.SetIconAlignment(this.ddlFeatureType, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.ddlFeatureType.Items.AddRange(new object[] {
            "Grid Cell",
            "Reach Segment",
            "Reservoir Outflow"});
            this.ddlFeatureType.Location = new System.Drawing.Point(100, 187);
            this.ddlFeatureType.Name = "ddlFeatureType";
            this.ddlFeatureType.Size = new System.Drawing.Size(122, 21);
            this.ddlFeatureType.TabIndex = 1;
            this.ddlFeatureType.SelectedIndexChanged += new System.EventHandler(this.ddlFeatureType_SelectedIndexChanged);
            // 
            // ddlFeatureID
            // 
            this.ddlFeatureID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ddlFeatureID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlFeatureID.FormattingEnabled = true;
            this.ep.SetIconAlignment(this.ddlFeatureID, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.ddlFeatureID.Location = new System.Drawing.Point(100, 214);
            this.ddlFeatureID.Name = "ddlFeatureID";
            this.ddlFeatureID.Size = new System.Drawing.Size(122, 21);
            this.ddlFeatureID.TabIndex = 3;
            // 
            // lblFeatureID
            // 
            this.lblFeatureID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblFeatureID.AutoSize = true;
            this.lblFeatureID.Location = new System.Drawing.Point(12, 217);
            this.lblFeatureID.Name = "lblFeatureID";
            this.lblFeatureID.Size = new System.Drawing.Size(18, 13);
            this.lblFeatureID.TabIndex = 4;
            this.lblFeatureID.Text = "ID";
            // 
            // ddlOptions
            // 
            this.ddlOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ddlOptions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlOptions.FormattingEnabled = true;
            this.ep.SetIconAlignment(this.ddlOptions, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.ddlOptions.Items.AddRange(new object[] {
            "Hydro",
            "Transport",
            "Hydro/Transport"});
            this.ddlOptions.Location = new System.Drawing.Point(100, 241);
            this.ddlOptions.Name = "ddlOptions";
            this.ddlOptions.Size = new System.Drawing.Size(122, 21);
            this.ddlOptions.TabIndex = 5;
            // 
            // txtName
            // 
            this.txtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtName.Location = new System.Drawing.Point(100, 268);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(122, 20);
            this.txtName.TabIndex = 7;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(299, 216);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Close";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(299, 187);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 10;
            this.btnOK.Text = "Add";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelete.Location = new System.Drawing.Point(299, 245);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 23);
            this.btnDelete.TabIndex = 11;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Visible = false;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // cbSelectTool
            // 
            this.cbSelectTool.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cbSelectTool.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbSelectTool.Location = new System.Drawing.Point(228, 187);
            this.cbSelectTool.Name = "cbSelectTool";
            this.cbSelectTool.Size = new System.Drawing.Size(65, 48);
            this.cbSelectTool.TabIndex = 12;
            this.cbSelectTool.Text = "Select From Map";
            this.cbSelectTool.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbSelectTool.UseVisualStyleBackColor = true;
            this.cbSelectTool.CheckedChanged += new System.EventHandler(this.cbSelectTool_CheckedChanged);
            // 
            // ep
            // 
            this.ep.ContainerControl = this;
            // 
            // frmOutputControl
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 303);
            this.ControlBox = false;
            this.Controls.Add(this.cbSelectTool);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(label3);
            this.Controls.Add(this.txtName);
            this.Controls.Add(label2);
            this.Controls.Add(this.ddlOptions);
            this.Controls.Add(this.lblFeatureID);
            this.Controls.Add(this.ddlFeatureID);
            this.Controls.Add(label1);
            this.Controls.Add(this.ddlFeatureType);
            this.Controls.Add(this.gvOutputs);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmOutputControl";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Outputs";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmOutputControl_FormClosing);
            this.Load += new System.EventHandler(this.frmOutputControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gvOutputs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ep)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView gvOutputs;
        private System.Windows.Forms.ComboBox ddlFeatureType;
        private System.Windows.Forms.ComboBox ddlFeatureID;
        private System.Windows.Forms.Label lblFeatureID;
        private System.Windows.Forms.ComboBox ddlOptions;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.CheckBox cbSelectTool;
        private System.Windows.Forms.DataGridViewTextBoxColumn colType;
        private System.Windows.Forms.DataGridViewTextBoxColumn colID;
        private System.Windows.Forms.DataGridViewTextBoxColumn colOptions;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.ErrorProvider ep;
    }
}
