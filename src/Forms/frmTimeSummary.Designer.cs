namespace WashGUI_ArcMap10.Forms
{
	partial class frmTimeSummary
	{
		/// <summary>
		/// Cleans up any resources being used.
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
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			
			this.dpEndDate = new System.Windows.Forms.DateTimePicker();
			this.dpStartDate = new System.Windows.Forms.DateTimePicker();
			this.txtSummary = new System.Windows.Forms.TextBox();
			System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			
			label4.AutoSize = true;
			label4.Location = new System.Drawing.Point(12, 43);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(84, 13);
			label4.TabIndex = 15;
			label4.Text = "Model End Date";

			label3.AutoSize = true;
			label3.Location = new System.Drawing.Point(12, 17);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(87, 13);
			label3.TabIndex = 14;
			label3.Text = "Model Start Date";
			
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(275, 38);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 13;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);

			this.btnOK.Location = new System.Drawing.Point(275, 12);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 12;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);

			this.dpEndDate.CustomFormat = "MM/dd/yyyy";
			this.dpEndDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dpEndDate.Location = new System.Drawing.Point(129, 39);
			this.dpEndDate.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dpEndDate.Name = "dpEndDate";
			this.dpEndDate.Size = new System.Drawing.Size(140, 20);
			this.dpEndDate.TabIndex = 11;

			this.dpStartDate.CustomFormat = "MM/dd/yyyy";
			this.dpStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dpStartDate.Location = new System.Drawing.Point(129, 13);
			this.dpStartDate.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dpStartDate.Name = "dpStartDate";
			this.dpStartDate.Size = new System.Drawing.Size(140, 20);
			this.dpStartDate.TabIndex = 10;

			this.txtSummary.Anchor = ((System.Windows.Forms.AnchorStyles)
			   ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
					 | System.Windows.Forms.AnchorStyles.Left)
					 | System.Windows.Forms.AnchorStyles.Right)));
			this.txtSummary.Location = new System.Drawing.Point(12, 67);
			this.txtSummary.Multiline = true;
			this.txtSummary.Name = "txtSummary";
			this.txtSummary.ReadOnly = true;
			this.txtSummary.Size = new System.Drawing.Size(336, 137);
			this.txtSummary.TabIndex = 16;
			
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(360, 216);
			this.Controls.Add(this.txtSummary);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.dpEndDate);
			this.Controls.Add(this.dpStartDate);
			this.Controls.Add(label4);
			this.Controls.Add(label3);
			this.Name = "frmTimeSummary";
			this.Text = "frmTimeSummary";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.DateTimePicker dpEndDate;
		private System.Windows.Forms.DateTimePicker dpStartDate;
		private System.Windows.Forms.TextBox txtSummary;
	}
}
