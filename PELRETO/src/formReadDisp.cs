/*
 * Progress window with a message label and a bar. A caller opens it with ShowScreen, sets Message
 * and ProgressValue, polls CancelFlag and ends with CloseScreen. Closing the form, by the user or
 * through CloseScreen, raises the cancel flag.
 */
using System;
using System.Windows.Forms;

namespace PELRETO
{
    public partial class formReadDisp : Form
    {
        private TaskMgr _task;			// TaskMgrのインスタンス

        private bool _bCancelFlag;

        private void InitLang_formReadDisp()
        {
            Text = Properties.Resources.ReadDisp_000_formReadDisp;
            lblMsg.Text = Properties.Resources.ReadDisp_002_lblMsg;
        }

        public formReadDisp(TaskMgr task)
        {
            this.SuspendLayout();

            InitializeComponent();

            InitLang_formReadDisp();

            _task = task;

            _bCancelFlag = false;

            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public void ShowScreen()
        {
            this.BringToFront();
            this.Show();
            this.Refresh();
        }

        public void CloseScreen()
        {
            // Pumps pending window messages fifty times with 10 ms pauses, about half a second, so
            // the last text and bar value are painted before Close.
            for (int i = 0; i < 50; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            Close();
        }

        private void formReadDisp_FormClosing(object sender, FormClosingEventArgs e)
        {
            _bCancelFlag = true;
        }

        private void formReadDisp_Load(object sender, System.EventArgs e)
        {
            pgrWaitBar.Value = 0;
            this.Refresh();
        }

        public string Message
        {
            set
            {
                lblMsg.Text = value;
            }
        }

        public double ProgressValue
        {
            set
            {
                // The bar's Maximum is 1000, so a 0–100 percentage is scaled by ten and truncated,
                // e.g. 42.57 becomes 425. The ProgressBar rejects values outside 0–1000.
                pgrWaitBar.Value = (int)(value * 10.0);
                pgrWaitBar.Refresh();
            }
        }

        public bool CancelFlag
        {
            get { return _bCancelFlag; }
        }

    }
}
