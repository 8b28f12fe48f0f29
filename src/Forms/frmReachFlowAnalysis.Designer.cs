namespace WashGUI_ArcMap10.Forms
{
	partial class frmReachFlowAnalysis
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
			this.cbOutflow = new System.Windows.Forms.CheckBox();
			this.btnProcess = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// cbOutflow
			// 
			this.cbOutflow.Appearance = System.Windows.Forms.Appearance.Button;
			this.cbOutflow.Location = new System.Drawing.Point(12, 12);
			this.cbOutflow.Name = "cbOutflow";
			this.cbOutflow.Size = new System.Drawing.Size(125, 24);
			this.cbOutflow.TabIndex = 0;
			this.cbOutflow.Text = "Tag Outflow Points";
			this.cbOutflow.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.cbOutflow.UseVisualStyleBackColor = true;
			this.cbOutflow.CheckedChanged += new System.EventHandler(this.cbOutflow_CheckedChanged);
			// 
			// btnProcess
			// 
			this.btnProcess.Location = new System.Drawing.Point(12, 42);
			this.btnProcess.Name = "btnProcess";
			this.btnProcess.Size = new System.Drawing.Size(125, 24);
			this.btnProcess.TabIndex = 1;
			this.btnProcess.Text = "Begin Flow Analysis";
			this.btnProcess.UseVisualStyleBackColor = true;
			this.btnProcess.Click += new System.EventHandler(this.btnProcess_Click);
			// 
			// frmReachFlowAnalysis
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(152, 82);
			this.Controls.Add(this.btnProcess);
			this.Controls.Add(this.cbOutflow);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmReachFlowAnalysis";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Flow Analysis";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmReachFlowAnalysis_FormClosing);
			this.Load += new System.EventHandler(this.frmReachFlowAnalysis_Load);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.CheckBox cbOutflow;
		private System.Windows.Forms.Button btnProcess;
	}
}
