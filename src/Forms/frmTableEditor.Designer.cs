namespace WashGUI_ArcMap10.Forms {
    partial class frmTableEditor {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.GridView = new System.Windows.Forms.DataGridView();
            this.dgRowCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnQuery = new System.Windows.Forms.Button();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.pnlGlobalCoef = new System.Windows.Forms.Panel();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            this.txtGlobalCoef = new System.Windows.Forms.TextBox();
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.btnSelectByTool = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.GridView)).BeginInit();
            this.pnlGlobalCoef.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(26, 5);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(190, 13);
            label1.TabIndex = 0;
            label1.Text = "Global Coefficient Multiplication Factor:";
            // 
            // GridView
            // 
            this.GridView.AllowUserToAddRows = false;
            this.GridView.AllowUserToDeleteRows = false;
            this.GridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgRowCol});
            this.GridView.Location = new System.Drawing.Point(12, 12);
            this.GridView.Name = "GridView";
            this.GridView.RowHeadersWidth = 30;
            this.GridView.Size = new System.Drawing.Size(710, 211);
            this.GridView.TabIndex = 0;
            this.GridView.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.GridView_CellValidating);
            this.GridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.GridView_CellValueChanged);
            this.GridView.SelectionChanged += new System.EventHandler(this.GridView_SelectionChanged);
            // 
            // dgRowCol
            // 
            this.dgRowCol.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dgRowCol.HeaderText = WashGUI_ArcMap10.Forms.frmTableEditor.KeyFieldName;
            this.dgRowCol.Name = "dgRowCol";
            this.dgRowCol.ReadOnly = true;
            this.dgRowCol.ToolTipText = "Row - Column";
            this.dgRowCol.Width = 60;
            // 
            // btnQuery
            // 
            this.btnQuery.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnQuery.Location = new System.Drawing.Point(474, 229);
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Size = new System.Drawing.Size(137, 23);
            this.btnQuery.TabIndex = 3;
            this.btnQuery.Text = "Select By Attributes";
            this.btnQuery.UseVisualStyleBackColor = true;
            this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
            // 
            // btnUpdate
            // 
            this.btnUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUpdate.Location = new System.Drawing.Point(300, 229);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(75, 23);
            this.btnUpdate.TabIndex = 2;
            this.btnUpdate.Text = "Update";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // pnlGlobalCoef
            // 
            this.pnlGlobalCoef.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlGlobalCoef.Controls.Add(label1);
            this.pnlGlobalCoef.Controls.Add(this.txtGlobalCoef);
            this.pnlGlobalCoef.Location = new System.Drawing.Point(12, 229);
            this.pnlGlobalCoef.Name = "pnlGlobalCoef";
            this.pnlGlobalCoef.Size = new System.Drawing.Size(282, 34);
            this.pnlGlobalCoef.TabIndex = 1;
            this.pnlGlobalCoef.Visible = false;
            // 
            // txtGlobalCoef
            // 
            this.txtGlobalCoef.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.txtGlobalCoef.Location = new System.Drawing.Point(231, 2);
            this.txtGlobalCoef.Name = "txtGlobalCoef";
            this.txtGlobalCoef.Size = new System.Drawing.Size(48, 20);
            this.txtGlobalCoef.TabIndex = 1;
            this.txtGlobalCoef.Text = "1.0";
            this.txtGlobalCoef.Validating += new System.ComponentModel.CancelEventHandler(this.txtGlobalCoef_Validating);
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectAll.Location = new System.Drawing.Point(381, 229);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(87, 23);
            this.btnSelectAll.TabIndex = 4;
            this.btnSelectAll.Text = "Select All";
            this.btnSelectAll.UseVisualStyleBackColor = true;
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // btnSelectByTool
            // 
            this.btnSelectByTool.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectByTool.Location = new System.Drawing.Point(617, 229);
            this.btnSelectByTool.Name = "btnSelectByTool";
            this.btnSelectByTool.Size = new System.Drawing.Size(105, 23);
            this.btnSelectByTool.TabIndex = 5;
            this.btnSelectByTool.Text = "Select By Tool";
            this.btnSelectByTool.UseVisualStyleBackColor = true;
            this.btnSelectByTool.Click += new System.EventHandler(this.btnSelectByTool_Click);
            // 
            // frmTableEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(734, 264);
            this.Controls.Add(this.btnSelectByTool);
            this.Controls.Add(this.btnSelectAll);
            this.Controls.Add(this.pnlGlobalCoef);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.btnQuery);
            this.Controls.Add(this.GridView);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTableEditor";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Grid Cell Properties";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmTableEditor_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.GridView)).EndInit();
            this.pnlGlobalCoef.ResumeLayout(false);
            this.pnlGlobalCoef.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView GridView;
        private System.Windows.Forms.Button btnQuery;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgRowCol;
        private System.Windows.Forms.Panel pnlGlobalCoef;
        private System.Windows.Forms.TextBox txtGlobalCoef;
        private System.Windows.Forms.Button btnSelectAll;
        private System.Windows.Forms.Button btnSelectByTool;
    }
}
