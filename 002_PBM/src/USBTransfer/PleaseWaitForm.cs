/*
 * Topmost status window without a control box that shows a short message. showFeedback stores the
 * owner, sets the text and shows the window. hideFeedback hides it and repaints that stored owner.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace USBTransfer
{
	/// <summary>
	/// Summary description for PleaseWaitForm.
	/// </summary>
	public class PleaseWaitForm : Form
	{
		private Form ownerForm;
		private System.Windows.Forms.Label feedbackLabel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PleaseWaitForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public void showFeedback(String feedbackText, Form owner)
		{
			this.ownerForm = owner;

			this.feedbackLabel.Text = feedbackText;

			this.Show();
			// Refresh paints the text at once, so it is visible even if the caller keeps the UI
			// thread busy right after this call.
			this.Refresh();
		}

		public void hideFeedback()
		{
			this.Hide();

			// ownerForm is null if showFeedback was never called or was passed null.
			if(ownerForm != null)
			{
				ownerForm.Refresh();
			}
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PleaseWaitForm));
			this.feedbackLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// feedbackLabel
			// 
			this.feedbackLabel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(78)), ((System.Byte)(152)));
			this.feedbackLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.feedbackLabel.ForeColor = System.Drawing.Color.Yellow;
			this.feedbackLabel.Location = new System.Drawing.Point(4, 4);
			this.feedbackLabel.Name = "feedbackLabel";
			this.feedbackLabel.Size = new System.Drawing.Size(324, 52);
			this.feedbackLabel.TabIndex = 0;
			this.feedbackLabel.Text = "Please wait...";
			this.feedbackLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// PleaseWaitForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(8, 17);
			this.ClientSize = new System.Drawing.Size(334, 60);
			this.ControlBox = false;
			this.Controls.Add(this.feedbackLabel);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PleaseWaitForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Prototyping Board Manager";
			this.TopMost = true;
			this.ResumeLayout(false);

		}
		#endregion
	}
}
