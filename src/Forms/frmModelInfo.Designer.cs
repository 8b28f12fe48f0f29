namespace WashGUI_ArcMap10.Forms
{
	partial class frmModelInfo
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
			this.lblModelName = new System.Windows.Forms.Label();
			this.txtModelName = new System.Windows.Forms.TextBox();
			this.lblDescription = new System.Windows.Forms.Label();
			this.txtDescription = new System.Windows.Forms.TextBox();
			this.lblModelFolder = new System.Windows.Forms.Label();
			this.txtModelFolder = new System.Windows.Forms.TextBox();
			this.lblSeedFolder = new System.Windows.Forms.Label();
			this.txtSeedFolder = new System.Windows.Forms.TextBox();
			this.lblCellSize = new System.Windows.Forms.Label();
			this.txtCellSize = new System.Windows.Forms.TextBox();
			this.lblStartDate = new System.Windows.Forms.Label();
			this.txtStartDate = new System.Windows.Forms.TextBox();
			this.lblEndDate = new System.Windows.Forms.Label();
			this.txtEndDate = new System.Windows.Forms.TextBox();
			this.lblRainfallOption = new System.Windows.Forms.Label();
			this.txtRainfallOption = new System.Windows.Forms.TextBox();
			this.lblRainfallFile = new System.Windows.Forms.Label();
			this.txtRainfallFile = new System.Windows.Forms.TextBox();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblModelName
			// 
			this.lblModelName.AutoSize = true;
			this.lblModelName.Location = new System.Drawing.Point(12, 15);
			this.lblModelName.Name = "lblModelName";
			this.lblModelName.Size = new System.Drawing.Size(30, 13);
			this.lblModelName.TabIndex = 0;
			this.lblModelName.Text = "Name";
			// 
			// txtModelName
			// 
			this.txtModelName.Location = new System.Drawing.Point(105, 12);
			this.txtModelName.Name = "txtModelName";
			this.txtModelName.ReadOnly = true;
			this.txtModelName.Size = new System.Drawing.Size(300, 20);
			this.txtModelName.TabIndex = 1;
			// 
			// lblDescription
			// 
			this.lblDescription.AutoSize = true;
			this.lblDescription.Location = new System.Drawing.Point(12, 41);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(72, 13);
			this.lblDescription.TabIndex = 2;
			this.lblDescription.Text = "Description";
			// 
			// txtDescription
			// 
			this.txtDescription.Location = new System.Drawing.Point(105, 38);
			this.txtDescription.Name = "txtDescription";
			this.txtDescription.ReadOnly = true;
			this.txtDescription.Size = new System.Drawing.Size(300, 20);
			this.txtDescription.TabIndex = 3;
			// 
			// lblModelFolder
			// 
			this.lblModelFolder.AutoSize = true;
			this.lblModelFolder.Location = new System.Drawing.Point(12, 67);
			this.lblModelFolder.Name = "lblModelFolder";
			this.lblModelFolder.Size = new System.Drawing.Size(78, 13);
			this.lblModelFolder.TabIndex = 4;
			this.lblModelFolder.Text = "Model Folder";
			// 
			// txtModelFolder
			// 
			this.txtModelFolder.Location = new System.Drawing.Point(105, 64);
			this.txtModelFolder.Name = "txtModelFolder";
			this.txtModelFolder.ReadOnly = true;
			this.txtModelFolder.Size = new System.Drawing.Size(300, 20);
			this.txtModelFolder.TabIndex = 5;
			// 
			// lblSeedFolder
			// 
			this.lblSeedFolder.AutoSize = true;
			this.lblSeedFolder.Location = new System.Drawing.Point(12, 93);
			this.lblSeedFolder.Name = "lblSeedFolder";
			this.lblSeedFolder.Size = new System.Drawing.Size(72, 13);
			this.lblSeedFolder.TabIndex = 6;
			this.lblSeedFolder.Text = "Seed Folder";
			// 
			// txtSeedFolder
			// 
			this.txtSeedFolder.Location = new System.Drawing.Point(105, 90);
			this.txtSeedFolder.Name = "txtSeedFolder";
			this.txtSeedFolder.ReadOnly = true;
			this.txtSeedFolder.Size = new System.Drawing.Size(300, 20);
			this.txtSeedFolder.TabIndex = 7;
			// 
			// lblCellSize
			// 
			this.lblCellSize.AutoSize = true;
			this.lblCellSize.Location = new System.Drawing.Point(12, 119);
			this.lblCellSize.Name = "lblCellSize";
			this.lblCellSize.Size = new System.Drawing.Size(60, 13);
			this.lblCellSize.TabIndex = 8;
			this.lblCellSize.Text = "Cell Size";
			// 
			// txtCellSize
			// 
			this.txtCellSize.Location = new System.Drawing.Point(105, 116);
			this.txtCellSize.Name = "txtCellSize";
			this.txtCellSize.ReadOnly = true;
			this.txtCellSize.Size = new System.Drawing.Size(300, 20);
			this.txtCellSize.TabIndex = 9;
			// 
			// lblStartDate
			// 
			this.lblStartDate.AutoSize = true;
			this.lblStartDate.Location = new System.Drawing.Point(12, 145);
			this.lblStartDate.Name = "lblStartDate";
			this.lblStartDate.Size = new System.Drawing.Size(66, 13);
			this.lblStartDate.TabIndex = 10;
			this.lblStartDate.Text = "Start Date";
			// 
			// txtStartDate
			// 
			this.txtStartDate.Location = new System.Drawing.Point(105, 142);
			this.txtStartDate.Name = "txtStartDate";
			this.txtStartDate.ReadOnly = true;
			this.txtStartDate.Size = new System.Drawing.Size(300, 20);
			this.txtStartDate.TabIndex = 11;
			// 
			// lblEndDate
			// 
			this.lblEndDate.AutoSize = true;
			this.lblEndDate.Location = new System.Drawing.Point(12, 171);
			this.lblEndDate.Name = "lblEndDate";
			this.lblEndDate.Size = new System.Drawing.Size(54, 13);
			this.lblEndDate.TabIndex = 12;
			this.lblEndDate.Text = "End Date";
			// 
			// txtEndDate
			// 
			this.txtEndDate.Location = new System.Drawing.Point(105, 168);
			this.txtEndDate.Name = "txtEndDate";
			this.txtEndDate.ReadOnly = true;
			this.txtEndDate.Size = new System.Drawing.Size(300, 20);
			this.txtEndDate.TabIndex = 13;
			// 
			// lblRainfallOption
			// 
			this.lblRainfallOption.AutoSize = true;
			this.lblRainfallOption.Location = new System.Drawing.Point(12, 197);
			this.lblRainfallOption.Name = "lblRainfallOption";
			this.lblRainfallOption.Size = new System.Drawing.Size(96, 13);
			this.lblRainfallOption.TabIndex = 14;
			this.lblRainfallOption.Text = "Rainfall Option";
			// 
			// txtRainfallOption
			// 
			this.txtRainfallOption.Location = new System.Drawing.Point(105, 194);
			this.txtRainfallOption.Name = "txtRainfallOption";
			this.txtRainfallOption.ReadOnly = true;
			this.txtRainfallOption.Size = new System.Drawing.Size(300, 20);
			this.txtRainfallOption.TabIndex = 15;
			// 
			// lblRainfallFile
			// 
			this.lblRainfallFile.AutoSize = true;
			this.lblRainfallFile.Location = new System.Drawing.Point(12, 223);
			this.lblRainfallFile.Name = "lblRainfallFile";
			this.lblRainfallFile.Size = new System.Drawing.Size(84, 13);
			this.lblRainfallFile.TabIndex = 16;
			this.lblRainfallFile.Text = "Rainfall File";
			// 
			// txtRainfallFile
			// 
			this.txtRainfallFile.Location = new System.Drawing.Point(105, 220);
			this.txtRainfallFile.Name = "txtRainfallFile";
			this.txtRainfallFile.ReadOnly = true;
			this.txtRainfallFile.Size = new System.Drawing.Size(300, 20);
			this.txtRainfallFile.TabIndex = 17;
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(330, 252);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.TabIndex = 18;
			this.btnClose.Text = "Close";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// frmModelInfo
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(417, 287);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.txtRainfallFile);
			this.Controls.Add(this.lblRainfallFile);
			this.Controls.Add(this.txtRainfallOption);
			this.Controls.Add(this.lblRainfallOption);
			this.Controls.Add(this.txtEndDate);
			this.Controls.Add(this.lblEndDate);
			this.Controls.Add(this.txtStartDate);
			this.Controls.Add(this.lblStartDate);
			this.Controls.Add(this.txtCellSize);
			this.Controls.Add(this.lblCellSize);
			this.Controls.Add(this.txtSeedFolder);
			this.Controls.Add(this.lblSeedFolder);
			this.Controls.Add(this.txtModelFolder);
			this.Controls.Add(this.lblModelFolder);
			this.Controls.Add(this.txtDescription);
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.txtModelName);
			this.Controls.Add(this.lblModelName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmModelInfo";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Model Info";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label lblModelName;
		private System.Windows.Forms.TextBox txtModelName;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.TextBox txtDescription;
		private System.Windows.Forms.Label lblModelFolder;
		private System.Windows.Forms.TextBox txtModelFolder;
		private System.Windows.Forms.Label lblSeedFolder;
		private System.Windows.Forms.TextBox txtSeedFolder;
		private System.Windows.Forms.Label lblCellSize;
		private System.Windows.Forms.TextBox txtCellSize;
		private System.Windows.Forms.Label lblStartDate;
		private System.Windows.Forms.TextBox txtStartDate;
		private System.Windows.Forms.Label lblEndDate;
		private System.Windows.Forms.TextBox txtEndDate;
		private System.Windows.Forms.Label lblRainfallOption;
		private System.Windows.Forms.TextBox txtRainfallOption;
		private System.Windows.Forms.Label lblRainfallFile;
		private System.Windows.Forms.TextBox txtRainfallFile;
		private System.Windows.Forms.Button btnClose;
	}
}
