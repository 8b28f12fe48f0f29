namespace WashGUI_ArcMap10.Forms
{
    partial class frmReservoirParameters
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
            this.btnProcess = new System.Windows.Forms.Button();
            this.btnDone = new System.Windows.Forms.Button();
            this.txtResName = new System.Windows.Forms.TextBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnImportReservoirs = new System.Windows.Forms.Button();
            this.cbAddReservoir = new System.Windows.Forms.CheckBox();
            this.lblReservoirID = new System.Windows.Forms.Label();
            this.txtBotElev = new System.Windows.Forms.TextBox();
            this.txtArea = new System.Windows.Forms.TextBox();
            this.cbSelectReservoir = new System.Windows.Forms.CheckBox();
            this.txtConduct = new System.Windows.Forms.TextBox();
            this.cbDeleteFeature = new System.Windows.Forms.CheckBox();
            this.cbInflowFromReach = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbEditConnection = new System.Windows.Forms.CheckBox();
            this.cbOutflowToReach = new System.Windows.Forms.CheckBox();
            this.cbDischargeToReservoir = new System.Windows.Forms.CheckBox();
            this.cbSeepageFlowsToReach = new System.Windows.Forms.CheckBox();
            this.cbEmergencyReleaseToReach = new System.Windows.Forms.CheckBox();
            this.cbIrrigationReleaseToReach = new System.Windows.Forms.CheckBox();
            this.ep = new System.Windows.Forms.ErrorProvider(this.components);
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
            System.Windows.Forms.GroupBox groupBox1 = new System.Windows.Forms.GroupBox();
            System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
            groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ep)).BeginInit();
            this.SuspendLayout();
            // 
            // label2
            // 
            label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(11, 115);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(102, 13);
            label2.TabIndex = 12;
            label2.Text = "Bottom Elevation (ft)";
            // 
            // label3
            // 
            label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(11, 145);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(99, 13);
            label3.TabIndex = 14;
            label3.Text = "Conductance (ft²/s)";
            // 
            // label4
            // 
            label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(46, 175);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(64, 13);
            label4.TabIndex = 15;
            label4.Text = "Area (acres)";
            // 
            // groupBox1
            // 
            groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            groupBox1.Controls.Add(this.btnProcess);
            groupBox1.Controls.Add(this.btnDone);
            groupBox1.Controls.Add(label5);
            groupBox1.Controls.Add(this.txtResName);
            groupBox1.Controls.Add(this.btnSave);
            groupBox1.Controls.Add(this.btnImportReservoirs);
            groupBox1.Controls.Add(this.cbAddReservoir);
            groupBox1.Controls.Add(this.lblReservoirID);
            groupBox1.Controls.Add(label2);
            groupBox1.Controls.Add(label4);
            groupBox1.Controls.Add(this.txtBotElev);
            groupBox1.Controls.Add(this.txtArea);
            groupBox1.Controls.Add(this.cbSelectReservoir);
            groupBox1.Controls.Add(this.txtConduct);
            groupBox1.Controls.Add(label3);
            groupBox1.Location = new System.Drawing.Point(12, 12);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(225, 264);
            groupBox1.TabIndex = 0;
            groupBox1.TabStop = false;
            groupBox1.Text = "Reservoir Parameters";
            // 
            // btnProcess
            // 
            this.btnProcess.Location = new System.Drawing.Point(119, 230);
            this.btnProcess.Name = "btnProcess";
            this.btnProcess.Size = new System.Drawing.Size(100, 23);
            this.btnProcess.TabIndex = 16;
            this.btnProcess.Text = "Run Process";
            this.btnProcess.UseVisualStyleBackColor = true;
            this.btnProcess.Click += new System.EventHandler(this.btnProcess_Click);
            // 
            // btnDone
            // 
            this.btnDone.Location = new System.Drawing.Point(38, 230);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(75, 23);
            this.btnDone.TabIndex = 2;
            this.btnDone.Text = "Done";
            this.btnDone.UseVisualStyleBackColor = true;
            this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(30, 85);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(83, 13);
            label5.TabIndex = 11;
            label5.Text = "Reservoir Name";
            // 
            // txtResName
            // 
            this.txtResName.Location = new System.Drawing.Point(119, 82);
            this.txtResName.Name = "txtResName";
            this.txtResName.Size = new System.Drawing.Size(100, 20);
            this.txtResName.TabIndex = 3;
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ep.SetIconAlignment(this.btnSave, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.ep.SetIconPadding(this.btnSave, 5);
            this.btnSave.Location = new System.Drawing.Point(119, 199);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(100, 24);
            this.btnSave.TabIndex = 8;
            this.btnSave.Text = "Save Changes";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnImportReservoirs
            // 
            this.btnImportReservoirs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnImportReservoirs.Location = new System.Drawing.Point(6, 19);
            this.btnImportReservoirs.Name = "btnImportReservoirs";
            this.btnImportReservoirs.Size = new System.Drawing.Size(107, 24);
            this.btnImportReservoirs.TabIndex = 0;
            this.btnImportReservoirs.Text = "Import Reservoirs";
            this.btnImportReservoirs.UseVisualStyleBackColor = true;
            this.btnImportReservoirs.Click += new System.EventHandler(this.btnImportReservoirs_Click);
            // 
            // cbAddReservoir
            // 
            this.cbAddReservoir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbAddReservoir.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbAddReservoir.Location = new System.Drawing.Point(119, 19);
            this.cbAddReservoir.Name = "cbAddReservoir";
            this.cbAddReservoir.Size = new System.Drawing.Size(100, 24);
            this.cbAddReservoir.TabIndex = 1;
            this.cbAddReservoir.Text = "Draw Reservoir";
            this.cbAddReservoir.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbAddReservoir.UseVisualStyleBackColor = true;
            this.cbAddReservoir.CheckedChanged += new System.EventHandler(this.cbAddReservoir_CheckedChanged);
            // 
            // lblReservoirID
            // 
            this.lblReservoirID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblReservoirID.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblReservoirID.Location = new System.Drawing.Point(6, 55);
            this.lblReservoirID.Name = "lblReservoirID";
            this.lblReservoirID.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lblReservoirID.Size = new System.Drawing.Size(107, 18);
            this.lblReservoirID.TabIndex = 10;
            this.lblReservoirID.Text = "None Selected";
            // 
            // txtBotElev
            // 
            this.txtBotElev.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBotElev.Location = new System.Drawing.Point(119, 112);
            this.txtBotElev.Name = "txtBotElev";
            this.txtBotElev.Size = new System.Drawing.Size(100, 20);
            this.txtBotElev.TabIndex = 4;
            // 
            // txtArea
            // 
            this.txtArea.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtArea.Location = new System.Drawing.Point(119, 172);
            this.txtArea.Name = "txtArea";
            this.txtArea.ReadOnly = true;
            this.txtArea.Size = new System.Drawing.Size(100, 20);
            this.txtArea.TabIndex = 9;
            // 
            // cbSelectReservoir
            // 
            this.cbSelectReservoir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbSelectReservoir.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbSelectReservoir.Location = new System.Drawing.Point(119, 49);
            this.cbSelectReservoir.Name = "cbSelectReservoir";
            this.cbSelectReservoir.Size = new System.Drawing.Size(100, 24);
            this.cbSelectReservoir.TabIndex = 2;
            this.cbSelectReservoir.Text = "Select Reservoir";
            this.cbSelectReservoir.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbSelectReservoir.UseVisualStyleBackColor = true;
            this.cbSelectReservoir.CheckedChanged += new System.EventHandler(this.cbSelectReservoir_CheckedChanged);
            // 
            // txtConduct
            // 
            this.txtConduct.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtConduct.Location = new System.Drawing.Point(119, 142);
            this.txtConduct.Name = "txtConduct";
            this.txtConduct.Size = new System.Drawing.Size(100, 20);
            this.txtConduct.TabIndex = 6;
            // 
            // cbDeleteFeature
            // 
            this.cbDeleteFeature.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbDeleteFeature.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbDeleteFeature.Location = new System.Drawing.Point(6, 229);
            this.cbDeleteFeature.Name = "cbDeleteFeature";
            this.cbDeleteFeature.Size = new System.Drawing.Size(192, 24);
            this.cbDeleteFeature.TabIndex = 7;
            this.cbDeleteFeature.Text = "Delete Feature";
            this.cbDeleteFeature.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbDeleteFeature.UseVisualStyleBackColor = true;
            this.cbDeleteFeature.CheckedChanged += new System.EventHandler(this.cbDeleteFeature_CheckedChanged);
            // 
            // cbInflowFromReach
            // 
            this.cbInflowFromReach.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbInflowFromReach.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbInflowFromReach.Location = new System.Drawing.Point(6, 19);
            this.cbInflowFromReach.Name = "cbInflowFromReach";
            this.cbInflowFromReach.Size = new System.Drawing.Size(192, 24);
            this.cbInflowFromReach.TabIndex = 0;
            this.cbInflowFromReach.Text = "Inflow From Reach";
            this.cbInflowFromReach.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbInflowFromReach.UseVisualStyleBackColor = true;
            this.cbInflowFromReach.CheckedChanged += new System.EventHandler(this.cbInflowFromReach_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox2.Controls.Add(this.cbEditConnection);
            this.groupBox2.Controls.Add(this.cbOutflowToReach);
            this.groupBox2.Controls.Add(this.cbDeleteFeature);
            this.groupBox2.Controls.Add(this.cbDischargeToReservoir);
            this.groupBox2.Controls.Add(this.cbSeepageFlowsToReach);
            this.groupBox2.Controls.Add(this.cbEmergencyReleaseToReach);
            this.groupBox2.Controls.Add(this.cbIrrigationReleaseToReach);
            this.groupBox2.Controls.Add(this.cbInflowFromReach);
            this.groupBox2.Location = new System.Drawing.Point(243, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(204, 264);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Create Connections";
            // 
            // cbEditConnection
            // 
            this.cbEditConnection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbEditConnection.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbEditConnection.Location = new System.Drawing.Point(6, 199);
            this.cbEditConnection.Name = "cbEditConnection";
            this.cbEditConnection.Size = new System.Drawing.Size(192, 24);
            this.cbEditConnection.TabIndex = 6;
            this.cbEditConnection.Text = "Edit Connection";
            this.cbEditConnection.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbEditConnection.UseVisualStyleBackColor = true;
            this.cbEditConnection.CheckedChanged += new System.EventHandler(this.cbEditConnection_CheckedChanged);
            // 
            // cbOutflowToReach
            // 
            this.cbOutflowToReach.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbOutflowToReach.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbOutflowToReach.Location = new System.Drawing.Point(6, 49);
            this.cbOutflowToReach.Name = "cbOutflowToReach";
            this.cbOutflowToReach.Size = new System.Drawing.Size(192, 24);
            this.cbOutflowToReach.TabIndex = 1;
            this.cbOutflowToReach.Text = "Outflow to Reach";
            this.cbOutflowToReach.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbOutflowToReach.UseVisualStyleBackColor = true;
            this.cbOutflowToReach.CheckedChanged += new System.EventHandler(this.cbOutflowToReach_CheckedChanged);
            // 
            // cbDischargeToReservoir
            // 
            this.cbDischargeToReservoir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbDischargeToReservoir.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbDischargeToReservoir.Location = new System.Drawing.Point(6, 169);
            this.cbDischargeToReservoir.Name = "cbDischargeToReservoir";
            this.cbDischargeToReservoir.Size = new System.Drawing.Size(192, 24);
            this.cbDischargeToReservoir.TabIndex = 5;
            this.cbDischargeToReservoir.Text = "Discharge to Another Reservoir";
            this.cbDischargeToReservoir.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbDischargeToReservoir.UseVisualStyleBackColor = true;
            this.cbDischargeToReservoir.CheckedChanged += new System.EventHandler(this.cbDischargeToReservoir_CheckedChanged);
            // 
            // cbSeepageFlowsToReach
            // 
            this.cbSeepageFlowsToReach.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbSeepageFlowsToReach.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbSeepageFlowsToReach.Location = new System.Drawing.Point(6, 139);
            this.cbSeepageFlowsToReach.Name = "cbSeepageFlowsToReach";
            this.cbSeepageFlowsToReach.Size = new System.Drawing.Size(192, 24);
            this.cbSeepageFlowsToReach.TabIndex = 4;
            this.cbSeepageFlowsToReach.Text = "Seepage Flows to Reach";
            this.cbSeepageFlowsToReach.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbSeepageFlowsToReach.UseVisualStyleBackColor = true;
            this.cbSeepageFlowsToReach.CheckedChanged += new System.EventHandler(this.cbSeepageFlowsToReach_CheckedChanged);
            // 
            // cbEmergencyReleaseToReach
            // 
            this.cbEmergencyReleaseToReach.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbEmergencyReleaseToReach.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbEmergencyReleaseToReach.Location = new System.Drawing.Point(6, 109);
            this.cbEmergencyReleaseToReach.Name = "cbEmergencyReleaseToReach";
            this.cbEmergencyReleaseToReach.Size = new System.Drawing.Size(192, 24);
            this.cbEmergencyReleaseToReach.TabIndex = 3;
            this.cbEmergencyReleaseToReach.Text = "Emergency Release to Reach";
            this.cbEmergencyReleaseToReach.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbEmergencyReleaseToReach.UseVisualStyleBackColor = true;
            this.cbEmergencyReleaseToReach.CheckedChanged += new System.EventHandler(this.cbEmergencyReleaseToReach_CheckedChanged);
            // 
            // cbIrrigationReleaseToReach
            // 
            this.cbIrrigationReleaseToReach.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbIrrigationReleaseToReach.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbIrrigationReleaseToReach.Location = new System.Drawing.Point(6, 79);
            this.cbIrrigationReleaseToReach.Name = "cbIrrigationReleaseToReach";
            this.cbIrrigationReleaseToReach.Size = new System.Drawing.Size(192, 24);
            this.cbIrrigationReleaseToReach.TabIndex = 2;
            this.cbIrrigationReleaseToReach.Text = "Irrigation Release to Reach";
            this.cbIrrigationReleaseToReach.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbIrrigationReleaseToReach.UseVisualStyleBackColor = true;
            this.cbIrrigationReleaseToReach.CheckedChanged += new System.EventHandler(this.cbIrrigationReleases_CheckedChanged);
            // 
            // ep
            // 
            this.ep.ContainerControl = this;
            // 
            // frmReservoirParameters
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(459, 288);
            this.ControlBox = false;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(groupBox1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmReservoirParameters";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Reservoir Parameters";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmReservoirParameters_FormClosing);
            this.Load += new System.EventHandler(this.frmReservoirParameters_Load);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ep)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblReservoirID;
        private System.Windows.Forms.TextBox txtBotElev;
        private System.Windows.Forms.TextBox txtConduct;
        private System.Windows.Forms.CheckBox cbSelectReservoir;
        private System.Windows.Forms.TextBox txtArea;
        private System.Windows.Forms.CheckBox cbInflowFromReach;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox cbIrrigationReleaseToReach;
        private System.Windows.Forms.CheckBox cbSeepageFlowsToReach;
        private System.Windows.Forms.CheckBox cbEmergencyReleaseToReach;
        private System.Windows.Forms.CheckBox cbDischargeToReservoir;
        private System.Windows.Forms.CheckBox cbAddReservoir;
        private System.Windows.Forms.Button btnImportReservoirs;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.ErrorProvider ep;
        private System.Windows.Forms.CheckBox cbOutflowToReach;
        private System.Windows.Forms.CheckBox cbEditConnection;
        private System.Windows.Forms.CheckBox cbDeleteFeature;
        private System.Windows.Forms.TextBox txtResName;
        private System.Windows.Forms.Button btnDone;
        private System.Windows.Forms.Button btnProcess;
    }
}
