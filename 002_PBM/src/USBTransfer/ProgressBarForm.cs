/*
 * Topmost transfer window without a control box that holds one progress bar. The bar is a public
 * field, so callers set its range and value directly. The coloured panel only serves as a
 * background.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace USBTransfer
{
	/// <summary>
	/// Summary description for ProgressBarForm.
	/// </summary>
	public class ProgressBarForm : Form
	{
		/// <summary>
		/// The bar is public so the owner can drive it. Its range stays at the ProgressBar default
		/// unless a caller changes it.
		/// </summary>
		public System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Panel controlPanel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ProgressBarForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ProgressBarForm));
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.controlPanel = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(24, 24);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(272, 24);
			this.progressBar1.TabIndex = 0;
			// 
			// controlPanel
			// 
			this.controlPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(78)), ((System.Byte)(152)));
			this.controlPanel.Location = new System.Drawing.Point(4, 4);
			this.controlPanel.Name = "controlPanel";
			this.controlPanel.Size = new System.Drawing.Size(312, 64);
			this.controlPanel.TabIndex = 2;
			// 
			// ProgressBarForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(322, 72);
			this.ControlBox = false;
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.controlPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProgressBarForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Transfer progress...";
			this.TopMost = true;
			this.ResumeLayout(false);

		}
		#endregion
	}
}
