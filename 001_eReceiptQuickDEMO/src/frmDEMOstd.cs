/*
 * Drives a thermal printer on one named port from a small window. A receipt path sends byte
 * sequences built by the nested DEMOReceipt class, and a keep-alive path streams a repeating byte
 * pattern in timed slices. Both paths open a fresh GenericIO for each pass, write, close, and then
 * idle through DoGarbageTime, which pumps window messages so the form still answers clicks. The
 * _KeepAlive flag is shared state: the click handlers set it, DoPrintTest loops on it, and
 * DoGarbageTime cuts its waits short when it is false. DoEnableUI locks the controls for the
 * length of a run.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using RESTfulPOS.GenericIO;

namespace eReceiptQuickDEMO
{
    public partial class frmDEMOstd : Form
    {

        /// <summary>
        /// Each method builds one demo receipt as a mixed object array of EscPOS command results,
        /// strings, encoded text and raw byte values, and returns the bytes eReceipt.BinaryOut
        /// produces from it. Order in the array is the order the printer receives.
        /// </summary>
        class DEMOReceipt
        {
            /// <summary>
            /// Builds a centred header with an en-US timestamp and an expiry 90 days ahead, then
            /// the same barcode above and below a left-aligned block of item lines, and ends with a
            /// feed and a partial cut. The expiry is formatted with the machine's current culture,
            /// so its slashes follow the local date separator.
            /// </summary>
            public byte[] WELNELIX()
            {
                EscPOS escpos = new EscPOS();
                eReceipt rcpt = new eReceipt();
                // Initialize follows the status request, so the alignment and font settings after
                // it start from printer defaults. The later Align(0) and FontSize(0, 0) return to
                // left-aligned normal text for the item lines.
                object[] oCmds = { 
                                 escpos.StatusRealTime()
                                 , escpos.Initialize()
                                 , escpos.Align(1)
                                 , "eReceipts DEMO - 1234-5678" , escpos.CrLf()
                                 , DateTime.Now.ToString("MM/dd/yyyy hh:mm tt", CultureInfo.CreateSpecificCulture("en-us")), "  EXPIRES ", DateTime.Now.AddDays(90).ToString("MM/dd/yy"), escpos.CrLf()
                                 , escpos.FeedDot(16)
                                 , escpos.eReceiptBarCode(Encoding.GetEncoding("Big5").GetBytes("10506AQ017008017686"), 60)
                                 , escpos.FeedDot(16)
                                 , escpos.FontSize(1, 1), "BIG FONT", escpos.CrLf()
                                 , escpos.Align(0)
                                 , escpos.FontSize(0, 0)
                                 , "---------------SPECIAL PROMOTION----------------", escpos.CrLf(), escpos.CrLf()
                                 , "052000827      EYE SHADOW                 $9.34", escpos.CrLf()
                                 , "               Refund Value $6.84         T", escpos.CrLf()
                                 , "052000829      EYE SHADOW                 $9.34", escpos.CrLf()
                                 , "544385122142   MFA COUPON                 $9.34-", escpos.CrLf()
                                 , "               Refund Value $6.84         T", escpos.CrLf()
                                 , "790011255      GIFT CARDS                 $5.00", escpos.CrLf()
                                 , "               041-210-096-653-817", escpos.CrLf()
                                 , "               NEW BAL:  $5.00", escpos.CrLf()
                                 , "                                     ----------", escpos.CrLf()
                                 , "              PACKAGE SUBTOTAL           $23.68", escpos.CrLf()
                                 , "              GIFTCARD FREE               $5.00-", escpos.CrLf()
                                 , "                                     ==========", escpos.CrLf()
                                 , "              PACKAGE TOTAL              $18.68", escpos.CrLf()
                                 , escpos.Align(1)
                                 , escpos.FeedDot(16)
                                 , escpos.eReceiptBarCode(Encoding.GetEncoding("Big5").GetBytes("10506AQ017008017686"), 60)
                                 , escpos.FeedDot(16)
                                 , escpos.FeedDot(85)
                                 , escpos.CutPartial()
                };
                return rcpt.BinaryOut(oCmds);
            }

            public byte[] ObvoLin()
            {
                EscPOS escpos = new EscPOS();
                eReceipt rcpt = new eReceipt();
                object[] oCmds = { 
                                    escpos.StatusRealTime()
                                    , escpos.Initialize()
                                    , escpos.Align(0)
                                    , escpos.FeedDot(128)
                                    , Encoding.GetEncoding("Big5").GetBytes("             " + DateTime.Now.AddDays(90).ToString("MM/dd/yy"))
                                    , escpos.FeedDot(43)
                                    , Encoding.GetEncoding("Big5").GetBytes("             WPK833")
                                    , escpos.FeedDot(43)
                                    , Encoding.GetEncoding("Big5").GetBytes("             新店")
                                    , escpos.FeedDot(43)
                                    , Encoding.GetEncoding("Big5").GetBytes("             1A")
                                    , escpos.FeedDot(43)
                                    , Encoding.GetEncoding("Big5").GetBytes("             VIP/833")
                                    , escpos.FeedDot(43)
                                    , Encoding.GetEncoding("Big5").GetBytes("             " + DateTime.Now.AddDays(90).ToString("MM/dd/yy"))
                                    , escpos.FeedDot(226)
                                    , Encoding.GetEncoding("Big5").GetBytes("             " + DateTime.Now.AddDays(90).ToString("MM/dd/yy"))
                                    , escpos.FeedDot(63)
                                    , Encoding.GetEncoding("Big5").GetBytes("             WPK833")
                                    , escpos.FeedDot(63)
                                    , Encoding.GetEncoding("Big5").GetBytes("             新店")
                                    , escpos.FeedDot(63)
                                    , Encoding.GetEncoding("Big5").GetBytes("             1A")
                                    , escpos.FeedDot(63)
                                    , Encoding.GetEncoding("Big5").GetBytes("             VIP/833")
                                    , escpos.FeedDot(63)
                                    , Encoding.GetEncoding("Big5").GetBytes("             新店")
                                    , 0x1B      // ffPageMode
                                    , 0x0C
                };
                return rcpt.BinaryOut(oCmds);
            }


            /// <summary>
            /// Builds a page-mode receipt: a large centred header at 56-dot line spacing, three
            /// small detail lines at default spacing, a barcode, two QR codes at separate
            /// horizontal positions and two footer lines. The text lines go through code page 950.
            /// </summary>
            public byte[] eReceiptVersion92QR()
            {
                // These two payloads are encoded as UTF-8 for the QR codes, unlike the code page
                // 950 text lines.
                string SampleV911QR01 = "AB112233441020523999900000145000001540987654312345678ydXZt4LAN1UHN/j1juVcRA==:**********:3:3:1:乾電池:1:105:口罩:1:210:牛奶:1:25";
                string SampleV911QR02 = "**:熱感發票印表機:1:18000";
                


                EscPOS escpos = new EscPOS();
                eReceipt rcpt = new eReceipt();
                // Sizes and positions follow ESC/POS low-byte, high-byte pairs. The GS W width is
                // 135 + 1 × 256 = 391 dots. The two ESC $ commands put the first QR code 16 dots
                // and the second 216 dots from the left edge, with FeedDotBack(167) placed between
                // them.
                object[] oCmds = { 
                                 escpos.Initialize()
                               , escpos.PageMode(true)
                               , escpos.Align(1)
                               , escpos.PrintNV(1)
                               , escpos.LineSpacing(56)
                               , escpos.FontSize(1, 1)
                               , escpos.EmphasizedMode(false), Encoding.GetEncoding(950).GetBytes("電子發票證明聯"), escpos.CrLf()
                               , escpos.FontSize(1, 1)
                               , escpos.EmphasizedMode(true), Encoding.GetEncoding(950).GetBytes("102年05-06月"), escpos.CrLf()
                               , escpos.FontSize(1, 1)
                               , escpos.EmphasizedMode(true), Encoding.GetEncoding(950).GetBytes("AB-11223344"), escpos.CrLf()
                               , escpos.Align(0)
                               , escpos.LineSpacing(0)  // ffDefaultLineSpacing
                               , escpos.FontSize(0, 0)
                               , escpos.EmphasizedMode(false), Encoding.GetEncoding(950).GetBytes("2013/10/29  15:09:21"), escpos.CrLf()
                               , escpos.FontSize(0, 0)
                               , escpos.EmphasizedMode(false), Encoding.GetEncoding(950).GetBytes("隨機碼：9999     總計 340"), escpos.CrLf()
                               , escpos.FontSize(0, 0)
                               , escpos.EmphasizedMode(false), Encoding.GetEncoding(950).GetBytes("賣方12345678     買方87654321"), escpos.CrLf()
                               , escpos.Align(1)
                               , 0x1D      // GS
                               , 0x57      // W: print area width
                               , 135
                               , 1
                               , escpos.FeedDot(16)
                               , escpos.eReceiptBarCode(Encoding.GetEncoding(950).GetBytes("10201AB112233449999"), 64)
                               , escpos.FeedDot(16)
                               , escpos.Align(0)
                               , 0x1B, "$", 16, 0
                               , escpos.eReceiptQRCode(Encoding.UTF8.GetBytes(SampleV911QR01), 9)
                               , escpos.FeedDotBack(167)
                               , 0x1B, "$", 216, 0
                               , escpos.eReceiptQRCode(Encoding.UTF8.GetBytes(SampleV911QR02), 9)
                               , escpos.FeedDot(16)
                               , escpos.FontSize(0, 0)
                               , escpos.EmphasizedMode(false), Encoding.GetEncoding(950).GetBytes("熒埔  2018  序  12345678  機  6"), escpos.CrLf()
                               , escpos.FontSize(0, 0)
                               , escpos.EmphasizedMode(false), Encoding.GetEncoding(950).GetBytes("**退貨憑電子發票證明聯正本辦理"), escpos.CrLf()
                               , escpos.FeedDot(120)
                
                };
                return rcpt.BinaryOut(oCmds);
            }

        }

        #region VAR DECLARATION
        /// <summary>
        /// Port name passed to the constructor. Every GenericIO in this form opens on it, and the
        /// title shows it.
        /// </summary>
        private string _TargetPort = "";

        /// <summary>
        /// DoGarbageTime also reads this flag and returns at once while it is false. The multi-copy
        /// buttons set it for their runs, and Dispose clears it.
        /// </summary>
        private bool _KeepAlive = false;    // Loop and Keep Alive
        private bool _Terminated = false;    // Eliminate from the memory

        /// <summary>
        /// Button text restored when a keep-alive run ends. It is captured at load and again at
        /// each start, so it shows the interval current at that time.
        /// </summary>
        private string _KeepAliveBtnGoText;
        private string _KeepAliveBtnStopText;

        #endregion


        #region SUB FUNCTIONS

        /// <summary>
        /// The port is stored before InitializeComponent, but the title showing it is set only in
        /// the Load handler.
        /// </summary>
        public frmDEMOstd(string strTargetPort)
        {
            _TargetPort = strTargetPort;
            InitializeComponent();
        }

        #endregion


        private void frmDEMOstd_Load(object sender, EventArgs e)
        {
            this.Text = "Thermal Printer DEMO on " + _TargetPort + ".";
            // Setting these values fires the ValueChanged handlers, so btnCustomized reads "90
            // Receipts" and btnEMCTest reads "Every 2 secs Keep Alive" before that text is
            // captured below. With the default LargeChange of 10, hScrollBar reaches at most 250
            // and scrollInterval at most 60.
            hScrollBar.Value = 90;
            scrollInterval.Value = 2;
            _KeepAliveBtnGoText = btnEMCTest.Text;
            _KeepAliveBtnStopText = "Stop Printing";
        }

        /// <summary>
        /// Prints intLoopCount copies of the eReceiptVersion92QR receipt, with one port session per
        /// copy. A count of zero or less prints nothing. The scrollInterval pause between copies
        /// only takes effect while _KeepAlive is true; the multi-copy buttons set it and the
        /// single-receipt button does not.
        /// </summary>
        private void DoPrintReceipt(int intLoopCount = 1, bool flgAutoCut = true)
        {
            // Built once before the loop, so all copies in a run are byte-identical.
            byte[] OutCtx = new DEMOReceipt().eReceiptVersion92QR();
            byte[] OutCutter = (new EscPOS()).CutPartial();
            while (intLoopCount > 0)
            {
                // Measured from the start of the copy, so writing, the ready wait and the
                // one-second pause all count against the interval. For example, with 2 s set and a
                // 1.2 s cut path, about 0.8 s of waiting remains.
                DateTime TimeOut = DateTime.Now.AddSeconds(scrollInterval.Value);

                GenericIO io = new GenericIO(_TargetPort);
                io.Write(OutCtx, 0, OutCtx.Length);

                // The last copy always gets a cut and no trailing wait, so the calling handler
                // re-enables the UI as soon as that copy is done.
                if (intLoopCount == 1)
                {
                    flgAutoCut = true;
                    TimeOut = DateTime.Now;
                }

                // The cut is sent once the port reports ready, or after 3 s without it. The pause
                // gives the printer a second before the port is closed.
                if (flgAutoCut)
                {
                    DateTime ReadyBy = DateTime.Now.AddSeconds(3);
                    while (!io.IsReady && DateTime.Now < ReadyBy) Application.DoEvents();
                    io.Write(OutCutter, 0, OutCutter.Length);
                    System.Threading.Thread.Sleep(1000);
                }
                io.Close();

                // Returns early once _KeepAlive is cleared, so closing the window during a run
                // skips the remaining pause.
                DoGarbageTime(TimeOut);

                intLoopCount -= 1;
            }

        }

        /// <summary>
        /// Streams LoopDataLength bytes of a repeating pattern on each pass until _KeepAlive is
        /// cleared. Each pass is spread over LoopTimeLength seconds in 100 ms slices. A new pass
        /// starts no sooner than LoopInterval seconds after the previous one began. Because it
        /// pumps messages, the Stop click and window close can change _KeepAlive while it runs.
        /// </summary>
        private void DoPrintTest(byte[] SampleContext, int LoopDataLength, int LoopTimeLength, int LoopInterval)
        {
            _Terminated = false;
            _KeepAlive = true;
            byte[] sample = SampleContext;

            if (LoopDataLength > SampleContext.Length)
            {
                // Repeats SampleContext whole until there are at least LoopDataLength bytes. With
                // 96 bytes and a LoopDataLength of 200, ceil(200 / 96) = 3 copies, giving 288
                // bytes.
                sample = new byte[Convert.ToInt32(Math.Ceiling((decimal)LoopDataLength / SampleContext.Length)) * SampleContext.Length];
                for (int i = 0; i < sample.Length; i += SampleContext.Length)
                {
                    SampleContext.CopyTo(sample, i);
                }
            }   // Make sure the length of sample is more or equal to Loop Data. 
            // Two back-to-back copies let a pass that starts part way in read straight across the
            // join.
            byte[] sample2double = new byte[sample.Length * 2];
            sample.CopyTo(sample2double, 0);
            sample.CopyTo(sample2double, sample.Length);
            int i2 = 0;
            while (_KeepAlive)
            {
                Application.DoEvents();
                // Both deadlines are taken at the start of the pass, before the port is opened.
                DateTime TimeOut = DateTime.Now.AddSeconds(LoopTimeLength);
                DateTime NextTimeOut = DateTime.Now.AddSeconds(LoopInterval);

                GenericIO io = new GenericIO(_TargetPort);

                // When the port is not ready, OK retries at once with a fresh GenericIO and Cancel
                // ends the run. Nothing is written on that pass.
                if (io.IsReady == false)
                {
                    DialogResult dialog = MessageBox.Show("Keep trying to reconnect?"
                        , "Device not ready", System.Windows.Forms.MessageBoxButtons.OKCancel
                        , System.Windows.Forms.MessageBoxIcon.Asterisk, System.Windows.Forms.MessageBoxDefaultButton.Button2);
                    io.Close();
                    if (dialog == System.Windows.Forms.DialogResult.Cancel) _KeepAlive = false;
                    continue;
                }

                int data2splitCount;

                // Chunk size is chosen so that one pass, written in 100 ms slices, fills the
                // LoopTimeLength window. With 34 bytes over 1 second, 3400 / about 1000 ms = 3.4,
                // rounded up to 4 bytes, which gives 9 writes. With 100 ms or less left, the whole
                // pass goes in one write.
                data2splitCount = Convert.ToInt32(Math.Ceiling((LoopDataLength * 100) / Math.Max(100, (TimeOut - DateTime.Now).TotalMilliseconds)));
                // Math.Min trims the last slice, so exactly LoopDataLength bytes go out. In the
                // 34-byte case that is eight writes of 4 bytes and one of 2.
                for (int data2split = 0; data2split < LoopDataLength; data2split += data2splitCount)
                {
                    DateTime TimeOut2 = DateTime.Now.AddMilliseconds(100);
                    io.Write(sample2double, i2 + data2split, Math.Min(data2splitCount, LoopDataLength - data2split));
                    // Each slice waits out the rest of its 100 ms, and the whole pass then waits
                    // out TimeOut before the port closes.
                    DoGarbageTime(TimeOut2);
                }
                DoGarbageTime(TimeOut);

                io.Close();

                // A stop during the pass skips the offset update and the interval wait, and the
                // while test then ends the loop.
                if (!_KeepAlive) continue;

                // The next pass continues the pattern where this one stopped. With 34-byte passes
                // over the 96-byte sample, the offset goes 0, 34, 68, then 102 minus 96 gives 6.
                i2 += LoopDataLength;
                if (i2 > SampleContext.Length) i2 -= SampleContext.Length;
                DoGarbageTime(NextTimeOut);
            }   // while (_KeepAlive)

            // Clears the run state and restores the buttons, whether the loop ended by Stop, by
            // Cancel at the not-ready prompt, or by the window closing.
            _KeepAlive = false;
            _Terminated = true;
            DoEnableUI(true);
            btnEMCTest.Text = _KeepAliveBtnGoText;
        }

        /// <summary>
        /// Busy-waits until TimeOut while pumping window messages, and returns early once
        /// _KeepAlive is false. Exceptions raised by message handling during the wait are
        /// swallowed.
        /// </summary>
        private void DoGarbageTime(DateTime TimeOut)
        {
            try
            {
                while (DateTime.Now < TimeOut)
                {
                    if (!_KeepAlive) break;
                    Application.DoEvents();
                }
            }
            catch (Exception)// When user exit while keeping alive Test
            {
                // Event handled 
            }
        }



        /// <summary>
        /// Prints one copy, and the handler blocks until it is done. That copy sets its TimeOut to
        /// now, so no interval wait follows.
        /// </summary>
        private void btnSingleReceipt_Click(object sender, EventArgs e)
        {
            DoEnableUI(false);
            DoPrintReceipt();
            DoEnableUI(true);
        }

        private void btnLongReceipt_Click(object sender, EventArgs e)
        {
            DialogResult dialog = MessageBox.Show("This will take you a while, are you sure?"
                , "900CM Receipt Print", System.Windows.Forms.MessageBoxButtons.OKCancel
                , System.Windows.Forms.MessageBoxIcon.Asterisk, System.Windows.Forms.MessageBoxDefaultButton.Button2);
            if (dialog == System.Windows.Forms.DialogResult.Cancel) return;
            DoEnableUI(false);
            // Set for the run so that DoGarbageTime keeps the scrollInterval pause between the 90
            // copies.
            _KeepAlive = true;
            DoPrintReceipt(90);
            _KeepAlive = false;
            DoEnableUI(true);
        }

        private void btnCustomized_Click(object sender, EventArgs e)
        {
            DialogResult dialog = MessageBox.Show("This will take you a while, are you sure?"
                , "900CM Receipt Print", System.Windows.Forms.MessageBoxButtons.OKCancel
                , System.Windows.Forms.MessageBoxIcon.Asterisk, System.Windows.Forms.MessageBoxDefaultButton.Button2);
            if (dialog == System.Windows.Forms.DialogResult.Cancel) return;
            DoEnableUI(false);
            _KeepAlive = true;
            // Same run as the 900CM button, but the copy count comes from hScrollBar.
            DoPrintReceipt(hScrollBar.Value);
            _KeepAlive = false;
            DoEnableUI(true);
        }

        private void hScrollBar_ValueChanged(object sender, EventArgs e)
        {
            btnCustomized.Text = hScrollBar.Value + " Receipt";
            // Plural above 1: a value of 1 gives "1 Receipt" and 90 gives "90 Receipts".
            if (hScrollBar.Value > 1) btnCustomized.Text += "s";
        }

        /// <summary>
        /// One button both starts and stops a run. While _KeepAlive is false it starts DoPrintTest.
        /// Otherwise it asks to stop and clears _KeepAlive on OK, and the running loop sees the
        /// change through its message pumping.
        /// </summary>
        private void btnEMCTest_Click(object sender, EventArgs e)   // Keep Alive Test
        {
            if (!_KeepAlive)
            {
                DoEnableUI(false);
                // Captured again so the restored text shows the current interval. The sender is
                // then relabelled and re-enabled after DoEnableUI disabled it, so it can act as
                // Stop.
                _KeepAliveBtnGoText = btnEMCTest.Text;
                ((Button)sender).Text = _KeepAliveBtnStopText;
                ((Button)sender).Enabled = true;

                // 96 bytes holding the values 0x20 through 0x7F in order.
                byte[] sample = new byte[0x60];
                for (int ii = 0; ii < sample.Length; ii++)
                {
                    sample[ii] = (byte)(ii + 0x20);
                }

                // Passes of 34 bytes, each spread over 1 second, starting scrollInterval seconds
                // apart. The run stays inside this click handler until stopped.
                DoPrintTest(sample, 34, 1, scrollInterval.Value);
            }
            else
            {
                // Spaces in the go text become dashes in the prompt, for example
                // "Every-2-secs-Keep-Alive".
                DialogResult dialog = MessageBox.Show("Stop " + _KeepAliveBtnGoText.Replace(" "
                     , "-") + " and release target device?", "Printing paused"
                     , System.Windows.Forms.MessageBoxButtons.OKCancel
                     , System.Windows.Forms.MessageBoxIcon.Asterisk
                     , System.Windows.Forms.MessageBoxDefaultButton.Button1);
                if (dialog == System.Windows.Forms.DialogResult.OK) _KeepAlive = false;
            }
        }

        /// <summary>
        /// Switches four buttons and scrollInterval together; hScrollBar is left as it is.
        /// </summary>
        private void DoEnableUI(bool Status)
        {
            btnSingleReceipt.Enabled = Status;
            btnLongReceipt.Enabled = Status;
            btnEMCTest.Enabled = Status;
            scrollInterval.Enabled = Status;
            btnCustomized.Enabled = Status;
        }

        private void scrollInterval__ValueChanged(object sender, EventArgs e)
        {
            btnEMCTest.Text = "Every " + scrollInterval.Value + " secs Keep Alive";
        }



    }
}
