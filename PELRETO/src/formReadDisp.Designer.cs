namespace PELRETO
{
    partial class formReadDisp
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

        internal System.Windows.Forms.ProgressBar pgrWaitBar;
        internal System.Windows.Forms.Label lblMsg;
        internal System.Windows.Forms.Label lblpercent;

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(formReadDisp));
            this.pgrWaitBar = new System.Windows.Forms.ProgressBar();
            this.lblMsg = new System.Windows.Forms.Label();
            this.lblpercent = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // pgrWaitBar
            // 
            resources.ApplyResources(this.pgrWaitBar, "pgrWaitBar");
            this.pgrWaitBar.Maximum = 1000;
            this.pgrWaitBar.Name = "pgrWaitBar";
            // 
            // lblMsg
            // 
            resources.ApplyResources(this.lblMsg, "lblMsg");
            this.lblMsg.Name = "lblMsg";
            // 
            // lblpercent
            // 
            resources.ApplyResources(this.lblpercent, "lblpercent");
            this.lblpercent.Name = "lblpercent";
            // 
            // formReadDisp
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.lblpercent);
            this.Controls.Add(this.pgrWaitBar);
            this.Controls.Add(this.lblMsg);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "formReadDisp";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.formReadDisp_FormClosing);
            this.Load += new System.EventHandler(this.formReadDisp_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


    }
}
