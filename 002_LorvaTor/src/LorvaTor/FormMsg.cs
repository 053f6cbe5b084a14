/*
 * A fixed-size dialog with one message label and an OK button that closes it; AcceptButton lets
 * Enter close it too, and the message text is set in InitializeComponent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LorvaTor
{
    /// <summary>
    /// Shown by FormWdSetup after a good setup write: the setup is written and the display
    /// restarts with it. The caller sets the title.
    /// </summary>
    public class FormMsg : Form
    {
        private Label lblMsg;
        private Button btnOk;

        public FormMsg()
        {
            InitializeComponent();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.lblMsg = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblMsg
            // 
            this.lblMsg.Font = new System.Drawing.Font("Arial", 11F);
            this.lblMsg.Location = new System.Drawing.Point(12, 12);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(300, 48);
            this.lblMsg.Text = "Setup written.\r\nThe display restarts with the new setup.";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(237, 66);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 28);
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // FormMsg
            // 
            this.AcceptButton = this.btnOk;
            this.ClientSize = new System.Drawing.Size(324, 106);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMsg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
