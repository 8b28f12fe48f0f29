namespace WashGUI_ArcMap10.Forms
{
	partial class frmNewModel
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
			this.lblModelFolder = new System.Windows.Forms.Label();
			this.txtModelFolder = new System.Windows.Forms.TextBox();
			this.btnBrowseFolder = new System.Windows.Forms.Button();
			this.lblModelName = new System.Windows.Forms.Label();
			this.txtModelName = new System.Windows.Forms.TextBox();
			this.lblDescription = new System.Windows.Forms.Label();
			this.txtDescription = new System.Windows.Forms.TextBox();
			this.lblSeedFolder = new System.Windows.Forms.Label();
			this.txtSeedFolder = new System.Windows.Forms.TextBox();
			this.btnBrowseSeed = new System.Windows.Forms.Button();
			this.lblCellSize = new System.Windows.Forms.Label();
			this.txtCellSize = new System.Windows.Forms.TextBox();
			this.lblBasin = new System.Windows.Forms.Label();
			this.txtBasin = new System.Windows.Forms.TextBox();
			this.btnBrowseBasin = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblModelFolder
			// 
			this.lblModelFolder.AutoSize = true;
			this.lblModelFolder.Location = new System.Drawing.Point(12, 15);
			this.lblModelFolder.Name = "lblModelFolder";
			this.lblModelFolder.Size = new System.Drawing.Size(78, 13);
			this.lblModelFolder.TabIndex = 0;
			this.lblModelFolder.Text = "Model Folder";
			// 
			// txtModelFolder
			// 
			this.txtModelFolder.Location = new System.Drawing.Point(105, 12);
			this.txtModelFolder.Name = "txtModelFolder";
			this.txtModelFolder.Size = new System.Drawing.Size(265, 20);
			this.txtModelFolder.TabIndex = 1;
			// 
			// btnBrowseFolder
			// 
			this.btnBrowseFolder.Location = new System.Drawing.Point(376, 11);
			this.btnBrowseFolder.Name = "btnBrowseFolder";
			this.btnBrowseFolder.Size = new System.Drawing.Size(29, 23);
			this.btnBrowseFolder.TabIndex = 2;
			this.btnBrowseFolder.Text = "...";
			this.btnBrowseFolder.UseVisualStyleBackColor = true;
			this.btnBrowseFolder.Click += new System.EventHandler(this.btnBrowseFolder_Click);
			// 
			// lblModelName
			// 
			this.lblModelName.AutoSize = true;
			this.lblModelName.Location = new System.Drawing.Point(12, 41);
			this.lblModelName.Name = "lblModelName";
			this.lblModelName.Size = new System.Drawing.Size(66, 13);
			this.lblModelName.TabIndex = 3;
			this.lblModelName.Text = "Model Name";
			// 
			// txtModelName
			// 
			this.txtModelName.Location = new System.Drawing.Point(105, 38);
			this.txtModelName.Name = "txtModelName";
			this.txtModelName.Size = new System.Drawing.Size(300, 20);
			this.txtModelName.TabIndex = 4;
			// 
			// lblDescription
			// 
			this.lblDescription.AutoSize = true;
			this.lblDescription.Location = new System.Drawing.Point(12, 67);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(72, 13);
			this.lblDescription.TabIndex = 5;
			this.lblDescription.Text = "Description";
			// 
			// txtDescription
			// 
			this.txtDescription.Location = new System.Drawing.Point(105, 64);
			this.txtDescription.Name = "txtDescription";
			this.txtDescription.Size = new System.Drawing.Size(300, 20);
			this.txtDescription.TabIndex = 6;
			// 
			// lblSeedFolder
			// 
			this.lblSeedFolder.AutoSize = true;
			this.lblSeedFolder.Location = new System.Drawing.Point(12, 93);
			this.lblSeedFolder.Name = "lblSeedFolder";
			this.lblSeedFolder.Size = new System.Drawing.Size(72, 13);
			this.lblSeedFolder.TabIndex = 7;
			this.lblSeedFolder.Text = "Seed Folder";
			// 
			// txtSeedFolder
			// 
			this.txtSeedFolder.Location = new System.Drawing.Point(105, 90);
			this.txtSeedFolder.Name = "txtSeedFolder";
			this.txtSeedFolder.Size = new System.Drawing.Size(265, 20);
			this.txtSeedFolder.TabIndex = 8;
			// 
			// btnBrowseSeed
			// 
			this.btnBrowseSeed.Location = new System.Drawing.Point(376, 89);
			this.btnBrowseSeed.Name = "btnBrowseSeed";
			this.btnBrowseSeed.Size = new System.Drawing.Size(29, 23);
			this.btnBrowseSeed.TabIndex = 9;
			this.btnBrowseSeed.Text = "...";
			this.btnBrowseSeed.UseVisualStyleBackColor = true;
			this.btnBrowseSeed.Click += new System.EventHandler(this.btnBrowseSeed_Click);
			// 
			// lblCellSize
			// 
			this.lblCellSize.AutoSize = true;
			this.lblCellSize.Location = new System.Drawing.Point(12, 119);
			this.lblCellSize.Name = "lblCellSize";
			this.lblCellSize.Size = new System.Drawing.Size(60, 13);
			this.lblCellSize.TabIndex = 10;
			this.lblCellSize.Text = "Cell Size";
			// 
			// txtCellSize
			// 
			this.txtCellSize.Location = new System.Drawing.Point(105, 116);
			this.txtCellSize.Name = "txtCellSize";
			this.txtCellSize.Size = new System.Drawing.Size(300, 20);
			this.txtCellSize.TabIndex = 11;
			// 
			// lblBasin
			// 
			this.lblBasin.AutoSize = true;
			this.lblBasin.Location = new System.Drawing.Point(12, 145);
			this.lblBasin.Name = "lblBasin";
			this.lblBasin.Size = new System.Drawing.Size(96, 13);
			this.lblBasin.TabIndex = 12;
			this.lblBasin.Text = "Basin Shapefile";
			// 
			// txtBasin
			// 
			this.txtBasin.Location = new System.Drawing.Point(105, 142);
			this.txtBasin.Name = "txtBasin";
			this.txtBasin.Size = new System.Drawing.Size(265, 20);
			this.txtBasin.TabIndex = 13;
			// 
			// btnBrowseBasin
			// 
			this.btnBrowseBasin.Location = new System.Drawing.Point(376, 141);
			this.btnBrowseBasin.Name = "btnBrowseBasin";
			this.btnBrowseBasin.Size = new System.Drawing.Size(29, 23);
			this.btnBrowseBasin.TabIndex = 14;
			this.btnBrowseBasin.Text = "...";
			this.btnBrowseBasin.UseVisualStyleBackColor = true;
			this.btnBrowseBasin.Click += new System.EventHandler(this.btnBrowseBasin_Click);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(249, 174);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 15;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(330, 174);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 16;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// frmNewModel
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(417, 209);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnBrowseBasin);
			this.Controls.Add(this.txtBasin);
			this.Controls.Add(this.lblBasin);
			this.Controls.Add(this.txtCellSize);
			this.Controls.Add(this.lblCellSize);
			this.Controls.Add(this.btnBrowseSeed);
			this.Controls.Add(this.txtSeedFolder);
			this.Controls.Add(this.lblSeedFolder);
			this.Controls.Add(this.txtDescription);
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.txtModelName);
			this.Controls.Add(this.lblModelName);
			this.Controls.Add(this.btnBrowseFolder);
			this.Controls.Add(this.txtModelFolder);
			this.Controls.Add(this.lblModelFolder);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmNewModel";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "New Model";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label lblModelFolder;
		private System.Windows.Forms.TextBox txtModelFolder;
		private System.Windows.Forms.Button btnBrowseFolder;
		private System.Windows.Forms.Label lblModelName;
		private System.Windows.Forms.TextBox txtModelName;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.TextBox txtDescription;
		private System.Windows.Forms.Label lblSeedFolder;
		private System.Windows.Forms.TextBox txtSeedFolder;
		private System.Windows.Forms.Button btnBrowseSeed;
		private System.Windows.Forms.Label lblCellSize;
		private System.Windows.Forms.TextBox txtCellSize;
		private System.Windows.Forms.Label lblBasin;
		private System.Windows.Forms.TextBox txtBasin;
		private System.Windows.Forms.Button btnBrowseBasin;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
	}
}
