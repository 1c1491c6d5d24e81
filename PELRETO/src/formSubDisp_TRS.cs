/*
 * Runs a whole-device write (download) or read (upload) against the TaskMgr's current connect
 * number, each on a ThreadWrite or ThreadRead object. At most one write and one read are held;
 * starting a new one unhooks and aborts the old one first. tmRefresh polls those two fields. While
 * either is set, Send, Receive and End are disabled and Stop is enabled. Once both are null, the
 * main display is re-enabled, the timer stops and the window hides. The completion handlers update
 * the task's online state, close the port for menu-started transfers, and clear their field, which
 * is the signal the timer waits for.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Resources = PELRETO.Properties.Resources;

namespace PELRETO
{
    public class formSubDisp_TRS : Form
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new global::System.ComponentModel.Container();
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(formSubDisp_TRS));
            this.btnEND = new global::System.Windows.Forms.Button();
            this.btnSTOP = new global::System.Windows.Forms.Button();
            this.btnReci = new global::System.Windows.Forms.Button();
            this.btnSend = new global::System.Windows.Forms.Button();
            this.tmRefresh = new global::System.Windows.Forms.Timer(this.components);
            base.SuspendLayout();
            resources.ApplyResources(this.btnEND, "btnEND");
            this.btnEND.Name = "btnEND";
            this.btnEND.Tag = "4";
            this.btnEND.UseVisualStyleBackColor = true;
            this.btnEND.Click += this.btnEND_Click;
            resources.ApplyResources(this.btnSTOP, "btnSTOP");
            this.btnSTOP.Name = "btnSTOP";
            this.btnSTOP.Tag = "3";
            this.btnSTOP.UseVisualStyleBackColor = true;
            this.btnSTOP.Click += this.btnSTOP_Click;
            resources.ApplyResources(this.btnReci, "btnReci");
            this.btnReci.Name = "btnReci";
            this.btnReci.Tag = "2";
            this.btnReci.UseVisualStyleBackColor = true;
            this.btnReci.Click += this.btnReci_Click;
            resources.ApplyResources(this.btnSend, "btnSend");
            this.btnSend.Name = "btnSend";
            this.btnSend.Tag = "1";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += this.btnSend_Click;
            this.tmRefresh.Tick += this.tmRefresh_Tick;
            base.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.None;
            base.Controls.Add(this.btnEND);
            base.Controls.Add(this.btnSTOP);
            base.Controls.Add(this.btnReci);
            base.Controls.Add(this.btnSend);
            this.BackColor = global::System.Drawing.Color.FromArgb(186, 215, 166);
            resources.ApplyResources(this, "$this");
            base.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedSingle;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "formSubDisp_TRS";
            base.FormClosing += this.formSubDisp_TRS_FormClosing;
            base.Load += this.formSubDisp_TRS_Load;
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Write-only flag. When true, FormClosing lets the form close for real; otherwise a close
        /// only hides the form, so the same instance can be shown again.
        /// </summary>
        public bool EndFlag
        {
            set
            {
                this._bEndFlag = value;
            }
        }

        private void InitLang_formSubDisp_TRS()
        {
            this.Text = Resources.Main_033_onlineoffline;
            this.btnEND.Text = Resources.SubDisp_TRS_001_btnEND;
            this.btnReci.Text = Resources.SubDisp_TRS_002_btnReci;
            this.btnSend.Text = Resources.SubDisp_TRS_003_btnSend;
            this.btnSTOP.Text = Resources.SubDisp_TRS_004_btnSTOP;
        }

        public formSubDisp_TRS(TaskMgr task)
        {
            this.InitializeComponent();
            this.InitLang_formSubDisp_TRS();
            this._task = task;
        }

        private void formSubDisp_TRS_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The close is cancelled and the form hidden. The port is closed only when the task is not
        /// offline, unlike btnEND_Click, which closes it in every status.
        /// </summary>
        private void formSubDisp_TRS_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this._bEndFlag)
            {
                return;
            }
            e.Cancel = true;
            if (this._task.OnlineStat != OnlineStatus._Offline && this._task.LULCom != null && this._task.ComPortOpen)
            {
                this._task.LULCom.PortClose();
                this._task.ComPortOpen = false;
            }
            base.Hide();
        }

        private void btnEND_Click(object sender, EventArgs e)
        {
            if (this._task.LULCom != null && this._task.ComPortOpen)
            {
                this._task.LULCom.PortClose();
                this._task.ComPortOpen = false;
            }
            base.Hide();
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            this.download(false);
        }

        /// <summary>
        /// OptionChk on the connect number picks the path. A result of 0 shows msg043, re-enables
        /// the main display, hides the form and closes the port. A result of 1, or any other value,
        /// starts a full write. _menuFlg is stored in MenuFlg and later decides what the completion
        /// handler does.
        /// </summary>
        public void download(bool _menuFlg)
        {
            switch (this._task.Sendcomm.OptionChk(this._task.OCK.ConnectNo))
            {
            case 0:
                MessageBox.Show(Resources.msg043, Resources.msg000, MessageBoxButtons.OK);
                this._task.MainDispEnable = true;
                base.Hide();
                Application.OpenForms["formMain"].BringToFront();
                if (this._task.LULCom != null && this._task.ComPortOpen)
                {
                    this._task.LULCom.PortClose();
                    this._task.ComPortOpen = false;
                    return;
                }
                break;
            case 1:
            default:
            {
                this._task.DownloadComunicationError = false;
                this._nTargetEqNo = this._task.OCK.ConnectNo;
                // A true result stops here. At that point only DownloadComunicationError and
                // _nTargetEqNo have changed; no thread, error list or DataRD value has been
                // touched.
                if (this._task.CheckReadWriteEnable(this._nTargetEqNo, true, false))
                {
                    return;
                }
                // The earlier write is unhooked before it is aborted, so its completion cannot run
                // and set the new _writeThread to null.
                if (this._writeThread != null)
                {
                    this._writeThread.OnComplete -= this._writeThread_OnComplete;
                    this._writeThread.WriteAbort();
                    this._writeThread = null;
                }
                this._writeThread = new ThreadWrite(this._task);
                this._writeThread.LoadingDisp = true;
                this._writeThread.SetParameter(this._nTargetEqNo, this._task.GetItemList(EListType._WRITEALL, 0));
                this._task.ComErrorLst.KmkIndex = null;
                this._task.ComErrorLst.ErrorIndex = null;
                this._task.ComErrorLst.MemoStrIndex = null;
                this._task.ComErrorNo = 0;
                // The error lists are reset to MaxKmkCount_KakuKmkDownload (360) slots each, which sets the most errors one
                // transfer can record.
                this._task.ComErrorLst.KmkIndex = new ushort[Common.MaxKmkCount_KakuKmkDownload];
                this._task.ComErrorLst.ErrorIndex = new Ecst[Common.MaxKmkCount_KakuKmkDownload];
                this._task.ComErrorLst.MemoStrIndex = new ushort[Common.MaxKmkCount_KakuKmkDownload];
                string dicKey = "";
                // For each item in the _AllRD list, the current DataRD value is saved in
                // DataTemporary. DataRD is then overwritten from the source that RDFStat selects:
                // the copy, the read file, the defaults or the screen settings. For any other
                // RDFStat, DataRD keeps its value. For example, with _ReadFile, the key for nCom 5
                // takes DataRead's value and the old value stays in DataTemporary.
                List<ComRWInf> itemList = this._task.GetItemList(EListType._AllRD, 0);
                for (int i = 0; i < itemList.Count; i++)
                {
                    ushort nCom = itemList[i].nCom;
                    dicKey = Common.GetDicKey(nCom);
                    this._task.DataTemporary[dicKey] = this._task.DataRD[dicKey];
                    if (this._task.RDFStat == ERDFs._CopyData)
                    {
                        this._task.DataRD[dicKey] = this._task.DataCopy[dicKey];
                    }
                    if (this._task.RDFStat == ERDFs._ReadFile)
                    {
                        this._task.DataRD[dicKey] = this._task.DataRead[dicKey];
                    }
                    if (this._task.RDFStat == ERDFs._DataDefault)
                    {
                        this._task.DataRD[dicKey] = this._task.DataDefaut[dicKey];
                    }
                    if (this._task.RDFStat == ERDFs._ScreenSettingValue)
                    {
                        this._task.DataRD[dicKey] = this._task.DataScreenSetting[dicKey];
                    }
                }
                if (_menuFlg)
                {
                    this.MenuFlg = true;
                }
                else
                {
                    this.MenuFlg = false;
                }
                // The handler is attached only after all shared state is ready, just before
                // WriteStart. The timer then keeps the form busy until the handler clears
                // _writeThread.
                this._writeThread.OnComplete += this._writeThread_OnComplete;
                this._writeThread.WriteStart();
                this._task.MainDispEnable = false;
                this.tmRefresh.Start();
                break;
            }
            }
        }

        /// <summary>
        /// On abort or a communication error, the error flag is cleared. Offline, ReadCancel runs
        /// on the _OnlineRD list for the target; otherwise Mon1_StateFlag is cleared.
        /// </summary>
        private void _writeThread_OnComplete(object sender, EventArgs e)
        {
            if (this._writeThread.Abort || this._task.DownloadComunicationError)
            {
                this._task.DownloadComunicationError = false;
                if (this._task.OnlineStat == OnlineStatus._Offline)
                {
                    this._task.ReadCancel(this._nTargetEqNo, EListType._OnlineRD);
                }
                else
                {
                    this._task.Mon1_StateFlag.IntData = 0;
                }
            }
            else
            {
                // Five 100 ms sleeps with message pumping, about half a second, come before the
                // state change. A non-menu download then moves the task to _OfflineToOnlineDuring
                // with ReadStat set and RDFStat set to _LULFile.
                for (int i = 0; i < 5; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(100);
                }
                if (!this.MenuFlg)
                {
                    this._task.OnlineStat = OnlineStatus._OfflineToOnlineDuring;
                    this._task.ReadStat = true;
                    this._task.RDFStat = ERDFs._LULFile;
                }
                else if (this._task.LULCom != null && this._task.ComPortOpen && this._task.OnlineStat != OnlineStatus._Offline)
                {
                    this._task.LULCom.PortClose();
                    this._task.ComPortOpen = false;
                }
            }
            // Display and error refreshes are requested before _writeThread is cleared. Clearing
            // it is what makes the next tmRefresh tick treat the transfer as finished.
            this._task.SubDispUpdateReq = true;
            this._task.FormErrorUpdateReq = true;
            this._writeThread.OnComplete -= this._writeThread_OnComplete;
            this._writeThread = null;
        }

        private void btnReci_Click(object sender, EventArgs e)
        {
            this.upload(true, false, false);
        }

        /// <summary>
        /// Runs after an upload started with all true. On abort or error, only the error flag and
        /// Mon1_StateFlag are reset. On success it waits about half a second, then takes one of
        /// three paths chosen by MenuFlg and ReadSpecItemFlg.
        /// </summary>
        public void _readThread_OnComplete(object sender, EventArgs e)
        {
            if (this._readThread.Abort || this._task.UploadComunicationError)
            {
                this._task.UploadComunicationError = false;
                this._task.Mon1_StateFlag.IntData = 0;
            }
            else
            {
                for (int i = 0; i < 5; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(100);
                }
                if (!this.MenuFlg)
                {
                    this._task.OnlineStat = OnlineStatus._OfflineToOnlineDuring;
                    this._task.ReadStat = true;
                    this._task.RDFStat = ERDFs._LULFile;
                }
                else if (!this.ReadSpecItemFlg)
                {
                    if (this._task.LULCom != null && this._task.ComPortOpen && this._task.OnlineStat != OnlineStatus._Offline)
                    {
                        this._task.LULCom.PortClose();
                        this._task.ComPortOpen = false;
                        this._task.RDFStat = ERDFs._LULFile;
                    }
                }
                else
                {
                    this._task.ReadedLogItemFlg = true;
                }
            }
            this._task.SubDispUpdateReq = true;
            this._readThread.OnComplete -= this._readThread_OnComplete;
            this._readThread = null;
        }

        /// <summary>
        /// If both a write and a read are held, only the write is stopped by this click. The
        /// handler is removed before the abort, so that thread's completion code does not run. The
        /// field is set to null here so that tmRefresh sees an idle state.
        /// </summary>
        private void btnSTOP_Click(object sender, EventArgs e)
        {
            if (this._writeThread != null)
            {
                this._writeThread.OnComplete -= this._writeThread_OnComplete;
                this._writeThread.WriteAbort();
                this._writeThread = null;
                return;
            }
            if (this._readThread != null)
            {
                this._readThread.OnComplete -= this._readThread_OnComplete;
                this._readThread.OnComplete -= this._intreadThread_OnComplete;
                this._readThread.ReadAbort();
                this._task.SubDispUpdateReq = true;
                this._readThread = null;
            }
        }

        /// <summary>
        /// The buttons follow whether a transfer is held. The first tick after both fields are
        /// null, whether from completion or Stop, re-enables the main display, stops the timer and
        /// hides the window.
        /// </summary>
        private void tmRefresh_Tick(object sender, EventArgs e)
        {
            bool bFinished = false;
            bool bIdle = true;
            if (this._writeThread != null)
            {
                bIdle = false;
            }
            else if (this._readThread != null)
            {
                bIdle = false;
            }
            else
            {
                this._task.MainDispEnable = true;
                bFinished = true;
            }
            this.btnSend.Enabled = bIdle;
            this.btnReci.Enabled = bIdle;
            this.btnEND.Enabled = bIdle;
            this.btnSTOP.Enabled = !bIdle;
            if (bFinished)
            {
                this.tmRefresh.Stop();
                base.Hide();
                Application.OpenForms["formMain"].BringToFront();
            }
        }

        /// <summary>
        /// all chooses the completion handler: true uses _readThread_OnComplete and false uses
        /// _intreadThread_OnComplete. The item list is _AllRD, except when all and _ReadSpecItemFlg
        /// are both true, which reads the _LogItemYesNoDataNo list instead.
        /// </summary>
        public void upload(bool all, bool _menuFlg, bool _ReadSpecItemFlg = false)
        {
            try
            {
                this._task.UploadComunicationError = false;
                this._nTargetEqNo = this._task.OCK.ConnectNo;
                // Both handlers are removed from an old read, because either one could have been
                // attached.
                if (this._readThread != null)
                {
                    this._readThread.OnComplete -= this._readThread_OnComplete;
                    this._readThread.OnComplete -= this._intreadThread_OnComplete;
                    this._readThread.ReadAbort();
                    this._readThread = null;
                }
                this._readThread = new ThreadRead(this._task);
                this._readThread.SpecItemReadFlg = _ReadSpecItemFlg;
                this._readThread.LoadingDisp = true;
                if (all)
                {
                    if (!_ReadSpecItemFlg)
                    {
                        this._readThread.SetParameter(this._nTargetEqNo, this._task.GetItemList(EListType._AllRD, 0), false);
                    }
                    else
                    {
                        this._readThread.SetParameter(this._nTargetEqNo, this._task.GetItemList(EListType._LogItemYesNoDataNo, 0), false);
                    }
                }
                else
                {
                    this._readThread.SetParameter(this._nTargetEqNo, this._task.GetItemList(EListType._AllRD, 0), false);
                }
                if (_menuFlg)
                {
                    this.MenuFlg = true;
                }
                else
                {
                    this.MenuFlg = false;
                }
                if (_ReadSpecItemFlg)
                {
                    this.ReadSpecItemFlg = true;
                }
                else
                {
                    this.ReadSpecItemFlg = false;
                }
                if (all)
                {
                    this._readThread.OnComplete += this._readThread_OnComplete;
                }
                else
                {
                    this._readThread.OnComplete += this._intreadThread_OnComplete;
                }
                // The per-connect-number error entry is cleared before the read starts, so it
                // reflects this read only.
                this._task.ComunicationError[this._nTargetEqNo] = false;
                this._readThread.ReadStart();
                this._task.MainDispEnable = false;
                this.tmRefresh.Start();
            }
            catch (Exception)
            {
                // Any exception while setting up sets ReadedLogItemFlg, the same flag a successful
                // menu spec-item read sets. No thread is started in that case.
                this._task.ReadedLogItemFlg = true;
            }
        }

        /// <summary>
        /// Runs after an upload started with all false. On abort or error the task is set to
        /// _Offline. On success, after about half a second, a non-menu read moves the task to
        /// _OfflineToOnlineDuring without changing ReadStat or RDFStat, while a menu read closes an
        /// open port whatever the online status. SubDispUpdateReq is not set here.
        /// </summary>
        public void _intreadThread_OnComplete(object sender, EventArgs e)
        {
            if (this._readThread.Abort || this._task.UploadComunicationError)
            {
                this._task.UploadComunicationError = false;
                this._task.OnlineStat = OnlineStatus._Offline;
            }
            else
            {
                for (int i = 0; i < 5; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(100);
                }
                if (!this.MenuFlg)
                {
                    this._task.OnlineStat = OnlineStatus._OfflineToOnlineDuring;
                }
                else if (this._task.LULCom != null && this._task.ComPortOpen)
                {
                    this._task.LULCom.PortClose();
                    this._task.ComPortOpen = false;
                }
            }
            this._readThread.OnComplete -= this._intreadThread_OnComplete;
            this._readThread = null;
        }

        private global::System.ComponentModel.IContainer components;

        internal global::System.Windows.Forms.Button btnEND;

        internal global::System.Windows.Forms.Button btnSTOP;

        internal global::System.Windows.Forms.Button btnReci;

        internal global::System.Windows.Forms.Button btnSend;

        private global::System.Windows.Forms.Timer tmRefresh;

        private TaskMgr _task;

        private ThreadWrite _writeThread;

        private ThreadRead _readThread;

        /// <summary>
        /// Connect number captured when a transfer starts. The write completion uses it for
        /// ReadCancel, so a later change to OCK.ConnectNo does not redirect the cancel.
        /// </summary>
        private int _nTargetEqNo;

        private bool _bEndFlag;

        /// <summary>
        /// Set by each download or upload call and read by all three completion handlers. Reads and
        /// writes share this one field, so the value from the latest call applies.
        /// </summary>
        private bool MenuFlg;

        private bool ReadSpecItemFlg;
    }
}
