namespace WashGUI_ArcMap10.Forms
{
    partial class frmBoundary_TransValues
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lbl_1_1 = new System.Windows.Forms.Label();
            this.lbl_1_2 = new System.Windows.Forms.Label();
            this.lbl_1_3 = new System.Windows.Forms.Label();
            this.lbl_1_4 = new System.Windows.Forms.Label();
            this.lbl_1_5 = new System.Windows.Forms.Label();
            this.lbl_1_6 = new System.Windows.Forms.Label();
            this.lbl_1_7 = new System.Windows.Forms.Label();
            this.lbl_1_8 = new System.Windows.Forms.Label();
            this.gb_1 = new System.Windows.Forms.GroupBox();
            this.txt_1_8 = new System.Windows.Forms.TextBox();
            this.txt_1_7 = new System.Windows.Forms.TextBox();
            this.txt_1_6 = new System.Windows.Forms.TextBox();
            this.txt_1_5 = new System.Windows.Forms.TextBox();
            this.txt_1_4 = new System.Windows.Forms.TextBox();
            this.txt_1_3 = new System.Windows.Forms.TextBox();
            this.txt_1_2 = new System.Windows.Forms.TextBox();
            this.txt_1_1 = new System.Windows.Forms.TextBox();
            this.lbl_2_5 = new System.Windows.Forms.Label();
            this.lbl_2_4 = new System.Windows.Forms.Label();
            this.lbl_2_6 = new System.Windows.Forms.Label();
            this.lbl_2_3 = new System.Windows.Forms.Label();
            this.lbl_2_7 = new System.Windows.Forms.Label();
            this.lbl_2_2 = new System.Windows.Forms.Label();
            this.lbl_2_8 = new System.Windows.Forms.Label();
            this.lbl_2_1 = new System.Windows.Forms.Label();
            this.gb_2 = new System.Windows.Forms.GroupBox();
            this.txt_2_8 = new System.Windows.Forms.TextBox();
            this.txt_2_7 = new System.Windows.Forms.TextBox();
            this.txt_2_6 = new System.Windows.Forms.TextBox();
            this.txt_2_5 = new System.Windows.Forms.TextBox();
            this.txt_2_4 = new System.Windows.Forms.TextBox();
            this.txt_2_3 = new System.Windows.Forms.TextBox();
            this.txt_2_2 = new System.Windows.Forms.TextBox();
            this.txt_2_1 = new System.Windows.Forms.TextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.gb_1.SuspendLayout();
            this.gb_2.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbl_1_1
            // 
            this.lbl_1_1.AutoSize = true;
            this.lbl_1_1.Location = new System.Drawing.Point(112, 22);
            this.lbl_1_1.Name = "lbl_1_1";
            this.lbl_1_1.Size = new System.Drawing.Size(50, 13);
            this.lbl_1_1.TabIndex = 0;
            this.lbl_1_1.Text = "Ammonia";
            // 
            // lbl_1_2
            // 
            this.lbl_1_2.AutoSize = true;
            this.lbl_1_2.Location = new System.Drawing.Point(112, 48);
            this.lbl_1_2.Name = "lbl_1_2";
            this.lbl_1_2.Size = new System.Drawing.Size(38, 13);
            this.lbl_1_2.TabIndex = 2;
            this.lbl_1_2.Text = "Nitrate";
            // 
            // lbl_1_3
            // 
            this.lbl_1_3.AutoSize = true;
            this.lbl_1_3.Location = new System.Drawing.Point(112, 74);
            this.lbl_1_3.Name = "lbl_1_3";
            this.lbl_1_3.Size = new System.Drawing.Size(83, 13);
            this.lbl_1_3.TabIndex = 4;
            this.lbl_1_3.Text = "Orthophosphate";
            // 
            // lbl_1_4
            // 
            this.lbl_1_4.AutoSize = true;
            this.lbl_1_4.Location = new System.Drawing.Point(112, 100);
            this.lbl_1_4.Name = "lbl_1_4";
            this.lbl_1_4.Size = new System.Drawing.Size(92, 13);
            this.lbl_1_4.TabIndex = 6;
            this.lbl_1_4.Text = "Dissolved Oxygen";
            // 
            // lbl_1_5
            // 
            this.lbl_1_5.AutoSize = true;
            this.lbl_1_5.Location = new System.Drawing.Point(112, 126);
            this.lbl_1_5.Name = "lbl_1_5";
            this.lbl_1_5.Size = new System.Drawing.Size(140, 13);
            this.lbl_1_5.TabIndex = 8;
            this.lbl_1_5.Text = "Phytoplankton Carbon Mass";
            // 
            // lbl_1_6
            // 
            this.lbl_1_6.AutoSize = true;
            this.lbl_1_6.Location = new System.Drawing.Point(112, 152);
            this.lbl_1_6.Name = "lbl_1_6";
            this.lbl_1_6.Size = new System.Drawing.Size(37, 13);
            this.lbl_1_6.TabIndex = 10;
            this.lbl_1_6.Text = "CBOD";
            // 
            // lbl_1_7
            // 
            this.lbl_1_7.AutoSize = true;
            this.lbl_1_7.Location = new System.Drawing.Point(112, 178);
            this.lbl_1_7.Name = "lbl_1_7";
            this.lbl_1_7.Size = new System.Drawing.Size(87, 13);
            this.lbl_1_7.TabIndex = 12;
            this.lbl_1_7.Text = "Organic Nitrogen";
            // 
            // lbl_1_8
            // 
            this.lbl_1_8.AutoSize = true;
            this.lbl_1_8.Location = new System.Drawing.Point(112, 204);
            this.lbl_1_8.Name = "lbl_1_8";
            this.lbl_1_8.Size = new System.Drawing.Size(103, 13);
            this.lbl_1_8.TabIndex = 14;
            this.lbl_1_8.Text = "Organic Phosphorus";
            // 
            // gb_1
            // 
            this.gb_1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.gb_1.Controls.Add(this.txt_1_8);
            this.gb_1.Controls.Add(this.txt_1_7);
            this.gb_1.Controls.Add(this.txt_1_6);
            this.gb_1.Controls.Add(this.txt_1_5);
            this.gb_1.Controls.Add(this.txt_1_4);
            this.gb_1.Controls.Add(this.txt_1_3);
            this.gb_1.Controls.Add(this.txt_1_2);
            this.gb_1.Controls.Add(this.txt_1_1);
            this.gb_1.Controls.Add(this.lbl_1_1);
            this.gb_1.Controls.Add(this.lbl_1_8);
            this.gb_1.Controls.Add(this.lbl_1_2);
            this.gb_1.Controls.Add(this.lbl_1_7);
            this.gb_1.Controls.Add(this.lbl_1_3);
            this.gb_1.Controls.Add(this.lbl_1_6);
            this.gb_1.Controls.Add(this.lbl_1_4);
            this.gb_1.Controls.Add(this.lbl_1_5);
            this.gb_1.Location = new System.Drawing.Point(12, 12);
            this.gb_1.Name = "gb_1";
            this.gb_1.Size = new System.Drawing.Size(260, 234);
            this.gb_1.TabIndex = 16;
            this.gb_1.TabStop = false;
            this.gb_1.Text = "Upper Layer";
            // 
            // txt_1_8
            // 
            this.txt_1_8.Location = new System.Drawing.Point(6, 201);
            this.txt_1_8.Name = "txt_1_8";
            this.txt_1_8.Size = new System.Drawing.Size(100, 20);
            this.txt_1_8.TabIndex = 22;
            // 
            // txt_1_7
            // 
            this.txt_1_7.Location = new System.Drawing.Point(6, 175);
            this.txt_1_7.Name = "txt_1_7";
            this.txt_1_7.Size = new System.Drawing.Size(100, 20);
            this.txt_1_7.TabIndex = 21;
            // 
            // txt_1_6
            // 
            this.txt_1_6.Location = new System.Drawing.Point(6, 149);
            this.txt_1_6.Name = "txt_1_6";
            this.txt_1_6.Size = new System.Drawing.Size(100, 20);
            this.txt_1_6.TabIndex = 20;
            // 
            // txt_1_5
            // 
            this.txt_1_5.Location = new System.Drawing.Point(6, 123);
            this.txt_1_5.Name = "txt_1_5";
            this.txt_1_5.Size = new System.Drawing.Size(100, 20);
            this.txt_1_5.TabIndex = 19;
            // 
            // txt_1_4
            // 
            this.txt_1_4.Location = new System.Drawing.Point(6, 97);
            this.txt_1_4.Name = "txt_1_4";
            this.txt_1_4.Size = new System.Drawing.Size(100, 20);
            this.txt_1_4.TabIndex = 18;
            // 
            // txt_1_3
            // 
            this.txt_1_3.Location = new System.Drawing.Point(6, 71);
            this.txt_1_3.Name = "txt_1_3";
            this.txt_1_3.Size = new System.Drawing.Size(100, 20);
            this.txt_1_3.TabIndex = 17;
            // 
            // txt_1_2
            // 
            this.txt_1_2.Location = new System.Drawing.Point(6, 45);
            this.txt_1_2.Name = "txt_1_2";
            this.txt_1_2.Size = new System.Drawing.Size(100, 20);
            this.txt_1_2.TabIndex = 16;
            // 
            // txt_1_1
            // 
            this.txt_1_1.Location = new System.Drawing.Point(6, 19);
            this.txt_1_1.Name = "txt_1_1";
            this.txt_1_1.Size = new System.Drawing.Size(100, 20);
            this.txt_1_1.TabIndex = 15;
            // 
            // lbl_2_5
            // 
            this.lbl_2_5.AutoSize = true;
            this.lbl_2_5.Location = new System.Drawing.Point(112, 126);
            this.lbl_2_5.Name = "lbl_2_5";
            this.lbl_2_5.Size = new System.Drawing.Size(140, 13);
            this.lbl_2_5.TabIndex = 8;
            this.lbl_2_5.Text = "Phytoplankton Carbon Mass";
            // 
            // lbl_2_4
            // 
            this.lbl_2_4.AutoSize = true;
            this.lbl_2_4.Location = new System.Drawing.Point(112, 100);
            this.lbl_2_4.Name = "lbl_2_4";
            this.lbl_2_4.Size = new System.Drawing.Size(92, 13);
            this.lbl_2_4.TabIndex = 6;
            this.lbl_2_4.Text = "Dissolved Oxygen";
            // 
            // lbl_2_6
            // 
            this.lbl_2_6.AutoSize = true;
            this.lbl_2_6.Location = new System.Drawing.Point(112, 152);
            this.lbl_2_6.Name = "lbl_2_6";
            this.lbl_2_6.Size = new System.Drawing.Size(37, 13);
            this.lbl_2_6.TabIndex = 10;
            this.lbl_2_6.Text = "CBOD";
            // 
            // lbl_2_3
            // 
            this.lbl_2_3.AutoSize = true;
            this.lbl_2_3.Location = new System.Drawing.Point(112, 74);
            this.lbl_2_3.Name = "lbl_2_3";
            this.lbl_2_3.Size = new System.Drawing.Size(83, 13);
            this.lbl_2_3.TabIndex = 4;
            this.lbl_2_3.Text = "Orthophosphate";
            // 
            // lbl_2_7
            // 
            this.lbl_2_7.AutoSize = true;
            this.lbl_2_7.Location = new System.Drawing.Point(112, 178);
            this.lbl_2_7.Name = "lbl_2_7";
            this.lbl_2_7.Size = new System.Drawing.Size(87, 13);
            this.lbl_2_7.TabIndex = 12;
            this.lbl_2_7.Text = "Organic Nitrogen";
            // 
            // lbl_2_2
            // 
            this.lbl_2_2.AutoSize = true;
            this.lbl_2_2.Location = new System.Drawing.Point(112, 48);
            this.lbl_2_2.Name = "lbl_2_2";
            this.lbl_2_2.Size = new System.Drawing.Size(38, 13);
            this.lbl_2_2.TabIndex = 2;
            this.lbl_2_2.Text = "Nitrate";
            // 
            // lbl_2_8
            // 
            this.lbl_2_8.AutoSize = true;
            this.lbl_2_8.Location = new System.Drawing.Point(112, 204);
            this.lbl_2_8.Name = "lbl_2_8";
            this.lbl_2_8.Size = new System.Drawing.Size(103, 13);
            this.lbl_2_8.TabIndex = 14;
            this.lbl_2_8.Text = "Organic Phosphorus";
            // 
            // lbl_2_1
            // 
            this.lbl_2_1.AutoSize = true;
            this.lbl_2_1.Location = new System.Drawing.Point(112, 22);
            this.lbl_2_1.Name = "lbl_2_1";
            this.lbl_2_1.Size = new System.Drawing.Size(50, 13);
            this.lbl_2_1.TabIndex = 0;
            this.lbl_2_1.Text = "Ammonia";
            // 
            // gb_2
            // 
            this.gb_2.Controls.Add(this.txt_2_8);
            this.gb_2.Controls.Add(this.txt_2_7);
            this.gb_2.Controls.Add(this.txt_2_6);
            this.gb_2.Controls.Add(this.txt_2_5);
            this.gb_2.Controls.Add(this.txt_2_4);
            this.gb_2.Controls.Add(this.txt_2_3);
            this.gb_2.Controls.Add(this.txt_2_2);
            this.gb_2.Controls.Add(this.txt_2_1);
            this.gb_2.Controls.Add(this.lbl_2_1);
            this.gb_2.Controls.Add(this.lbl_2_8);
            this.gb_2.Controls.Add(this.lbl_2_2);
            this.gb_2.Controls.Add(this.lbl_2_7);
            this.gb_2.Controls.Add(this.lbl_2_3);
            this.gb_2.Controls.Add(this.lbl_2_6);
            this.gb_2.Controls.Add(this.lbl_2_4);
            this.gb_2.Controls.Add(this.lbl_2_5);
            this.gb_2.Location = new System.Drawing.Point(278, 12);
            this.gb_2.Name = "gb_2";
            this.gb_2.Size = new System.Drawing.Size(260, 234);
            this.gb_2.TabIndex = 17;
            this.gb_2.TabStop = false;
            this.gb_2.Text = "Lower Layer";
            // 
            // txt_2_8
            // 
            this.txt_2_8.Location = new System.Drawing.Point(6, 201);
            this.txt_2_8.Name = "txt_2_8";
            this.txt_2_8.Size = new System.Drawing.Size(100, 20);
            this.txt_2_8.TabIndex = 23;
            // 
            // txt_2_7
            // 
            this.txt_2_7.Location = new System.Drawing.Point(6, 175);
            this.txt_2_7.Name = "txt_2_7";
            this.txt_2_7.Size = new System.Drawing.Size(100, 20);
            this.txt_2_7.TabIndex = 22;
            // 
            // txt_2_6
            // 
            this.txt_2_6.Location = new System.Drawing.Point(6, 149);
            this.txt_2_6.Name = "txt_2_6";
            this.txt_2_6.Size = new System.Drawing.Size(100, 20);
            this.txt_2_6.TabIndex = 21;
            // 
            // txt_2_5
            // 
            this.txt_2_5.Location = new System.Drawing.Point(6, 123);
            this.txt_2_5.Name = "txt_2_5";
            this.txt_2_5.Size = new System.Drawing.Size(100, 20);
            this.txt_2_5.TabIndex = 20;
            // 
            // txt_2_4
            // 
            this.txt_2_4.Location = new System.Drawing.Point(6, 97);
            this.txt_2_4.Name = "txt_2_4";
            this.txt_2_4.Size = new System.Drawing.Size(100, 20);
            this.txt_2_4.TabIndex = 19;
            // 
            // txt_2_3
            // 
            this.txt_2_3.Location = new System.Drawing.Point(6, 71);
            this.txt_2_3.Name = "txt_2_3";
            this.txt_2_3.Size = new System.Drawing.Size(100, 20);
            this.txt_2_3.TabIndex = 18;
            // 
            // txt_2_2
            // 
            this.txt_2_2.Location = new System.Drawing.Point(6, 45);
            this.txt_2_2.Name = "txt_2_2";
            this.txt_2_2.Size = new System.Drawing.Size(100, 20);
            this.txt_2_2.TabIndex = 17;
            // 
            // txt_2_1
            // 
            this.txt_2_1.Location = new System.Drawing.Point(6, 19);
            this.txt_2_1.Name = "txt_2_1";
            this.txt_2_1.Size = new System.Drawing.Size(100, 20);
            this.txt_2_1.TabIndex = 16;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(12, 252);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 18;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(93, 252);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 19;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // frmBoundary_TransValues
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(551, 287);
            this.ControlBox = false;
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.gb_2);
            this.Controls.Add(this.gb_1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBoundary_TransValues";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Advanced Transport Options for Mulitple Layers";
            this.gb_1.ResumeLayout(false);
            this.gb_1.PerformLayout();
            this.gb_2.ResumeLayout(false);
            this.gb_2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lbl_1_1;
        private System.Windows.Forms.Label lbl_1_2;
        private System.Windows.Forms.Label lbl_1_3;
        private System.Windows.Forms.Label lbl_1_4;
        private System.Windows.Forms.Label lbl_1_5;
        private System.Windows.Forms.Label lbl_1_6;
        private System.Windows.Forms.Label lbl_1_7;
        private System.Windows.Forms.Label lbl_1_8;
        private System.Windows.Forms.GroupBox gb_1;
        private System.Windows.Forms.Label lbl_2_5;
        private System.Windows.Forms.Label lbl_2_4;
        private System.Windows.Forms.Label lbl_2_6;
        private System.Windows.Forms.Label lbl_2_3;
        private System.Windows.Forms.Label lbl_2_7;
        private System.Windows.Forms.Label lbl_2_2;
        private System.Windows.Forms.Label lbl_2_8;
        private System.Windows.Forms.Label lbl_2_1;
        private System.Windows.Forms.GroupBox gb_2;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.TextBox txt_1_7;
        private System.Windows.Forms.TextBox txt_1_6;
        private System.Windows.Forms.TextBox txt_1_5;
        private System.Windows.Forms.TextBox txt_1_4;
        private System.Windows.Forms.TextBox txt_1_3;
        private System.Windows.Forms.TextBox txt_1_2;
        private System.Windows.Forms.TextBox txt_1_1;
        private System.Windows.Forms.TextBox txt_1_8;
        private System.Windows.Forms.TextBox txt_2_4;
        private System.Windows.Forms.TextBox txt_2_3;
        private System.Windows.Forms.TextBox txt_2_2;
        private System.Windows.Forms.TextBox txt_2_1;
        private System.Windows.Forms.TextBox txt_2_8;
        private System.Windows.Forms.TextBox txt_2_7;
        private System.Windows.Forms.TextBox txt_2_6;
        private System.Windows.Forms.TextBox txt_2_5;
    }
}
