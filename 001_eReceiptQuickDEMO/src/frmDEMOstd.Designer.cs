namespace eReceiptQuickDEMO
{
    partial class frmDEMOstd
    {
        /// <summary>
        /// Designer 所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置受控資源則為 true，否則為 false。</param>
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
      
        #region Windows Form Designer generated code

        /// <summary>
        /// Designer 支援所需的方法 - 不要修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btnSingleReceipt = new System.Windows.Forms.Button();
            this.btnLongReceipt = new System.Windows.Forms.Button();
            this.btnCustomized = new System.Windows.Forms.Button();
            this.hScrollBar = new System.Windows.Forms.HScrollBar();
            this.btnEMCTest = new System.Windows.Forms.Button();
            this.scrollInterval = new System.Windows.Forms.HScrollBar();
            this.SuspendLayout();
            // 
            // btnSingleReceipt
            // 
            this.btnSingleReceipt.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSingleReceipt.Location = new System.Drawing.Point(12, 15);
            this.btnSingleReceipt.Name = "btnSingleReceipt";
            this.btnSingleReceipt.Size = new System.Drawing.Size(260, 51);
            this.btnSingleReceipt.TabIndex = 0;
            this.btnSingleReceipt.Text = "Single Receipt";
            this.btnSingleReceipt.UseVisualStyleBackColor = true;
            this.btnSingleReceipt.Click += new System.EventHandler(this.btnSingleReceipt_Click);
            // 
            // btnLongReceipt
            // 
            this.btnLongReceipt.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLongReceipt.Location = new System.Drawing.Point(12, 72);
            this.btnLongReceipt.Name = "btnLongReceipt";
            this.btnLongReceipt.Size = new System.Drawing.Size(260, 51);
            this.btnLongReceipt.TabIndex = 1;
            this.btnLongReceipt.Text = "900CM Receipt";
            this.btnLongReceipt.UseVisualStyleBackColor = true;
            this.btnLongReceipt.Click += new System.EventHandler(this.btnLongReceipt_Click);
            // 
            // btnCustomized
            // 
            this.btnCustomized.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCustomized.Location = new System.Drawing.Point(12, 237);
            this.btnCustomized.Name = "btnCustomized";
            this.btnCustomized.Size = new System.Drawing.Size(260, 51);
            this.btnCustomized.TabIndex = 2;
            this.btnCustomized.UseVisualStyleBackColor = true;
            this.btnCustomized.Click += new System.EventHandler(this.btnCustomized_Click);
            // 
            // hScrollBar
            // 
            this.hScrollBar.Location = new System.Drawing.Point(12, 291);
            this.hScrollBar.Maximum = 259;
            this.hScrollBar.Minimum = 1;
            this.hScrollBar.Name = "hScrollBar";
            this.hScrollBar.Size = new System.Drawing.Size(260, 51);
            this.hScrollBar.TabIndex = 3;
            this.hScrollBar.Value = 1;
            this.hScrollBar.ValueChanged += new System.EventHandler(this.hScrollBar_ValueChanged);
            // 
            // btnEMCTest
            // 
            this.btnEMCTest.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnEMCTest.Location = new System.Drawing.Point(12, 129);
            this.btnEMCTest.Name = "btnEMCTest";
            this.btnEMCTest.Size = new System.Drawing.Size(260, 51);
            this.btnEMCTest.TabIndex = 4;
            this.btnEMCTest.Text = "Keep Alive Test";
            this.btnEMCTest.UseVisualStyleBackColor = true;
            this.btnEMCTest.Click += new System.EventHandler(this.btnEMCTest_Click);
            // 
            // scrollInterval
            // 
            this.scrollInterval.Location = new System.Drawing.Point(12, 183);
            this.scrollInterval.Maximum = 69;
            this.scrollInterval.Minimum = 1;
            this.scrollInterval.Name = "scrollInterval";
            this.scrollInterval.Size = new System.Drawing.Size(260, 51);
            this.scrollInterval.TabIndex = 5;
            this.scrollInterval.Value = 1;
            this.scrollInterval.ValueChanged += new System.EventHandler(this.scrollInterval__ValueChanged);
            // 
            // frmDEMOstd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 351);
            this.Controls.Add(this.scrollInterval);
            this.Controls.Add(this.btnEMCTest);
            this.Controls.Add(this.hScrollBar);
            this.Controls.Add(this.btnCustomized);
            this.Controls.Add(this.btnLongReceipt);
            this.Controls.Add(this.btnSingleReceipt);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDEMOstd";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.frmDEMOstd_Load);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Button btnSingleReceipt;
        private System.Windows.Forms.Button btnLongReceipt;
        private System.Windows.Forms.Button btnCustomized;
        private System.Windows.Forms.HScrollBar hScrollBar;
        private System.Windows.Forms.Button btnEMCTest;
        private System.Windows.Forms.HScrollBar scrollInterval;
    }
}
