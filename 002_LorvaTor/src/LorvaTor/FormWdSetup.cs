/*
 * Provides a serial-port setup window for a display device: it reads the device name, firmware
 * version and a setup block, shows the setup values in combo boxes, and writes an edited block
 * back. Read, Write and Reset to Default each open the port through RS232, check DSR, find the
 * device's baud rate through PrinterCommands, exchange commands, then close the port and show the
 * elapsed time. The Setup* byte fields are shared state: a read fills them from the returned
 * block, the combo-box handlers change them, and a write packs them back into a 20-byte block. The
 * COM port, baud rate and format are saved to application settings on close and restored on load.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Text;

namespace LorvaTor
{
    public class FormWdSetup : Form
    {
        /// <summary>
        /// The window title and version text are built from this name at load.
        /// </summary>
        private String AppPrinterName = "WD-2027";
        private String AppVersion = "";
        /// <summary>
        /// Cached result of the baud-rate probe; 0 means not yet detected or no reply. AutoBaudrate
        /// only probes while it is 0, so any code that needs a fresh probe must reset it first.
        /// </summary>
        private int Baudrate = 0;

        /// <summary>
        /// The Setup* bytes mirror bytes 5 to 12 of the device setup block, one field per byte, in
        /// the same order that SetupRead unpacks and SetupWrite packs them.
        /// </summary>
        private byte SetupCgRomType = 0;
        private byte SetupCustomId = 0;
        private byte SetupCommandMode = 0;

        /// <summary>
        /// Starts at 0xFF, the block's no-change value, until a read or a selection replaces it.
        /// </summary>
        private byte SetupIcs = 0xFF;
        private byte SetupCodePage = 0xFF;

        /// <summary>
        /// Holds an index, not a rate: 0 to 4 stand for 4800 to 115200, as mapped by
        /// SetupBaudRateIndexToString.
        /// </summary>
        private byte SetupBaudrate = 0;
        private byte SetupComDataFormat = 0;
        private byte SetupBrightness = 0xFF;

        private System.ComponentModel.IContainer components = null;

        public FormWdSetup()
        {
            InitializeComponent();
        }

        // Main Entry
        private void FormWdSetup_Load(object sender, EventArgs e)
        {
            // Any other name leaves AppVersion empty, so the title ends in "Setup ".
            if (AppPrinterName == "WD-2027")
            {
                AppVersion = "v1.0a";
            }
            this.Text = AppPrinterName + " Setup " + AppVersion;

            // The toolbar defaults set here are overwritten by LoadDefaultSettings a few lines
            // below.
            toolStripCmbBaudRate.Text = "9600";
            toolStripCmbBaudRate.Items.Add("4800");
            toolStripCmbBaudRate.Items.Add("9600");
            toolStripCmbBaudRate.Items.Add("19200");
            toolStripCmbBaudRate.Items.Add("38400");
            toolStripCmbBaudRate.Items.Add("115200");

            toolStripCmbComFm.Text = "N,8,1";
            toolStripCmbComFm.Items.Add("N,8,1");
            toolStripCmbComFm.Items.Add("N,7,1");
            toolStripCmbComFm.Items.Add("E,8,1");
            toolStripCmbComFm.Items.Add("E,7,1");
            toolStripCmbComFm.Items.Add("O,8,1");
            toolStripCmbComFm.Items.Add("O,7,1");

            cboSetupCodePage.Items.Clear();
            cboSetupCodePage.Text = "Default";
            cboSetupCodePage.Items.Add("PC437");
            cboSetupCodePage.Items.Add("Katakana");
            cboSetupCodePage.Items.Add("PC850");
            cboSetupCodePage.Items.Add("PC860");
            cboSetupCodePage.Items.Add("PC863");
            cboSetupCodePage.Items.Add("PC865");
            cboSetupCodePage.Items.Add("Slavonic");
            cboSetupCodePage.Items.Add("Russia");
            cboSetupCodePage.Items.Add("Greek");
            cboSetupCodePage.Items.Add("WPC1252");
            cboSetupCodePage.Items.Add("PC858");
            cboSetupCodePage.Items.Add("ISO8859-7");
            cboSetupCodePage.Items.Add("PC857");

            SetToolTip();
            // Must run before the next line so that RS232 gets the saved port name, not the
            // designer's "COM1".
            LoadDefaultSettings();

            RS232.PortName = toolStripCmbComNo.Text;
        }

        private void SetToolTip()
        {
            ToolTip t = new ToolTip();
            t.AutoPopDelay = 5000;
            t.InitialDelay = 500;
            t.ReshowDelay = 300;
            t.ShowAlways = true;
        }

        // Close
        private void FormWdSetup_FormClosing(object sender, FormClosingEventArgs e)
        {
            SaveDefaultSettings();
        }

        // Close
        private void SaveDefaultSettings()
        {
            // int.Parse throws a FormatException if the baud-rate text is not a plain number; that
            // box is disabled, so only code sets its text.
            LorvaTor.Properties.Settings.Default.ComPortName = this.toolStripCmbComNo.Text;
            LorvaTor.Properties.Settings.Default.ComBaudRate = int.Parse(this.toolStripCmbBaudRate.Text);
            LorvaTor.Properties.Settings.Default.ComFormat = this.toolStripCmbComFm.Text;

            LorvaTor.Properties.Settings.Default.Save();
        }

        // StartUp Load
        private void LoadDefaultSettings()
        {
            this.toolStripCmbComNo.Text = LorvaTor.Properties.Settings.Default.ComPortName;
            this.toolStripCmbBaudRate.Text = LorvaTor.Properties.Settings.Default.ComBaudRate.ToString();
            this.toolStripCmbComFm.Text = LorvaTor.Properties.Settings.Default.ComFormat;
        }

        // Selected
        private void toolStripCmbComNo_Selected(object sender, EventArgs e)
        {
            // A new port may have a device at a different rate, so clearing Baudrate forces the
            // next AutoBaudrate call to probe again.
            RS232.PortName = toolStripCmbComNo.Text;
            Baudrate = 0;
        }

        // ComboBox OnPopup
        private void toolStripCmbComNo_Click(object sender, EventArgs e)
        {
            // Wired to both Click and DropDown, so the list is rebuilt from the ports RS232
            // reports each time it opens, and ports added or removed since are shown.
            toolStripCmbComNo.Items.Clear();
            foreach (String s in RS232.GetPortNameArray())
            {
                toolStripCmbComNo.Items.Add(s);
            }
        }

        private void toolStripCmbBaudRate_Selected(object sender, EventArgs e)
        {

        }

        // Printer response Check : Return AutoDetect Baudrate
        private void AutoBaudrate()
        {
            // Skips the probe when a rate is already cached; SetupRead and SetupWrite clear
            // Baudrate first, so they always probe.
            if (Baudrate == 0)
                Baudrate = PrinterCommands.AutoBaudrateToPrinter();
            
            // Printer no Response
            if (Baudrate == 0)
            {
                // A hand-icon message box is the only sign of failure here; callers still test
                // Baudrate for 0 and stop.
                string sMsg = "Printer no Respone ???";
                string caption = "*** Test Informations ***";

                MessageBox.Show(sMsg, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        // Check PortOpen, Send Command, and Disanble Button, and Show Status
        private void SendCommandByte_DisableButton_ShowStatus(byte[] bb)
        {
            // 取得程式開始執行的時間
            double startTime = System.DateTime.Now.Ticks;
            double elapsedTime = System.DateTime.Now.Ticks;

            toolStripProgressBar1.Maximum = 3;
            toolStripProgressBar1.Minimum = 0;
            toolStripProgressBar1.Value = 0;

            if (!RS232.IsPortOpen())
            {
                if (RS232.PortOpen() && RS232.IsDsrReady(10))
                {
                    AutoBaudrate();
                    if (Baudrate != 0)
                    {
                        toolStripCmbBaudRate.Text = Baudrate.ToString();

                        RS232.WriteByte(bb, 0, bb.Length);
                        toolStripProgressBar1.Value = 3;
                    }
                }
            }

            // 取得經過的時間
            elapsedTime = (System.DateTime.Now.Ticks - startTime) / 10000000;
            toolStripStatusTime.Text = String.Format("{0:F2}", elapsedTime) + "s";
            RS232.PortClose();
        }

        // Baud Rate
        private void cboSetupBaudRate_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Inverse of SetupBaudRateIndexToString, e.g. "38400" gives 3. Text not in the list,
            // such as "Default", leaves SetupBaudrate as it was.
            switch (this.cboSetupBaudRate.Text)
            {
                case "9600": SetupBaudrate = 1; break;
                case "19200": SetupBaudrate = 2; break;
                case "38400": SetupBaudrate = 3; break;
                case "115200": SetupBaudrate = 4; break;
                default: break;
            }
        }

        // 0:4800, 1:9600, 2:19200, 3:38400, 4;115200

        private String SetupBaudRateIndexToString(int index)
        {
            // An index outside 0 to 4 gives an empty string, which blanks the combo box.
            String s = "";

            switch (index)
            {
                case 0: s = "4800"; break;
                case 1: s = "9600"; break;
                case 2: s = "19200"; break;
                case 3: s = "38400"; break;
                case 4: s = "115200"; break;
                default: break;
            }
            return s;
        }

        // Code Page     : PC437
        private void cboSetupCodePage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The device numbers are not consecutive, e.g. "Greek" is 12 and "PC857" is 66. Any
            // unmatched text, including "Default", sets 0, the same value as PC437.
            switch (cboSetupCodePage.Text)
            {
                case "PC437": SetupCodePage = 0; break;
                case "Katakana": SetupCodePage = 1; break;
                case "PC850": SetupCodePage = 2; break;
                case "PC860": SetupCodePage = 3; break;
                case "PC863": SetupCodePage = 4; break;
                case "PC865": SetupCodePage = 5; break;
                case "Slavonic": SetupCodePage = 6; break;
                case "Russia": SetupCodePage = 7; break;
                case "Greek": SetupCodePage = 12; break;
                case "WPC1252": SetupCodePage = 16; break;
                case "PC858": SetupCodePage = 19; break;
                case "WPC1257": SetupCodePage = 26; break;
                case "ISO8859-7": SetupCodePage = 64; break;
                case "PC857": SetupCodePage = 66; break;
                default: SetupCodePage = 0; break;
            }
        }

        /// <summary>
        /// Unknown numbers are shown as their decimal text, e.g. 200 gives "200", so a device value
        /// outside the table still appears.
        /// </summary>
        private String SetupCodePageIndexToString(int index)
        {
            String s = "";

            switch (index)
            {
                case 0: s = "PC437"; break;
                case 1: s = "Katakana"; break;
                case 2: s = "PC850"; break;
                case 3: s = "PC860"; break;
                case 4: s = "PC863"; break;
                case 5: s = "PC865"; break;
                case 6: s = "Slavonic"; break;
                case 7: s = "Russia"; break;
                case 12: s = "Greek"; break;
                case 16: s = "WPC1252"; break;
                case 19: s = "PC858"; break;
                case 26: s = "WPC1257"; break;
                case 64: s = "ISO8859-7"; break;
                case 66: s = "PC857"; break;
                default: s = index.ToString(); break;
            }
            return s;
        }

        // International Char. Set    : USA
        private void cboSetupIcs_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Unmatched text, including "Default", sets 0, the same value as USA.
            switch (cboSetupIcs.Text)
            {
                case "USA": SetupIcs = 0; break;
                case "France": SetupIcs = 1; break;
                case "Germany": SetupIcs = 2; break;
                case "UK": SetupIcs = 3; break;
                case "Denmark1": SetupIcs = 4; break;
                case "Sweden": SetupIcs = 5; break;
                case "Italy": SetupIcs = 6; break;
                case "Spain1": SetupIcs = 7; break;
                case "Japan": SetupIcs = 8; break;
                case "Norway": SetupIcs = 9; break;
                case "Denmark2": SetupIcs = 10; break;
                default: SetupIcs = 0; break;
            }
        }

        /// <summary>
        /// As with code pages, an unknown index is shown as its number, e.g. 15 gives "15".
        /// </summary>
        private String SetupIcsIndexToString(int index)
        {
            String s = "";

            switch (index)
            {
                case 0: s = "USA"; break;
                case 1: s = "France"; break;
                case 2: s = "Germany"; break;
                case 3: s = "UK"; break;
                case 4: s = "Denmark1"; break;
                case 5: s = "Sweden"; break;
                case 6: s = "Italy"; break;
                case 7: s = "Spain1"; break;
                case 8: s = "Japan"; break;
                case 9: s = "Norway"; break;
                case 10: s = "Denmark2"; break;
                default: s = index.ToString(); break;
            }
            return s;
        }

        // Get Serial Number From CheckSetupData
        private String CheckSetupSerialNumberDataToString(byte[] cc)
        {
            byte[] t = new byte[16];
            Array.Copy(cc, 34, t, 0, 16);
            for (int i = 0; i < t.Length; i++)
            {
                if (t[i] == 0xFF)
                    t[i] = 0x20;
            }

            String s = Encoding.UTF8.GetString(t).Trim();

            return s;
        }

        // Setup : Read
        private void btnSetupRead_Click(object sender, EventArgs e)
        {
            // 取得程式開始執行的時間
            double startTime = System.DateTime.Now.Ticks;
            // DateTime ticks are 100 ns each, so dividing the difference by 10,000,000 gives
            // seconds, e.g. 15,000,000 ticks gives 1.50 and the label shows "1.50s".
            double elapsedTime = System.DateTime.Now.Ticks;

            toolStripProgressBar1.Maximum = 3;
            toolStripProgressBar1.Minimum = 0;
            toolStripProgressBar1.Value = 0;

            // The tab is disabled while the exchange runs, and the port is closed however
            // SetupRead returns, including on an early return.
            tabControl1.Enabled = false;

            SetupRead();

            // 取得經過的時間
            elapsedTime = (System.DateTime.Now.Ticks - startTime) / 10000000;
            toolStripStatusTime.Text = String.Format("{0:F2}", elapsedTime) + "s";
            RS232.PortClose();

            this.tabControl1.Enabled = true;
        }

        /// <summary>
        /// Each step returns at the first failure, leaving the controls as they were; Write and
        /// Reset to Default are enabled only when every step succeeds, so a write never runs before
        /// the Setup fields hold values read from the device.
        /// </summary>
        private void SetupRead()
        {
            if (!RS232.PortOpen()) return;
            if (!RS232.IsDsrReady(10)) return;

            // Clearing the cache makes AutoBaudrate probe again, because the device rate may have
            // changed since the last exchange.
            Baudrate = 0;
            AutoBaudrate();
            if (Baudrate == 0) return;
            toolStripCmbBaudRate.Text = Baudrate.ToString();

            RS232.SetDataModeText();
            RS232.ClearReceiveBuffer();

            byte[] cmd = StarCom.ReadPrinterName;
            RS232.WriteByte(cmd, 0, cmd.Length);
            // The assignment yields the received string itself, so the null test checks the reply,
            // not the TextBox's Text; on null the name box is left with that value and the read
            // stops.
            if ((txtDeviceName.Text = RS232.CheckRxBufferToStringCheckEndByNull()) == null) return;
            RS232.ClearReceiveBuffer();

            cmd = StarCom.ReadFirmwareVersion;
            RS232.WriteByte(cmd, 0, cmd.Length);
            if ((txtFwVersion.Text = RS232.CheckRxBufferToStringCheckEndByNull()) == null) return;
            RS232.ClearReceiveBuffer();

            // Read setup data
            byte[] bb;
            if ((bb = PrinterCommands.SendSetupRead()) == null) return;
            // The block must start with the same four header bytes that SetupWrite puts in front
            // of its own block; otherwise the read stops here.
            if (bb[0] != 0x55 || bb[1] != 0xAA || bb[2] != 0x5A || bb[3] != 0xA5) return;

            // MCU Init + Device Initial
            cmd = StarCom.DspInit;
            RS232.WriteByte(cmd, 0, cmd.Length);

            // Bytes 5 to 11 are copied in the same positions SetupWrite uses, so an unchanged read
            // followed by a write sends these values back as read.
            SetupCgRomType = bb[5];
            SetupCustomId = bb[6];
            SetupCommandMode = bb[7];
            SetupIcs = bb[8];
            SetupCodePage = bb[9];
            SetupBaudrate = bb[10];
            SetupComDataFormat = bb[11];

            // Setting Text shows the stored value even when it is not in the list, because the
            // IndexToString helpers fall back to the number's text.
            this.cboSetupBaudRate.Text = SetupBaudRateIndexToString(SetupBaudrate);
            this.cboSetupIcs.Text = SetupIcsIndexToString(SetupIcs);
            this.cboSetupCodePage.Text = SetupCodePageIndexToString(SetupCodePage);

            this.btnSetupWrite.Enabled = true;
            this.btnSetupErase.Enabled = true;

            RS232.WriteString("** Setup Read Ok  **");
        }

        // Setup : Write
        private void DspSetupWrite()
        {

            // 取得程式開始執行的時間
            double startTime = System.DateTime.Now.Ticks;
            // Uses the same ticks-to-seconds timing as the read button.
            double elapsedTime = System.DateTime.Now.Ticks;

            toolStripProgressBar1.Maximum = 3;
            toolStripProgressBar1.Minimum = 0;
            toolStripProgressBar1.Value = 0;

            this.tabControl1.Enabled = false;

            bool bMsgBoxOn = SetupWrite();

            // 取得經過的時間
            elapsedTime = (System.DateTime.Now.Ticks - startTime) / 10000000;
            toolStripStatusTime.Text = String.Format("{0:F2}", elapsedTime) + "s";
            // The port is closed here whether SetupWrite succeeds or fails; the message form opens
            // only on success.
            RS232.PortClose();

            this.tabControl1.Enabled = true;

            if (bMsgBoxOn)
            {
                Form FormSubMain = new FormMsg();
                FormSubMain.Text = "Setup Information";
                FormSubMain.Show();
            }
        }

        /// <summary>
        /// Returns true only after every step succeeds, and the progress bar reaches its maximum of
        /// 3 only on that path.
        /// </summary>
        private bool SetupWrite()
        {
            if (!RS232.PortOpen()) return false;
            if (!RS232.IsDsrReady(10)) return false;

            Baudrate = 0;
            AutoBaudrate();
            if (Baudrate == 0) return false;
            toolStripCmbBaudRate.Text = Baudrate.ToString();

            // 0xFF : no change, same as Get State
            byte[] sParamW = new byte[20];
            // Every byte not set below keeps 0xFF, so bytes 13 to 19 are always sent as 0xFF.
            for (int i = 0; i < sParamW.Length; i++)
                sParamW[i] = 0xFF;

            sParamW[0] = 0x55;
            sParamW[1] = 0xAA;
            sParamW[2] = 0x5A;
            sParamW[3] = 0xA5;
            // Byte 4 carries the block length, 20.
            sParamW[4] = (byte)sParamW.Length;

            sParamW[5] = SetupCgRomType;
            sParamW[6] = SetupCustomId;
            sParamW[7] = SetupCommandMode;
            sParamW[8] = SetupIcs;

            sParamW[9] = SetupCodePage;
            sParamW[10] = SetupBaudrate;
            sParamW[11] = SetupComDataFormat;
            // SetupBrightness is never read back from the device, so this always sends 0xFF, no
            // change.
            sParamW[12] = SetupBrightness;

            if (!PrinterCommands.SendSetupWrite(sParamW)) return false;

            // Reset Set to Init
            RS232.WriteString(StarCom.InitPrinter);

            RS232.WriteString("** Setup Write Ok **");
            RS232.WriteString("* Display  Restart *");
            // Blocks the UI thread for 1.5 s between the text messages and the flash request.
            Thread.Sleep(1500);
            // Stops with false if either flash command cannot be written.
            if (!RS232.WriteString(PrinterCommands.comFlashRequest)) return false;
            if (!RS232.WriteString(PrinterCommands.comFlashRestart)) return false;

            toolStripProgressBar1.Value = 3;
            return true;
        }

        private void btnSetupWrite_Click(object sender, EventArgs e)
        {
            DspSetupWrite();
        }

        private void btnSetupErase_Click(object sender, EventArgs e)
        {
            // Resets only ICS, code page and baud rate (index 1, 9600); the other Setup bytes keep
            // their values from the last read before the write.
            SetupIcs = 0;
            SetupCodePage = 0;
            SetupBaudrate = 1;

            // Updates the combo boxes so the screen matches the values about to be written.
            cboSetupBaudRate.Text = SetupBaudRateIndexToString(SetupBaudrate);
            cboSetupIcs.Text = SetupIcsIndexToString(SetupIcs);
            cboSetupCodePage.Text = SetupCodePageIndexToString(SetupCodePage);
            DspSetupWrite();
        }

        // Click on Setup Tab Page
        private void tabSetup_Click(object sender, EventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            // Releases the components container only when called from Dispose and when it is set;
            // base.Dispose then releases the form's controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // <summary>
        // Required method for Designer support - do not modify
        // the contents of this method with the code editor.
        // </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabSetup = new System.Windows.Forms.TabPage();
            this.cboSetupBaudRate = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnSetupRead = new System.Windows.Forms.Button();
            this.label51 = new System.Windows.Forms.Label();
            this.label50 = new System.Windows.Forms.Label();
            this.label47 = new System.Windows.Forms.Label();
            this.label46 = new System.Windows.Forms.Label();
            this.cboSetupCodePage = new System.Windows.Forms.ComboBox();
            this.btnSetupWrite = new System.Windows.Forms.Button();
            this.btnSetupErase = new System.Windows.Forms.Button();
            this.txtFwVersion = new System.Windows.Forms.TextBox();
            this.cboSetupIcs = new System.Windows.Forms.ComboBox();
            this.txtDeviceName = new System.Windows.Forms.TextBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripStatusTime = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripCmbComNo = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripCmbBaudRate = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripCmbComFm = new System.Windows.Forms.ToolStripComboBox();
            this.tabControl1.SuspendLayout();
            this.tabSetup.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabSetup);
            this.tabControl1.Font = new System.Drawing.Font("Arial", 11F);
            this.tabControl1.Location = new System.Drawing.Point(-2, 35);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(485, 196);
            this.tabControl1.TabIndex = 6;
            // 
            // tabSetup
            // 
            this.tabSetup.Controls.Add(this.cboSetupBaudRate);
            this.tabSetup.Controls.Add(this.label1);
            this.tabSetup.Controls.Add(this.btnSetupRead);
            this.tabSetup.Controls.Add(this.label51);
            this.tabSetup.Controls.Add(this.label50);
            this.tabSetup.Controls.Add(this.label47);
            this.tabSetup.Controls.Add(this.label46);
            this.tabSetup.Controls.Add(this.cboSetupCodePage);
            this.tabSetup.Controls.Add(this.btnSetupWrite);
            this.tabSetup.Controls.Add(this.btnSetupErase);
            this.tabSetup.Controls.Add(this.txtFwVersion);
            this.tabSetup.Controls.Add(this.cboSetupIcs);
            this.tabSetup.Controls.Add(this.txtDeviceName);
            this.tabSetup.Location = new System.Drawing.Point(4, 26);
            this.tabSetup.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tabSetup.Name = "tabSetup";
            this.tabSetup.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tabSetup.Size = new System.Drawing.Size(477, 166);
            this.tabSetup.TabIndex = 6;
            this.tabSetup.Text = "Setup";
            this.tabSetup.UseVisualStyleBackColor = true;
            // 
            // cboSetupBaudRate
            // 
            this.cboSetupBaudRate.FormattingEnabled = true;
            this.cboSetupBaudRate.Items.AddRange(new object[] {
            "9600",
            "19200",
            "38400",
            "115200"});
            this.cboSetupBaudRate.Location = new System.Drawing.Point(207, 56);
            this.cboSetupBaudRate.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.cboSetupBaudRate.Name = "cboSetupBaudRate";
            this.cboSetupBaudRate.Size = new System.Drawing.Size(165, 25);
            this.cboSetupBaudRate.TabIndex = 70;
            this.cboSetupBaudRate.Text = "Default";
            this.cboSetupBaudRate.SelectedIndexChanged += new System.EventHandler(this.cboSetupBaudRate_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(2, 56);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(205, 25);
            this.label1.TabIndex = 69;
            this.label1.Text = "Baud Rate";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnSetupRead
            // 
            this.btnSetupRead.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnSetupRead.Font = new System.Drawing.Font("Microsoft JhengHei", 11F);
            this.btnSetupRead.ImageIndex = 3;
            this.btnSetupRead.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnSetupRead.Location = new System.Drawing.Point(385, 8);
            this.btnSetupRead.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnSetupRead.Name = "btnSetupRead";
            this.btnSetupRead.Size = new System.Drawing.Size(79, 36);
            this.btnSetupRead.TabIndex = 80;
            this.btnSetupRead.Text = "Read";
            this.btnSetupRead.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnSetupRead.UseVisualStyleBackColor = true;
            this.btnSetupRead.Click += new System.EventHandler(this.btnSetupRead_Click);
            // 
            // label51
            // 
            this.label51.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label51.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label51.Location = new System.Drawing.Point(2, 32);
            this.label51.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(205, 24);
            this.label51.TabIndex = 60;
            this.label51.Text = "Firmware Version";
            this.label51.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label50
            // 
            this.label50.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label50.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label50.Location = new System.Drawing.Point(2, 81);
            this.label50.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(205, 25);
            this.label50.TabIndex = 58;
            this.label50.Text = "International Char. Set";
            this.label50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label47
            // 
            this.label47.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label47.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label47.Location = new System.Drawing.Point(2, 8);
            this.label47.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(205, 24);
            this.label47.TabIndex = 53;
            this.label47.Text = "Device Name";
            this.label47.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label46
            // 
            this.label46.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label46.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label46.Location = new System.Drawing.Point(2, 106);
            this.label46.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(205, 25);
            this.label46.TabIndex = 47;
            this.label46.Text = "Code page";
            this.label46.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cboSetupCodePage
            // 
            this.cboSetupCodePage.FormattingEnabled = true;
            this.cboSetupCodePage.Location = new System.Drawing.Point(207, 106);
            this.cboSetupCodePage.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.cboSetupCodePage.Name = "cboSetupCodePage";
            this.cboSetupCodePage.Size = new System.Drawing.Size(165, 25);
            this.cboSetupCodePage.TabIndex = 48;
            this.cboSetupCodePage.Text = "Default";
            this.cboSetupCodePage.SelectedIndexChanged += new System.EventHandler(this.cboSetupCodePage_SelectedIndexChanged);
            // 
            // btnSetupWrite
            // 
            this.btnSetupWrite.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnSetupWrite.Enabled = false;
            this.btnSetupWrite.Font = new System.Drawing.Font("Microsoft JhengHei", 11F);
            this.btnSetupWrite.ImageIndex = 3;
            this.btnSetupWrite.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnSetupWrite.Location = new System.Drawing.Point(385, 50);
            this.btnSetupWrite.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnSetupWrite.Name = "btnSetupWrite";
            this.btnSetupWrite.Size = new System.Drawing.Size(79, 36);
            this.btnSetupWrite.TabIndex = 46;
            this.btnSetupWrite.Text = "Write";
            this.btnSetupWrite.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnSetupWrite.UseVisualStyleBackColor = true;
            this.btnSetupWrite.Click += new System.EventHandler(this.btnSetupWrite_Click);
            // 
            // btnSetupErase
            // 
            this.btnSetupErase.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnSetupErase.Enabled = false;
            this.btnSetupErase.Font = new System.Drawing.Font("Microsoft JhengHei", 11F);
            this.btnSetupErase.ImageIndex = 3;
            this.btnSetupErase.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnSetupErase.Location = new System.Drawing.Point(385, 92);
            this.btnSetupErase.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnSetupErase.Name = "btnSetupErase";
            this.btnSetupErase.Size = new System.Drawing.Size(79, 55);
            this.btnSetupErase.TabIndex = 45;
            this.btnSetupErase.Text = "Reset to Default";
            this.btnSetupErase.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnSetupErase.UseVisualStyleBackColor = true;
            this.btnSetupErase.Click += new System.EventHandler(this.btnSetupErase_Click);
            // 
            // txtFwVersion
            // 
            this.txtFwVersion.Location = new System.Drawing.Point(207, 32);
            this.txtFwVersion.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.txtFwVersion.MaxLength = 16;
            this.txtFwVersion.Name = "txtFwVersion";
            this.txtFwVersion.ShortcutsEnabled = false;
            this.txtFwVersion.Size = new System.Drawing.Size(165, 24);
            this.txtFwVersion.TabIndex = 61;
            this.txtFwVersion.Text = "Default";
            // 
            // cboSetupIcs
            // 
            this.cboSetupIcs.FormattingEnabled = true;
            this.cboSetupIcs.Items.AddRange(new object[] {
            "USA",
            "France",
            "Germany",
            "UK",
            "Denmark1",
            "Sweden",
            "Italy",
            "Spain1",
            "Japan",
            "Norway",
            "Denmark2"});
            this.cboSetupIcs.Location = new System.Drawing.Point(207, 81);
            this.cboSetupIcs.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.cboSetupIcs.Name = "cboSetupIcs";
            this.cboSetupIcs.Size = new System.Drawing.Size(165, 25);
            this.cboSetupIcs.TabIndex = 59;
            this.cboSetupIcs.Text = "Default";
            this.cboSetupIcs.SelectedIndexChanged += new System.EventHandler(this.cboSetupIcs_SelectedIndexChanged);
            // 
            // txtDeviceName
            // 
            this.txtDeviceName.Location = new System.Drawing.Point(207, 8);
            this.txtDeviceName.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.txtDeviceName.MaxLength = 10;
            this.txtDeviceName.Name = "txtDeviceName";
            this.txtDeviceName.ShortcutsEnabled = false;
            this.txtDeviceName.Size = new System.Drawing.Size(165, 24);
            this.txtDeviceName.TabIndex = 74;
            this.txtDeviceName.Text = "Default";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripProgressBar1,
            this.toolStripStatusTime});
            this.statusStrip1.Location = new System.Drawing.Point(0, 232);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Padding = new System.Windows.Forms.Padding(1, 0, 16, 0);
            this.statusStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.statusStrip1.Size = new System.Drawing.Size(481, 29);
            this.statusStrip1.TabIndex = 5;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Size = new System.Drawing.Size(350, 23);
            // 
            // toolStripStatusTime
            // 
            this.toolStripStatusTime.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Top) 
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right) 
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Bottom)));
            this.toolStripStatusTime.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.toolStripStatusTime.Name = "toolStripStatusTime";
            this.toolStripStatusTime.Size = new System.Drawing.Size(29, 24);
            this.toolStripStatusTime.Text = "0s";
            // 
            // toolStrip1
            // 
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.toolStripCmbComNo,
            this.toolStripSeparator1,
            this.toolStripLabel2,
            this.toolStripCmbBaudRate,
            this.toolStripSeparator2,
            this.toolStripLabel3,
            this.toolStripCmbComFm});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.toolStrip1.Size = new System.Drawing.Size(481, 32);
            this.toolStrip1.TabIndex = 4;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Font = new System.Drawing.Font("Microsoft JhengHei", 11F);
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(71, 29);
            this.toolStripLabel1.Text = "ComPort";
            // 
            // toolStripCmbComNo
            // 
            this.toolStripCmbComNo.AutoSize = false;
            this.toolStripCmbComNo.Font = new System.Drawing.Font("Arial", 11.25F);
            this.toolStripCmbComNo.Name = "toolStripCmbComNo";
            this.toolStripCmbComNo.Size = new System.Drawing.Size(87, 25);
            this.toolStripCmbComNo.Text = "COM1";
            this.toolStripCmbComNo.SelectedIndexChanged += new System.EventHandler(this.toolStripCmbComNo_Selected);
            this.toolStripCmbComNo.Click += new System.EventHandler(this.toolStripCmbComNo_Click);
            this.toolStripCmbComNo.DropDown += new System.EventHandler(this.toolStripCmbComNo_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 32);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Font = new System.Drawing.Font("Arial", 11.25F);
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(73, 29);
            this.toolStripLabel2.Text = "BaudRate";
            // 
            // toolStripCmbBaudRate
            // 
            this.toolStripCmbBaudRate.AutoSize = false;
            this.toolStripCmbBaudRate.Enabled = false;
            this.toolStripCmbBaudRate.Font = new System.Drawing.Font("Arial", 11.25F);
            this.toolStripCmbBaudRate.Name = "toolStripCmbBaudRate";
            this.toolStripCmbBaudRate.Size = new System.Drawing.Size(70, 25);
            this.toolStripCmbBaudRate.Text = "115200";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 32);
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.Font = new System.Drawing.Font("Arial", 11.25F);
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(55, 29);
            this.toolStripLabel3.Text = "Format";
            // 
            // toolStripCmbComFm
            // 
            this.toolStripCmbComFm.AutoSize = false;
            this.toolStripCmbComFm.Enabled = false;
            this.toolStripCmbComFm.Font = new System.Drawing.Font("Arial", 11.25F);
            this.toolStripCmbComFm.Name = "toolStripCmbComFm";
            this.toolStripCmbComFm.Size = new System.Drawing.Size(60, 25);
            this.toolStripCmbComFm.Text = "N,8,1";
            // 
            // FormWdSetup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(481, 261);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormWdSetup";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormWdSetup";
            this.Load += new System.EventHandler(this.FormWdSetup_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormWdSetup_FormClosing);
            this.tabControl1.ResumeLayout(false);
            this.tabSetup.ResumeLayout(false);
            this.tabSetup.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private TabControl tabControl1;
        private TabPage tabSetup;
        private Button btnSetupRead;
        private Label label1;
        private ComboBox cboSetupBaudRate;
        private Label label51;
        private Label label50;
        private Label label47;
        private Label label46;
        private ComboBox cboSetupCodePage;
        private Button btnSetupWrite;
        private Button btnSetupErase;
        private TextBox txtFwVersion;
        private ComboBox cboSetupIcs;
        private TextBox txtDeviceName;
        private StatusStrip statusStrip1;
        private ToolStripProgressBar toolStripProgressBar1;
        private ToolStripStatusLabel toolStripStatusTime;
        private ToolStrip toolStrip1;
        private ToolStripLabel toolStripLabel1;
        /// <summary>
        /// Its text is the port name that the load handler and the Selected handler pass to
        /// RS232.PortName.
        /// </summary>
        private ToolStripComboBox toolStripCmbComNo;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripLabel toolStripLabel2;
        /// <summary>
        /// Disabled in the designer: the program sets its text from the detected rate, and that
        /// text is saved as an integer on close.
        /// </summary>
        private ToolStripComboBox toolStripCmbBaudRate;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripLabel toolStripLabel3;
        /// <summary>
        /// Disabled as well; its text is saved and restored as a setting but is not passed to RS232
        /// in this form.
        /// </summary>
        private ToolStripComboBox toolStripCmbComFm;

    }
}
