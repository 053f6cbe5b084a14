/*
 * Windows Forms window that drives a printer on a port name given at construction. It either sends
 * a demo receipt byte stream one or many times, or runs a continuous keep-alive test that writes
 * slices of a repeating byte pattern at a chosen interval. Each print job opens its own GenericIO
 * on that port and closes it when done. All work runs on the UI thread, and Application.DoEvents
 * keeps the buttons responsive. The _KeepAlive flag links the test loop, its wait helper, the
 * start/stop button and Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using System.Globalization;
using System.Threading;

using RESTfulPOS.GenericIO;

namespace eReceiptQuickDEMO
{
    public class frmWELNELIX : Form
    {
        #region Data Structure and Global data members
        /// <summary>
        /// Port name given to every GenericIO opened by the printing routines, and shown in the
        /// window title.
        /// </summary>
        private string _TargetPort = "";        // to be provided during 'new'
        #endregion

        #region Contructor and Destructor
        /// <summary>
        /// The port is stored before InitializeComponent, so it is already set when the Load
        /// handler builds the title.
        /// </summary>
        public frmWELNELIX(string strTargetPort)
        {
            _TargetPort = strTargetPort;
            InitializeComponent();
        }
        #endregion

        #region Event Handler
        private void frmWELNELIX_Load(object sender, EventArgs e)
        {
            this.Text = "Thermal Printer DEMO on " + _TargetPort + ".";
            // Changing these values raises the ValueChanged handlers, which write the captions of
            // btnCustomized and btnEMCTest from them.
            hScrollBar.Value = 90;
            scrollInterval.Value = 2;

            // Must run after scrollInterval is set, so the saved "go" caption is the interval
            // caption and not the designer text.
            _KeepAliveBtnGoText = btnEMCTest.Text;
            _KeepAliveBtnStopText = "Stop Printing";
        }
        #endregion

        /// <summary>
        /// Holds the content of the demo receipt. It keeps no state, so a new instance is made for
        /// each print job.
        /// </summary>
        private class DEMOReceipt
        {
            /// <summary>
            /// Print BRIVILOR Indoor Test Receipt
            /// </summary>
            public byte[] WELNELIX()
            {
                // Only BinaryOut is called on the eReceipt instance created below.
                eReceiptQuickDEMO.EscPOS offPrinter = new EscPOS();
                eReceiptQuickDEMO.eReceipt eReceipt = new eReceiptQuickDEMO.eReceipt();

                // The plain strings here are ASCII and go through BinaryOut's char-by-char path,
                // while the command methods supply byte arrays. The first date uses the en-US
                // culture. The expiry date, 90 days ahead, takes its '/' separator from the
                // current culture.
                return eReceipt.BinaryOut(
                    offPrinter.StatusRealTime(), offPrinter.Initialize(),
                    offPrinter.Align(1),
                    "eReceipts DEMO - 1656-8439",
                    offPrinter.CrLf(),
                    DateTime.Now.ToString("MM/dd/yyyy hh:mm tt", CultureInfo.CreateSpecificCulture("en-us")), "  EXPIRES ", DateTime.Now.AddDays(90).ToString("MM/dd/yy"),
                    offPrinter.CrLf(),
                    offPrinter.FeedDot(16),
                    offPrinter.eReceiptBarCode(
                        Encoding.GetEncoding("Big5").GetBytes("10506AQ017008017686"), 60
                        ),
                    offPrinter.FeedDot(16),
                    offPrinter.Align(0),
                    "---------------SPECIAL PROMOTION----------------",
                    offPrinter.CrLf(),
                    offPrinter.CrLf(),
                    "052000827      EYE SHADOW                 $9.34",
                    offPrinter.CrLf(),
                    "               Refund Value $6.84         T",
                    offPrinter.CrLf(),
                    "052000829      EYE SHADOW                 $9.34",
                    offPrinter.CrLf(),
                    "544385122142   MFA COUPON                 $9.34-",
                    offPrinter.CrLf(),
                    "               Refund Value $6.84         T",
                    offPrinter.CrLf(),
                    "790011255      GIFT CARDS                 $5.00",
                    offPrinter.CrLf(),
                    "               041-210-096-653-817",
                    offPrinter.CrLf(),
                    "               NEW BAL:  $5.00",
                    offPrinter.CrLf(),
                    "                                     ----------",
                    offPrinter.CrLf(),
                    "              PACKAGE SUBTOTAL           $23.68",
                    offPrinter.CrLf(),
                    "              GIFTCARD FREE               $5.00-",
                    offPrinter.CrLf(),
                    "                                     ==========",
                    offPrinter.CrLf(),
                    "              PACKAGE TOTAL              $18.68",
                    offPrinter.CrLf(),
                    offPrinter.Align(1),
                    offPrinter.FeedDot(16),
                    offPrinter.eReceiptBarCode(
                        Encoding.GetEncoding("Big5").GetBytes("10506AQ017008017686"), 60
                        ),
                    offPrinter.FeedDot(16),
                    offPrinter.FeedDot(85)
                    );
            }
        }

        #region Print Receipts
        /// <summary>
        /// Each pass opens and closes its own GenericIO. Only the last pass waits up to 3 s for
        /// IsReady, sends the partial cut and then holds 6 s before closing. A count of zero or
        /// less prints nothing.
        /// </summary>
        private void DoPrintReceipt(int intLoopCount = 1, bool flgAutoCut = true)
        {
            // The receipt bytes are built once and reused for every pass, so all copies carry the
            // same timestamp.
            Byte[] btafBin = new DEMOReceipt().WELNELIX();
            Byte[] btfCut = new EscPOS().CutPartial();

            while (intLoopCount > 0)
            {
                // Each pass gets a fresh connection. The count runs down, so the pass with count 1
                // is the one that may cut.
                GenericIO ioDevice = new GenericIO(_TargetPort);
                ioDevice.Write(btafBin, 0, btafBin.Length);

                if (intLoopCount == 1 && flgAutoCut)
                {
                    // Polls every 300 ms for up to 3 s, and then writes the cut whether or not the
                    // device reported ready.
                    DateTime ReadyBy = DateTime.Now.AddSeconds(3);
                    while (!ioDevice.IsReady && DateTime.Now < ReadyBy) Thread.Sleep(300);
                    ioDevice.Write(btfCut, 0, btfCut.Length);
                    Thread.Sleep(6000);
                }

                ioDevice.Close();
                intLoopCount--;
            }
        }
        #endregion

        #region EMC test
        /// <summary>
        /// Runs on the UI thread and keeps it alive with DoEvents. It returns only after _KeepAlive
        /// is cleared by the stop dialog, the reconnect prompt or closing the window, then restores
        /// the UI.
        /// </summary>
        private void DoPrintTest(byte[] SampleContext,
            int LoopDataLength, int LoopTimeLength, int LoopInterval
            )
        {
            _Terminated = false;
            _KeepAlive = true;

            // continuously print a given byte sequence
            byte[] bufData = SampleContext;
            // A run longer than the sample repeats the sample up to the next whole multiple. With
            // a 96-byte sample, 34 bytes need no repeat, while 200 bytes give ceil(200/96) = 3
            // copies, or 288 bytes.
            if (LoopDataLength > SampleContext.Length)
            {
                bufData = new byte[(int)Math.Ceiling((decimal)LoopDataLength / SampleContext.Length) * SampleContext.Length];
                for (int i = 0; i < bufData.Length; i += SampleContext.Length)
                { SampleContext.CopyTo(bufData, i); }
            }

            // Loop Data Buffer
            byte[] LoopData = new byte[bufData.Length * 2];     // 2 copies is sufficient because LOD = 2/3 of SC.Length
            // Two back-to-back copies let a read that starts at iOffset run past the end of the
            // first copy into the second instead of wrapping.
            bufData.CopyTo(LoopData, 0);
            bufData.CopyTo(LoopData, bufData.Length);

            // Start of the current run within LoopData. It moves forward by LoopDataLength after
            // each completed run.
            int iOffset = 0;

            while (_KeepAlive)
            {
                Application.DoEvents(); // important otherwise button action will be blocked
                // calculate the start time & interinterval time from current time
                DateTime TimeOut = DateTime.Now.AddSeconds(LoopTimeLength);
                // Both deadlines are taken before the device is opened, so the time spent
                // connecting and writing counts against the run time and the interval.
                DateTime PauseTill = DateTime.Now.AddSeconds(LoopInterval);

                // do one run
                GenericIO ioDevice = new GenericIO(_TargetPort);

                // check if device properly ready or not
                if (!ioDevice.IsReady)
                {
                    // Nothing is written after a failed ready check. OK retries on the next pass
                    // and Cancel ends the loop. There is no pause before the retry.
                    DialogResult Reconnect = MessageBox.Show("Keep trying to reconnect?",
                "Device not ready", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
                    ioDevice.Close();
                    if (Reconnect == DialogResult.Cancel) { _KeepAlive = false; }
                    continue;
                }

                // Bytes per write, sized so the run fits the time left. For example, 34 bytes with
                // about 1000 ms left gives 3400 / 1000 = 3.4, rounded up to 4. With 100 ms or less
                // left, the whole run goes in one write.
                int WriteBlockSize = (int)Math.Ceiling(LoopDataLength * 100 / Math.Max(100, (TimeOut - DateTime.Now).TotalMilliseconds));
                // for some reason if multi loop are needed to print N bytes of data
                for (int i = 0; i < LoopDataLength; i += WriteBlockSize)
                {
                    // proactively detect if device is not responding, that is over 100mSec
                    DateTime PrintBlockStart = DateTime.Now.AddMilliseconds(100);
                    // Each write takes the next slice of the run. The last slice is cut to what
                    // remains, so 34 bytes written in blocks of 4 end with a 2-byte write.
                    ioDevice.Write(LoopData, iOffset + i, Math.Min(WriteBlockSize, LoopDataLength - i));
                    // Pads each block out to 100 ms from its start, so blocks are spaced at least
                    // that far apart and the loop stops promptly once _KeepAlive is cleared.
                    DoGarbageTime(PrintBlockStart);
                }

                // wait until expected end of this test
                DoGarbageTime(TimeOut);

                ioDevice.Close();

                // A stop during the run skips the offset update and the interval wait, and the
                // while test then ends the loop.
                if (!_KeepAlive) { continue; }

                // calculate the next print position
                iOffset += LoopDataLength;
                // Moves back by one sample length once the offset passes the sample's end. With 96
                // bytes and steps of 34, the offset goes 0, 34, 68, then 102 becomes 6.
                if (iOffset > SampleContext.Length) { iOffset -= SampleContext.Length; }

                // wait until expected interval
                DoGarbageTime(PauseTill);
            }     // continuous loop starts

            // Reached only once _KeepAlive is false. The UI is restored here because the click
            // handler disabled it before starting.
            _KeepAlive = false;
            _Terminated = true;
            DoEnableUI(true);
            btnEMCTest.Text = _KeepAliveBtnGoText;
        }
        #endregion

        /// <summary>
        /// Waits until TimeOut in slices of at most 100 ms and pumps UI messages between them, so
        /// the stop button and window close still run. It returns early once _KeepAlive is false.
        /// An exception during the wait ends it without reaching the caller.
        /// </summary>
        private void DoGarbageTime(DateTime TimeOut)
        {
            // keep connection alive and listen the event,
            // wait until assigned time comes
            try
            {
                while (DateTime.Now < TimeOut)
                {
                    if (!_KeepAlive) { break; }
                    // this give 98 to 100 msec waiting pulse
                    Application.DoEvents();
                    // Sleeps the smaller of 100 ms and the time left, never less than zero. With
                    // 250 ms left it sleeps 100 ms, and with 40 ms left it sleeps 40 ms.
                    int intGuardTime = (int)Math.Min(100, Math.Max(0, (TimeOut - DateTime.Now).TotalMilliseconds));
                    System.Threading.Thread.Sleep(intGuardTime);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Blocks the UI thread for the whole job, including the 6 s hold after the cut, with the
        /// controls disabled meanwhile.
        /// </summary>
        private void btnSingleReceipt_Click(object sender, EventArgs e)
        {
            DoEnableUI(false);
            DoPrintReceipt();
            DoEnableUI(true);
        }

        private void btnLongReceipt_Click(object sender, EventArgs e)
        {
            DialogResult GoAhead = MessageBox.Show("This will take you a while, are you sure?",
                "900CM Receipt Print", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);

            if (GoAhead == DialogResult.Cancel) return;
            DoEnableUI(false);
            // Prints 90 passes of the demo receipt and cuts only after the last one.
            DoPrintReceipt(90);
            DoEnableUI(true);
        }

        private void btnCustomized_Click(object sender, EventArgs e)
        {
            DialogResult GoAhead = MessageBox.Show("This will take you a while, are you sure?",
                "900CM Receipt Print", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
            if (GoAhead == DialogResult.Cancel) return;

            DoEnableUI(false);
            // The scroll bar's current value is the number of passes.
            DoPrintReceipt(hScrollBar.Value);
            DoEnableUI(true);
        }

        private void hScrollBar_ValueChanged(object sender, EventArgs e)
        {
            // Adds the plural for counts above one, so 1 gives "1 Receipt" and 90 gives "90
            // Receipts".
            btnCustomized.Text = hScrollBar.Value + " Receipt";
            if (hScrollBar.Value > 1) btnCustomized.Text += "s";
        }

        #region Class Variables
        /// <summary>
        /// Caption put back on the test button when the test stops. It is captured on Load and
        /// again at each start.
        /// </summary>
        private string _KeepAliveBtnGoText;
        private string _KeepAliveBtnStopText;
        /// <summary>
        /// The flag shared by the test loop and the button. It is set in DoPrintTest and cleared by
        /// the stop dialog, the reconnect prompt or Dispose. DoGarbageTime polls it between slices.
        /// </summary>
        private bool _KeepAlive = false;
        /// <summary>
        /// Set to true only after DoPrintTest has left its loop.
        /// </summary>
        private bool _Terminated = false;
        #endregion

        private void btnEMCTest_Click(object sender, EventArgs e)
        {
            // The same button starts the test and, while the test runs, asks whether to stop it;
            // _KeepAlive tells the two roles apart.
            if (!_KeepAlive)
            {
                DoEnableUI(false);

                // DoEnableUI has just disabled this button, so the go caption is saved and the
                // button is re-enabled to serve as the stop button during the test.
                _KeepAliveBtnGoText = btnEMCTest.Text;
                ((Button)sender).Text = _KeepAliveBtnStopText;
                ((Button)sender).Enabled = true;

                // 96 bytes from ASCII !, the ROT 47 (ASCII ! is a carry on value for the case ASCII 32 is overloaded)
                byte[] SampleContext = new byte[96];
                // Fills the values 32 to 127 in order, one byte per value.
                for (int i = 0; i < SampleContext.Length; i++) { SampleContext[i] = (byte)(i + 32); }       // offset to ASCII !
                // Runs of 34 bytes, each spread over 1 second, repeat every scrollInterval
                // seconds. This call does not return until the test stops.
                DoPrintTest(SampleContext, 34 /* 2/3 of sample length */, 1, scrollInterval.Value);
            }
            else
            {
                // we care about user's intension
                DialogResult AreYouSure =
                          MessageBox.Show("Stop " + _KeepAliveBtnGoText.Replace(" ", "-") + " and release target device?",
                          "Printing paused", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1
                        );
                // Only clears the flag. The running loop sees it at its next check, then restores
                // the UI itself.
                if (AreYouSure == DialogResult.OK) _KeepAlive = false;
            }
        }

        /// <summary>
        /// Switches all three buttons that start printing and both scroll bars together. Callers
        /// pair false and true around blocking work.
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
            // The caption also takes the value saved at the start when the test stops.
            btnEMCTest.Text = "Every " + scrollInterval.Value + " secs Keep Alive";
        }

        #region Windows Form Designer generated code
        private Button btnSingleReceipt;
        private Button btnLongReceipt;
        private Button btnCustomized;
        private HScrollBar hScrollBar;
        private Button btnEMCTest;
        private HScrollBar scrollInterval;
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            // A keep-alive test still running ends when the window closes.
            _KeepAlive = false;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Both scroll bars start at 1 here and are moved in the Load handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnSingleReceipt = new Button();
            this.btnLongReceipt = new Button();
            this.btnCustomized = new Button();
            this.hScrollBar = new HScrollBar();
            this.btnEMCTest = new Button();
            this.scrollInterval = new HScrollBar();
            this.SuspendLayout();
            //
            // btnSingleReceipt
            //
            this.btnSingleReceipt.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnSingleReceipt.Location = new Point(12, 15);
            this.btnSingleReceipt.Name = "btnSingleReceipt";
            this.btnSingleReceipt.Size = new Size(260, 51);
            this.btnSingleReceipt.TabIndex = 0;
            this.btnSingleReceipt.Text = "Single Receipt";
            this.btnSingleReceipt.UseVisualStyleBackColor = true;
            this.btnSingleReceipt.Click += new EventHandler(this.btnSingleReceipt_Click);
            //
            // btnLongReceipt
            //
            this.btnLongReceipt.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnLongReceipt.Location = new Point(12, 72);
            this.btnLongReceipt.Name = "btnLongReceipt";
            this.btnLongReceipt.Size = new Size(260, 51);
            this.btnLongReceipt.TabIndex = 1;
            this.btnLongReceipt.Text = "900CM Receipt";
            this.btnLongReceipt.UseVisualStyleBackColor = true;
            this.btnLongReceipt.Click += new EventHandler(this.btnLongReceipt_Click);
            //
            // btnCustomized
            //
            this.btnCustomized.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnCustomized.Location = new Point(12, 237);
            this.btnCustomized.Name = "btnCustomized";
            this.btnCustomized.Size = new Size(260, 51);
            this.btnCustomized.TabIndex = 2;
            this.btnCustomized.UseVisualStyleBackColor = true;
            this.btnCustomized.Click += new EventHandler(this.btnCustomized_Click);
            //
            // hScrollBar
            //
            this.hScrollBar.Location = new Point(12, 291);
            this.hScrollBar.Maximum = 259;
            this.hScrollBar.Minimum = 1;
            this.hScrollBar.Name = "hScrollBar";
            this.hScrollBar.Size = new Size(260, 51);
            this.hScrollBar.TabIndex = 3;
            this.hScrollBar.Value = 1;
            this.hScrollBar.ValueChanged += new EventHandler(this.hScrollBar_ValueChanged);
            //
            // btnEMCTest
            //
            this.btnEMCTest.Font = new Font("Verdana", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnEMCTest.Location = new Point(12, 129);
            this.btnEMCTest.Name = "btnEMCTest";
            this.btnEMCTest.Size = new Size(260, 51);
            this.btnEMCTest.TabIndex = 4;
            this.btnEMCTest.Text = "Keep Alive Test";
            this.btnEMCTest.UseVisualStyleBackColor = true;
            this.btnEMCTest.Click += new EventHandler(this.btnEMCTest_Click);
            //
            // scrollInterval
            //
            this.scrollInterval.Location = new Point(12, 183);
            this.scrollInterval.Maximum = 69;
            this.scrollInterval.Minimum = 1;
            this.scrollInterval.Name = "scrollInterval";
            this.scrollInterval.Size = new Size(260, 51);
            this.scrollInterval.TabIndex = 5;
            this.scrollInterval.Value = 1;
            this.scrollInterval.ValueChanged += new EventHandler(this.scrollInterval__ValueChanged);
            //
            // frmWELNELIX
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(284, 351);
            this.Controls.Add(this.scrollInterval);
            this.Controls.Add(this.btnEMCTest);
            this.Controls.Add(this.hScrollBar);
            this.Controls.Add(this.btnCustomized);
            this.Controls.Add(this.btnLongReceipt);
            this.Controls.Add(this.btnSingleReceipt);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmWELNELIX";
            this.Text = "Form1";
            this.Load += new EventHandler(this.frmWELNELIX_Load);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
