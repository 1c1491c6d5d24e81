/*
 * Runs a list of single-item reads against one instrument on a background thread, showing progress
 * in a formReadDisp, and then raises OnComplete. The caller builds it with a TaskMgr, calls
 * SetParameter and optionally sets LoadingDisp and SpecItemReadFlg, then calls ReadStart; the
 * thread picks these fields up when it starts. Each item goes out through
 * _task.Sendcomm.OneItemRead over _task.LULCom. Errors are read back from _task.ComunicationError
 * for the device. OnComplete fires on the worker thread after both the normal path and the
 * exception path.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace PELRETO
{
    /// <summary>
    /// バックグラウンドでデータを受信するクラスのインスタンス生成
    /// </summary>
    class ThreadRead
    {
        #region===｛＝＝＝＝＝＝＝＝＝＝＝＝＝＝　プロパティ　＝＝＝＝＝＝＝＝＝＝＝＝＝＝｝===
        // プロパティ定義*****************************************
        public event EventHandler OnComplete;
        #endregion

        #region===｛＝＝＝＝＝＝＝＝＝＝＝＝＝＝　フィールド　＝＝＝＝＝＝＝＝＝＝＝＝＝＝｝===
        /// <summary>
        /// Made once in the constructor, and a Thread can be started only once, so each instance
        /// runs a single read pass.
        /// </summary>
        private Thread _thread;                 // スレッド
        /// <summary>
        /// Set by ReadAbort or by the progress form's cancel, and checked only before each item, so
        /// an item already in progress finishes first.
        /// </summary>
        private bool _bAbort;                   // 中止フラグ
        private TaskMgr _task;

        // スレッド処理引数***************************************
        private int _nReadEqNo;                 // 読み込み機器番号
        /// <summary>
        /// When false, the progress form is still created and updated but never shown.
        /// </summary>
        private bool _bLoadingDisp;
        private bool _bSpecItemReadFlg;
        private List<ComRWInf> _lstReadComs;
        /// <summary>
        /// Share of the items done, from 0 to 100.
        /// </summary>
        private double _dProgressValue;
        #endregion

        #region===｛＝＝＝＝＝＝＝＝＝＝＝＝＝＝　アクセサ　＝＝＝＝＝＝＝＝＝＝＝＝＝＝｝===
        /// <summary>
        /// 中止されたかどうか
        /// </summary>
        public bool Abort
        {
            get { return _bAbort; }
        }

        /// <summary>
        /// 待ち表示の設定
        /// </summary>
        public bool LoadingDisp
        {
            set { _bLoadingDisp = value; }
        }

        /// <summary>
        /// True stores the values read in DataRD_ForLogYesNoDataNo instead of DataRD.
        /// </summary>
        public bool SpecItemReadFlg
        {
            set { _bSpecItemReadFlg = value; }
        }
        #endregion

        #region UIアクセス
        /// <summary>
        /// A background thread does not keep the process alive when the application exits.
        /// </summary>
        public ThreadRead(TaskMgr task)
        {
            _task = task;
            _bAbort = false;
            _thread = new Thread(new ThreadStart(ThreadMethod));
            _thread.IsBackground = true;
            _thread.Priority = ThreadPriority.Highest;
        }

        /// <summary>
        /// スレッド引数設定
        /// </summary>
        public void SetParameter(int nEqNo, List<ComRWInf> lstItems, bool ReloadAfterWriteFlg = false)
        {
            // Must be called before ReadStart; the list is held by reference and its Count is read
            // on every pass of the loop.
            _nReadEqNo = nEqNo;
            _lstReadComs = lstItems;
        }

        /// <summary>
        /// スレッド開始
        /// </summary>
        public void ReadStart()
        {
            _thread.Start();
        }

        /// <summary>
        /// スレッド停止待ち
        /// </summary>
        public void ReadAbort()
        {
            _bAbort = true;
            // Blocks the calling thread until the read loop has left and OnComplete has returned.
            _thread.Join();
        }
        #endregion

        /// <summary>
        /// 受信スレッドメソッド
        /// </summary>
        private void ThreadMethod()
        {
            int nEqNo = _nReadEqNo;
            List<ComRWInf> readRWs = _lstReadComs;
            formReadDisp ReadDisp = null;

            try
            {
                ReadDisp = new formReadDisp(_task);
                if (_bLoadingDisp)
                {
                    ReadDisp.ShowScreen();
                }
                for (int i = 0; i < readRWs.Count; i++)
                {
                    // A cancel in the progress form becomes an abort for this item, and the
                    // remaining items are skipped.
                    if (ReadDisp.CancelFlag)
                    {
                        _bAbort = true;
                    }
                    if (_bAbort)
                    {
                        // Closes the port on abort and clears ComPortOpen so that later code sees
                        // the port as closed.
                        if (_task.LULCom != null && _task.ComPortOpen == true)
                        {
                            _task.LULCom.PortClose();
                            _task.ComPortOpen = false;
                        }
                        break;
                    }
                    // Item timeout plus the device-wide timeout, e.g. 500 + 1000 gives 1500.
                    _task.LULCom.TimeOut = readRWs[i].TimeOut + _task.DeviceTimeout;
                    _task.Sendcomm.OneItemRead(nEqNo, readRWs[i].nCom, readRWs[i].hundredsDigit, readRWs[i].DataNo, _bSpecItemReadFlg);

                    System.Threading.Thread.Sleep(50);
                    // Pumps this thread's message queue so that the progress form, which was
                    // created on this thread, can repaint and take the cancel click.
                    Application.DoEvents();
                    // With 3 items, after the second: 2 / 3 × 100 = 66.67, and the label shows
                    // "66%" because the cast truncates.
                    _dProgressValue = Convert.ToDouble(i + 1) / Convert.ToDouble(readRWs.Count) * 100;
                    ReadDisp.ProgressValue = _dProgressValue;
                    ReadDisp.lblpercent.Text = ((int)_dProgressValue).ToString() + "%";
                }
                if (_bLoadingDisp)
                {
                    ReadDisp.CloseScreen();
                }
                // Also checked after an abort; the message box blocks this thread, so OnComplete
                // waits until it is dismissed.
                if (_task.ComunicationError[nEqNo] == true)
                {
                    _task.UploadComunicationError = true;
                    string strMsg = string.Format("{0}\n{1}", Properties.Resources.msg005, Properties.Resources.msg007);
                    MessageBox.Show(strMsg, Properties.Resources.msg000, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            catch (Exception ex)
            {
                // A pass cut short is a failed read, as a communication error is.
                _task.UploadComunicationError = true;
                // Null when the exception came from the formReadDisp constructor.
                if (ReadDisp != null)
                {
                    ReadDisp.Close();
                }
                MessageBox.Show(ex.Message, MethodBase.GetCurrentMethod().Name);
            }
            ReadComplete();
        }

        /// <summary>
        /// 完了通知イベント
        /// </summary>
        private void ReadComplete()
        {
            // Handlers run on this worker thread, not on the UI thread.
            if (OnComplete != null)
            {
                OnComplete(this, new EventArgs());
            }
        }
    }
}
