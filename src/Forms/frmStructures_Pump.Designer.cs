namespace WashGUI_ArcMap10.Forms
{
    partial class frmStructures_Pump
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cmdSwap = new System.Windows.Forms.Button();
            this.txtUpstream = new System.Windows.Forms.TextBox();
            this.txtDownStream = new System.Windows.Forms.TextBox();
            this.txtName = new System.Windows.Forms.TextBox();
            this.cmdSetUpDown = new System.Windows.Forms.Button();
            this.cmdSetUpUp = new System.Windows.Forms.Button();
            this.chkUpstream = new System.Windows.Forms.CheckBox();
            this.txtUpstreamCFS = new System.Windows.Forms.TextBox();
            this.lblUpstreamUnits = new System.Windows.Forms.Label();
            this.lblDownstreamUnits = new System.Windows.Forms.Label();
            this.txtDownstreamCFS = new System.Windows.Forms.TextBox();
            this.chkDownstream = new System.Windows.Forms.CheckBox();
            this.cmdSetDownDown = new System.Windows.Forms.Button();
            this.cmdSetDownUp = new System.Windows.Forms.Button();
            this.cmdSave = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.ep1 = new System.Windows.Forms.ErrorProvider(this.components);
            System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lblFormName = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label8 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label6 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.ep1)).BeginInit();
            this.SuspendLayout();
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label4.Location = new System.Drawing.Point(25, 79);
            label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(141, 17);
            label4.TabIndex = 14;
            label4.Text = "Upstream Segment #";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label3.Location = new System.Drawing.Point(25, 107);
            label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(158, 17);
            label3.TabIndex = 15;
            label3.Text = "Downstream Segment #";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label2.Location = new System.Drawing.Point(25, 52);
            label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(45, 17);
            label2.TabIndex = 13;
            label2.Text = "Name";
            // 
            // lblFormName
            // 
            lblFormName.AutoSize = true;
            lblFormName.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblFormName.Location = new System.Drawing.Point(16, 11);
            lblFormName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblFormName.Name = "lblFormName";
            lblFormName.Size = new System.Drawing.Size(216, 31);
            lblFormName.TabIndex = 12;
            lblFormName.Text = "Pump Structure";
            // 
            // label8
            // 
            label8.Location = new System.Drawing.Point(60, 349);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(311, 39);
            label8.TabIndex = 21;
            label8.Text = "Pump  downstream when upstream segment is ABOVE elevation criteria and downstream segment is BELOW elevation criteria";
            // 
            // label6
            // 
            label6.Location = new System.Drawing.Point(57, 176);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(314, 39);
            label6.TabIndex = 19;
            label6.Text = "Pump  upstream when upstream segment is BELOW elevation criteria and downstream segment is ABOVE elevation criteria";
            // 
            // cmdSwap
            // 
            this.cmdSwap.Location = new System.Drawing.Point(318, 77);
            this.cmdSwap.Name = "cmdSwap";
            this.cmdSwap.Size = new System.Drawing.Size(53, 48);
            this.cmdSwap.TabIndex = 1;
            this.cmdSwap.Text = "Swap";
            this.cmdSwap.UseVisualStyleBackColor = true;
            this.cmdSwap.Click += new System.EventHandler(this.cmdSwap_Click);
            // 
            // txtUpstream
            // 
            this.txtUpstream.Location = new System.Drawing.Point(203, 77);
            this.txtUpstream.Margin = new System.Windows.Forms.Padding(4);
            this.txtUpstream.Name = "txtUpstream";
            this.txtUpstream.ReadOnly = true;
            this.txtUpstream.Size = new System.Drawing.Size(108, 20);
            this.txtUpstream.TabIndex = 16;
            // 
            // txtDownStream
            // 
            this.txtDownStream.Location = new System.Drawing.Point(203, 105);
            this.txtDownStream.Margin = new System.Windows.Forms.Padding(4);
            this.txtDownStream.Name = "txtDownStream";
            this.txtDownStream.ReadOnly = true;
            this.txtDownStream.Size = new System.Drawing.Size(108, 20);
            this.txtDownStream.TabIndex = 17;
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(203, 49);
            this.txtName.Margin = new System.Windows.Forms.Padding(4);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(108, 20);
            this.txtName.TabIndex = 0;
            this.txtName.Validating += new System.ComponentModel.CancelEventHandler(this.txtName_Validating);
            // 
            // cmdSetUpDown
            // 
            this.cmdSetUpDown.Enabled = false;
            this.cmdSetUpDown.Location = new System.Drawing.Point(44, 253);
            this.cmdSetUpDown.Name = "cmdSetUpDown";
            this.cmdSetUpDown.Size = new System.Drawing.Size(305, 32);
            this.cmdSetUpDown.TabIndex = 5;
            this.cmdSetUpDown.Text = "Set downstream elevation criteria";
            this.cmdSetUpDown.UseVisualStyleBackColor = true;
            this.cmdSetUpDown.Click += new System.EventHandler(this.cmdSetUpDown_Click);
            // 
            // cmdSetUpUp
            // 
            this.cmdSetUpUp.Enabled = false;
            this.cmdSetUpUp.Location = new System.Drawing.Point(43, 218);
            this.cmdSetUpUp.Name = "cmdSetUpUp";
            this.cmdSetUpUp.Size = new System.Drawing.Size(307, 29);
            this.cmdSetUpUp.TabIndex = 4;
            this.cmdSetUpUp.Text = "Set upstream elevation criteria";
            this.cmdSetUpUp.UseVisualStyleBackColor = true;
            this.cmdSetUpUp.Click += new System.EventHandler(this.cmdSetUpUp_Click);
            // 
            // chkUpstream
            // 
            this.chkUpstream.AutoSize = true;
            this.chkUpstream.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkUpstream.Location = new System.Drawing.Point(76, 148);
            this.chkUpstream.Name = "chkUpstream";
            this.chkUpstream.Size = new System.Drawing.Size(156, 17);
            this.chkUpstream.TabIndex = 2;
            this.chkUpstream.Text = "Upstream pumping rate";
            this.chkUpstream.UseVisualStyleBackColor = true;
            this.chkUpstream.CheckedChanged += new System.EventHandler(this.chkUpstream_CheckedChanged);
            // 
            // txtUpstreamCFS
            // 
            this.txtUpstreamCFS.Location = new System.Drawing.Point(255, 146);
            this.txtUpstreamCFS.Name = "txtUpstreamCFS";
            this.txtUpstreamCFS.ReadOnly = true;
            this.txtUpstreamCFS.Size = new System.Drawing.Size(46, 20);
            this.txtUpstreamCFS.TabIndex = 3;
            this.txtUpstreamCFS.Validating += new System.ComponentModel.CancelEventHandler(this.txtUpstreamCFS_Validating);
            // 
            // lblUpstreamUnits
            // 
            this.lblUpstreamUnits.AutoSize = true;
            this.lblUpstreamUnits.Location = new System.Drawing.Point(307, 150);
            this.lblUpstreamUnits.Name = "lblUpstreamUnits";
            this.lblUpstreamUnits.Size = new System.Drawing.Size(21, 13);
            this.lblUpstreamUnits.TabIndex = 18;
            this.lblUpstreamUnits.Text = "cfs";
            // 
            // lblDownstreamUnits
            // 
            this.lblDownstreamUnits.AutoSize = true;
            this.lblDownstreamUnits.Location = new System.Drawing.Point(308, 317);
            this.lblDownstreamUnits.Name = "lblDownstreamUnits";
            this.lblDownstreamUnits.Size = new System.Drawing.Size(21, 13);
            this.lblDownstreamUnits.TabIndex = 20;
            this.lblDownstreamUnits.Text = "cfs";
            // 
            // txtDownstreamCFS
            // 
            this.txtDownstreamCFS.Location = new System.Drawing.Point(255, 313);
            this.txtDownstreamCFS.Name = "txtDownstreamCFS";
            this.txtDownstreamCFS.ReadOnly = true;
            this.txtDownstreamCFS.Size = new System.Drawing.Size(47, 20);
            this.txtDownstreamCFS.TabIndex = 7;
            this.txtDownstreamCFS.Validating += new System.ComponentModel.CancelEventHandler(this.txtDownstreamCFS_Validating);
            // 
            // chkDownstream
            // 
            this.chkDownstream.AutoSize = true;
            this.chkDownstream.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkDownstream.Location = new System.Drawing.Point(77, 315);
            this.chkDownstream.Name = "chkDownstream";
            this.chkDownstream.Size = new System.Drawing.Size(172, 17);
            this.chkDownstream.TabIndex = 6;
            this.chkDownstream.Text = "Downstream pumping rate";
            this.chkDownstream.UseVisualStyleBackColor = true;
            this.chkDownstream.CheckedChanged += new System.EventHandler(this.chkDownstream_CheckedChanged);
            // 
            // cmdSetDownDown
            // 
            this.cmdSetDownDown.Enabled = false;
            this.cmdSetDownDown.Location = new System.Drawing.Point(28, 426);
            this.cmdSetDownDown.Name = "cmdSetDownDown";
            this.cmdSetDownDown.Size = new System.Drawing.Size(343, 32);
            this.cmdSetDownDown.TabIndex = 9;
            this.cmdSetDownDown.Text = "Set downstream elevation criteria";
            this.cmdSetDownDown.UseVisualStyleBackColor = true;
            this.cmdSetDownDown.Click += new System.EventHandler(this.cmdSetDownDown_Click);
            // 
            // cmdSetDownUp
            // 
            this.cmdSetDownUp.Enabled = false;
            this.cmdSetDownUp.Location = new System.Drawing.Point(28, 391);
            this.cmdSetDownUp.Name = "cmdSetDownUp";
            this.cmdSetDownUp.Size = new System.Drawing.Size(343, 29);
            this.cmdSetDownUp.TabIndex = 8;
            this.cmdSetDownUp.Text = "Set upstream elevation criteria";
            this.cmdSetDownUp.UseVisualStyleBackColor = true;
            this.cmdSetDownUp.Click += new System.EventHandler(this.cmdSetDownUp_Click);
            // 
            // cmdSave
            // 
            this.cmdSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdSave.Location = new System.Drawing.Point(46, 482);
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.Size = new System.Drawing.Size(66, 28);
            this.cmdSave.TabIndex = 10;
            this.cmdSave.Text = "Save";
            this.cmdSave.UseVisualStyleBackColor = true;
            this.cmdSave.Click += new System.EventHandler(this.cmdSave_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(287, 482);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(66, 28);
            this.cmdCancel.TabIndex = 11;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // ep1
            // 
            this.ep1.ContainerControl = this;
            // 
            // frmStructures_Pump
            // 
            this.AcceptButton = this.cmdSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(396, 516);
            this.ControlBox = false;
            this.Controls.Add(label6);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdSave);
            this.Controls.Add(this.lblDownstreamUnits);
            this.Controls.Add(this.txtDownstreamCFS);
            this.Controls.Add(this.chkDownstream);
            this.Controls.Add(this.cmdSetDownDown);
            this.Controls.Add(this.cmdSetDownUp);
            this.Controls.Add(label8);
            this.Controls.Add(this.lblUpstreamUnits);
            this.Controls.Add(this.txtUpstreamCFS);
            this.Controls.Add(this.chkUpstream);
            this.Controls.Add(this.cmdSetUpDown);
            this.Controls.Add(this.cmdSetUpUp);
            this.Controls.Add(this.cmdSwap);
            this.Controls.Add(label4);
            this.Controls.Add(label3);
            this.Controls.Add(label2);
            this.Controls.Add(this.txtUpstream);
            this.Controls.Add(this.txtDownStream);
            this.Controls.Add(this.txtName);
            this.Controls.Add(lblFormName);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmStructures_Pump";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Pump";
            ((System.ComponentModel.ISupportInitialize)(this.ep1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button cmdSwap;
        private System.Windows.Forms.TextBox txtUpstream;
        private System.Windows.Forms.TextBox txtDownStream;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Button cmdSetUpDown;
        private System.Windows.Forms.Button cmdSetUpUp;
        private System.Windows.Forms.CheckBox chkUpstream;
        private System.Windows.Forms.TextBox txtUpstreamCFS;
        private System.Windows.Forms.Label lblUpstreamUnits;
        private System.Windows.Forms.Label lblDownstreamUnits;
        private System.Windows.Forms.TextBox txtDownstreamCFS;
        private System.Windows.Forms.CheckBox chkDownstream;
        private System.Windows.Forms.Button cmdSetDownDown;
        private System.Windows.Forms.Button cmdSetDownUp;
        private System.Windows.Forms.Button cmdSave;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.ErrorProvider ep1;
    }
}
