/*
 * Dialog for erasing one flash sector at a time. The user picks a sector number counted from the
 * owner's first user sector, sees its start and end addresses in hex relative to the user data
 * start, and erases it through the owner form. prepare must run before the dialog is shown,
 * because it sets the selectable range from the owner's sector table. Every address and sector
 * lookup goes through that shared owner.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace USBTransfer
{
	/// <summary>
	/// Summary description for EraseSectorsForm.
	/// </summary>
	public class EraseSectorsForm : Form
	{
		RppMainForm owner;
		private System.Windows.Forms.Label hex1L;
		private System.Windows.Forms.Label hex2L;
		private System.Windows.Forms.Label eaL;
		private System.Windows.Forms.Label saL;
		private System.Windows.Forms.Panel colorP;
		private System.Windows.Forms.Label sectorNumberL;
		public System.Windows.Forms.NumericUpDown sectorNumberNUD;
		private System.Windows.Forms.Button eraseB;
		private System.Windows.Forms.Button finishB;
		private System.Windows.Forms.TextBox saTB;
		private System.Windows.Forms.TextBox eaTB;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public EraseSectorsForm(RppMainForm ownerForm)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			owner = ownerForm;
			
			// Pressing Escape acts as a click on finishB.
			this.CancelButton = this.finishB;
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EraseSectorsForm));
			this.hex1L = new System.Windows.Forms.Label();
			this.eraseB = new System.Windows.Forms.Button();
			this.hex2L = new System.Windows.Forms.Label();
			this.eaL = new System.Windows.Forms.Label();
			this.saL = new System.Windows.Forms.Label();
			this.finishB = new System.Windows.Forms.Button();
			this.colorP = new System.Windows.Forms.Panel();
			this.sectorNumberNUD = new System.Windows.Forms.NumericUpDown();
			this.eaTB = new System.Windows.Forms.TextBox();
			this.sectorNumberL = new System.Windows.Forms.Label();
			this.saTB = new System.Windows.Forms.TextBox();
			this.colorP.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.sectorNumberNUD)).BeginInit();
			this.SuspendLayout();
			// 
			// hex1L
			// 
			this.hex1L.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(78)), ((System.Byte)(152)));
			this.hex1L.Font = new System.Drawing.Font("Courier New", 12F);
			this.hex1L.ForeColor = System.Drawing.SystemColors.Control;
			this.hex1L.Location = new System.Drawing.Point(108, 56);
			this.hex1L.Name = "hex1L";
			this.hex1L.Size = new System.Drawing.Size(28, 23);
			this.hex1L.TabIndex = 80;
			this.hex1L.Text = "0x";
			// 
			// eraseB
			// 
			this.eraseB.Location = new System.Drawing.Point(124, 124);
			this.eraseB.Name = "eraseB";
			this.eraseB.Size = new System.Drawing.Size(84, 28);
			this.eraseB.TabIndex = 2;
			this.eraseB.Text = "Erase";
			this.eraseB.Click += new System.EventHandler(this.eraseB_Click);
			// 
			// hex2L
			// 
			this.hex2L.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(78)), ((System.Byte)(152)));
			this.hex2L.Font = new System.Drawing.Font("Courier New", 12F);
			this.hex2L.ForeColor = System.Drawing.SystemColors.Control;
			this.hex2L.Location = new System.Drawing.Point(108, 92);
			this.hex2L.Name = "hex2L";
			this.hex2L.Size = new System.Drawing.Size(28, 23);
			this.hex2L.TabIndex = 86;
			this.hex2L.Text = "0x";
			// 
			// eaL
			// 
			this.eaL.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(78)), ((System.Byte)(152)));
			this.eaL.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.eaL.ForeColor = System.Drawing.SystemColors.ControlLight;
			this.eaL.Location = new System.Drawing.Point(12, 88);
			this.eaL.Name = "eaL";
			this.eaL.Size = new System.Drawing.Size(92, 28);
			this.eaL.TabIndex = 87;
			this.eaL.Text = "Ending address:";
			this.eaL.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// saL
			// 
			this.saL.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(78)), ((System.Byte)(152)));
			this.saL.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.saL.ForeColor = System.Drawing.SystemColors.ControlLight;
			this.saL.Location = new System.Drawing.Point(12, 52);
			this.saL.Name = "saL";
			this.saL.Size = new System.Drawing.Size(92, 28);
			this.saL.TabIndex = 88;
			this.saL.Text = "Starting address:";
			this.saL.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// finishB
			// 
			this.finishB.Location = new System.Drawing.Point(16, 124);
			this.finishB.Name = "finishB";
			this.finishB.Size = new System.Drawing.Size(84, 28);
			this.finishB.TabIndex = 89;
			this.finishB.Text = "Finish";
			// 
			// colorP
			// 
			this.colorP.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(78)), ((System.Byte)(152)));
			this.colorP.Controls.Add(this.sectorNumberNUD);
			this.colorP.Controls.Add(this.eaTB);
			this.colorP.Controls.Add(this.sectorNumberL);
			this.colorP.Controls.Add(this.saTB);
			this.colorP.Location = new System.Drawing.Point(4, 4);
			this.colorP.Name = "colorP";
			this.colorP.Size = new System.Drawing.Size(216, 160);
			this.colorP.TabIndex = 84;
			// 
			// sectorNumberNUD
			// 
			this.sectorNumberNUD.Cursor = System.Windows.Forms.Cursors.Default;
			this.sectorNumberNUD.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.sectorNumberNUD.Location = new System.Drawing.Point(148, 12);
			this.sectorNumberNUD.Maximum = new System.Decimal(new int[] {
						1000,
						0,
						0,
						0});
			this.sectorNumberNUD.Name = "sectorNumberNUD";
			this.sectorNumberNUD.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.sectorNumberNUD.Size = new System.Drawing.Size(56, 26);
			this.sectorNumberNUD.TabIndex = 90;
			this.sectorNumberNUD.Tag = "";
			this.sectorNumberNUD.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.sectorNumberNUD.ValueChanged += new System.EventHandler(this.sectorNumberNUD_ValueChanged);
			// 
			// eaTB
			// 
			this.eaTB.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(78)), ((System.Byte)(152)));
			this.eaTB.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.eaTB.Font = new System.Drawing.Font("Courier New", 12F);
			this.eaTB.ForeColor = System.Drawing.Color.White;
			this.eaTB.Location = new System.Drawing.Point(132, 84);
			this.eaTB.Name = "eaTB";
			this.eaTB.ReadOnly = true;
			this.eaTB.Size = new System.Drawing.Size(72, 26);
			this.eaTB.TabIndex = 91;
			this.eaTB.TabStop = false;
			this.eaTB.Text = "0";
			this.eaTB.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// sectorNumberL
			// 
			this.sectorNumberL.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(78)), ((System.Byte)(152)));
			this.sectorNumberL.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.sectorNumberL.ForeColor = System.Drawing.SystemColors.ControlLight;
			this.sectorNumberL.Location = new System.Drawing.Point(8, 12);
			this.sectorNumberL.Name = "sectorNumberL";
			this.sectorNumberL.Size = new System.Drawing.Size(92, 28);
			this.sectorNumberL.TabIndex = 90;
			this.sectorNumberL.Text = "Sector number:";
			this.sectorNumberL.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// saTB
			// 
			this.saTB.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(78)), ((System.Byte)(152)));
			this.saTB.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.saTB.Font = new System.Drawing.Font("Courier New", 12F);
			this.saTB.ForeColor = System.Drawing.Color.White;
			this.saTB.Location = new System.Drawing.Point(132, 48);
			this.saTB.Name = "saTB";
			this.saTB.ReadOnly = true;
			this.saTB.Size = new System.Drawing.Size(72, 26);
			this.saTB.TabIndex = 90;
			this.saTB.TabStop = false;
			this.saTB.Text = "0";
			this.saTB.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// EraseSectorsForm
			// 
			this.AccessibleDescription = "";
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(226, 168);
			this.Controls.Add(this.finishB);
			this.Controls.Add(this.saL);
			this.Controls.Add(this.eaL);
			this.Controls.Add(this.hex2L);
			this.Controls.Add(this.hex1L);
			this.Controls.Add(this.eraseB);
			this.Controls.Add(this.colorP);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EraseSectorsForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Erase sectors...";
			this.colorP.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.sectorNumberNUD)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void sectorNumberNUD_ValueChanged(object sender, System.EventArgs e)
		{
			updateAddresses();
		}

		private void eraseB_Click(object sender, System.EventArgs e)
		{
			// The shown number is relative, so the first user sector is added back: with value 2
			// and PB_userFirstSector 4, sector 6 is erased. On a false status nothing is reported
			// here.
			bool status = owner.ERASE_SECTOR((int)this.sectorNumberNUD.Value + (int)owner.PB_userFirstSector);

			if(status)
			{
				MessageBox.Show("Sector " + this.sectorNumberNUD.Value + " erasing complete.", "Information");
			}
		}

		public bool prepare()
		{
			// Init address display:
			this.sectorNumberNUD.Minimum = 0;
			// This allows only user sectors, from 0 to count minus first minus 1. With 16 entries
			// in PB_sectorsSAs and a first user sector of 4, the maximum is 11.
			this.sectorNumberNUD.Maximum = owner.PB_sectorsSAs.Length - owner.PB_userFirstSector - 1L;
			updateAddresses();

			return true;
		}

		private bool updateAddresses()
		{
			// The absolute address minus PB_userDataSA is written in base 16 with no prefix, since
			// the labels show "0x". A start of 0x12000 with a data start of 0x10000 shows "2000".
			this.saTB.Text = Convert.ToString((long)(owner.startingAddress((int)(this.sectorNumberNUD.Value + owner.PB_userFirstSector)) - owner.PB_userDataSA), 16);
			this.eaTB.Text = Convert.ToString((long)(owner.endingAddress((int)(this.sectorNumberNUD.Value + owner.PB_userFirstSector)) - owner.PB_userDataSA), 16);
			return true;
		}
	}
}
