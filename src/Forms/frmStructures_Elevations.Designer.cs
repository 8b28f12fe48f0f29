namespace WashGUI_ArcMap10.Forms
{
	partial class frmStructures_Elevations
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
			this.lblTitle = new System.Windows.Forms.Label();
			this.chkConstant = new System.Windows.Forms.CheckBox();
			this.txtConstant = new System.Windows.Forms.TextBox();
			System.Windows.Forms.Label lblMonthly = new System.Windows.Forms.Label();
			System.Windows.Forms.Label lblJan = new System.Windows.Forms.Label();
			this.txtJan = new System.Windows.Forms.TextBox();
			System.Windows.Forms.Label lblFeb = new System.Windows.Forms.Label();
			this.txtFeb = new System.Windows.Forms.TextBox();
			System.Windows.Forms.Label lblMar = new System.Windows.Forms.Label();
			this.txtMar = new System.Windows.Forms.TextBox();
			System.Windows.Forms.Label lblApr = new System.Windows.Forms.Label();
			this.txtApr = new System.Windows.Forms.TextBox();
			System.Windows.Forms.Label lblMay = new System.Windows.Forms.Label();
			this.txtMay = new System.Windows.Forms.TextBox();
			System.Windows.Forms.Label lblJun = new System.Windows.Forms.Label();
			this.txtJun = new System.Windows.Forms.TextBox();
			System.Windows.Forms.Label lblJul = new System.Windows.Forms.Label();
			this.txtJul = new System.Windows.Forms.TextBox();
			System.Windows.Forms.Label lblAug = new System.Windows.Forms.Label();
			this.txtAug = new System.Windows.Forms.TextBox();
			System.Windows.Forms.Label lblSep = new System.Windows.Forms.Label();
			this.txtSep = new System.Windows.Forms.TextBox();
			System.Windows.Forms.Label lblOct = new System.Windows.Forms.Label();
			this.txtOct = new System.Windows.Forms.TextBox();
			System.Windows.Forms.Label lblNov = new System.Windows.Forms.Label();
			this.txtNov = new System.Windows.Forms.TextBox();
			System.Windows.Forms.Label lblDec = new System.Windows.Forms.Label();
			this.txtDec = new System.Windows.Forms.TextBox();
			this.cmdSave = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.ep1 = new System.Windows.Forms.ErrorProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this.ep1)).BeginInit();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblTitle.Location = new System.Drawing.Point(12, 9);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(296, 20);
			this.lblTitle.TabIndex = 0;
			this.lblTitle.Text = "Elevation Criteria";
			// 
			// chkConstant
			// 
			this.chkConstant.AutoSize = true;
			this.chkConstant.Location = new System.Drawing.Point(15, 38);
			this.chkConstant.Name = "chkConstant";
			this.chkConstant.Size = new System.Drawing.Size(159, 17);
			this.chkConstant.TabIndex = 1;
			this.chkConstant.Text = "Constant elevation criteria";
			this.chkConstant.UseVisualStyleBackColor = true;
			this.chkConstant.CheckedChanged += new System.EventHandler(this.chkConstant_CheckedChanged);
			// 
			// txtConstant
			// 
			this.txtConstant.Location = new System.Drawing.Point(208, 36);
			this.txtConstant.Name = "txtConstant";
			this.txtConstant.Size = new System.Drawing.Size(80, 20);
			this.txtConstant.TabIndex = 2;
			// 
			// lblMonthly
			// 
			lblMonthly.AutoSize = true;
			lblMonthly.Location = new System.Drawing.Point(12, 70);
			lblMonthly.Name = "lblMonthly";
			lblMonthly.Size = new System.Drawing.Size(150, 13);
			lblMonthly.TabIndex = 3;
			lblMonthly.Text = "Elevation criteria for each month";
			// 
			// lblJan
			// 
			lblJan.AutoSize = true;
			lblJan.Location = new System.Drawing.Point(15, 97);
			lblJan.Name = "lblJan";
			lblJan.Size = new System.Drawing.Size(27, 13);
			lblJan.TabIndex = 4;
			lblJan.Text = "Jan";
			// 
			// txtJan
			// 
			this.txtJan.Location = new System.Drawing.Point(58, 94);
			this.txtJan.Name = "txtJan";
			this.txtJan.Size = new System.Drawing.Size(80, 20);
			this.txtJan.TabIndex = 5;
			// 
			// lblFeb
			// 
			lblFeb.AutoSize = true;
			lblFeb.Location = new System.Drawing.Point(15, 123);
			lblFeb.Name = "lblFeb";
			lblFeb.Size = new System.Drawing.Size(27, 13);
			lblFeb.TabIndex = 6;
			lblFeb.Text = "Feb";
			// 
			// txtFeb
			// 
			this.txtFeb.Location = new System.Drawing.Point(58, 120);
			this.txtFeb.Name = "txtFeb";
			this.txtFeb.Size = new System.Drawing.Size(80, 20);
			this.txtFeb.TabIndex = 7;
			// 
			// lblMar
			// 
			lblMar.AutoSize = true;
			lblMar.Location = new System.Drawing.Point(15, 149);
			lblMar.Name = "lblMar";
			lblMar.Size = new System.Drawing.Size(27, 13);
			lblMar.TabIndex = 8;
			lblMar.Text = "Mar";
			// 
			// txtMar
			// 
			this.txtMar.Location = new System.Drawing.Point(58, 146);
			this.txtMar.Name = "txtMar";
			this.txtMar.Size = new System.Drawing.Size(80, 20);
			this.txtMar.TabIndex = 9;
			// 
			// lblApr
			// 
			lblApr.AutoSize = true;
			lblApr.Location = new System.Drawing.Point(15, 175);
			lblApr.Name = "lblApr";
			lblApr.Size = new System.Drawing.Size(27, 13);
			lblApr.TabIndex = 10;
			lblApr.Text = "Apr";
			// 
			// txtApr
			// 
			this.txtApr.Location = new System.Drawing.Point(58, 172);
			this.txtApr.Name = "txtApr";
			this.txtApr.Size = new System.Drawing.Size(80, 20);
			this.txtApr.TabIndex = 11;
			// 
			// lblMay
			// 
			lblMay.AutoSize = true;
			lblMay.Location = new System.Drawing.Point(15, 201);
			lblMay.Name = "lblMay";
			lblMay.Size = new System.Drawing.Size(27, 13);
			lblMay.TabIndex = 12;
			lblMay.Text = "May";
			// 
			// txtMay
			// 
			this.txtMay.Location = new System.Drawing.Point(58, 198);
			this.txtMay.Name = "txtMay";
			this.txtMay.Size = new System.Drawing.Size(80, 20);
			this.txtMay.TabIndex = 13;
			// 
			// lblJun
			// 
			lblJun.AutoSize = true;
			lblJun.Location = new System.Drawing.Point(15, 227);
			lblJun.Name = "lblJun";
			lblJun.Size = new System.Drawing.Size(27, 13);
			lblJun.TabIndex = 14;
			lblJun.Text = "Jun";
			// 
			// txtJun
			// 
			this.txtJun.Location = new System.Drawing.Point(58, 224);
			this.txtJun.Name = "txtJun";
			this.txtJun.Size = new System.Drawing.Size(80, 20);
			this.txtJun.TabIndex = 15;
			// 
			// lblJul
			// 
			lblJul.AutoSize = true;
			lblJul.Location = new System.Drawing.Point(165, 97);
			lblJul.Name = "lblJul";
			lblJul.Size = new System.Drawing.Size(27, 13);
			lblJul.TabIndex = 16;
			lblJul.Text = "Jul";
			// 
			// txtJul
			// 
			this.txtJul.Location = new System.Drawing.Point(208, 94);
			this.txtJul.Name = "txtJul";
			this.txtJul.Size = new System.Drawing.Size(80, 20);
			this.txtJul.TabIndex = 17;
			// 
			// lblAug
			// 
			lblAug.AutoSize = true;
			lblAug.Location = new System.Drawing.Point(165, 123);
			lblAug.Name = "lblAug";
			lblAug.Size = new System.Drawing.Size(27, 13);
			lblAug.TabIndex = 18;
			lblAug.Text = "Aug";
			// 
			// txtAug
			// 
			this.txtAug.Location = new System.Drawing.Point(208, 120);
			this.txtAug.Name = "txtAug";
			this.txtAug.Size = new System.Drawing.Size(80, 20);
			this.txtAug.TabIndex = 19;
			// 
			// lblSep
			// 
			lblSep.AutoSize = true;
			lblSep.Location = new System.Drawing.Point(165, 149);
			lblSep.Name = "lblSep";
			lblSep.Size = new System.Drawing.Size(27, 13);
			lblSep.TabIndex = 20;
			lblSep.Text = "Sep";
			// 
			// txtSep
			// 
			this.txtSep.Location = new System.Drawing.Point(208, 146);
			this.txtSep.Name = "txtSep";
			this.txtSep.Size = new System.Drawing.Size(80, 20);
			this.txtSep.TabIndex = 21;
			// 
			// lblOct
			// 
			lblOct.AutoSize = true;
			lblOct.Location = new System.Drawing.Point(165, 175);
			lblOct.Name = "lblOct";
			lblOct.Size = new System.Drawing.Size(27, 13);
			lblOct.TabIndex = 22;
			lblOct.Text = "Oct";
			// 
			// txtOct
			// 
			this.txtOct.Location = new System.Drawing.Point(208, 172);
			this.txtOct.Name = "txtOct";
			this.txtOct.Size = new System.Drawing.Size(80, 20);
			this.txtOct.TabIndex = 23;
			// 
			// lblNov
			// 
			lblNov.AutoSize = true;
			lblNov.Location = new System.Drawing.Point(165, 201);
			lblNov.Name = "lblNov";
			lblNov.Size = new System.Drawing.Size(27, 13);
			lblNov.TabIndex = 24;
			lblNov.Text = "Nov";
			// 
			// txtNov
			// 
			this.txtNov.Location = new System.Drawing.Point(208, 198);
			this.txtNov.Name = "txtNov";
			this.txtNov.Size = new System.Drawing.Size(80, 20);
			this.txtNov.TabIndex = 25;
			// 
			// lblDec
			// 
			lblDec.AutoSize = true;
			lblDec.Location = new System.Drawing.Point(165, 227);
			lblDec.Name = "lblDec";
			lblDec.Size = new System.Drawing.Size(27, 13);
			lblDec.TabIndex = 26;
			lblDec.Text = "Dec";
			// 
			// txtDec
			// 
			this.txtDec.Location = new System.Drawing.Point(208, 224);
			this.txtDec.Name = "txtDec";
			this.txtDec.Size = new System.Drawing.Size(80, 20);
			this.txtDec.TabIndex = 27;
			// 
			// cmdSave
			// 
			this.cmdSave.Location = new System.Drawing.Point(152, 256);
			this.cmdSave.Name = "cmdSave";
			this.cmdSave.Size = new System.Drawing.Size(75, 23);
			this.cmdSave.TabIndex = 28;
			this.cmdSave.Text = "Save";
			this.cmdSave.UseVisualStyleBackColor = true;
			this.cmdSave.Click += new System.EventHandler(this.cmdSave_Click);
			// 
			// cmdCancel
			// 
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(233, 256);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(75, 23);
			this.cmdCancel.TabIndex = 29;
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.UseVisualStyleBackColor = true;
			// 
			// ep1
			// 
			this.ep1.ContainerControl = this;
			// 
			// frmStructures_Elevations
			// 
			this.AcceptButton = this.cmdSave;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(320, 291);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cmdSave);
			this.Controls.Add(this.txtDec);
			this.Controls.Add(lblDec);
			this.Controls.Add(this.txtNov);
			this.Controls.Add(lblNov);
			this.Controls.Add(this.txtOct);
			this.Controls.Add(lblOct);
			this.Controls.Add(this.txtSep);
			this.Controls.Add(lblSep);
			this.Controls.Add(this.txtAug);
			this.Controls.Add(lblAug);
			this.Controls.Add(this.txtJul);
			this.Controls.Add(lblJul);
			this.Controls.Add(this.txtJun);
			this.Controls.Add(lblJun);
			this.Controls.Add(this.txtMay);
			this.Controls.Add(lblMay);
			this.Controls.Add(this.txtApr);
			this.Controls.Add(lblApr);
			this.Controls.Add(this.txtMar);
			this.Controls.Add(lblMar);
			this.Controls.Add(this.txtFeb);
			this.Controls.Add(lblFeb);
			this.Controls.Add(this.txtJan);
			this.Controls.Add(lblJan);
			this.Controls.Add(lblMonthly);
			this.Controls.Add(this.txtConstant);
			this.Controls.Add(this.chkConstant);
			this.Controls.Add(this.lblTitle);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmStructures_Elevations";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Elevation Criteria";
			((System.ComponentModel.ISupportInitialize)(this.ep1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.CheckBox chkConstant;
		private System.Windows.Forms.TextBox txtConstant;
		private System.Windows.Forms.TextBox txtJan;
		private System.Windows.Forms.TextBox txtFeb;
		private System.Windows.Forms.TextBox txtMar;
		private System.Windows.Forms.TextBox txtApr;
		private System.Windows.Forms.TextBox txtMay;
		private System.Windows.Forms.TextBox txtJun;
		private System.Windows.Forms.TextBox txtJul;
		private System.Windows.Forms.TextBox txtAug;
		private System.Windows.Forms.TextBox txtSep;
		private System.Windows.Forms.TextBox txtOct;
		private System.Windows.Forms.TextBox txtNov;
		private System.Windows.Forms.TextBox txtDec;
		private System.Windows.Forms.Button cmdSave;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.ErrorProvider ep1;
	}
}
