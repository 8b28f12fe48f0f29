namespace WashGUI_ArcMap10.Forms
{
    partial class frmPointSource
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label label3;
            System.Windows.Forms.Label label1;
            this.gvSources = new System.Windows.Forms.DataGridView();
            this.colType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cbSelectTool = new System.Windows.Forms.CheckBox();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblFeatureID = new System.Windows.Forms.Label();
            this.ddlFeatureID = new System.Windows.Forms.ComboBox();
            this.ddlFeatureType = new System.Windows.Forms.ComboBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.ep = new System.Windows.Forms.ErrorProvider(this.components);
            label3 = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.gvSources)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ep)).BeginInit();
            this.SuspendLayout();
            // 
            // label3
            // 
            label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(12, 250);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(54, 13);
            label3.TabIndex = 20;
            label3.Text = "File Name";
            // 
            // label1
            // 
            label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 192);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(31, 13);
            label1.TabIndex = 14;
            label1.Text = "Type";
            // 
            // gvSources
            // 
            this.gvSources.AllowUserToAddRows = false;
            this.gvSources.AllowUserToDeleteRows = false;
            this.gvSources.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gvSources.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.gvSources.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gvSources.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colType,
            this.colID,
            this.colName});
            this.gvSources.Location = new System.Drawing.Point(12, 12);
            this.gvSources.MultiSelect = false;
            this.gvSources.Name = "gvSources";
            this.gvSources.ReadOnly = true;
            this.gvSources.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvSources.Size = new System.Drawing.Size(359, 157);
            this.gvSources.TabIndex = 1;
            this.gvSources.SelectionChanged += new System.EventHandler(this.gvSources_SelectionChanged);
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
            // colName
            // 
            this.colName.HeaderText = "File Name";
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            // 
            // cbSelectTool
            // 
            this.cbSelectTool.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cbSelectTool.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbSelectTool.Location = new System.Drawing.Point(227, 187);
            this.cbSelectTool.Name = "cbSelectTool";
            this.cbSelectTool.Size = new System.Drawing.Size(65, 52);
            this.cbSelectTool.TabIndex = 24;
            this.cbSelectTool.Text = "Select From Map";
            this.cbSelectTool.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbSelectTool.UseVisualStyleBackColor = true;
            this.cbSelectTool.CheckedChanged += new System.EventHandler(this.cbSelectTool_CheckedChanged);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelete.Location = new System.Drawing.Point(298, 245);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 23);
            this.btnDelete.TabIndex = 23;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Visible = false;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(298, 187);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 22;
            this.btnOK.Text = "Add";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(298, 216);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 21;
            this.btnCancel.Text = "Close";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // txtName
            // 
            this.txtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ep.SetIconAlignment(this.txtName, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.txtName.Location = new System.Drawing.Point(100, 247);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(121, 20);
            this.txtName.TabIndex = 19;
            // 
            // lblFeatureID
            // 
            this.lblFeatureID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblFeatureID.AutoSize = true;
            this.lblFeatureID.Location = new System.Drawing.Point(12, 221);
            this.lblFeatureID.Name = "lblFeatureID";
            this.lblFeatureID.Size = new System.Drawing.Size(18, 13);
            this.lblFeatureID.TabIndex = 16;
            this.lblFeatureID.Text = "ID";
            // 
            // ddlFeatureID
            // 
            this.ddlFeatureID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ddlFeatureID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlFeatureID.FormattingEnabled = true;
            this.ep.SetIconAlignment(this.ddlFeatureID, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.ddlFeatureID.Location = new System.Drawing.Point(100, 218);
            this.ddlFeatureID.Name = "ddlFeatureID";
            this.ddlFeatureID.Size = new System.Drawing.Size(121, 21);
            this.ddlFeatureID.TabIndex = 15;
            // 
            // ddlFeatureType
            // 
            this.ddlFeatureType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ddlFeatureType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlFeatureType.FormattingEnabled = true;
            this.ep.SetIconAlignment(this.ddlFeatureType, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.ddlFeatureType.Items.AddRange(new object[] {
            "Grid",
            "Reach"});
            this.ddlFeatureType.Location = new System.Drawing.Point(100, 189);
            this.ddlFeatureType.Name = "ddlFeatureType";
            this.ddlFeatureType.Size = new System.Drawing.Size(121, 21);
            this.ddlFeatureType.TabIndex = 13;
            this.ddlFeatureType.SelectedIndexChanged += new System.EventHandler(this.ddlFeatureType_SelectedIndexChanged);
            // 
            // btnBrowse
            // 
            this.btnBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowse.Location = new System.Drawing.Point(227, 245);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(65, 23);
            this.btnBrowse.TabIndex = 25;
            this.btnBrowse.Text = "Browse";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // ep
            // 
            this.ep.ContainerControl = this;
            // 
            // frmPointSource
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(383, 279);
            this.ControlBox = false;
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.cbSelectTool);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(label3);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblFeatureID);
            this.Controls.Add(this.ddlFeatureID);
            this.Controls.Add(label1);
            this.Controls.Add(this.ddlFeatureType);
            this.Controls.Add(this.gvSources);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPointSource";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Point Sources";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmPointSource_FormClosing);
            this.Load += new System.EventHandler(this.frmPointSource_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gvSources)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ep)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView gvSources;
        private System.Windows.Forms.DataGridViewTextBoxColumn colType;
        private System.Windows.Forms.DataGridViewTextBoxColumn colID;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.CheckBox cbSelectTool;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblFeatureID;
        private System.Windows.Forms.ComboBox ddlFeatureID;
        private System.Windows.Forms.ComboBox ddlFeatureType;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.ErrorProvider ep;
    }
}
