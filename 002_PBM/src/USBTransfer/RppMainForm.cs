namespace USBTransfer
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.IO;
	using System.Threading;
	using System.Diagnostics;
	using System.Runtime.InteropServices;


	/// <summary>
	/// Main window. Holds the specs of the single loaded prototyping board, read from a PBS file,
	/// and drives the USB link through AID.dll. Each board task opens the link with connect() and
	/// closes it with disconnect().
	/// </summary>
	public class RppMainForm : System.Windows.Forms.Form
	{
		#region Constants
		/// <summary>
		/// Waited once on an empty receive buffer before a read is treated as failed. Also added to
		/// the erase timeout.
		/// </summary>
		private int MAX_COMMUNICATION_DELAY = 200;	// miliseconds
		/// <summary>
		/// Pause between disconnect() and the reconnect attempt in waitOnRxBuffer.
		/// </summary>
		private int DELAY_FOR_RECONNECT = 1000;		// miliseconds
		/// <summary>
		/// Step, in milliseconds, between receive-buffer polls.
		/// </summary>
		private int POLLING_INTERVAL = 50;			// miliseconds
		public const string BITSTREAM_FILTER = "Bitstream file(*.bit)|*.bit";
		public const string PBS_FILES_FILTER = "Prototyping Board Specs file(*.pbs)|*.pbs";
		public const string ALL_FILES_FILTER = "All files (*.*)|*.*";
		private const string PBS_FILES_DIRECTORY = "PBS_files";
		private const string LAST_TIME_VALUES_FILE_PATH = "ltvalues.pnv";
		private const string PB_INDEX_FILE_PATH = "pbindex.pnv";
		private const string ENGLISH_USER_MANUAL_PATH = "PBM_user_manual_EN.pdf";
		private const string PORTUGUESE_USER_MANUAL_PATH = "PBM_user_manual_PT.pdf";
		#endregion
		#region Variables
		// Interface components
		private System.Windows.Forms.Label mainLabel;
		private System.Windows.Forms.Label dragNDropL;
		#region Current prototyping board
		// Prototyping board's identifier
		public bool PBSpecsAreLoaded;
		public uint PB_id;

		// Prototyping board variables
		public string PB_name;
		public string PB_FPGA;
		public uint PB_maxEraseTime;				// maximum erase time, in miliseconds, per flash sector (eg. 1551)
		public uint PB_bitstreamSize;				// in bytes
		public uint PB_bitstreamHeaderSize;
		public uint PB_flashSize;					// in bytes
		public uint PB_userFlashSize;				// total user flash size (data area + bitstreams area), in bytes
		public uint PB_defaultBitstreamSA;			// real starting address
		public uint PB_userBitstreamSA;				// real starting address
		public uint PB_maxNoOfAltBitstreams;		// the maximum number of alternative bitstreams that fits
		/// <summary>
		/// Sized by MAX_NUMBER_OF_ALTERNATIVE_BITSTREAMS in loadPBSpecs and indexed by
		/// alternativeBitstreamNumber.
		/// </summary>
		public uint[] PB_altBitstreamsSAs;			// real starting addresses
		public uint PB_userDataSA;					// real starting address
		/// <summary>
		/// Assumed ascending; noOfSectorWithAddress and endingAddress rely on it.
		/// </summary>
		public uint[] PB_sectorsSAs;				// real starting addresses
		public uint PB_userFirstSector;				// number of the sector in which the user data area starts
		#endregion
		#region Paths
		/* PBM's home directory. 
		 * This absolute path will be appended to some file/directory names within 
		 * this application in order to form the corresponding absolute paths... 
		 */
		private string PBM_DIRECTORY;
		#endregion
		#region Tasks
		public Stream fileToUpload;
		public Stream bitstreamToUpload;
		#endregion
		#region Default paths and filenames for opening dialog boxes
		// opening dialog for bitstreams
		private string userBitstreamFilename;
		private string defaultBitstreamFilename;
		private string alternativeBitstreamFilename;
		// opening dialog for uploads
		private string uploadFilename;
		private uint uploadStartAddr;
		// saving dialog for downloads
		private string downloadFilename;
		private uint downloadStartAddr;
		private uint downloadSize;
		#endregion
		#endregion
		#region Sub-forms
		public uint alternativeBitstreamNumber;
		private UploadDownloadForm					uploadFileForm;
		private UploadDownloadForm					downloadDataForm;
		private UploadAlternativeBitstreamsForm		uploadAlternativeBitstreamsForm;
		private EraseSectorsForm					eraseSectorsForm;
		private TerminalForm						terminalForm;
		public  PleaseWaitForm						waitForm;		//	"Please wait" form
		#endregion
		#region Legacy stuff
		private System.Windows.Forms.TextBox tbx_VID;
		private System.Windows.Forms.TextBox tbx_PID;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox tbx_Power;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		public System.Windows.Forms.SaveFileDialog saveFileDialog1;
		#endregion
		#region Dynamic link library and interface with it
		#region Dll functions
		[DllImport("AID.dll")]
		private static extern uint FT_ListDevices();
		[DllImport("AID.dll")]
		private static extern uint FT_Open();
		[DllImport("AID.dll")]
		private static extern uint FT_Close();
		[DllImport("AID.dll")]
		private static extern uint FT_Write([MarshalAs(UnmanagedType.LPArray)] byte[] p_data, ulong size);
		[DllImport("AID.dll")]
		private static extern uint FT_GetStatus(ref ulong rxsize, ref ulong txsize);
		[DllImport("AID.dll")]
		private static extern uint FT_SetBitMode(byte mask, byte enable);
		[DllImport("AID.dll")]
		private static extern uint FT_Read([MarshalAs (UnmanagedType.LPArray)] byte[] p_data, ulong size);
		[DllImport("AID.dll")]
		private static extern uint FT_EE_Read(ref ushort vid, ref ushort pid, ref ushort power);
		[DllImport("AID.dll")]
		private static extern uint FT_EE_Program(ushort power);
		[DllImport("AID.dll")]
		private static extern uint FT_EE_ProgramToDefault();
		#endregion
		#endregion
		private System.Windows.Forms.MenuItem menuBitstreams;
		private System.Windows.Forms.MenuItem menuUploadUserBitstream;
		private System.Windows.Forms.MenuItem menuUploadDefaultBitstream;
		private System.Windows.Forms.MenuItem menuData;
		private System.Windows.Forms.MenuItem menuUploadFile;
		private System.Windows.Forms.MenuItem menuDownloadData;
		private System.Windows.Forms.MenuItem menuEraseSectors;
		private System.Windows.Forms.MenuItem menuHelp;
		private System.Windows.Forms.MenuItem menuUserManual;
		private System.Windows.Forms.MenuItem menuAbout;
		private System.Windows.Forms.MenuItem menuBoard;
		private System.Windows.Forms.MenuItem menuProperties;
		private System.Windows.Forms.MainMenu menuMain;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.MenuItem menuEnglish;
		private System.Windows.Forms.MenuItem menuPortuguese;
		private System.Windows.Forms.MenuItem menuTools;
		private System.Windows.Forms.MenuItem menuInstall;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuTerminalWindow;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuUploadAlternativeBitstreams;
		private System.Windows.Forms.CheckBox ignorePBCB;
		private System.Windows.Forms.Button teminalWindowShortcutButton;
		private System.Windows.Forms.Button uploadUserBitstreamShortcutButton;
		private System.Windows.Forms.Button testesButton;

		/// <summary>
		/// Constructor. 
		/// </summary>
		public RppMainForm()
		{
			InitializeComponent();
			
			/* Sub forms initialization... 
			 */
			uploadFileForm					= new UploadDownloadForm(this, TransferVariant.UPLOAD);
			downloadDataForm				= new UploadDownloadForm(this, TransferVariant.DOWNLOAD);
			uploadAlternativeBitstreamsForm	= new UploadAlternativeBitstreamsForm(this);
			eraseSectorsForm				= new EraseSectorsForm(this);
			terminalForm					= new TerminalForm(this);
			waitForm						= new PleaseWaitForm();
			// Uses the current directory, not the executable's folder. The trailing backslash lets
			// file names be appended directly.
			PBM_DIRECTORY					= Path.GetFullPath(".") + "\\";

			// Cleared before the startup load. loadPBSpecs sets it again only when the file is
			// complete.
			PBSpecsAreLoaded				= false;
			
			/* Default prototyping board is the one referenced by the PB ID #1
			 * and the application path must be defined as well... 
			 */
			loadPBSpecs( PBIdToPBSFilePath( getPBId() ) );
		}

		#region Form auto-generated code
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RppMainForm));
			this.tbx_VID = new System.Windows.Forms.TextBox();
			this.tbx_PID = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.tbx_Power = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.menuMain = new System.Windows.Forms.MainMenu();
			this.menuBoard = new System.Windows.Forms.MenuItem();
			this.menuProperties = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuInstall = new System.Windows.Forms.MenuItem();
			this.menuBitstreams = new System.Windows.Forms.MenuItem();
			this.menuUploadUserBitstream = new System.Windows.Forms.MenuItem();
			this.menuUploadAlternativeBitstreams = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuUploadDefaultBitstream = new System.Windows.Forms.MenuItem();
			this.menuData = new System.Windows.Forms.MenuItem();
			this.menuUploadFile = new System.Windows.Forms.MenuItem();
			this.menuDownloadData = new System.Windows.Forms.MenuItem();
			this.menuTools = new System.Windows.Forms.MenuItem();
			this.menuTerminalWindow = new System.Windows.Forms.MenuItem();
			this.menuEraseSectors = new System.Windows.Forms.MenuItem();
			this.menuHelp = new System.Windows.Forms.MenuItem();
			this.menuUserManual = new System.Windows.Forms.MenuItem();
			this.menuEnglish = new System.Windows.Forms.MenuItem();
			this.menuPortuguese = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuAbout = new System.Windows.Forms.MenuItem();
			this.dragNDropL = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.ignorePBCB = new System.Windows.Forms.CheckBox();
			this.teminalWindowShortcutButton = new System.Windows.Forms.Button();
			this.uploadUserBitstreamShortcutButton = new System.Windows.Forms.Button();
			this.testesButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// tbx_VID
			// 
			this.tbx_VID.Location = new System.Drawing.Point(60, 180);
			this.tbx_VID.Name = "tbx_VID";
			this.tbx_VID.TabIndex = 18;
			this.tbx_VID.Text = "";
			// 
			// tbx_PID
			// 
			this.tbx_PID.Location = new System.Drawing.Point(60, 204);
			this.tbx_PID.Name = "tbx_PID";
			this.tbx_PID.TabIndex = 19;
			this.tbx_PID.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 184);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(40, 16);
			this.label2.TabIndex = 20;
			this.label2.Text = "VID";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 208);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(40, 16);
			this.label3.TabIndex = 21;
			this.label3.Text = "PID";
			// 
			// tbx_Power
			// 
			this.tbx_Power.Location = new System.Drawing.Point(60, 228);
			this.tbx_Power.Name = "tbx_Power";
			this.tbx_Power.TabIndex = 23;
			this.tbx_Power.Text = "";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 232);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(40, 16);
			this.label4.TabIndex = 24;
			this.label4.Text = "Power";
			// 
			// menuMain
			// 
			this.menuMain.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuBoard,
																					 this.menuBitstreams,
																					 this.menuData,
																					 this.menuTools,
																					 this.menuHelp});
			// 
			// menuBoard
			// 
			this.menuBoard.Index = 0;
			this.menuBoard.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuProperties,
																					  this.menuItem1,
																					  this.menuInstall});
			this.menuBoard.Text = "Board";
			// 
			// menuProperties
			// 
			this.menuProperties.Index = 0;
			this.menuProperties.Text = "Properties";
			this.menuProperties.Click += new System.EventHandler(this.menuProperties_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 1;
			this.menuItem1.Text = "-";
			// 
			// menuInstall
			// 
			this.menuInstall.Index = 2;
			this.menuInstall.Text = "New board...";
			this.menuInstall.Click += new System.EventHandler(this.menuPBoards_Click);
			// 
			// menuBitstreams
			// 
			this.menuBitstreams.Index = 1;
			this.menuBitstreams.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						   this.menuUploadUserBitstream,
																						   this.menuUploadAlternativeBitstreams,
																						   this.menuItem2,
																						   this.menuUploadDefaultBitstream});
			this.menuBitstreams.Text = "Bitstreams";
			// 
			// menuUploadUserBitstream
			// 
			this.menuUploadUserBitstream.Index = 0;
			this.menuUploadUserBitstream.Text = "Upload user bitstream...";
			this.menuUploadUserBitstream.Click += new System.EventHandler(this.menuUploadUserBitstream_Click);
			// 
			// menuUploadAlternativeBitstreams
			// 
			this.menuUploadAlternativeBitstreams.Index = 1;
			this.menuUploadAlternativeBitstreams.Text = "Upload alternative bitstreams...";
			this.menuUploadAlternativeBitstreams.Click += new System.EventHandler(this.menuUploadAlternativeBitstreams_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 2;
			this.menuItem2.Text = "-";
			// 
			// menuUploadDefaultBitstream
			// 
			this.menuUploadDefaultBitstream.Index = 3;
			this.menuUploadDefaultBitstream.Text = "Upload default bitstream...";
			this.menuUploadDefaultBitstream.Click += new System.EventHandler(this.menuUploadDefaultBitstream_Click);
			// 
			// menuData
			// 
			this.menuData.Index = 2;
			this.menuData.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuUploadFile,
																					 this.menuDownloadData});
			this.menuData.Text = "Data";
			// 
			// menuUploadFile
			// 
			this.menuUploadFile.Index = 0;
			this.menuUploadFile.Text = "Upload file...";
			this.menuUploadFile.Click += new System.EventHandler(this.menuUploadFile_Click);
			// 
			// menuDownloadData
			// 
			this.menuDownloadData.Index = 1;
			this.menuDownloadData.Text = "Download data...";
			this.menuDownloadData.Click += new System.EventHandler(this.menuDownloadData_Click);
			// 
			// menuTools
			// 
			this.menuTools.Index = 3;
			this.menuTools.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuTerminalWindow,
																					  this.menuEraseSectors});
			this.menuTools.Text = "Tools";
			// 
			// menuTerminalWindow
			// 
			this.menuTerminalWindow.Index = 0;
			this.menuTerminalWindow.Text = "Terminal window";
			this.menuTerminalWindow.Click += new System.EventHandler(this.menuTerminalWindow_Click);
			// 
			// menuEraseSectors
			// 
			this.menuEraseSectors.Index = 1;
			this.menuEraseSectors.Text = "Erase sectors...";
			this.menuEraseSectors.Click += new System.EventHandler(this.menuEraseSectors_Click);
			// 
			// menuHelp
			// 
			this.menuHelp.Index = 4;
			this.menuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuUserManual,
																					 this.menuItem3,
																					 this.menuAbout});
			this.menuHelp.Text = "Help";
			// 
			// menuUserManual
			// 
			this.menuUserManual.Index = 0;
			this.menuUserManual.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						   this.menuEnglish,
																						   this.menuPortuguese});
			this.menuUserManual.Text = "User manual";
			this.menuUserManual.Click += new System.EventHandler(this.menuUserManual_Click);
			// 
			// menuEnglish
			// 
			this.menuEnglish.Index = 0;
			this.menuEnglish.Text = "English";
			this.menuEnglish.Click += new System.EventHandler(this.menuEnglish_Click);
			// 
			// menuPortuguese
			// 
			this.menuPortuguese.Index = 1;
			this.menuPortuguese.Text = "Portuguese";
			this.menuPortuguese.Click += new System.EventHandler(this.menuPortuguese_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 1;
			this.menuItem3.Text = "-";
			// 
			// menuAbout
			// 
			this.menuAbout.Index = 2;
			this.menuAbout.Text = "About PBM...";
			this.menuAbout.Click += new System.EventHandler(this.menuAbout_Click);
			// 
			// dragNDropL
			// 
			this.dragNDropL.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(78)), ((System.Byte)(152)));
			this.dragNDropL.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.dragNDropL.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.dragNDropL.Location = new System.Drawing.Point(4, 4);
			this.dragNDropL.Name = "dragNDropL";
			this.dragNDropL.Size = new System.Drawing.Size(276, 88);
			this.dragNDropL.TabIndex = 67;
			this.dragNDropL.Text = "Click here to &upload an user bitstream";
			this.dragNDropL.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.dragNDropL.Click += new System.EventHandler(this.dragNDropL_Click);
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(288, 8);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(64, 40);
			this.button1.TabIndex = 77;
			this.button1.Text = "enviar";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// ignorePBCB
			// 
			this.ignorePBCB.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(78)), ((System.Byte)(152)));
			this.ignorePBCB.Cursor = System.Windows.Forms.Cursors.Hand;
			this.ignorePBCB.ForeColor = System.Drawing.SystemColors.ControlLight;
			this.ignorePBCB.Location = new System.Drawing.Point(140, 116);
			this.ignorePBCB.Name = "ignorePBCB";
			this.ignorePBCB.Size = new System.Drawing.Size(128, 24);
			this.ignorePBCB.TabIndex = 87;
			this.ignorePBCB.Text = "bypass PB detection";
			// 
			// teminalWindowShortcutButton
			// 
			this.teminalWindowShortcutButton.Location = new System.Drawing.Point(180, 196);
			this.teminalWindowShortcutButton.Name = "teminalWindowShortcutButton";
			this.teminalWindowShortcutButton.Size = new System.Drawing.Size(128, 28);
			this.teminalWindowShortcutButton.TabIndex = 88;
			this.teminalWindowShortcutButton.Text = "Terminal Window";
			this.teminalWindowShortcutButton.Click += new System.EventHandler(this.teminalWindowShortcutButton_Click);
			// 
			// uploadUserBitstreamShortcutButton
			// 
			this.uploadUserBitstreamShortcutButton.Location = new System.Drawing.Point(180, 168);
			this.uploadUserBitstreamShortcutButton.Name = "uploadUserBitstreamShortcutButton";
			this.uploadUserBitstreamShortcutButton.Size = new System.Drawing.Size(128, 28);
			this.uploadUserBitstreamShortcutButton.TabIndex = 89;
			this.uploadUserBitstreamShortcutButton.Text = "Upload User Bitstream";
			this.uploadUserBitstreamShortcutButton.Click += new System.EventHandler(this.uploadUserBitstreamShortcutButton_Click);
			// 
			// testesButton
			// 
			this.testesButton.Location = new System.Drawing.Point(292, 48);
			this.testesButton.Name = "testesButton";
			this.testesButton.Size = new System.Drawing.Size(64, 40);
			this.testesButton.TabIndex = 90;
			this.testesButton.Text = "receber";
			this.testesButton.Click += new System.EventHandler(this.testesButton_Click);
			// 
			// RppMainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(284, 95);
			this.Controls.Add(this.testesButton);
			this.Controls.Add(this.uploadUserBitstreamShortcutButton);
			this.Controls.Add(this.teminalWindowShortcutButton);
			this.Controls.Add(this.ignorePBCB);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.tbx_Power);
			this.Controls.Add(this.tbx_PID);
			this.Controls.Add(this.tbx_VID);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.dragNDropL);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Menu = this.menuMain;
			this.Name = "RppMainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Tag = "";
			this.Text = "Prototyping Board Manager";
			this.Load += new System.EventHandler(this.RppMainForm_Load);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion

		#region Main, GUI Initialized and Loaded Events
		#region Main entry point
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new RppMainForm());
		}
		#endregion

		/// <summary>
		/// On form loaded. 
		/// </summary>
		private void RppMainForm_Load(object sender, System.EventArgs e)
		{
			detectBoard();
			loadLastTimeValues();
		}
		#endregion
		
		/// <summary>
		/// Before Closing code goes here.
		/// </summary>
		private void RppMainForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}
		
		#region Parameter Sets
		#region Func -> showParameterSet(ParameterVariant)
		/// <summary>
		/// Show Parameter Sets form with correct title.
		/// </summary>
		/// <param name="variant"></param>
		private void showParameterSet(ParametersVariant variant)
		{
		}

		#endregion
		#endregion

		private void button1_Click(object sender, System.EventArgs e) 
		{
		}

		/// <summary>
		/// Informs the user that the requested functionality is not available.
		/// </summary>
		private void handleUnavailableFunctionality()
		{
			MessageBox.Show("Sorry, this functionality is not available in this software version.", "Functionality not available");
		}
		
		#region MACROS dealing w/ external DLLs and the prototyping boards
		/// <summary>
		/// Returns prototyping board ID.
		/// </summary>
		private uint getPBId()
		{
			// The board ID is fixed at 1, so every path derived from it points at Board1.pbs.
			return 1;	
		}


		/// <summary>
		/// Installs the PBS file chosen by the user.
		/// </summary>
		private bool installPbsFile()
		{
			try{
				MessageBox.Show("In order to install the new board, you must specify the location of the correspondent PBS file.\n\nClick to continue...", "Information");
				openFileDialog1.Filter = PBS_FILES_FILTER + "|" + ALL_FILES_FILTER;
				openFileDialog1.Title = "Select the Prototyping Board Specs file...";
				bool pbsFileIsOk = false;
				while (!pbsFileIsOk){
					if (openFileDialog1.ShowDialog() != DialogResult.OK){
						return false;
					}
					// loadPBSpecs overwrites PB_id and the other board fields from the chosen
					// file, so the copy destination below comes from the file's own ID.
					if (loadPBSpecs(openFileDialog1.FileName)){ //	if returns false there is no interest in continuing
						// Refuses the installed copy itself as the source.
						if (openFileDialog1.FileName == PBIdToPBSFilePath(PB_id)){
							MessageBox.Show("The following file is already installed:\n\n" + openFileDialog1.FileName + "\n\nPlease choose an external PBS file to install.", "Error");
						} else {
							pbsFileIsOk = true;
						}
					}
				}
				// overwrite=true replaces any PBS file already installed for that ID.
				File.Copy(openFileDialog1.FileName, PBIdToPBSFilePath(PB_id), true);
				if (MessageBox.Show("\"" + PB_name + "\" successfully installed.\n\nDisplay the prototyping board specifications?",
					"Done", MessageBoxButtons.YesNo) == DialogResult.Yes){
					showPBSpecs();
				}
				return true;
			} catch (Exception exc)
			{
				handleException(exc);
				return false;
			}
		}



		/// <summary>
		/// Returns the path of the PBS file associated with the prototyping board provided.
		/// </summary>
		private string getPBSpecsFilename(uint prototyping_board_id)
		{
			// The index file holds pairs of lines: a decimal board ID, then the PBS file name
			// relative to PBM_DIRECTORY. A non-numeric ID line makes uint.Parse throw.
			StreamReader pbsIndexFile = new StreamReader(PBM_DIRECTORY + PB_INDEX_FILE_PATH);
			string auxStr;
			while ((auxStr = pbsIndexFile.ReadLine()) != null){
				if (uint.Parse(auxStr) == prototyping_board_id){	// if matches current PB id 
					return PBM_DIRECTORY + pbsIndexFile.ReadLine();	// return the PB specs file name...
				} else {
					pbsIndexFile.ReadLine();	// ignore this line
				}
			}
			MessageBox.Show("The prototyping board (ID=" + prototyping_board_id + ") has not been installed.", "Error");
			// Thrown after the message is shown, so callers get an exception with no message of
			// its own.
			throw new Exception();
		}

		private string PBIdToPBSFilePath(uint id)
		{
			// For example, ID 1 gives PBM_DIRECTORY + "PBS_files\Board1.pbs".
			return PBM_DIRECTORY + PBS_FILES_DIRECTORY + @"\Board" + Convert.ToString(id) + ".pbs";
		}


		/// <summary>
		/// Parses the file corresponding to the prototyping board present and loads its specifications.
		/// Updates the global variables accordingly...
		/// </summary>
		private bool loadPBSpecs(string pb_specs_filename)
		{
			// One flag per required key, and the file is accepted only if all 14 are set.
			// properties[11] marks that the user data address matches a sector start.
			bool[] properties = new bool[14];
			// Cleared first, so a missing, partial or malformed file leaves no board marked as
			// loaded.
			PBSpecsAreLoaded = false;								//	just in case of error in the file

			// No message here; the caller reports a missing file.
			if (!File.Exists(pb_specs_filename)){ return false; }	//	the board has not been installed yet
			StreamReader pbsFile = 	new StreamReader(pb_specs_filename);
			string auxStr;
			// Each key line is followed by its value on the next line, and unknown lines are
			// skipped. A bad number throws out of the method after the file is closed.
			try{
				while((auxStr = pbsFile.ReadLine()) != null){
					if(auxStr.CompareTo("PROTOTYPING_BOARD_ID") == 0){
						PB_id = uint.Parse(pbsFile.ReadLine());
						properties[13] = true;
						continue;
					}
					if(auxStr.CompareTo("PROTOTYPING_BOARD_NAME") == 0){
						PB_name = pbsFile.ReadLine();
						properties[0] = true;
						continue;
					}
					if(auxStr.CompareTo("FPGA_DESCRIPTION") == 0){
						PB_FPGA = pbsFile.ReadLine();
						properties[1] = true;
						continue; 
					}
					if(auxStr.CompareTo("FLASH_SIZE") == 0){
						PB_flashSize = uint.Parse(pbsFile.ReadLine());
						properties[2] = true;
						continue;
					}
					if(auxStr.CompareTo("MAX_ERASE_TIME") == 0){
						PB_maxEraseTime = uint.Parse(pbsFile.ReadLine());
						properties[3] = true;
						continue;
					}
					if(auxStr.CompareTo("BITSTREAM_SIZE") == 0){
						PB_bitstreamSize = uint.Parse(pbsFile.ReadLine());
						properties[4] = true;
						continue;
					}
					if(auxStr.CompareTo("DEFAULT_BITSTREAM_STARTING_ADDRESS") == 0){
						// Addresses are hexadecimal without a 0x prefix. Sizes and counts are
						// decimal.
						PB_defaultBitstreamSA = uint.Parse(pbsFile.ReadLine(), System.Globalization.NumberStyles.HexNumber);
						properties[5] = true;
						continue;
					}
					if(auxStr.CompareTo("USER_BITSTREAM_STARTING_ADDRESS") == 0){
						PB_userBitstreamSA = uint.Parse(pbsFile.ReadLine(), System.Globalization.NumberStyles.HexNumber);
						properties[6] = true;
						continue;
					}
					if(auxStr.CompareTo("USER_DATA_STARTING_ADDRESS") == 0){
						PB_userDataSA = uint.Parse(pbsFile.ReadLine(), System.Globalization.NumberStyles.HexNumber);
						properties[7] = true;
						continue;
					}
					if(auxStr.CompareTo("MAX_NUMBER_OF_ALTERNATIVE_BITSTREAMS") == 0){
						PB_maxNoOfAltBitstreams = uint.Parse(pbsFile.ReadLine());
						// Reallocated each time the key appears, which discards addresses read
						// before.
						PB_altBitstreamsSAs = new uint[PB_maxNoOfAltBitstreams];
						properties[8] = true;
						continue;
					}
					// Accepted only after MAX_NUMBER_OF_ALTERNATIVE_BITSTREAMS has sized the
					// array. Before that, this key is ignored and its values are read as ordinary
					// lines.
					if(auxStr.CompareTo("ALTERNATIVE_BITSTREAMS_STARTING_ADDRESSES") == 0 && properties[8]){
						for(int i = 0; i < PB_altBitstreamsSAs.Length; ++i){
							PB_altBitstreamsSAs[i] = uint.Parse(pbsFile.ReadLine(), System.Globalization.NumberStyles.HexNumber);
						}
						properties[9] = true;
						continue;
					}
					if(auxStr.CompareTo("NUMBER_OF_SECTORS") == 0){
						PB_sectorsSAs = new uint[uint.Parse(pbsFile.ReadLine())];
						properties[10] = true;
						continue;
					}
					// Same ordering rule: NUMBER_OF_SECTORS must come first.
					if(auxStr.CompareTo("SECTORS_STARTING_ADDRESSES") == 0 && properties[10]){
						for(int i = 0; i < PB_sectorsSAs.Length; ++i){
							PB_sectorsSAs[i] = uint.Parse(pbsFile.ReadLine(), System.Globalization.NumberStyles.HexNumber);
							// USER_DATA_STARTING_ADDRESS must appear before this block. Otherwise
							// PB_userDataSA still holds its earlier value and properties[11] may
							// stay unset.
							if (PB_sectorsSAs[i] == PB_userDataSA){
								PB_userFirstSector = (uint) i;
								properties[11] = true;
							}
						}
						properties[12] = true;
						continue;
					}
				}
			} finally {
				// Closes the file even when parsing throws.
				pbsFile.Close();
			}

			// Check if file loaded was valid
			for(int i = 0; i < properties.Length; ++i){
				// Any missing key rejects the whole file, but fields already assigned keep their
				// new values.
				if(!properties[i]){
					MessageBox.Show("The following file is not a valid PBS file: \n\n" + pb_specs_filename, "Error");
					return false;
				}
			}

			PBSpecsAreLoaded = true;
			return true;
		}
		/// <summary>
		/// Tries to synchronyze with device. 
		/// </summary>
		/// <returns>True if board was detected and synchro was successful. </returns>
		private bool detectBoard()
		{
			uint deviceCount;
			string errorMessage = "";
			
			// Exactly one attached device is required. Its specs are reloaded before the link is
			// tested.
			do{ // while user chooses 'Retry'...
				deviceCount = FT_ListDevices();	
				if (deviceCount == 1) {
					loadPBSpecs(PBIdToPBSFilePath(getPBId()));
					return confirmSynchro();
				}
				if (deviceCount < 1)  { errorMessage = "No device detected.\nPlease attach one and then click 'Retry' to proceed."; }
				if (deviceCount > 1)  { errorMessage = deviceCount.ToString() + " devices detected.\nPlease leave attached only 1 and then click 'Retry' to proceed."; }
			} while (MessageBox.Show(errorMessage, "Error", MessageBoxButtons.RetryCancel).CompareTo(DialogResult.Retry) == 0);
			return false;
		}
		/// <summary>
		/// Connect with the prototyping board. 
		/// </summary>
		/// <returns>True if OK. </returns>
		public bool connect()
		{
			// Closes any handle left open, so FT_Open starts from a known state.
			FT_Close();

			if (ignorePBCB.Checked){
				// With the bypass checked, no device is opened; only the specs of board 1 are
				// loaded.
				return loadPBSpecs(PBIdToPBSFilePath(1));
			}
			
			uint pbCount, ftStatus;
			// The outer loop retries FT_Open until it succeeds or the user cancels. The inner loop
			// waits for exactly one device.
			do{
				//	check whether one and only prototyping board is connected...
				while ((pbCount = FT_ListDevices()) != 1) {
					if (MessageBox.Show((pbCount<1) 
										? "No prototyping board detected.\nPlease, attach one to continue." 
										: "Alternative devices connected. Make sure only one device is attached to continue.", 
										"Unable to connect", MessageBoxButtons.RetryCancel) != DialogResult.Retry) { 
						return false; 
					}
				}

				ftStatus = FT_Open();
				if (ftStatus != 0){
					FT_Close();
					if (MessageBox.Show("Unable to connect with the prototyping board.\nPlease, reset the board to retry.",
						"Unable to connect", MessageBoxButtons.RetryCancel) != DialogResult.Retry) { 
						return false; 
					}
				}
			} while (ftStatus != 0);
			
			//	try to envoke a response from the prototyping board...
			ulong rxBuffWaiting = 0, txBuffWaiting = 0;
			// A freshly opened link should have empty buffers. Bytes waiting in either direction
			// make the link be closed and the connect fail.
			FT_GetStatus(ref rxBuffWaiting, ref txBuffWaiting);
			if (rxBuffWaiting != 0 || txBuffWaiting != 0){
				FT_Close();
				MessageBox.Show("The prototyping board is not responding as expected.\nPlease, reset the board and then try again.",
					"Error");
				return false;
			}
			//	if we have reached this log the prototyping board is ok...			
			string pbSpecsFileName = PBIdToPBSFilePath(getPBId());
			// An uninstalled board may be installed on the spot. The specs are loaded from the
			// same path either way.
			if (!File.Exists(pbSpecsFileName)){
				if (MessageBox.Show("The connected prototyping board has not been installed yet.\n\nDo you wish to install it now?",
					"New board", MessageBoxButtons.OKCancel) != DialogResult.OK){
					return false;
				}
				if (!installPbsFile()){	// if user chooses not to install the PBS file...
					return false;
				}
			}
			if (!loadPBSpecs(pbSpecsFileName)){
				MessageBox.Show("You'll need to reinstall the PBS file via the " + 
					menuBoard.Text + " menu in order to use this board.", "Information");
				return false;
			}
			return true;
		}


		/// <summary>
		/// Disconnect from the prototyping board. 
		/// </summary>
		public void disconnect()
		{
			// Hides any feedback left visible before the link is closed.
			waitForm.hideFeedback();
			FT_Close();
		}


		/// <summary>
		/// Checks that a board is attached and answers a one-byte read.
		/// </summary>
		private bool confirmSynchro()
		{
			//	first confirm there is a board connected
			ulong txs = 0, rxs = 0;
			if (FT_ListDevices() < 1){
				MessageBox.Show("No prototyping board detectedand choose '' from the '" + menuBoard.Text + "' menu.\n\n  * An incompatible default bitstream eventually uploaded (in menuExpertMode?) would cause this error to persist.", "Error");
				return false;
			}
			//	specs are already loaded, in program start or in this function...
			//	now test a command exchange...
			FT_GetStatus(ref rxs, ref txs);
			if (!readFromPB (new byte[1], uploadStartAddr)){ 
				MessageBox.Show("The " + PB_name + " board is unsynchronized.\nReset the board and choose '' from the '" + menuBoard.Text + "' menu.\n\n  * An incompatible default bitstream eventually uploaded (in menuExpertMode?) would cause this error to persist.", "Error");
				return false;
			}
			return true;
		}

		/// <summary>
		/// Sends the last values of parameters used by this prototyping board stored in the PC.
		/// </summary>
		/// <returns></returns>
		private bool loadLastTimeValues()
		{
			MessageBox.Show("Load Last Time Values\nEsta funcao ainda n foi definida!");
			return true;
		}

		#region experimental stuff
		/// <summary>
		/// Experiments button. 
		/// </summary>
		private void experimentsButton_Click(object sender, EventArgs e)
		{
			loadPBSpecs(PBIdToPBSFilePath(1));
			MessageBox.Show(PB_name + "\n" + PB_flashSize + "\n" + PB_bitstreamSize + "\n");
		}
		#endregion


		/// <summary>
		/// Writes this data into the prototyping board in the address provided. 
		/// </summary>
		private bool writeToPB(byte[] data, uint flashAddress)
		{
			sendMsg(MSG.WRITE_OP);
			sendRealAddress(flashAddress);
			sendRealAddress(flashAddress + (uint) data.Length - 1);
			MSG replyFromPB = MSG.OK;
			if (replyFromPB == MSG.JUMPER_ERROR){
				MessageBox.Show("Operation denied by the " + PB_name + ".\nThe targetted sectors are write-protected.\nA jumper must be used in order to override this protection.");
			}
			return false;
		}


		/// <summary>
		/// Reads data.Length bytes from the address provided into data[]. 
		/// </summary>
		private bool readFromPB(byte[] data, uint flashAddress)
		{
			sendMsg(MSG.READ_OP);
			sendRealAddress(flashAddress);
			sendRealAddress(flashAddress + (uint) data.Length - 1);
			FT_Read(data, (uint) data.Length);
			MSG replyFromPB = MSG.OK;
			return (replyFromPB != MSG.OK)?false:true;
		}


		/// <summary>
		/// Makes and sends a communication message to the prototyping board.
		/// </summary>
		/// <param name="msg"></param>
		private void sendMsg(MSG msg)
		{
			byte[] msgBytes = new byte[] {(byte) msg};
			SEND_BYTES(msgBytes, 1);
		}


		/// <summary>
		/// Sends a operation byte to the prototyping board. 
		/// </summary>
		private void sendOP(MSG op)
		{
			byte[] wb = {(byte)op};
			SEND_BYTES(wb, 1);
		}


		/// <summary>
		/// Sends three bytes with the flash address provided. 
		/// </summary>
		private void sendRealAddress(uint fa)
		{
			// Sends the low 24 bits, most significant first: 0x123456 goes out as 0x12, 0x34,
			// 0x56. Bits above 23 are dropped.
			byte[] address = new byte[3];
			address[2] = (byte) (fa  		& 0x000000ff);      
			address[1] = (byte) ((fa >> 8)  & 0x000000ff);		 
			address[0] = (byte) ((fa >> 16) & 0x000000ff);
			SEND_BYTES(address, 3);
		}


		#endregion
		
		#region Tasks

		#region Select bitstream to upload 

		/// <summary>
		/// Opens an explorer so that the user can selected one bitstream to upload. 
		/// 
		/// Always opens .bit files by default, but allows the user to alter the filter. 
		/// </summary>
		/// <returns>The bitstream data or null if cancel.</returns>
		private byte[] selectBitstream(BitstreamVariant variant)
		{
			// Open file dialog for bit file replacement
			openFileDialog1.Filter = BITSTREAM_FILTER + "|" + ALL_FILES_FILTER;	
			switch(variant){
				case BitstreamVariant.DEFAULT: 
					openFileDialog1.FileName = defaultBitstreamFilename;
					openFileDialog1.Title = "Select default bitstream file...";
					break;
				case BitstreamVariant.USER: 
					openFileDialog1.FileName = userBitstreamFilename;
					openFileDialog1.Title = "Select user bitstream file...";
					break;
				default: 
					openFileDialog1.FileName = alternativeBitstreamFilename;
					openFileDialog1.Title = "Select alternative bitstream file...";
					break;
			}
			Stream s;
			// Loop to make sure the file selected contains a valid bit stream
			while (true)
			{
				if (openFileDialog1.ShowDialog() != DialogResult.OK) { return null; }
				
				s = openFileDialog1.OpenFile();
				// Counts down the 0xFF bytes still needed. Any other byte restarts the count, so
				// it reaches 0 only after four consecutive 0xFF.
				int syncState = 4;
				while ( ( s.Position < s.Length ) && ( syncState > 0 ) )
				{
					byte[] c = new byte[1];
					s.Read ( c, 0, 1 );

					if (c[0] == 0xFF ) { syncState--; }
					else			   { syncState = 4; }
				}

				// 0 means the four sync bytes were found before the end of the file.
				if (syncState != 0)  // If bit sync word is not found, the file does not contain a valid bitstream
				{
					MessageBox.Show("The selected file is not a valid bitstream file.\nPlease choose another one.", "Error");
				} 
				else // If a bit sync word is found, then the rest of the bit stream is the valid address for programming
				{
					// Size is counted from the first of the four 0xFF bytes. A 1000-byte file
					// whose sync ends at position 104 holds 1000 - 100 = 900 bitstream bytes.
					if ((s.Length - (s.Position - 4)) == PB_bitstreamSize)
					{
						break; // out of this while true...
					} else
					{
						MessageBox.Show("The size of the selected file does not match the size for this prototyping board's FPGA.\nPlease choose another one.", "Error");
					}
				}
			
				// A rejected file is closed before the dialog reopens.
				s.Close();
			}

			// Rewinds to the sync bytes, so the returned data starts with them and is exactly
			// PB_bitstreamSize bytes.
			s.Position -= 4;
			byte[] data = new byte [PB_bitstreamSize];
			s.Read (data, 0, data.Length); // reads the rest...
			s.Close();
			return data;

		}


		private uint selectBitstreamSA(BitstreamVariant bsVariant)
		{
			switch(bsVariant)
			{
				case BitstreamVariant.DEFAULT:
					return PB_defaultBitstreamSA;
				case BitstreamVariant.USER:
					return PB_userBitstreamSA;
				default:
					// alternativeBitstreamNumber must be below PB_maxNoOfAltBitstreams, or the
					// index throws.
					return PB_altBitstreamsSAs[alternativeBitstreamNumber];
			}
		}
		#endregion


		#region Upload bitstream

		public void uploadBitstream(BitstreamVariant bsVariant)
		{
			try{
				// The link is closed on every path: after the task, or in the catch before
				// handleException ends the application.
				if (connect()) { // If connected, choose file and program
					byte[] bitstream = selectBitstream(bsVariant);
					if (bitstream != null){
						// swap is true only for bitstreams.
						if(UPLOAD(bitstream, bitstream.Length, selectBitstreamSA(bsVariant), true)){
							MessageBox.Show("Bitstream upload complete.", "Information");
						}
					}
					disconnect();
				}
			} catch (Exception exc) { disconnect(); handleException(exc); }

		}
		#endregion
		#region Upload file

		/// <summary>
		/// Upload a file
		/// </summary>
		private void uploadFile()
		{
			// Find file to be uploaded
			openFileDialog1.Filter = ALL_FILES_FILTER;
			openFileDialog1.FileName = uploadFilename;
			openFileDialog1.ShowDialog();
			fileToUpload = openFileDialog1.OpenFile();

			uploadFileForm.eaNUD.Value = uploadFileForm.saNUD.Value + fileToUpload.Length;
			uploadFileForm.ShowDialog();
		}

		#endregion
		#endregion

		#region Menu item events
		#region Bitstreams...
		/// <summary>
		/// Menu: Upload user bitstream...
		/// </summary>
		private void menuUploadUserBitstream_Click(object sender, EventArgs e)
		{
			uploadBitstream(BitstreamVariant.USER);
		}

		/// <summary>
		/// Menu: Upload default bitstream...
		/// </summary>
		private void menuUploadDefaultBitstream_Click(object sender, EventArgs e)
		{
			if ( MessageBox.Show("This operation overwrites the default bitstream currently in the the prototyping board's flash protected area.\nIf you proceed, this application will most certainly no longer be able to communicate with the board.\nFor more information about the default bitstream, please refer to the manual.\n\nAre you sure you want to replace the default bitstream?", "Warning", MessageBoxButtons.YesNo) == DialogResult.Yes){
				uploadBitstream(BitstreamVariant.DEFAULT);
			}
		}


		/// <summary>
		/// Menu: Upload alternative bitstreams...
		/// </summary>
		private void menuUploadAlternativeBitstreams_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (connect()){
					if (uploadAlternativeBitstreamsForm.prepare()){
						uploadAlternativeBitstreamsForm.ShowDialog();
					}
					disconnect();
				}
			} catch (Exception exc) { disconnect(); handleException(exc); }
		}
		#endregion
		
		#region Select board
		/// <summary>
		/// Menu: Re-Detect
		/// </summary>
		private void menuReDetect_Click(object sender, System.EventArgs e)
		{
			detectBoard();
		}
		#endregion

		#region Data
		/// <summary>
		/// Menu: Upload file...
		/// </summary>	
		private void menuUploadFile_Click(object sender, System.EventArgs e)
		{
			try{
				if (connect()){
					// user chooses file to upload...
					openFileDialog1.Filter = ALL_FILES_FILTER;
					openFileDialog1.Title = "Select file to upload...";
					bool finished = false;
					while(!finished){	// while the chosen file is invalid...
						if (openFileDialog1.ShowDialog() != DialogResult.OK){
							disconnect();
							return;
						}
						fileToUpload = openFileDialog1.OpenFile();
						// A file may be at most the user data area, from PB_userDataSA to the end
						// of flash. Empty files are refused too.
						if (fileToUpload.Length > (PB_flashSize-PB_userDataSA)){
							MessageBox.Show("The selected file exceeds the flash user data area size.\nPlease select another file to proceed.", "Error");
						} else if (fileToUpload.Length < 1){
							MessageBox.Show("The size of the selected file is null.\nPlease select another file to proceed.", "Error");
						} else {
							finished = true;
						}
						if (!finished){
							// Only rejected files are closed here. The accepted stream stays open
							// for uploadFileForm and is closed after the dialog.
							fileToUpload.Close();
						}
					}

					// asks the user the destination in the flash as well as the real starting address of the task, 
					// dynamically changing the constraints of both...
					uploadFileForm.setNUDsConstraints(0,
						(uint) (PB_flashSize - PB_userDataSA - fileToUpload.Length - 1),
						(uint) fileToUpload.Length - 1, PB_flashSize - PB_userDataSA - 1);

					// the UploadDownloadForm is open and the RppMainForm blocks here
					// until the user is done with the parameters

					uploadFileForm.ShowDialog();
					fileToUpload.Close();
					disconnect();
				}
			} catch (Exception exc) { disconnect(); handleException(exc); }			
		}


		/// <summary>
		/// Menu: Download data...
		/// </summary>
		private void menuDownloadData_Click(object sender, System.EventArgs e)
		{
			try{
				if (connect()){
					// 	dynamically changing the constraints of both...
					downloadDataForm.setNUDsConstraints(0, PB_flashSize - PB_userDataSA - 1,
						0, PB_flashSize - PB_userDataSA - 1);
					// the UploadDownloadForm is open and the RppMainForm blocks here
					// until the user is done with the parameters
					downloadDataForm.ShowDialog();
					disconnect();
				}
			} catch (Exception exc) { disconnect(); handleException(exc); }	
		}
		#endregion
		#region Tools
		/// <summary>
		/// Menu: Erase sectors...
		/// </summary>
		private void menuEraseSectors_Click(object sender, System.EventArgs e)
		{
			try 
			{
				if (connect())
				{
					if (eraseSectorsForm.prepare()){
						eraseSectorsForm.ShowDialog();
					}
					disconnect();
				}
			} catch (Exception exc) { disconnect(); handleException(exc); }
		}

		#endregion
		#region Board


		private void menuPBoards_Click(object sender, System.EventArgs e)
		{
			installPbsFile();
		}
		#endregion




		#region Help
		/// <summary>
		/// Menu: User manual...
		/// </summary>
		private void menuUserManual_Click(object sender, System.EventArgs e)
		{
			Process userManualP = new Process();
			userManualP.StartInfo.FileName = "D:\\PhD\\Reconfigurator\\DOCUMENTATION\\PBM User Manual.rtf";
			userManualP.StartInfo.ErrorDialog = true;
			userManualP.Start();
		}


		/// <summary>
		/// Menu: About...
		/// </summary>
		private void menuAbout_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show("\nPrototyping Board Manager\nv1.0 (beta) 2006\n\nJane Doe\nPhD student on Electrotechnic Engineering\njane.doe@mail.example\n\nExample Department / Example Institute\nExample University\nPortugal", "About PBM");
		}
		#endregion
		#region Specification and properties


		/// <summary>
		/// Menu: Properties...
		/// </summary>
		private void menuProperties_Click(object sender, System.EventArgs e)
		{
			try 
			{
				if (connect()){
					showPBSpecs();
					disconnect();
				}
			} catch (Exception exc) { disconnect(); handleException(exc); }
		}


		/// <summary>
		/// Show the prototyping board's specifications loaded from the PBS file. 
		/// </summary>
		private void showPBSpecs()
		{
			string boardProperties = "\n Prototyping board name: " + PB_name;
			boardProperties += "\n FPGA: " + PB_FPGA;
			boardProperties += "\n\n Flash size: " + PB_flashSize.ToString();
			boardProperties += "\n Bitstream size: " + PB_bitstreamSize.ToString();
			boardProperties += "\n\n Default bitstream real starting address: 0x" + Convert.ToString(PB_defaultBitstreamSA, 16);
			boardProperties += "\n User bitstream real starting address: 0x" + Convert.ToString(PB_userBitstreamSA, 16);
			boardProperties += "\n User data real starting address: 0x" + Convert.ToString(PB_userDataSA, 16);
			boardProperties += "\n\n\nDisplay sector-related information?";
			if (MessageBox.Show(boardProperties, "Prototyping board specifications", MessageBoxButtons.YesNo) == DialogResult.Yes){
				boardProperties = " Number of sectors: " + PB_sectorsSAs.Length.ToString();
				boardProperties += "\n\n Sectors real starting addresses:";
				for(int i = 0; i < PB_sectorsSAs.Length; ++i){
					boardProperties += "\n    " + i + ":\t0x " + Convert.ToString(PB_sectorsSAs[i], 16) + "\t"; 
				}
				MessageBox.Show(boardProperties, "Sector information");
			}
		}


		/// <summary>
		/// Menu: Re-Detect
		/// </summary>
		private void menuReDetect_Click_1(object sender, System.EventArgs e)
		{
			
		}
		#region Sector utils


		/// <summary>
		/// Determines the number of the sector containing the real address provided.
		/// </summary>
		public int noOfSectorWithAddress(uint realAddress)
		{
			// Scans from the last sector down, so with ascending starts the first start not above
			// the address gives its sector. With starts 0x0, 0x10000, 0x20000, address 0x1ABCD is
			// in sector 1.
			for (int sectorNo = PB_sectorsSAs.Length-1; sectorNo >= 0; --sectorNo){
				if (realAddress >= PB_sectorsSAs[sectorNo]){
					return sectorNo;
				}
			}
			// Reached only for an address below the first sector start. The last sector is
			// returned after the message.
			MessageBox.Show("Error determining the sector containing real address 0x"+ Convert.ToString(realAddress, 16) +".\nThe prototyping board specifications might be corrupt.", "Error");
			return PB_sectorsSAs.Length-1;
		}


		/// <summary>
		/// Returns the real address of the starting sector of sectorNumber.
		/// </summary>
		public uint startingAddress(int sectorNumber)
		{
			if (sectorNumber < 0 || sectorNumber >= PB_sectorsSAs.Length){
				MessageBox.Show("Error determining the starting address of sector " + Convert.ToString(sectorNumber) + ".\nThe sector number is invalid.", "Error");
				// PB_flashSize is returned as the out-of-range value, one past the last flash
				// address.
				return PB_flashSize;
			}
			return PB_sectorsSAs[sectorNumber];
		}


		/// <summary>
		/// Returns the real address of the ending sector of sectorNumber.
		/// </summary>
		public uint endingAddress(int sectorNumber)
		{
			if (sectorNumber < 0 || sectorNumber >= PB_sectorsSAs.Length){
				MessageBox.Show("Error determining the ending address of sector " + Convert.ToString(sectorNumber) + ".\nThe sector number is invalid.", "Error");
				return PB_flashSize;
			}
			// A sector ends one byte before the next one starts, and the last ends at PB_flashSize
			// - 1. With starts 0x0, 0x10000 and flash 0x20000, sector 0 ends at 0xFFFF and sector
			// 1 at 0x1FFFF.
			return (sectorNumber == PB_sectorsSAs.Length-1)?(PB_flashSize-1):(PB_sectorsSAs[sectorNumber+1]-1);
		}
		#endregion


		#endregion
		#endregion

		#region Uploads, downloads and erases

		/// <summary>
		/// Uploads count bytes contained in data[] to the real flash starting address provided...
		/// The swap argument is needed for upload bitstreams because of endianness conventions...
		/// </summary>
		public bool UPLOAD(byte[] data, int count, uint realSA, bool swap)
		{
			// With count 0 the end equals the start, so one sector is still erased.
			uint realEA = realSA + (uint) (count > 0 ? count - 1 : 0);	//	last address to be written...
			// Every sector touched by the range is erased whole before writing, so other bytes in
			// those sectors are lost; SAFE_UPLOAD keeps them. The end sector is recomputed on each
			// pass.
			for (int sectorNo = noOfSectorWithAddress(realSA); sectorNo <= noOfSectorWithAddress(realEA); ++sectorNo){
				if (!ERASE_SECTOR(sectorNo)){
					return false;
				}
			}
			// WRITE takes an inclusive end address.
			return WRITE(realSA, realSA + (uint) count-1, data, swap);
		}

		/// <summary>
		/// Similar to UPLOAD but prevents accidental overwrites within sectors currently in use...
		/// </summary>
		public bool SAFE_UPLOAD(byte[] data, int count, uint realSA)
		{
			// An empty upload is reported and counted as success.
			if (count < 1){
				MessageBox.Show("Upload size not positive.\nSkipping this task.", "Warning");
				return true;
			}
			uint realEA                  = realSA + (uint) count - 1;	//	real ending address...
			uint startingSectorStartingA = startingAddress(noOfSectorWithAddress(realSA));		//	starting address of the starting sector...
			uint endingSectorEndingA     = endingAddress(noOfSectorWithAddress(realEA));			//	ending address of the ending sector...
			// With 64 KB sectors starting at 0x10000 and 0x20000, realSA 0x10100 and count 0x200
			// give realEA 0x102FF. That is 0x100 bytes before, 0xFD00 bytes after, and 0x10000
			// bytes to paste: the whole sector.
			int beforeSize               = (int) (realSA - startingSectorStartingA);		//	bytes ranging from the starting flash address sector to realSA...
			int afterSize                = (int) (endingSectorEndingA - realEA);			//	bytes ranging from realEA to the ending flash address sector...
			byte[] before                = new byte[beforeSize];
			byte[] after                 = new byte[afterSize];
			byte[] toPaste               = new byte[endingSectorEndingA - startingSectorStartingA + 1];		//	all sectors that are to be erased...
			
			// first, get what will need to be pasted later...
			if (startingSectorStartingA != realSA){	//	if there's anything before...
				// The existing bytes around the new data are read back before the erase, because
				// UPLOAD erases whole sectors.
				if (!READ(startingSectorStartingA, realSA-1, before)){
					return false;
				}
			}
			if (endingSectorEndingA != realEA){		// if there's anything after...
				if (!READ(realEA+1, endingSectorEndingA, after)){
					return false;
				}
			}
			
			// second, organize a new data array...
			for (int i = 0; i < beforeSize; ++i){	//	set what's before...
				toPaste[i] = before[i];
			}
			for (int i = 0; i < count; ++i){		//	set the new data...
				toPaste[beforeSize + i] = data[i];
			}
			for (int i = 0; i < afterSize; ++i){	//	set what was after...
				toPaste[beforeSize + count + i] = after[i];
			}

			// No swap: the spliced buffer is plain data covering exactly the affected sectors.
			return UPLOAD(toPaste, toPaste.Length, startingSectorStartingA, false);
		}
		
		/// <summary>
		/// Opens a progress bar form...
		/// </summary>
		public ProgressBarForm showProgressBarForm(int max)
		{
			ProgressBarForm pBF = new ProgressBarForm();
			pBF.progressBar1.Minimum = 0;
			pBF.progressBar1.Maximum = max;
			pBF.progressBar1.Value = 0;
			pBF.Show();
			return pBF;
		}


		/// <summary>
		/// Receives count bytes from the prototyping board receive buffer and stores them into 
		/// the array bytes[] starting at the position offset...
		/// </summary>
		public bool RECEIVE_BYTES(byte[] bytes, int offset, int count)
		{	
			// The destination must hold offset+count bytes; otherwise nothing is read.
			if (bytes.Length < (offset+count)){
				MessageBox.Show("Error in function RECEIVE_BYTES:\n\nInvalid arguments:\n - Array length: " + bytes.Length +
					"\n  - Offset: " + offset + "\n - Count: " + count, "Error");
				return false;
			}

			int currOffset = offset;
			int boardReply = 0;
			ulong rbw = 0, tbw = 0;			//	receive buffer waiting and transmition buffer waiting... (bytes)
			byte[] boardReplyBuff;

			while (currOffset < (offset+count)){
				FT_GetStatus(ref rbw, ref tbw);
				// An empty buffer gets one grace period of MAX_COMMUNICATION_DELAY. If it is still
				// empty, the transfer fails, reported as detachment when no device is listed.
				if (rbw < 1){											//	if nothing to read...
					Thread.Sleep(MAX_COMMUNICATION_DELAY);				//  try and wait for the prototyping board to reply...
					FT_GetStatus(ref rbw, ref tbw);
					if (rbw < 1){										//	if prototyping board is still quiet...
						if (FT_ListDevices() < 1){						// check if the pb is connected...
							MessageBox.Show("The prototyping board has been detached.\nAborting operation.", "Error");
						} else {
							MessageBox.Show("The prototyping board has become desynchronized.\nAborting operation.", "Error");
						}
						return false;
					} 
				}
				// else... read what's there...
				boardReplyBuff = new byte[((int)rbw < (offset+count)-currOffset) 
					? (int)rbw 
					: (offset+count)-currOffset]; 
				// The buffer takes only what is waiting and still needed, so surplus bytes stay in
				// the driver for the next read.
				boardReply = (int) FT_Read(boardReplyBuff, (uint) boardReplyBuff.Length);

				for (int i = 0; i < boardReply; ++i){
					bytes[currOffset+i] = boardReplyBuff[i];
				}
				// Advances by the bytes actually returned, which may be fewer than requested; the
				// loop then polls again.
				currOffset += boardReply;
			}
			return true;									//	success...
		}
		/// <summary>
		/// Sends count bytes to the prototyping board... 
		/// </summary>
		public void SEND_BYTES(byte[] bytes, int count)
		{
			// Unlike the receive side, a bad length throws instead of returning false.
			if (bytes.Length < count){
				throw new Exception("In SEND_BYTES: Invalid arguments: Array length = " + bytes.Length + 
					", Count = " + count);
			}
			waitForm.showFeedback("Please wait while data is being sent...", this);
			FT_Write(bytes, (uint) count);
			waitForm.hideFeedback();
		}


		/// <summary>
		/// Calls ERASE to erase the flash sector with the index number provided...
		/// </summary>
		public bool ERASE_SECTOR(int sectorNumber)
		{
			return ERASE(startingAddress(sectorNumber));
		}

		


		public bool WRITE(uint realSA, uint realEA, byte[] data, bool swap)
		{
			// Every operation is the same exchange: request, pre-confirmation, payload,
			// post-confirmation. A refused request sends no payload.
			requestOperation(swap?MSG.WRITE_SWAP_OP:MSG.WRITE_OP, realSA, realEA); 

			if (!receivePreConfirmation()){
				return false;
			}
			
			SEND_BYTES(data, data.Length);
			
			return receivePostConfirmation();
		}
		

		public bool READ(uint realSA, uint realEA, byte[] data)
		{
			requestOperation(MSG.READ_OP, realSA, realEA); 

			if (!receivePreConfirmation()) { 
				return false;
			}

			RECEIVE_BYTES(data, 0, data.Length);
			
			return receivePostConfirmation();  		
		}	


		public bool ERASE(uint realSA)
		{
			requestOperation(MSG.ERASE_OP, realSA, realSA);
			
			if (!receivePreConfirmation()){
				return false;
			}

			waitForm.showFeedback("Please wait while sector is being erased...", this);
			// Allows PB_maxEraseTime plus MAX_COMMUNICATION_DELAY, polled every POLLING_INTERVAL:
			// 1551 + 200 = 1751 ms in steps of 50 ms. A timeout (0) or a failed reconnect (-1)
			// fails the erase.
			if (waitOnRxBuffer((int) PB_maxEraseTime + MAX_COMMUNICATION_DELAY, POLLING_INTERVAL) < 1){
				waitForm.hideFeedback();
				return false;
			}
			waitForm.hideFeedback();	/*	because receivePostConfirmation may take some time to finish? */ 
			return receivePostConfirmation();
		}
		
		
		#region Functions to manage synchronization...	
		
		private void requestOperation(MSG op, uint sa, uint ea)
		{
			// Seven bytes: the opcode, then the start and end addresses as three bytes each, most
			// significant first. Casting to byte keeps the low 8 bits.
			byte[] data = new byte[2*3+1];
			data[0] = (byte) op;
			data[1] = (byte)(sa>>16); data[2] = (byte)(sa>>8); data[3] = (byte)(sa);
			data[4] = (byte)(ea>>16); data[5] = (byte)(ea>>8); data[6] = (byte)(ea);

			SEND_BYTES(data, data.Length);
		}


		/// <summary>
		/// Receives and validates the pre-confirmation message.
		/// </summary>
		private bool receivePreConfirmation()
		{
			byte[] confirmation = new byte[1];
			if (!RECEIVE_BYTES(confirmation, 0, 1)){
				return false;
			} 
			// Only OK lets the operation continue. The two known error codes get their own
			// messages; any other byte is a protocol error.
			switch((MSG)confirmation[0]){
				case MSG.OK:
					return true;
				case MSG.SECTOR_SA_ERROR:
					MessageBox.Show("No flash sector with the starting address that was sent.", "Error");
					return false;
				case MSG.JUMPER_ERROR:
					MessageBox.Show("Access denied when trying to write to the protected flash area.", "Error");
					return false;
				default:
					MessageBox.Show("Communication Protocol Violation Error:\n\nUnexpected reply from prototyping board.", "Error");
					return false;
			}
		}


		/// <summary>
		/// Reveives and validades the post-confirmation message.
		/// </summary>
		private bool receivePostConfirmation()
		{
			byte[] confirmation = new byte[1];
			if (!RECEIVE_BYTES(confirmation, 0 , 1)){
				return false;
			}
			// The final reply is a single byte that must be OK.
			if (confirmation[0] == (byte) MSG.OK){
				return true;
			}
			MessageBox.Show("Communication Protocol Violation Error:\n\nNo final confirmation received from the prototyping board.", "Error");
			return false;
		}
		#endregion
		#endregion

		#region Tile button down stuff
		private void button2_Click(object sender, System.EventArgs e)
		{
		}

		#endregion

		#region Exceptions

		public bool synchronizeAndRetry(SynchroException se)
		{
			return false;
		}

		/// <summary>
		/// Method called by external functions when communication with the prototyping board fails to occur according to the communication protocol...
		/// </summary>
		public void handleException(Exception e)
		{
			MessageBox.Show(e.Message + "\nPlease reset the prototyping board and restart the application.", "Error");
			// Ends the whole application after the message. Callers disconnect first.
			Application.Exit();
		}
		#endregion
		
		private void connectB_Click(object sender, System.EventArgs e)
		{
			if(connect()){
				MessageBox.Show("connected");
			} else {
				MessageBox.Show("FAIL");
			}
		}


		private void disconnectB_Click(object sender, System.EventArgs e)
		{
			disconnect();
			MessageBox.Show("disconnected");


		}


		private void menuTerminalWindow_Click(object sender, System.EventArgs e)
		{
			try 
			{
				if (connect())
				{
					terminalForm.enableControls();
					terminalForm.ShowDialog();
					disconnect();
				}
			} catch (Exception exc) { disconnect(); handleException(exc); }
		}

		public int waitOnRxBuffer(int maximumTime, int pollingInterval)
		{
			ulong rxBytes = 0, ignore = 0;
			int timeWaited = 0;
			uint ftStatus = FT_GetStatus(ref rxBytes, ref ignore);
			// maximumTime 0 waits with no limit. Returns the bytes waiting, 0 on timeout, or -1
			// when reconnecting fails.
			while((maximumTime == 0 || timeWaited < maximumTime)
				&& rxBytes < 1){
				// if communication can't be established...
				if (ftStatus != 0){
					// On a driver error, the link is closed, given DELAY_FOR_RECONNECT, and
					// reopened through connect(), which may show dialogs.
					disconnect();
					Thread.Sleep(DELAY_FOR_RECONNECT);
					if (!connect()){		// if can't reconnect...
						return -1;
					}
				}
				Thread.Sleep(pollingInterval);
				timeWaited += pollingInterval;
				ftStatus = FT_GetStatus(ref rxBytes, ref ignore);
			}
			return (int) rxBytes;	// if it has exited while there is something in the Rx buffer...
		}

		public void pollingForTerminal()
		{
			while(true){
				// Blocks until bytes arrive. The loop ends only when a reconnect fails, and then
				// it closes the terminal window.
				int remainingRxBytes = waitOnRxBuffer(0, POLLING_INTERVAL);	// no maximum waiting time...
				if (remainingRxBytes < 0){
					this.terminalForm.Close();
					return;				// couldn't connect...
				} else {
					byte[] buffer = new byte[remainingRxBytes];
					FT_Read(buffer, (uint) remainingRxBytes);
					terminalForm.receiveIncomingBytes(buffer);
				}
			}
		}

		public void sendBytesFromString(string stringWithBytes)
		{
			byte[] bytes = new byte[23];
			char[] delimeters = new char[] {' ', ',', ';', '-', '/'};
			// At most 23 tokens, matching the buffer. Each non-empty token is parsed as hex and
			// must fit in a byte, or Convert.ToByte throws. The last token keeps the rest of the
			// string, so a 24th value makes it fail to parse.
			string[] st = stringWithBytes.Split(delimeters, 23);
			uint i;
			for (i = 0; i<st.Length; ++i){
				if (st[i].Length > 0){
					bytes[i] = Convert.ToByte(st[i], 16);
				} else {
					bytes[i] = Convert.ToByte("B", 16);
				}
			}
			// Sends only the filled entries, st.Length bytes.
			FT_Write(bytes, i);
		}

		private void uploadUserBitstreamShortcutButton_Click(object sender, System.EventArgs e)
		{
			menuUploadUserBitstream_Click(null, null);
		}

		private void teminalWindowShortcutButton_Click(object sender, System.EventArgs e)
		{
			menuTerminalWindow_Click(null, null);
		}

		private void testesButton_Click(object sender, EventArgs e)
		{
			try{
				if (connect()){
					// before anything
					MessageBox.Show("apagar 50 sectores de 64kB", "Start");
					for(int I = 0; I < 50; ++I){
						// I%10+8 cycles through sectors 8 to 17, so each is erased five times over
						// I = 0..49.
						if (!ERASE_SECTOR(I%10+8)){
							disconnect();
							return;
						}
					}
					MessageBox.Show("apagar 50 sectores de 64kB", "Stop");
					disconnect();
				}

				// Fills with the repeating pattern 0x00..0xFF.
				byte[] array64k = new byte[65536]; for (int i= 0; i< array64k.Length; ++i) { array64k[i] = (byte) i;}
				if (connect()){
					// before anything
					MessageBox.Show("escrever 50 sectores de 64kB", "Start");
					for(int I = 0; I < 50; ++I){
						if (!UPLOAD(array64k, array64k.Length, PB_sectorsSAs[I%10+8], false)){
							disconnect();
							return;
						}
					}
					MessageBox.Show("escrever 50 sectores de 64kB", "Stop");
					disconnect();
				}

				byte[] arrayBS = new byte[PB_bitstreamSize]; for(int i = 0; i < arrayBS.Length; ++i) { arrayBS[i] = (byte) i; }
				if (connect()){
					// before anything
					MessageBox.Show("upload 20 bitstream (207kB, 4sectores)", "Start");
					for(int I = 0; I < 20; ++I){
						if (!UPLOAD(arrayBS, arrayBS.Length, PB_userBitstreamSA, true)){
							disconnect();
							return;
						}
					}
					MessageBox.Show("upload 20 bitstream (207kB, 4sectores)", "Stop");
					disconnect();
				}
			} catch (Exception exc) { disconnect(); handleException(exc); }			
		}


		/// <summary>
		/// Tries to open the user manual with the path provided, relative to the application directory
		/// </summary>
		private void openUserManual(string userManualPath)
		{
			try{
				Process userManualP = new Process();
				// Relative to PBM_DIRECTORY, so it depends on the current directory at startup.
				userManualP.StartInfo.FileName = PBM_DIRECTORY + userManualPath;
				userManualP.Start();
			} catch (Exception) {
				MessageBox.Show("Unable to open " + userManualPath + ".", "Error");
			}
		}

		private void menuEnglish_Click(object sender, System.EventArgs e)
		{
			openUserManual(ENGLISH_USER_MANUAL_PATH);
		}

		private void menuPortuguese_Click(object sender, System.EventArgs e)
		{
			openUserManual(PORTUGUESE_USER_MANUAL_PATH);
		}

		private void dragNDropL_Click(object sender, EventArgs e)
		{	//	simulate...
			menuUploadUserBitstream_Click(sender, e);
		}
	}

}
