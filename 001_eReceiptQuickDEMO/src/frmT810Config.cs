/// \file frmT810Config.cs
/// \brief T810 testkit.
/// 
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using RESTfulPOS.GenericIO;

namespace eReceiptQuickDEMO
{
    public partial class frmT810Config : System.Windows.Forms.Form
    {
        private Button btnSelftest;
        private Button btnHexdump;
        private Button btnFormfeed;
        private Button btnDEMOReceipt;
        private Button btnDEMOQRCode;
        /// <summary>
        /// Port name handed to every GenericIO this form opens. It is set once in the constructor,
        /// and each command opens and closes its own connection with it, so no connection stays
        /// open between clicks.
        /// </summary>
        string _TargetPort = "";

        /// \brief Required designer variable.
        /// 
        System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Stores the target port before the designer code builds the controls. The port name is
        /// not checked here; it is first used when a button handler constructs a GenericIO with it.
        /// </summary>
        public frmT810Config(string strTargetPort)
        {
            _TargetPort = strTargetPort;
            InitializeComponent();
        }

        /// <summary>
        /// Wired to Load by the designer code but empty, so all setup happens in the constructor.
        /// </summary>
        private void frmT810Config_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Writes the same seven bytes as btnSelftest_Click, after clearing the receive buffer of a
        /// fresh connection, then keeps the port open 512 ms before closing it.
        /// </summary>
        private bool DeviceReturnOK(long i64Timeout)
        {
            byte[] Cmd = (new eReceipt()).BinaryOut(
                    '\x1D', '\x28', 'A', '\x02', '\x00', '\x00', '\x02'
                );
            GenericIO objIoWork = new GenericIO(_TargetPort);
            objIoWork.bufReceived.Clear() ;

            objIoWork.Write(Cmd, 0, Cmd.Length);

            Thread.Sleep(512);  // Wait at-least 0.5 sec
            objIoWork.Close();

            return (false);
        }

        /// <summary>
        /// Writes a three-byte command over its own connection. Unlike the button handlers, it does
        /// not clear bufReceived first and changes no button state.
        /// </summary>
        private void DoPrintReceipt()
        {
            byte[] bufCmd = (new eReceipt()).BinaryOut(
              '\x1F', '\x46', 'R'
            );
            GenericIO objIoWork = new GenericIO(_TargetPort);
            objIoWork.Write(bufCmd, 0, bufCmd.Length);
            Thread.Sleep(512);  // Wait at-least 0.5 sec
            objIoWork.Close();
        }


        /// <summary>
        /// Disables the button while the command is written and the 512 ms wait runs. There is no
        /// try/finally, so if the GenericIO constructor or Write throws, the button stays disabled.
        /// </summary>
        private void btnSelftest_Click(object sender, EventArgs e)
        {
            btnSelftest.Enabled = false;
            // This differs from the hexdump command only in its last byte: 2 here, 1 in
            // btnHexdump_Click.
            byte[] Cmd = (new eReceipt()).BinaryOut(
                    '\x1D', '\x28', 'A', '\x02', '\x00', '\x00', '\x02'
                );
            GenericIO objIoWork = new GenericIO(_TargetPort);
            // Discards anything already in the receive buffer of this new connection; nothing in
            // this form reads the buffer afterward.
            objIoWork.bufReceived.Clear();

            objIoWork.Write(Cmd, 0, Cmd.Length);

            // The sleep runs on the UI thread, so the form is unresponsive for about half a second
            // per click. Input queued meanwhile is processed only after the handler returns, by
            // which time the button is enabled again.
            Thread.Sleep(512);  // Wait at-least 0.5 sec
            objIoWork.Close();
            btnSelftest.Enabled = true;
        }

        /// <summary>
        /// Follows the same disable, clear, write, wait, close sequence as the self-test handler;
        /// only the final command byte differs.
        /// </summary>
        private void btnHexdump_Click(object sender, EventArgs e)
        {
            btnHexdump.Enabled = false;
            byte[] Cmd = (new eReceipt()).BinaryOut(
                    '\x1D','\x28','A','\x02','\x00','\x00','\x01'
                );
            GenericIO objIoWork = new GenericIO(_TargetPort);
            objIoWork.bufReceived.Clear();

            objIoWork.Write(Cmd, 0, Cmd.Length);

            Thread.Sleep(512);  // Wait at-least 0.5 sec
            objIoWork.Close();
            btnHexdump.Enabled = true;
        }

