/*
 * Log-reading variant of the progress window, with the same flow. Callers call ShowLogScreen, set
 * Message and ProgressLogValue, poll CancelLogFlag and finish with CloseLogScreen. Any close of
 * the form sets the flag that CancelLogFlag reports.
 */
using System;
using System.Windows.Forms;

namespace PELRETO
{
    public partial class formReadLogDisp : Form
    {
        private TaskMgr _task;			// TaskMgrのインスタンス

        private bool _bCancelFlag;

        private void InitLang_formReadLogDisp()
        {
            // Reuses the title resource of formReadDisp but shows its own starting message.
            Text = Properties.Resources.ReadDisp_000_formReadDisp;
            lblMsg.Text = Properties.Resources.LoadinglblMsg0;
        }

        /// <summary>
        /// フォーム読込時処理
        /// </summary>
        private void formReadLogDisp_Load(object sender, System.EventArgs e)
        {
            pgrWaitBarLog.Value = 0;
            this.Refresh();
        }

        public void ShowLogScreen()
        {
            this.BringToFront();
            this.Show();
            this.Refresh();
        }

        public void CloseLogScreen()
        {
            // Gives the message loop about half a second (50 × 10 ms) to repaint the label and bar
            // before the form is closed.
            for (int i = 0; i < 50; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }

            Close();
        }

        private void formReadLogDisp_FormClosing(object sender, FormClosingEventArgs e)
        {
            _bCancelFlag = true;
        }
        public string Message
        {
            set
            {
                lblMsg.Text = value;
            }
        }

        public double ProgressLogValue
        {
            set
            {
                // Same scaling as the other progress form: a percentage times ten fits the bar's
                // 0–1000 range, so 99.99 truncates to 999 and 100 fills the bar.
                pgrWaitBarLog.Value = (int)(value * 10.0);
                pgrWaitBarLog.Refresh();
            }
        }

        public bool CancelLogFlag
        {
            get { return _bCancelFlag; }
        }

        public formReadLogDisp(TaskMgr task)
        {
            this.SuspendLayout();

            InitializeComponent();

            InitLang_formReadLogDisp();

            _task = task;

            _bCancelFlag = false;

            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
