/// \file frmWD304.cs
/// \brief WD304 testkit.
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
    public partial class frmWD304 : System.Windows.Forms.Form
    {
        private TextBox txtLine1;
        private TextBox txtLine2;
        private TextBox txtLine3;
        private TextBox txtLine4;
        private Button btnSend;
        /// <summary>
        /// Port name given to each GenericIO that DoPrintReceipt opens; it is set once in the
        /// constructor.
        /// </summary>
        string _TargetPort = "";

        /// \brief Required designer variable.
        /// 
        System.ComponentModel.IContainer components = null;

        public frmWD304(string strTargetPort)
        {
            _TargetPort = strTargetPort;
            InitializeComponent();
        }

        private void frmWD304_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Sends all four text boxes in one write. After three setup commands, each line is
        /// prefixed by the same four bytes except the last one, which runs from 1 to 4 to match
        /// txtLine1 to txtLine4. Text is encoded as Shift_JIS, so characters it cannot represent
        /// become the encoder's replacement character. The designer limits each box to 30
        /// characters, not 30 bytes.
        /// </summary>
        private void DoPrintReceipt()
        {
            byte[] bufCmd = (new eReceipt()).BinaryOut(
              // WD304操作命令
              '\x1B', '\x40',
              '\x1B', 't', '\x01',
              '\x1B', 'R', '\x08',
              '\x1F', '\x24', '\x01', '\x01', Encoding.GetEncoding("shift_jis").GetBytes(txtLine1.Text),
              '\x1F', '\x24', '\x01', '\x02', Encoding.GetEncoding("shift_jis").GetBytes(txtLine2.Text),
              '\x1F', '\x24', '\x01', '\x03', Encoding.GetEncoding("shift_jis").GetBytes(txtLine3.Text),
              '\x1F', '\x24', '\x01', '\x04', Encoding.GetEncoding("shift_jis").GetBytes(txtLine4.Text)
            );
            GenericIO objIoWork = new GenericIO(_TargetPort);
            objIoWork.Write(bufCmd, 0, bufCmd.Length);
            Thread.Sleep(512);  // Wait at-least 0.5 sec
            objIoWork.Close();

        }

        /// <summary>
        /// Disables the button around the synchronous send. If DoPrintReceipt throws, the button
        /// stays disabled, because there is no try/finally.
        /// </summary>
        private void btnSend_Click(object sender, EventArgs e)
        {
           btnSend.Enabled = false;

            DoPrintReceipt();

            btnSend.Enabled = true;
        }
    }
}