        /// <summary>
        /// Sends a four-byte sequence, made of two two-byte commands, in a single write, using the
        /// same disable, clear, write, wait, close pattern.
        /// </summary>
        private void btnFormfeed_Click(object sender, EventArgs e)
        {
            btnFormfeed.Enabled = false;
            byte[] Cmd = (new eReceipt()).BinaryOut(
                    '\x1D', '\x0C', '\x1B', 'i'
                );
            GenericIO objIoWork = new GenericIO(_TargetPort);
            objIoWork.bufReceived.Clear();

            objIoWork.Write(Cmd, 0, Cmd.Length);

            Thread.Sleep(512);  // Wait at-least 0.5 sec
            objIoWork.Close();
            btnFormfeed.Enabled = true;
        }

        /// <summary>
        /// Builds complete print jobs as byte arrays without touching any port; the two demo click
        /// handlers send the result through GenericIO.
        /// </summary>
        private class DEMOReceipt
        {
            /// <summary>
            /// Concatenates every argument through eReceipt.BinaryOut, which here takes command
            /// byte arrays, plain strings and byte arrays mixed together, in the order the printer
            /// receives them.
            /// </summary>
            public byte[] WELNELIX()
            { 
                EscPOS objFun = new EscPOS();
                eReceipt objWork = new eReceipt();

                // The header prints the current time in the en-US culture, then an expiry date 90
                // days later (3 * 30). The expiry format passes no culture, so its '/' separators
                // follow the current thread culture. The same Big5 barcode data is printed at the
                // top and bottom, each time with height argument 60 and 16-dot feeds around it,
                // and FeedDot(85) runs before CutPartial.
                return objWork.BinaryOut(
                    objFun.StatusRealTime(),
                    objFun.Initialize(),
                    objFun.Align(1),
                    "eReceipts DEMO - 1656-8439",
                    objFun.CrLf(),
                    DateTime.Now.ToString("MM/dd/yyyy hh:mm tt", System.Globalization.CultureInfo.CreateSpecificCulture("en-us")),
                    "  EXPIRES ",
                    DateTime.Now.AddDays(3 * 30).ToString("MM/dd/yy"), // EXPIRES  01/21/16
                    objFun.CrLf(),
                    objFun.FeedDot(16),
                    objFun.eReceiptBarCode(Encoding.GetEncoding("Big5").GetBytes("10506AQ017008017686"), 60),
                    objFun.FeedDot(16),
                    objFun.Align(0),
                    "---------------SPECIAL PROMOTION----------------",
                    objFun.CrLf(),
                    objFun.CrLf(),
                    "052000827      EYE SHADOW                 $9.34",
                    objFun.CrLf(),
                    "               Refund Value $6.84         T",
                    objFun.CrLf(),
                    "052000829      EYE SHADOW                 $9.34",
                    objFun.CrLf(),
                    "544385122142   MFA COUPON                 $9.34-",
                    objFun.CrLf(),
                    "               Refund Value $6.84         T",
                    objFun.CrLf(),
                    "790011255      GIFT CARDS                 $5.00",
                    objFun.CrLf(),
                    "               041-210-096-653-817",
                    objFun.CrLf(),
                    "               NEW BAL:  $5.00",
                    objFun.CrLf(),
                    "                                     ----------",
                    objFun.CrLf(),
                    "              PACKAGE SUBTOTAL           $23.68",
                    objFun.CrLf(),
                    "              GIFTCARD FREE               $5.00-",
                    objFun.CrLf(),
                    "                                     ==========",
                    objFun.CrLf(),
                    "              PACKAGE TOTAL              $18.68",
                    objFun.CrLf(),
                    "------------------------------------------------",
                    objFun.CrLf(),
                    objFun.Align(1),
                    objFun.FeedDot(16),
                    objFun.eReceiptBarCode(Encoding.GetEncoding("Big5").GetBytes("10506AQ017008017686"), 60),
                    objFun.FeedDot(16),
                    objFun.FeedDot(85),
                    objFun.CutPartial()
                );
            }
            /// <summary>
            /// Builds the second demo job: three Big5 title lines at FontSize(1, 1), three Big5
            /// detail lines at FontSize(0, 0), a code sent as a raw byte sequence in page mode,
            /// then two UTF-8 payloads each preceded by its own position bytes, and finally a full
            /// cut.
            /// </summary>
            public byte[] standard()
            {
                // POS符合標準的交易發票
                
                EscPOS objFun = new EscPOS();

                // Both payloads are UTF-8, unlike the printed text lines, which use Big5. Their
                // byte length, not their character count, goes into the length field, so each
                // Chinese character here counts as three bytes.
                byte[] bufTitle = System.Text.Encoding.UTF8.GetBytes("AB112233441020523999900000145000001540987654312345678ydXZt4LAN1UHN/j1juVcRA==:**********:3:3:1:乾電池:1:105:口罩:1:210:牛奶:1:25");
                byte[] bufCaption = System.Text.Encoding.UTF8.GetBytes("**:WPT810熱感式印表機:1:???:二維條碼若已記載完整明細資訊後，營業人可在此自行增加其他資訊");

                // Each payload's length is sent as two bytes, low byte first (Length & 255) and
                // then high byte (Length >> 8); for example, a 300-byte payload gives 44 and 1.
                // The two payload blocks are identical apart from their position bytes and their
                // data.
                return (new eReceipt()).BinaryOut(
                    objFun.StatusRealTime(),
                    objFun.Initialize(),
                    objFun.Align(1),
                    objFun.PrintNV(1),
                    objFun.LineSpacing(56), // 預設line spacing為60dot (60/203吋；0.74輸吋；1.88公分)，設為56dot時可多打一點，行與行間較不會斷開來。
                    objFun.FontSize(1, 1), //!! 放大倍率，倍率大、則數值大。已養成直覺了。 
                    objFun.EmphasizedMode(false),
                        Encoding.GetEncoding("Big5").GetBytes("電子發票證明聯"),
                        objFun.CrLf(),

                    objFun.FontSize(1, 1), //!! 放大倍率，倍率大、則數值大。已養成直覺了。 
                    objFun.EmphasizedMode(true),
                        Encoding.GetEncoding("Big5").GetBytes("102年05-06月"),
                        objFun.CrLf(),

                    objFun.FontSize(1, 1), //!! 放大倍率，倍率大、則數值大。已養成直覺了。 
                    objFun.EmphasizedMode(true),
                        Encoding.GetEncoding("Big5").GetBytes("AB-11223344"),
                        objFun.CrLf(),

                    objFun.Align(0),
                    objFun.LineSpacing(0), // 回到預設值
                    objFun.FontSize(0, 0),
                    objFun.EmphasizedMode(false),
                        Encoding.GetEncoding("Big5").GetBytes("2013/10/29  15:09:21"),
                        objFun.CrLf(),

                    objFun.FontSize(0, 0),
                    objFun.EmphasizedMode(false),
                        Encoding.GetEncoding("Big5").GetBytes("隨機碼：9999     總計 340"),
                        objFun.CrLf(),

                    objFun.FontSize(0, 0),
                    objFun.EmphasizedMode(false),
                        Encoding.GetEncoding("Big5").GetBytes("賣方12345678     買方87654321"),
                        objFun.CrLf(),

                    '\x1B', '\x57', '\x00', '\x00', '\x00', '\x00', '\xB0', '\x01', '\xA0', '\x01', // Print area
                    '\x1B', '\x4C', // Page mode
                    objFun.FeedDot(60),
                    objFun.Align(1),

                    '\x1D', '\x77', '\x02', '\x1D', '\x68', '\x40', '\x1D', '\x6B', 'E',
                    Encoding.GetEncoding("Big5").GetBytes("10201AB1122"),
                    '\x00', // (QR Code)
                    objFun.CrLf(),

                    objFun.FeedDot(50),

                    objFun.FeedDot(126),

                    '\x12', ';', 3, // Print area
                    '\x1b', '$', '\x00', '\x00',
                    '\x1d', 'p', '\x01', '\x02', 'L', '\x07', 'M', bufTitle.Length & 255, bufTitle.Length >> 8, bufTitle,
                    '\x1b', '$', '\xe4', '\x00',
                    '\x1d', 'p', '\x01', '\x02', 'L', '\x07', 'M', bufCaption.Length & 255, bufCaption.Length >> 8, bufCaption,

                    objFun.FeedDot(50),

                    '\x1b', '\x0c', // Print area Rel vert print pos of char
                    objFun.FeedDot(120),

                    objFun.CutFull()
                );
            }
        }

        private void btnDEMOReceipt_Click(object sender, EventArgs e)
        {
            btnDEMOReceipt.Enabled = false;

            byte[] bufCmd = (new DEMOReceipt()).WELNELIX();
            GenericIO objIoWork = new GenericIO(_TargetPort);
            objIoWork.bufReceived.Clear();

            objIoWork.Write(bufCmd, 0, bufCmd.Length);

            Thread.Sleep(512);  // Wait at-least 0.5 sec
            objIoWork.Close();
            btnDEMOReceipt.Enabled = true;
        }

        private void btnDEMOQRCode_Click(object sender, EventArgs e)
        {
            btnDEMOQRCode.Enabled = false;
            
            byte[] bufCmd = (new DEMOReceipt()).standard();
            GenericIO objIoWork = new GenericIO(_TargetPort);
            objIoWork.bufReceived.Clear();

            objIoWork.Write(bufCmd, 0, bufCmd.Length);

            Thread.Sleep(512);  // Wait at-least 0.5 sec
            objIoWork.Close();
            btnDEMOQRCode.Enabled = true;
        }
    }
}
