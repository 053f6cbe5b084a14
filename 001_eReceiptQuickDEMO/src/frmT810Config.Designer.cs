namespace eReceiptQuickDEMO
{
    partial class frmT810Config
    {
        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置受控資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 設計工具產生的程式碼

        /// <summary>
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btnSelftest = new System.Windows.Forms.Button();
            this.btnHexdump = new System.Windows.Forms.Button();
            this.btnFormfeed = new System.Windows.Forms.Button();
            this.btnDEMOReceipt = new System.Windows.Forms.Button();
            this.btnDEMOQRCode = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnSelftest
            // 
            this.btnSelftest.Font = new System.Drawing.Font("Verdana", 14.25F);
            this.btnSelftest.Location = new System.Drawing.Point(13, 13);
            this.btnSelftest.Name = "btnSelftest";
            this.btnSelftest.Size = new System.Drawing.Size(260, 51);
            this.btnSelftest.TabIndex = 0;
            this.btnSelftest.Text = "Self-Test Page";
            this.btnSelftest.UseVisualStyleBackColor = true;
            this.btnSelftest.Click += new System.EventHandler(this.btnSelftest_Click);
            // 
            // btnHexdump
            // 
            this.btnHexdump.Font = new System.Drawing.Font("Verdana", 14.25F);
            this.btnHexdump.Location = new System.Drawing.Point(13, 70);
            this.btnHexdump.Name = "btnHexdump";
            this.btnHexdump.Size = new System.Drawing.Size(260, 51);
            this.btnHexdump.TabIndex = 1;
            this.btnHexdump.Text = "Hexdump Mode";
            this.btnHexdump.UseVisualStyleBackColor = true;
            this.btnHexdump.Click += new System.EventHandler(this.btnHexdump_Click);
            // 
            // btnFormfeed
            // 
            this.btnFormfeed.Font = new System.Drawing.Font("Verdana", 14.25F);
            this.btnFormfeed.Location = new System.Drawing.Point(12, 127);
            this.btnFormfeed.Name = "btnFormfeed";
            this.btnFormfeed.Size = new System.Drawing.Size(260, 51);
            this.btnFormfeed.TabIndex = 2;
            this.btnFormfeed.Text = "Form Feed/Cut";
            this.btnFormfeed.UseVisualStyleBackColor = true;
            this.btnFormfeed.Click += new System.EventHandler(this.btnFormfeed_Click);
            // 
            // btnDEMOReceipt
            // 
            this.btnDEMOReceipt.Font = new System.Drawing.Font("Verdana", 14.25F);
            this.btnDEMOReceipt.Location = new System.Drawing.Point(12, 184);
            this.btnDEMOReceipt.Name = "btnDEMOReceipt";
            this.btnDEMOReceipt.Size = new System.Drawing.Size(260, 51);
            this.btnDEMOReceipt.TabIndex = 3;
            this.btnDEMOReceipt.Text = "DEMO Receipt";
            this.btnDEMOReceipt.UseVisualStyleBackColor = true;
            this.btnDEMOReceipt.Click += new System.EventHandler(this.btnDEMOReceipt_Click);
            // 
            // btnDEMOQRCode
            // 
            this.btnDEMOQRCode.Font = new System.Drawing.Font("Verdana", 14.25F);
            this.btnDEMOQRCode.Location = new System.Drawing.Point(12, 241);
            this.btnDEMOQRCode.Name = "btnDEMOQRCode";
            this.btnDEMOQRCode.Size = new System.Drawing.Size(260, 51);
            this.btnDEMOQRCode.TabIndex = 4;
            this.btnDEMOQRCode.Text = "DEMO QRCode";
            this.btnDEMOQRCode.UseVisualStyleBackColor = true;
            this.btnDEMOQRCode.Click += new System.EventHandler(this.btnDEMOQRCode_Click);
            // 
            // frmT810Config
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(287, 304);
            this.Controls.Add(this.btnDEMOQRCode);
            this.Controls.Add(this.btnDEMOReceipt);
            this.Controls.Add(this.btnFormfeed);
            this.Controls.Add(this.btnHexdump);
            this.Controls.Add(this.btnSelftest);
            this.Name = "frmT810Config";
            this.Text = "Thermal Printer Toolkit";
            this.Load += new System.EventHandler(this.frmT810Config_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
