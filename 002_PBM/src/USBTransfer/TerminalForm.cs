/*
 * A terminal window that sends bytes the user types through the owning form and shows the bytes
 * sent and received, as ASCII or as hex. Sending parses the input box into bytes, passes them to
 * owner.SEND_BYTES, and then appends both renderings to running history strings. Incoming bytes
 * enter through receiveIncomingBytes and are appended the same way. updateTextBoxes picks which
 * pair of strings to show from the radio buttons. A thread running owner.pollingForTerminal starts
 * when the form loads and is aborted when it closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Resources;

namespace USBTransfer
{
	public class TerminalForm : Form
	{
        #region Variables declaration

        private RppMainForm owner;

        /// <summary>
        /// TO_SEND holds the parsed bytes only during a send and is reset to empty afterwards.
        /// </summary>
        private byte[]  RECEIVED				= new byte[0],
                        SENT					= new byte[0],
                        TO_SEND					= new byte[0];

        private Thread  pollingThread;

        /// <summary>
        /// Both renderings are kept side by side, so switching mode swaps the displayed string
        /// without converting any bytes again.
        /// </summary>
        private String  RECEIVED_ASCII			= "",
                        RECEIVED_HEXADECIMAL	= "",
                        SENT_ASCII				= "",
                        SENT_HEXADECIMAL		= "";

        private int     MAX_NO_OF_BYTES_TO_SEND = 22;

        #endregion

        #region Controls declaration

		private TextBox		toSendTB;
		private Panel		colorP;
		private TextBox		receivedTB, sentTB;
		private Label		receivedL,	sentL,		toSendL;
		private Button		sendB,		closeB;
		private RadioButton hexadecimalRB, asciiRB;
		private Panel		separator2, separator1;  

        private System.ComponentModel.Container components = null;
        
        private Button clearB;

        #endregion

        #region Event handlers

        /// <summary>
        /// Parsing and sending come before the history strings are updated, so if either step fails
        /// the Sent box is left unchanged.
        /// </summary>
        private void sendB_Click(object sender, EventArgs e)
		{
			try
			{
                TO_SEND = byteArrayFromString(toSendTB.Text,asciiRB.Checked);

                owner.SEND_BYTES(TO_SEND, TO_SEND.Length);

                SENT_ASCII += bytesToString(TO_SEND, true);
                SENT_HEXADECIMAL += bytesToString(TO_SEND, false);
                TO_SEND = new byte[0];
                updateTextBoxes();
                // Focusing and selecting the input lets the next typed value replace the last one.
                toSendTB.Focus();
                toSendTB.SelectAll();
			}
            catch (FormatException)
            {
                MessageBox.Show("Unable to parse submitted string.\nPlease submit valid values for chosen mode.", "Error");
            }
            catch (Exception ex)
			{
				owner.handleException(ex);
			}

        }

        private void hexadecimalRB_CheckedChanged(object sender, EventArgs e)
        {
            updateTextBoxes();
        }

        #endregion

        /// <summary>
        /// InitializeComponent must run first because updateTextBoxes reads asciiRB and the text
        /// boxes. Hexadecimal is checked by default, so the first display uses the (empty) hex
        /// strings.
        /// </summary>
        public TerminalForm(RppMainForm ownerForm)
		{
			InitializeComponent();
            this.owner = ownerForm;
            updateTextBoxes();
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TerminalForm));
            this.receivedTB = new System.Windows.Forms.TextBox();
            this.sentTB = new System.Windows.Forms.TextBox();
            this.toSendTB = new System.Windows.Forms.TextBox();
            this.colorP = new System.Windows.Forms.Panel();
            this.clearB = new System.Windows.Forms.Button();
            this.separator2 = new System.Windows.Forms.Panel();
            this.asciiRB = new System.Windows.Forms.RadioButton();
            this.hexadecimalRB = new System.Windows.Forms.RadioButton();
            this.closeB = new System.Windows.Forms.Button();
            this.sendB = new System.Windows.Forms.Button();
            this.toSendL = new System.Windows.Forms.Label();
            this.receivedL = new System.Windows.Forms.Label();
            this.sentL = new System.Windows.Forms.Label();
            this.separator1 = new System.Windows.Forms.Panel();
            this.colorP.SuspendLayout();
            this.SuspendLayout();
            // 
            // receivedTB
            // 
            this.receivedTB.AccessibleDescription = "";
            this.receivedTB.AccessibleName = "";
            this.receivedTB.BackColor = System.Drawing.Color.Black;
            this.receivedTB.Font = new System.Drawing.Font("Courier New", 10F);
            this.receivedTB.ForeColor = System.Drawing.Color.AntiqueWhite;
            this.receivedTB.Location = new System.Drawing.Point(16, 36);
            this.receivedTB.Multiline = true;
            this.receivedTB.Name = "receivedTB";
            this.receivedTB.ReadOnly = true;
            this.receivedTB.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.receivedTB.Size = new System.Drawing.Size(552, 168);
            this.receivedTB.TabIndex = 30;
            this.receivedTB.TabStop = false;
            this.receivedTB.Text = "";
            this.receivedTB.DoubleClick += new System.EventHandler(this.receivedTB_DoubleClick);
            // 
            // sentTB
            // 
            this.sentTB.BackColor = System.Drawing.Color.Black;
            this.sentTB.Font = new System.Drawing.Font("Courier New", 10F);
            this.sentTB.ForeColor = System.Drawing.Color.AntiqueWhite;
            this.sentTB.Location = new System.Drawing.Point(12, 252);
            this.sentTB.Multiline = true;
            this.sentTB.Name = "sentTB";
            this.sentTB.ReadOnly = true;
            this.sentTB.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.sentTB.Size = new System.Drawing.Size(552, 152);
            this.sentTB.TabIndex = 70;
            this.sentTB.TabStop = false;
            this.sentTB.Text = "";
            this.sentTB.DoubleClick += new System.EventHandler(this.sentTB_DoubleClick);
            // 
            // toSendTB
            // 
            this.toSendTB.BackColor = System.Drawing.Color.Black;
            this.toSendTB.Font = new System.Drawing.Font("Courier New", 12F);
            this.toSendTB.ForeColor = System.Drawing.Color.AntiqueWhite;
            this.toSendTB.Location = new System.Drawing.Point(12, 444);
            this.toSendTB.MaxLength = 45;
            this.toSendTB.Name = "toSendTB";
            this.toSendTB.Size = new System.Drawing.Size(460, 26);
            this.toSendTB.TabIndex = 10;
            this.toSendTB.Text = "";
            // 
            // colorP
            // 
            this.colorP.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(78)), ((System.Byte)(152)));
            this.colorP.Controls.Add(this.clearB);
            this.colorP.Controls.Add(this.separator2);
            this.colorP.Controls.Add(this.asciiRB);
            this.colorP.Controls.Add(this.hexadecimalRB);
            this.colorP.Controls.Add(this.closeB);
            this.colorP.Controls.Add(this.sendB);
            this.colorP.Controls.Add(this.toSendTB);
            this.colorP.Controls.Add(this.sentTB);
            this.colorP.Controls.Add(this.toSendL);
            this.colorP.Location = new System.Drawing.Point(4, 4);
            this.colorP.Name = "colorP";
            this.colorP.Size = new System.Drawing.Size(576, 556);
            this.colorP.TabIndex = 85;
            // 
            // clearB
            // 
            this.clearB.BackColor = System.Drawing.SystemColors.Control;
            this.clearB.Location = new System.Drawing.Point(224, 512);
            this.clearB.Name = "clearB";
            this.clearB.Size = new System.Drawing.Size(112, 28);
            this.clearB.TabIndex = 40;
            this.clearB.Text = "Clear text boxes";
            this.clearB.Click += new System.EventHandler(this.clearB_Click);
            // 
            // separator2
            // 
            this.separator2.BackColor = System.Drawing.SystemColors.Control;
            this.separator2.Location = new System.Drawing.Point(0, 488);
            this.separator2.Name = "separator2";
            this.separator2.Size = new System.Drawing.Size(576, 4);
            this.separator2.TabIndex = 96;
            // 
            // asciiRB
            // 
            this.asciiRB.Cursor = System.Windows.Forms.Cursors.Hand;
            this.asciiRB.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.asciiRB.Location = new System.Drawing.Point(16, 524);
            this.asciiRB.Name = "asciiRB";
            this.asciiRB.Size = new System.Drawing.Size(92, 24);
            this.asciiRB.TabIndex = 60;
            this.asciiRB.TabStop = true;
            this.asciiRB.Text = "ASCII";
            this.asciiRB.CheckedChanged += new System.EventHandler(this.asciiRB_CheckedChanged);
            // 
            // hexadecimalRB
            // 
            this.hexadecimalRB.Checked = true;
            this.hexadecimalRB.Cursor = System.Windows.Forms.Cursors.Hand;
            this.hexadecimalRB.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.hexadecimalRB.Location = new System.Drawing.Point(16, 500);
            this.hexadecimalRB.Name = "hexadecimalRB";
            this.hexadecimalRB.Size = new System.Drawing.Size(92, 24);
            this.hexadecimalRB.TabIndex = 50;
            this.hexadecimalRB.TabStop = true;
            this.hexadecimalRB.Text = "Hexadecimal";
            this.hexadecimalRB.CheckedChanged += new System.EventHandler(this.hexadecimalRB_CheckedChanged);
            // 
            // closeB
            // 
            this.closeB.BackColor = System.Drawing.SystemColors.Control;
            this.closeB.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeB.Location = new System.Drawing.Point(480, 512);
            this.closeB.Name = "closeB";
            this.closeB.Size = new System.Drawing.Size(84, 28);
            this.closeB.TabIndex = 80;
            this.closeB.Text = "Close";
            // 
            // sendB
            // 
            this.sendB.BackColor = System.Drawing.SystemColors.Control;
            this.sendB.Location = new System.Drawing.Point(480, 444);
            this.sendB.Name = "sendB";
            this.sendB.Size = new System.Drawing.Size(84, 28);
            this.sendB.TabIndex = 20;
            this.sendB.Text = "Send";
            this.sendB.Click += new System.EventHandler(this.sendB_Click);
            // 
            // toSendL
            // 
            this.toSendL.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(78)), ((System.Byte)(152)));
            this.toSendL.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.toSendL.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.toSendL.Location = new System.Drawing.Point(16, 416);
            this.toSendL.Name = "toSendL";
            this.toSendL.Size = new System.Drawing.Size(68, 28);
            this.toSendL.TabIndex = 91;
            this.toSendL.Text = "To send:";
            this.toSendL.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // receivedL
            // 
            this.receivedL.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(78)), ((System.Byte)(152)));
            this.receivedL.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.receivedL.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.receivedL.Location = new System.Drawing.Point(20, 8);
            this.receivedL.Name = "receivedL";
            this.receivedL.Size = new System.Drawing.Size(68, 28);
            this.receivedL.TabIndex = 90;
            this.receivedL.Text = "Received:";
            this.receivedL.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // sentL
            // 
            this.sentL.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(78)), ((System.Byte)(152)));
            this.sentL.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.sentL.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.sentL.Location = new System.Drawing.Point(20, 228);
            this.sentL.Name = "sentL";
            this.sentL.Size = new System.Drawing.Size(68, 28);
            this.sentL.TabIndex = 89;
            this.sentL.Text = "Sent:";
            this.sentL.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // separator1
            // 
            this.separator1.BackColor = System.Drawing.SystemColors.Control;
            this.separator1.Location = new System.Drawing.Point(3, 220);
            this.separator1.Name = "separator1";
            this.separator1.Size = new System.Drawing.Size(577, 4);
            this.separator1.TabIndex = 97;
            // 
            // TerminalForm
            // 
            this.AcceptButton = this.sendB;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.closeB;
            this.ClientSize = new System.Drawing.Size(582, 564);
            this.Controls.Add(this.separator1);
            this.Controls.Add(this.receivedL);
            this.Controls.Add(this.sentL);
            this.Controls.Add(this.receivedTB);
            this.Controls.Add(this.colorP);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "TerminalForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Prototyping Board Manager - Terminal Window";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.TerminalForm_Closing);
            this.Load += new System.EventHandler(this.TerminalForm_Load);
            this.colorP.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #region Own methods

        /// <summary>
        /// Returns a new array holding oldArray followed by newArray, for example old {1,2} and new
        /// {3} give {1,2,3}. Neither input is changed.
        /// </summary>
        public byte[] insertBytes(byte[] newArray,byte[] oldArray)
        {
            byte[]  temp;

            temp = new byte[oldArray.Length + newArray.Length];
            oldArray.CopyTo(temp, 0);
            newArray.CopyTo(temp, oldArray.Length);

            return temp;
        }

        // converts byte array to string
        public string bytesToString(byte[] ba,bool asciiMode)
        {
            // In ASCII mode each byte becomes the char with the same code. In hex mode
            // Convert.ToString(b,16) gives lowercase digits with no padding, so values below 0x10
            // get a leading "0". For example {0x0A,0xFF} gives "0a ff ".
            string temp = "";
            if (asciiMode)
            {
                for (int i = 0; i < ba.Length; i++)
                {
                    temp += Convert.ToChar(ba[i]);
                }
            }
            else
            {
                for (int i = 0; i < ba.Length; i++)
                {
                    temp = temp + ((ba[i] < 0x10) ? "0" : "") + Convert.ToString(ba[i], 16) + " ";
                }
            }
            return temp;
        }


        public void updateTextBox(TextBox TB,byte[] byteArray,bool asciiMode)
        {
            TB.Text = "";
            // MaxLength is three characters per byte, the width of one hex entry.
            TB.MaxLength = byteArray.Length * 3;

            for (int i = 0; i < byteArray.Length; i++)
            {
                if (asciiMode)
                {
                    TB.Text = TB.Text + Convert.ToChar(byteArray[i]);
                }
                else
                {
                    TB.Text = TB.Text + ((byteArray[i] < 0x10) ? "0" : "") + Convert.ToString(byteArray[i], 16) + " ";
                }
            }

        }

        public void updateTextBox2(TextBox TB, byte[] byteArray, bool asciiMode)
        {
            String temp = "";
            String tempAll = "";

            // The text is built the same way as in updateTextBox but assigned to TB.Text once, at
            // the end.
            TB.MaxLength = byteArray.Length * 3;

            for (int i = 0; i < byteArray.Length; i++)
            {
                if (asciiMode)
                {
                    tempAll = tempAll + Convert.ToChar(byteArray[i]);
                }
                else
                {
                    tempAll = tempAll + ((byteArray[i] < 0x10) ? "0" : "") + Convert.ToString(byteArray[i], 16) + " ";
                }
                // Pieces are flushed into temp at i = 0, 40, 80 and so on, and the remainder is
                // added afterwards. For 3 bytes, byte 0 is flushed, and bytes 1 and 2 are added at
                // the end, giving the same text as plain concatenation.
                if ((i % 40) == 0)
                {
                    temp = temp + tempAll;
                    tempAll = "";
                }
                
            }
            temp = temp + tempAll;

            TB.Text = temp;
        }

        // disable controls on GUI before entering critical operation
        public void disableControls()
        {
            // The mode buttons and Clear are held off while receiveIncomingBytes appends to the
            // history, so the shown mode and the history don't change in the middle of an update.
            asciiRB.Enabled = false;
            hexadecimalRB.Enabled = false;
            clearB.Enabled = false;
        }

        // enable controls on GUI after critical operation
        public void enableControls()
        {
            asciiRB.Enabled = true;
            hexadecimalRB.Enabled = true;
            clearB.Enabled = true;

            // Returns keyboard focus to the input box.
            toSendTB.Focus();
        }

        /// <summary>
        /// Appends the incoming bytes to both the ASCII and the hex received history, then
        /// redisplays the current mode.
        /// </summary>
        public void receiveIncomingBytes(byte[] incomingBytes)
        {
            disableControls();
            RECEIVED_ASCII += bytesToString(incomingBytes, true);
            RECEIVED_HEXADECIMAL += bytesToString(incomingBytes, false);
            updateTextBoxes();
            enableControls();
        }

        private byte[] byteArrayFromString(String sourceString, bool asciiMode)
        {
            try
            {
                byte[] result;

                if (asciiMode)
                {
                    // Convert.ToByte(char) throws for characters above 255. That error becomes the
                    // FormatException below.
                    result = new byte[sourceString.Length];
                    for (int i = 0; i < result.Length; i++)
                    {
                        result[i] = Convert.ToByte(sourceString[i]);
                    }
                }
                else
                {
                    // In hex mode the input is split on any of these separators. Empty tokens from
                    // adjacent separators are skipped, and each other token is parsed in base 16.
                    // For example "0a, ff" gives tokens "0a", "" and "ff", and so the bytes
                    // {0x0A,0xFF}. A token such as "100" overflows a byte and fails.
                    char[] separators ={ ' ', ',', ';', '-', '/', '.', ':', '\\','|','_','(',')' };
                    String[] tempResult = sourceString.Split(separators, sourceString.Length);
                    // The token count is an upper bound on the number of bytes, and the copy below
                    // trims the array to the bytes actually parsed.
                    byte[] temp = new byte[tempResult.Length];
                    int tempLength = 0;
                    for (int i = 0; i < tempResult.Length; i++)
                    {
                        if (tempResult[i].Length > 0)
                        {
                            temp[tempLength++] = Convert.ToByte(tempResult[i], 16);
                        }
                    }
                    result = new byte[tempLength];
                    for (int i = 0; i < result.Length; i++)
                    {
                        result[i] = temp[i];
                    }
                }
                return result;
            }
            catch (Exception)
            {
                // Every parse failure is reported as FormatException, which sendB_Click turns into
                // the "Unable to parse" message box.
                throw new FormatException();
            }
        }
        public void switchPolling(bool on)
        {
        }

        #endregion

        /// <summary>
        /// Redraws the three boxes from the byte arrays through updateTextBox2, using the current
        /// mode.
        /// </summary>
        private void updateAllTextBoxes()
        {
            updateTextBox2(receivedTB, RECEIVED, asciiRB.Checked);
            updateTextBox2(sentTB, SENT, asciiRB.Checked);
            updateTextBox2(toSendTB, TO_SEND, asciiRB.Checked);
        }

        private void updateTextBoxes()
        {
            // Each box's MaxLength is set to the length of the string it is about to show.
            if (asciiRB.Checked)
            {
                this.sentTB.MaxLength = SENT_ASCII.Length;
                this.receivedTB.MaxLength = RECEIVED_ASCII.Length;
                this.sentTB.Text = SENT_ASCII;
                this.receivedTB.Text = RECEIVED_ASCII;
            }
            else
            {
                this.sentTB.MaxLength = SENT_HEXADECIMAL.Length;
                this.receivedTB.MaxLength = RECEIVED_HEXADECIMAL.Length;
                this.sentTB.Text = SENT_HEXADECIMAL;
                this.receivedTB.Text = RECEIVED_HEXADECIMAL;
            }
        }

        private void TerminalForm_Load(object sender, EventArgs e)
        {
            // The polling thread is created on Load, so it exists before Closing calls Abort on
            // it.
            pollingThread = new Thread(new ThreadStart(owner.pollingForTerminal));
            pollingThread.Start();
        }

        private void TerminalForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        { 
             pollingThread.Abort();
        }

        /// <summary>
        /// Empties the four history strings and the input box. The byte arrays are left as they
        /// are.
        /// </summary>
        private void clearB_Click(object sender, EventArgs e)
        {
            SENT_ASCII = "";
            SENT_HEXADECIMAL = "";
            RECEIVED_ASCII = "";
            RECEIVED_HEXADECIMAL = "";
            toSendTB.Text = "";
            updateTextBoxes();
        }

        private void asciiRB_CheckedChanged(object sender, EventArgs e)
        {
            updateTextBoxes();
        }

        /// <summary>
        /// Double-clicking a history box selects all of its text.
        /// </summary>
        private void receivedTB_DoubleClick(object sender, EventArgs e)
        {
            receivedTB.SelectAll();
        }

        private void sentTB_DoubleClick(object sender, EventArgs e)
        {
            sentTB.SelectAll();
        }
	}
}
