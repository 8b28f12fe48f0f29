namespace WashGUI_ArcMap10.Forms
{
	partial class frmLayerActions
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
			this.lblInfo = new System.Windows.Forms.Label();
			this.btnToggle = new System.Windows.Forms.Button();
			this.btnRemove = new System.Windows.Forms.Button();
			this.btn3 = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblInfo
			// 
			this.lblInfo.Location = new System.Drawing.Point(12, 9);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(384, 20);
			this.lblInfo.TabIndex = 0;
			this.lblInfo.Text = "This layer is already in the model. What do you want to do?";
			// 
			// btnToggle
			// 
			this.btnToggle.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnToggle.Location = new System.Drawing.Point(12, 36);
			this.btnToggle.Name = "btnToggle";
			this.btnToggle.Size = new System.Drawing.Size(124, 23);
			this.btnToggle.TabIndex = 1;
			this.btnToggle.Text = "Toggle Visibility";
			this.btnToggle.UseVisualStyleBackColor = true;
			// 
			// btnRemove
			// 
			this.btnRemove.DialogResult = System.Windows.Forms.DialogResult.Abort;
			this.btnRemove.Location = new System.Drawing.Point(142, 36);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new System.Drawing.Size(124, 23);
			this.btnRemove.TabIndex = 2;
			this.btnRemove.Text = "Remove Layer";
			this.btnRemove.UseVisualStyleBackColor = true;
			// 
			// btn3
			// 
			this.btn3.DialogResult = System.Windows.Forms.DialogResult.Retry;
			this.btn3.Location = new System.Drawing.Point(272, 36);
			this.btn3.Name = "btn3";
			this.btn3.Size = new System.Drawing.Size(124, 23);
			this.btn3.TabIndex = 3;
			this.btn3.Text = "Other";
			this.btn3.UseVisualStyleBackColor = true;
			this.btn3.Visible = false;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(321, 72);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// frmLayerActions
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(408, 107);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btn3);
			this.Controls.Add(this.btnRemove);
			this.Controls.Add(this.btnToggle);
			this.Controls.Add(this.lblInfo);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmLayerActions";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Layer Actions";
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Label lblInfo;
		private System.Windows.Forms.Button btnToggle;
		private System.Windows.Forms.Button btnRemove;
		public System.Windows.Forms.Button btn3;
		private System.Windows.Forms.Button btnCancel;
	}
}
