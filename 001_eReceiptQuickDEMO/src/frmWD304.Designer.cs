namespace eReceiptQuickDEMO
{
    partial class frmWD304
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
            this.txtLine1 = new System.Windows.Forms.TextBox();
            this.txtLine2 = new System.Windows.Forms.TextBox();
            this.txtLine3 = new System.Windows.Forms.TextBox();
            this.txtLine4 = new System.Windows.Forms.TextBox();
            this.btnSend = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtLine1
            // 
            this.txtLine1.Font = new System.Drawing.Font("Verdana", 14.25F);
            this.txtLine1.Location = new System.Drawing.Point(13, 13);
            this.txtLine1.MaxLength = 30;
            this.txtLine1.Name = "txtLine1";
            this.txtLine1.Size = new System.Drawing.Size(416, 31);
            this.txtLine1.TabIndex = 0;
            this.txtLine1.Text = "line.1/4";
            // 
            // txtLine2
            // 
            this.txtLine2.Font = new System.Drawing.Font("Verdana", 14.25F);
            this.txtLine2.Location = new System.Drawing.Point(13, 51);
            this.txtLine2.MaxLength = 30;
            this.txtLine2.Name = "txtLine2";
            this.txtLine2.Size = new System.Drawing.Size(416, 31);
            this.txtLine2.TabIndex = 1;
            this.txtLine2.Text = "line.2/4";
            // 
            // txtLine3
            // 
            this.txtLine3.Font = new System.Drawing.Font("Verdana", 14.25F);
            this.txtLine3.Location = new System.Drawing.Point(13, 89);
            this.txtLine3.MaxLength = 30;
            this.txtLine3.Name = "txtLine3";
            this.txtLine3.Size = new System.Drawing.Size(416, 31);
            this.txtLine3.TabIndex = 2;
            this.txtLine3.Text = "line.3/4";
            // 
            // txtLine4
            // 
            this.txtLine4.Font = new System.Drawing.Font("Verdana", 14.25F);
            this.txtLine4.Location = new System.Drawing.Point(13, 127);
            this.txtLine4.MaxLength = 30;
            this.txtLine4.Name = "txtLine4";
            this.txtLine4.Size = new System.Drawing.Size(416, 31);
            this.txtLine4.TabIndex = 3;
            this.txtLine4.Text = "line.4/4";
            // 
            // btnSend
            // 
            this.btnSend.Font = new System.Drawing.Font("Verdana", 14.25F);
            this.btnSend.Location = new System.Drawing.Point(13, 164);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(416, 51);
            this.btnSend.TabIndex = 4;
            this.btnSend.Text = "Show on Display";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // frmWD304
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(441, 226);
            this.Controls.Add(this.btnSend);
            this.Controls.Add(this.txtLine4);
            this.Controls.Add(this.txtLine3);
            this.Controls.Add(this.txtLine2);
            this.Controls.Add(this.txtLine1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmWD304";
            this.Text = "WD304/EscPOS command/38400";
            this.Load += new System.EventHandler(this.frmWD304_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
