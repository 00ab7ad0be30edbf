/*
 * Dialog that takes a hex start and end offset, relative to the owner's user data area, then
 * either downloads that range to a file or uploads the owner's open file there. In upload mode the
 * end box is disabled and moves with start plus file length minus one. In download mode each box
 * pulls the other along so start never exceeds end. Device access goes through the owner's READ,
 * UPLOAD and SAFE_UPLOAD.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace USBTransfer
{
	public enum ParametersVariant
	{
		NONE=0,
		UPLOAD,
		DOWNLOAD,
		SECTOR_ERASE
	}
	public enum TransferVariant
	{
		UPLOAD=0,
		DOWNLOAD
	}


	public class UploadDownloadForm : System.Windows.Forms.Form
	{
				
		private RppMainForm owner;
		private TransferVariant transferVariant;
		public System.Windows.Forms.NumericUpDown saNUD;
		public System.Windows.Forms.NumericUpDown eaNUD;
		private System.Windows.Forms.CheckBox par_useRealAddrCB;
		private System.Windows.Forms.Panel colorP;
		private System.Windows.Forms.Label hex1L;
		private System.Windows.Forms.Button proceedB;
		private System.Windows.Forms.Label hex2L;
		private System.Windows.Forms.Label eaL;
		private System.Windows.Forms.Label saL;
		private System.Windows.Forms.Button cancelB;

		/// <summary>
		/// Variável de designer necessária.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public UploadDownloadForm(RppMainForm ownerForm, TransferVariant variant)
		{
			//
			// Necessário para o suporte ao Windows Form
			//
			InitializeComponent();
			owner=ownerForm;
			transferVariant=variant;
			if(transferVariant==TransferVariant.DOWNLOAD)
			{
				eaNUD.Enabled=true;
			}
			else
			{
				eaNUD.Enabled=false;
			}
			proceedB.Text=transferVariant==TransferVariant.DOWNLOAD?"Download":"Upload";
			this.CancelButton=this.cancelB;
		}

		/// <summary>
		/// Limpando os recursos que estão sendo usados.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{

				if(components != null)
						components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Código gerado pelo Windows Form Designer
		/// <summary>
		/// Método necessário para suporte ao Designer - não edite os conteúdos
		/// deste método com o editor de códigos.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UploadDownloadForm));
			this.par_useRealAddrCB = new System.Windows.Forms.CheckBox();
			this.hex1L = new System.Windows.Forms.Label();
			this.proceedB = new System.Windows.Forms.Button();
			this.colorP = new System.Windows.Forms.Panel();
			this.hex2L = new System.Windows.Forms.Label();
			this.eaL = new System.Windows.Forms.Label();
			this.saL = new System.Windows.Forms.Label();
			this.cancelB = new System.Windows.Forms.Button();
			this.saNUD = new System.Windows.Forms.NumericUpDown();
			this.eaNUD = new System.Windows.Forms.NumericUpDown();
			((System.ComponentModel.ISupportInitialize)(this.saNUD)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.eaNUD)).BeginInit();
			this.SuspendLayout();
			// 
			// par_useRealAddrCB
			// 
			this.par_useRealAddrCB.Location = new System.Drawing.Point(0, 0);
			this.par_useRealAddrCB.Name = "par_useRealAddrCB";
			this.par_useRealAddrCB.TabIndex = 0;
			// 
			// hex1L
			// 
			this.hex1L.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(78)), ((System.Byte)(152)));
			this.hex1L.Font = new System.Drawing.Font("Courier New", 12F);
			this.hex1L.ForeColor = System.Drawing.SystemColors.Control;
			this.hex1L.Location = new System.Drawing.Point(112, 20);
			this.hex1L.Name = "hex1L";
			this.hex1L.Size = new System.Drawing.Size(28, 23);
			this.hex1L.TabIndex = 80;
			this.hex1L.Text = "0x";
			// 
			// proceedB
			// 
			this.proceedB.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.proceedB.Location = new System.Drawing.Point(140, 88);
			this.proceedB.Name = "proceedB";
			this.proceedB.Size = new System.Drawing.Size(84, 28);
			this.proceedB.TabIndex = 2;
			this.proceedB.Text = "Proceed";
			this.proceedB.Click += new System.EventHandler(this.proceedB_Click);
			// 
			// colorP
			// 
			this.colorP.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(78)), ((System.Byte)(152)));
			this.colorP.Location = new System.Drawing.Point(4, 4);
			this.colorP.Name = "colorP";
			this.colorP.Size = new System.Drawing.Size(232, 120);
			this.colorP.TabIndex = 84;
			// 
			// hex2L
			// 
			this.hex2L.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(78)), ((System.Byte)(152)));
			this.hex2L.Font = new System.Drawing.Font("Courier New", 12F);
			this.hex2L.ForeColor = System.Drawing.SystemColors.Control;
			this.hex2L.Location = new System.Drawing.Point(112, 56);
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
			this.eaL.Location = new System.Drawing.Point(12, 52);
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
			this.saL.Location = new System.Drawing.Point(12, 16);
			this.saL.Name = "saL";
			this.saL.Size = new System.Drawing.Size(92, 28);
			this.saL.TabIndex = 88;
			this.saL.Text = "Starting address:";
			this.saL.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cancelB
			// 
			this.cancelB.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelB.Location = new System.Drawing.Point(16, 88);
			this.cancelB.Name = "cancelB";
			this.cancelB.Size = new System.Drawing.Size(84, 28);
			this.cancelB.TabIndex = 89;
			this.cancelB.Text = "Cancel";
			// 
			// saNUD
			// 
			this.saNUD.Cursor = System.Windows.Forms.Cursors.Default;
			this.saNUD.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.saNUD.Hexadecimal = true;
			this.saNUD.Location = new System.Drawing.Point(140, 16);
			this.saNUD.Name = "saNUD";
			this.saNUD.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.saNUD.Size = new System.Drawing.Size(84, 26);
			this.saNUD.TabIndex = 0;
			this.saNUD.Tag = "";
			this.saNUD.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.saNUD.ValueChanged += new System.EventHandler(this.saNUD_ValueChanged);
			this.saNUD.Leave += new System.EventHandler(this.saNUD_ValueChanged);
			// 
			// eaNUD
			// 
			this.eaNUD.Cursor = System.Windows.Forms.Cursors.Default;
			this.eaNUD.Enabled = false;
			this.eaNUD.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.eaNUD.Hexadecimal = true;
			this.eaNUD.Location = new System.Drawing.Point(140, 52);
			this.eaNUD.Maximum = new System.Decimal(new int[] {
																  100000,
																  0,
																  0,
																  0});
			this.eaNUD.Name = "eaNUD";
			this.eaNUD.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.eaNUD.Size = new System.Drawing.Size(84, 26);
			this.eaNUD.TabIndex = 1;
			this.eaNUD.Tag = "";
			this.eaNUD.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.eaNUD.ValueChanged += new System.EventHandler(this.eaNUD_ValueChanged);
			this.eaNUD.Leave += new System.EventHandler(this.eaNUD_ValueChanged);
			// 
			// UploadDownloadForm
			// 
			this.AcceptButton = this.proceedB;
			this.AccessibleDescription = "";
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelB;
			this.ClientSize = new System.Drawing.Size(242, 128);
			this.Controls.Add(this.cancelB);
			this.Controls.Add(this.saL);
			this.Controls.Add(this.eaL);
			this.Controls.Add(this.hex2L);
			this.Controls.Add(this.eaNUD);
			this.Controls.Add(this.hex1L);
			this.Controls.Add(this.proceedB);
			this.Controls.Add(this.saNUD);
			this.Controls.Add(this.colorP);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UploadDownloadForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Transfer details";
			((System.ComponentModel.ISupportInitialize)(this.saNUD)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.eaNUD)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void saNUD_ValueChanged(object sender, System.EventArgs e)
		{
			if(transferVariant==TransferVariant.UPLOAD)
			{
				// Upload end is inclusive: start 0x100 with a 0x40-byte file gives 0x13F, and the
				// constraints must allow that value, since a NumericUpDown Value outside
				// Minimum..Maximum throws.
				eaNUD.Value=saNUD.Value+(owner.fileToUpload.Length-1);
			}
			if(transferVariant==TransferVariant.DOWNLOAD)
			{
				// Download keeps end >= start by raising end to start.
				if(saNUD.Value>eaNUD.Value)
				{
					eaNUD.Value=saNUD.Value;
				}
			}
		}

		/// <summary>
		/// proceedB has DialogResult Cancel, so the dialog closes after this handler whatever the
		/// outcome.
		/// </summary>
		private void proceedB_Click(object sender, System.EventArgs e)
		{
			if(transferVariant==TransferVariant.DOWNLOAD)
			{
				// Inclusive range: offsets 0x10..0x1F give a 16-byte buffer.
				byte[] bufferStack=new byte[(int)(eaNUD.Value-saNUD.Value+1)];
				// Offsets become device addresses by adding PB_userDataSA; a false result skips
				// saving.
				if(owner.READ((uint)saNUD.Value+owner.PB_userDataSA,(uint)eaNUD.Value+owner.PB_userDataSA,bufferStack))
				{
					owner.saveFileDialog1.Filter = "All files (*.*)|*.*";
					owner.saveFileDialog1.Title = "Save as...";
					if(owner.saveFileDialog1.ShowDialog()==DialogResult.OK)
					{
						Stream fw=owner.saveFileDialog1.OpenFile();
						try
						{
							fw.Write(bufferStack,0,bufferStack.Length);
						}
						finally
						{
							// Closed in finally so a failed write still releases the file.
							fw.Close();
						}
						MessageBox.Show("Data download complete.","Information");
					}
				}
			}
			if(transferVariant==TransferVariant.UPLOAD)
			{
				// The owner's file is read whole into memory and closed, so one upload consumes
				// it.
				byte[] upBuffer=new byte[owner.fileToUpload.Length];
				owner.fileToUpload.Read(upBuffer,0,upBuffer.Length);
				owner.fileToUpload.Close();

				bool retVal;
				bool backupBitstreams=false;

				if(transferVariant==TransferVariant.UPLOAD)
					if( MessageBox.Show( "In order to upload the file, the targetted sectors will first be erased.\n\nDo you wish to backup, from these sectors, the areas that won't be occupied by this file and rewrite it in the end?"+
						"\n(The operation will take longer, if you choose yes)", "Warning", MessageBoxButtons.YesNo ) == DialogResult.Yes )
					{
						backupBitstreams=true;
					}
				// Yes uses SAFE_UPLOAD to keep the parts of the erased sectors this file won't
				// occupy; No uses plain UPLOAD.
				if( backupBitstreams )
				{
					retVal=owner.SAFE_UPLOAD(upBuffer,upBuffer.Length,(uint)saNUD.Value+owner.PB_userDataSA);
				}
				else
				{
					retVal=owner.UPLOAD(upBuffer,upBuffer.Length,(uint)saNUD.Value+owner.PB_userDataSA,false);
				}
				if(retVal==true)
				{
					MessageBox.Show("File upload complete.","Information");
				}
			}
		}

		/// <summary>
		/// Call before setNUDsValues, since assigning a Value outside these bounds throws.
		/// </summary>
		public void setNUDsConstraints(uint saMin, uint saMax, uint eaMin, uint eaMax) 
		{
			saNUD.Minimum=saMin;
			saNUD.Maximum=saMax;
			eaNUD.Minimum=eaMin;
			eaNUD.Maximum=eaMax;
		}

		/// <summary>
		/// Start is set first and its handler may move end; the explicit end assignment then wins,
		/// and in download mode an end below start pulls start down.
		/// </summary>
		public void setNUDsValues(uint sa, uint ea)
		{
			saNUD.Value=sa;
			eaNUD.Value=ea;
		}

		private void eaNUD_ValueChanged(object sender, System.EventArgs e)
		{
			if(transferVariant==TransferVariant.DOWNLOAD)
			{
				if(saNUD.Value>eaNUD.Value)
				{
					saNUD.Value=eaNUD.Value;
				}
			}
		}
	}
}
