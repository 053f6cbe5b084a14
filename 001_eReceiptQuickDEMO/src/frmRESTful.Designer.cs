namespace eReceiptQuickDEMO
{
    partial class frmRESTful
    {
        /// <summary>
        /// Designer 所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer 支援所需的方法 - 不要使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btnPickFolder = new System.Windows.Forms.Button();
            this.txtFolder = new System.Windows.Forms.TextBox();
            this.txtLog = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // btnPickFolder
            // 
            this.btnPickFolder.Font = new System.Drawing.Font("Verdana", 14.25F);
            this.btnPickFolder.Location = new System.Drawing.Point(12, 12);
            this.btnPickFolder.Name = "btnPickFolder";
            this.btnPickFolder.Size = new System.Drawing.Size(193, 31);
            this.btnPickFolder.TabIndex = 0;
            this.btnPickFolder.Text = "button1";
            this.btnPickFolder.UseVisualStyleBackColor = true;
            this.btnPickFolder.Click += new System.EventHandler(this.btnPickFolder_Click);
            // 
            // txtFolder
            // 
            this.txtFolder.Font = new System.Drawing.Font("Verdana", 14.25F);
            this.txtFolder.Location = new System.Drawing.Point(211, 13);
            this.txtFolder.Name = "txtFolder";
            this.txtFolder.Size = new System.Drawing.Size(193, 31);
            this.txtFolder.TabIndex = 1;
            // 
            // txtLog
            // 
            this.txtLog.Font = new System.Drawing.Font("Verdana", 14.25F);
            this.txtLog.Location = new System.Drawing.Point(12, 49);
            this.txtLog.Name = "txtLog";
            this.txtLog.Size = new System.Drawing.Size(392, 31);
            this.txtLog.TabIndex = 2;
            // 
            // frmRESTful
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(417, 94);
            this.Controls.Add(this.txtLog);
            this.Controls.Add(this.txtFolder);
            this.Controls.Add(this.btnPickFolder);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRESTful";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.frmRESTful_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnPickFolder;
        private System.Windows.Forms.TextBox txtFolder;
        private System.Windows.Forms.TextBox txtLog;
    }
}
