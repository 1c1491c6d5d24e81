namespace PELRETO
{
    partial class formReadLogDisp
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        internal System.Windows.Forms.Label lblpercent;
        internal System.Windows.Forms.ProgressBar pgrWaitBarLog;
        internal System.Windows.Forms.Label lblMsg;

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(formReadLogDisp));
            this.lblpercent = new System.Windows.Forms.Label();
            this.pgrWaitBarLog = new System.Windows.Forms.ProgressBar();
            this.lblMsg = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblpercent
            // 
            resources.ApplyResources(this.lblpercent, "lblpercent");
            this.lblpercent.Name = "lblpercent";
            // 
            // pgrWaitBarLog
            // 
            resources.ApplyResources(this.pgrWaitBarLog, "pgrWaitBarLog");
            this.pgrWaitBarLog.Maximum = 1000;
            this.pgrWaitBarLog.Name = "pgrWaitBarLog";
            // 
            // lblMsg
            // 
            resources.ApplyResources(this.lblMsg, "lblMsg");
            this.lblMsg.Name = "lblMsg";
            // 
            // formReadLogDisp
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.lblpercent);
            this.Controls.Add(this.pgrWaitBarLog);
            this.Controls.Add(this.lblMsg);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "formReadLogDisp";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.formReadLogDisp_FormClosing);
            this.Load += new System.EventHandler(this.formReadLogDisp_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
