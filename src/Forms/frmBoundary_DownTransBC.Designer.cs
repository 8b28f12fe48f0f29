namespace WashGUI_ArcMap10.Forms
{
    partial class frmBoundary_DownTransBC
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
            this.lstSegments = new System.Windows.Forms.ListBox();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            this.gbTide = new System.Windows.Forms.GroupBox();
            this.txtTideConstant = new System.Windows.Forms.TextBox();
            this.btnBrowseTide = new System.Windows.Forms.Button();
            this.txtTideFile = new System.Windows.Forms.TextBox();
            this.optTideFilename = new System.Windows.Forms.RadioButton();
            this.optTideConstant = new System.Windows.Forms.RadioButton();
            this.gbTransport = new System.Windows.Forms.GroupBox();
            this.btnTransValues = new System.Windows.Forms.Button();
            this.btnBrowseTrans = new System.Windows.Forms.Button();
            this.txtTransFile = new System.Windows.Forms.TextBox();
            this.optTransFilename = new System.Windows.Forms.RadioButton();
            this.optTransConstant = new System.Windows.Forms.RadioButton();
            this.lblTransOption = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gbTide.SuspendLayout();
            this.gbTransport.SuspendLayout();
            this.SuspendLayout();
            // 
            // lstSegments
            // 
            this.lstSegments.FormattingEnabled = true;
            this.lstSegments.Location = new System.Drawing.Point(95, 12);
            this.lstSegments.Name = "lstSegments";
            this.lstSegments.Size = new System.Drawing.Size(176, 95);
            this.lstSegments.TabIndex = 0;
            this.lstSegments.SelectedIndexChanged += new System.EventHandler(this.lstSegments_SelectedIndexChanged);
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 12);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(77, 13);
            label1.TabIndex = 3;
            label1.Text = "Outflow points:";
            // 
            // gbTide
            // 
            this.gbTide.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gbTide.Controls.Add(this.txtTideConstant);
            this.gbTide.Controls.Add(this.btnBrowseTide);
            this.gbTide.Controls.Add(this.txtTideFile);
            this.gbTide.Controls.Add(this.optTideFilename);
            this.gbTide.Controls.Add(this.optTideConstant);
            this.gbTide.Location = new System.Drawing.Point(12, 113);
            this.gbTide.Name = "gbTide";
            this.gbTide.Size = new System.Drawing.Size(346, 84);
            this.gbTide.TabIndex = 1;
            this.gbTide.TabStop = false;
            this.gbTide.Text = "Tide water parameters for selected feature";
            // 
            // txtTideConstant
            // 
            this.txtTideConstant.Location = new System.Drawing.Point(120, 48);
            this.txtTideConstant.Name = "txtTideConstant";
            this.txtTideConstant.Size = new System.Drawing.Size(139, 20);
            this.txtTideConstant.TabIndex = 5;
            this.txtTideConstant.Validating += new System.ComponentModel.CancelEventHandler(this.txtTideConstant_Validating);
            // 
            // btnBrowseTide
            // 
            this.btnBrowseTide.Location = new System.Drawing.Point(265, 19);
            this.btnBrowseTide.Name = "btnBrowseTide";
            this.btnBrowseTide.Size = new System.Drawing.Size(75, 23);
            this.btnBrowseTide.TabIndex = 2;
            this.btnBrowseTide.Text = "Browse";
            this.btnBrowseTide.UseVisualStyleBackColor = true;
            this.btnBrowseTide.Click += new System.EventHandler(this.btnBrowseTide_Click);
            // 
            // txtTideFile
            // 
            this.txtTideFile.Location = new System.Drawing.Point(120, 21);
            this.txtTideFile.Name = "txtTideFile";
            this.txtTideFile.ReadOnly = true;
            this.txtTideFile.Size = new System.Drawing.Size(139, 20);
            this.txtTideFile.TabIndex = 4;
            // 
            // optTideFilename
            // 
            this.optTideFilename.AutoSize = true;
            this.optTideFilename.Location = new System.Drawing.Point(15, 22);
            this.optTideFilename.Name = "optTideFilename";
            this.optTideFilename.Size = new System.Drawing.Size(99, 17);
            this.optTideFilename.TabIndex = 0;
            this.optTideFilename.TabStop = true;
            this.optTideFilename.Text = "Time Series File";
            this.optTideFilename.UseVisualStyleBackColor = true;
            // 
            // optTideConstant
            // 
            this.optTideConstant.AutoSize = true;
            this.optTideConstant.Location = new System.Drawing.Point(15, 48);
            this.optTideConstant.Name = "optTideConstant";
            this.optTideConstant.Size = new System.Drawing.Size(97, 17);
            this.optTideConstant.TabIndex = 1;
            this.optTideConstant.TabStop = true;
            this.optTideConstant.Text = "Constant Value";
            this.optTideConstant.UseVisualStyleBackColor = true;
            // 
            // gbTransport
            // 
            this.gbTransport.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gbTransport.Controls.Add(this.btnTransValues);
            this.gbTransport.Controls.Add(this.btnBrowseTrans);
            this.gbTransport.Controls.Add(this.txtTransFile);
            this.gbTransport.Controls.Add(this.optTransFilename);
            this.gbTransport.Controls.Add(this.optTransConstant);
            this.gbTransport.Controls.Add(this.lblTransOption);
            this.gbTransport.Location = new System.Drawing.Point(12, 203);
            this.gbTransport.Name = "gbTransport";
            this.gbTransport.Size = new System.Drawing.Size(346, 104);
            this.gbTransport.TabIndex = 2;
            this.gbTransport.TabStop = false;
            this.gbTransport.Text = "Transport parameters for selected feature";
            // 
            // btnTransValues
            // 
            this.btnTransValues.Location = new System.Drawing.Point(120, 64);
            this.btnTransValues.Name = "btnTransValues";
            this.btnTransValues.Size = new System.Drawing.Size(75, 23);
            this.btnTransValues.TabIndex = 3;
            this.btnTransValues.Text = "Set Values";
            this.btnTransValues.UseVisualStyleBackColor = true;
            this.btnTransValues.Click += new System.EventHandler(this.btnTransValues_Click);
            // 
            // btnBrowseTrans
            // 
            this.btnBrowseTrans.Location = new System.Drawing.Point(265, 36);
            this.btnBrowseTrans.Name = "btnBrowseTrans";
            this.btnBrowseTrans.Size = new System.Drawing.Size(75, 23);
            this.btnBrowseTrans.TabIndex = 2;
            this.btnBrowseTrans.Text = "Browse";
            this.btnBrowseTrans.UseVisualStyleBackColor = true;
            this.btnBrowseTrans.Click += new System.EventHandler(this.btnBrowseTrans_Click);
            // 
            // txtTransFile
            // 
            this.txtTransFile.Location = new System.Drawing.Point(120, 38);
            this.txtTransFile.Name = "txtTransFile";
            this.txtTransFile.ReadOnly = true;
            this.txtTransFile.Size = new System.Drawing.Size(139, 20);
            this.txtTransFile.TabIndex = 4;
            // 
            // optTransFilename
            // 
            this.optTransFilename.AutoSize = true;
            this.optTransFilename.Location = new System.Drawing.Point(15, 39);
            this.optTransFilename.Name = "optTransFilename";
            this.optTransFilename.Size = new System.Drawing.Size(99, 17);
            this.optTransFilename.TabIndex = 0;
            this.optTransFilename.TabStop = true;
            this.optTransFilename.Text = "Time Series File";
            this.optTransFilename.UseVisualStyleBackColor = true;
            // 
            // optTransConstant
            // 
            this.optTransConstant.AutoSize = true;
            this.optTransConstant.Location = new System.Drawing.Point(15, 67);
            this.optTransConstant.Name = "optTransConstant";
            this.optTransConstant.Size = new System.Drawing.Size(102, 17);
            this.optTransConstant.TabIndex = 1;
            this.optTransConstant.TabStop = true;
            this.optTransConstant.Text = "Constant Values";
            this.optTransConstant.UseVisualStyleBackColor = true;
            // 
            // lblTransOption
            // 
            this.lblTransOption.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblTransOption.Location = new System.Drawing.Point(22, 16);
            this.lblTransOption.Name = "lblTransOption";
            this.lblTransOption.Size = new System.Drawing.Size(236, 19);
            this.lblTransOption.TabIndex = 5;
            this.lblTransOption.Text = "Current Transport Option:";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(277, 12);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(277, 41);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmBoundary_DownTransBC
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(370, 319);
            this.ControlBox = false;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.gbTransport);
            this.Controls.Add(this.gbTide);
            this.Controls.Add(label1);
            this.Controls.Add(this.lstSegments);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBoundary_DownTransBC";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Downstream Transport Boundary Conditions";
            this.Load += new System.EventHandler(this.frmBoundary_DownTransBC_Load);
            this.gbTide.ResumeLayout(false);
            this.gbTide.PerformLayout();
            this.gbTransport.ResumeLayout(false);
            this.gbTransport.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListBox lstSegments;
        private System.Windows.Forms.RadioButton optTideFilename;
        private System.Windows.Forms.RadioButton optTideConstant;
        private System.Windows.Forms.GroupBox gbTransport;
        private System.Windows.Forms.Label lblTransOption;
        private System.Windows.Forms.RadioButton optTransFilename;
        private System.Windows.Forms.RadioButton optTransConstant;
        private System.Windows.Forms.TextBox txtTideFile;
        private System.Windows.Forms.Button btnBrowseTide;
        private System.Windows.Forms.Button btnBrowseTrans;
        private System.Windows.Forms.TextBox txtTransFile;
        private System.Windows.Forms.Button btnTransValues;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TextBox txtTideConstant;
        private System.Windows.Forms.GroupBox gbTide;
    }
}
