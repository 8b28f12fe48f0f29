namespace WashGUI_ArcMap10.Forms {
    partial class frmRainfallSettings {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.ddlRainfallOption = new System.Windows.Forms.ComboBox();
            this.lblPath = new System.Windows.Forms.Label();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.txtPath = new System.Windows.Forms.TextBox();
            this.ddlSplitYear = new System.Windows.Forms.ComboBox();
            this.dpStartDate = new System.Windows.Forms.DateTimePicker();
            this.dpEndDate = new System.Windows.Forms.DateTimePicker();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblDataOutput = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label1;
            System.Windows.Forms.Label label2;
            System.Windows.Forms.Label label3;
            System.Windows.Forms.Label label4;
            System.Windows.Forms.Label label5;
            this.SuspendLayout();
            this.ddlRainfallOption.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlRainfallOption.Items.AddRange(new object[] {
            "NexRad / GridIO (2x2)",
            "Single Rainfall File"});
            this.ddlRainfallOption.Location = new System.Drawing.Point(129, 65);
            this.ddlRainfallOption.Name = "ddlRainfallOption";
            this.ddlRainfallOption.Size = new System.Drawing.Size(140, 21);
            this.ddlRainfallOption.TabIndex = 2;
            this.ddlRainfallOption.SelectedIndexChanged += new System.EventHandler(this.ddlRainfallOption_SelectedIndexChanged);
            this.lblPath.AutoSize = true;
            this.lblPath.Location = new System.Drawing.Point(12, 95);
            this.lblPath.Name = "lblPath";
            this.lblPath.Size = new System.Drawing.Size(111, 13);
            this.lblPath.TabIndex = 11;
            this.lblPath.Text = "Path to Rainfall Folder";
            this.btnBrowse.Location = new System.Drawing.Point(275, 90);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.TabIndex = 4;
            this.btnBrowse.Text = "Browse";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            this.txtPath.Location = new System.Drawing.Point(129, 92);
            this.txtPath.Name = "txtPath";
            this.txtPath.ReadOnly = true;
            this.txtPath.Size = new System.Drawing.Size(140, 20);
            this.txtPath.TabIndex = 3;
            this.ddlSplitYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlSplitYear.Items.AddRange(new object[] {
            "01/01/2000",
            "01/01/2001",
            "01/01/2002",
            "01/01/2003",
            "01/01/2004",
            "01/01/2005",
            "01/01/2006"});
            this.ddlSplitYear.Location = new System.Drawing.Point(129, 118);
            this.ddlSplitYear.Name = "ddlSplitYear";
            this.ddlSplitYear.Size = new System.Drawing.Size(140, 21);
            this.ddlSplitYear.TabIndex = 5;
            this.ddlSplitYear.SelectedIndexChanged += new System.EventHandler(this.ddlSplitYear_SelectedIndexChanged);
            this.dpStartDate.CustomFormat = "MM/dd/yyyy";
            this.dpStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dpStartDate.Location = new System.Drawing.Point(129, 13);
            this.dpStartDate.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dpStartDate.Name = "dpStartDate";
            this.dpStartDate.Size = new System.Drawing.Size(140, 20);
            this.dpStartDate.TabIndex = 0;
            this.dpStartDate.ValueChanged += new System.EventHandler(this.dpStartDate_ValueChanged);
            this.dpEndDate.CustomFormat = "MM/dd/yyyy";
            this.dpEndDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dpEndDate.Location = new System.Drawing.Point(129, 39);
            this.dpEndDate.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dpEndDate.Name = "dpEndDate";
            this.dpEndDate.Size = new System.Drawing.Size(140, 20);
            this.dpEndDate.TabIndex = 1;
            this.dpEndDate.ValueChanged += new System.EventHandler(this.dpEndDate_ValueChanged);
            this.btnOK.Location = new System.Drawing.Point(275, 12);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(275, 38);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.lblDataOutput.Location = new System.Drawing.Point(35, 172);
            this.lblDataOutput.Name = "lblDataOutput";
            this.lblDataOutput.Size = new System.Drawing.Size(313, 35);
            this.lblDataOutput.TabIndex = 14;
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 68);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(105, 13);
            label1.TabIndex = 10;
            label1.Text = "Rainfall Data Source";
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(12, 121);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(72, 13);
            label2.TabIndex = 12;
            label2.Text = "Dividing Point";
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(12, 17);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(87, 13);
            label3.TabIndex = 8;
            label3.Text = "Model Start Date";
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(12, 43);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(84, 13);
            label4.TabIndex = 9;
            label4.Text = "Model End Date";
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(12, 148);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(198, 13);
            label5.TabIndex = 13;
            label5.Text = "The Rainfall data will be used as follows:";
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(360, 216);
            this.ControlBox = false;
            this.Controls.Add(this.lblDataOutput);
            this.Controls.Add(label5);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.dpEndDate);
            this.Controls.Add(this.dpStartDate);
            this.Controls.Add(label4);
            this.Controls.Add(label3);
            this.Controls.Add(this.ddlSplitYear);
            this.Controls.Add(label2);
            this.Controls.Add(this.txtPath);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.lblPath);
            this.Controls.Add(label1);
            this.Controls.Add(this.ddlRainfallOption);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRainfallSettings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Rainfall Settings";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ComboBox ddlRainfallOption;
        private System.Windows.Forms.Label lblPath;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.TextBox txtPath;
        private System.Windows.Forms.ComboBox ddlSplitYear;
        private System.Windows.Forms.DateTimePicker dpStartDate;
        private System.Windows.Forms.DateTimePicker dpEndDate;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblDataOutput;
    }
}
