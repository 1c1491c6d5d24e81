/*
 * Writes a list of items to one device on a background thread and reports the outcome. The caller
 * constructs it with the shared TaskMgr, calls SetParameter, optionally sets LoadingDisp,
 * subscribes to OnComplete and calls WriteStart; WriteAbort stops the pass and waits for it to
 * end. For each item, ThreadMethod reads the value from _task.DataRD under the item's four-digit
 * key, sends it with OneItemWrite, logs any failure into _task.ComErrorLst and updates a progress
 * form. At the end, SendComplete raises OnComplete and either restores DataRD from DataTemporary
 * after a failed pass or sets ReadStat and switches RDFStat to _LULFile; then the shared error
 * flags are cleared.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Serialization;
using System.Threading;
using System.Windows.Forms;

namespace PELRETO
{
    /// <summary>
    /// バックグラウンドでデータを送信するクラスのインスタンス生成
    /// </summary>
    class ThreadWrite
    {
        #region===｛＝＝＝＝＝＝＝＝＝＝＝＝＝＝　プロパティ　＝＝＝＝＝＝＝＝＝＝＝＝＝＝｝===
        // プロパティ定義*****************************************
        public event EventHandler OnComplete;                   //S
        #endregion===｛＝＝＝＝＝＝＝＝＝＝＝＝＝＝　プロパティ　＝＝＝＝＝＝＝＝＝＝＝＝＝＝｝===

        #region===｛＝＝＝＝＝＝＝＝＝＝＝＝＝＝　フィールド　＝＝＝＝＝＝＝＝＝＝＝＝＝＝｝===
        // フィールド定義*****************************************
        private Thread _thread;                 // スレッド
        /// <summary>
        /// Set by WriteAbort from the caller's thread or by the progress form's cancel.
        /// ThreadMethod checks it once before each item, so the item already being sent always
        /// finishes first.
        /// </summary>
        private bool _bAbort;                   // 中止フラグ
        private TaskMgr _task;

        // スレッド処理引数***************************************
        private int _nWriteEqNo;                // 書き込み機器番号
        /// <summary>
        /// Decides only whether the progress form is shown and closed; the form is created and its
        /// CancelFlag is polled either way.
        /// </summary>
        private bool _bLoadingDisp;
        /// <summary>
        /// Holds the caller's list object itself, not a copy, so the list must not change while the
        /// thread runs.
        /// </summary>
        private List<ComRWInf> _lstWritenComs;
        /// <summary>
        /// Percentage of items processed, from 0 to 100, updated after each item; it keeps its last
        /// value when the pass stops early.
        /// </summary>
        private double _dProgressValue;
        #endregion===｛＝＝＝＝＝＝＝＝＝＝＝＝＝＝　フィールド　＝＝＝＝＝＝＝＝＝＝＝＝＝＝｝===

        #region===｛＝＝＝＝＝＝＝＝＝＝＝＝＝＝　アクセサ　＝＝＝＝＝＝＝＝＝＝＝＝＝＝｝===

        /// <summary>
        /// UI変更イベントを発生させるプロパティを取得または設定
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
        /// プログレスバーの値取得
        /// </summary> 
        public Double ProgressValue
        {
            get { return _dProgressValue; }
        }
        #endregion===｛＝＝＝＝＝＝＝＝＝＝＝＝＝＝　アクセサ　＝＝＝＝＝＝＝＝＝＝＝＝＝＝｝===

        //===| UIアクセス |===============================================================================
        #region UIアクセス
        /// <summary>
        /// ThreadWrite　コンストラクタ
        /// </summary>
        public ThreadWrite(TaskMgr task)
        {
            // The thread is created here but not started, and as a background thread it does not
            // keep the process alive at exit.
            _task = task;
            _bAbort = false;
            _thread = new Thread(new ThreadStart(ThreadMethod));
            _thread.IsBackground = true;
            _thread.Priority = ThreadPriority.Highest;
        }

        /// <summary>
        /// スレッド引数設定
        /// </summary> 
        public void SetParameter(int nEqNo, List<ComRWInf> lstItems)
        {
            // Must be called before WriteStart, because ThreadMethod copies these fields once when
            // it begins.
            _nWriteEqNo = nEqNo;
            _lstWritenComs = lstItems;
        }

        /// <summary>
        /// スレッド開始
        /// </summary> 
        public void WriteStart()
        {
            // A Thread can be started only once, so each ThreadWrite instance runs a single pass
            // and a second call throws.
            _thread.Start();
        }

        /// <summary>
        /// スレッド停止待ち
        /// </summary> 
        public void WriteAbort()
        {
            // Join blocks the caller until ThreadMethod has returned, which includes SendComplete,
            // the OnComplete handlers and any message box still open on the worker thread.
            _bAbort = true;
            _thread.Join();
        }

        #endregion

        /// <summary>
        /// UI変更スレッドメソッド
        /// </summary> 
        private void ThreadMethod()
        {
            int nEqNo = _nWriteEqNo;                                        // 対象機器
            List<ComRWInf> writeRWs = _lstWritenComs;

            ushort nCom;                                                         // 通信番号
            int nDataNo;                                                    // データ番号
            string szWriteData = "";                                        // 送受データ列
            ushort nHidigit;                                                     // １０ｋ未満の位
            formReadDisp ReadDisp = null;

            try
            {
                ReadDisp = new formReadDisp(_task);
                ReadDisp.Message = Properties.Resources.msg018;
                if (_bLoadingDisp)
                {
                    ReadDisp.ShowScreen();
                }
                for (int i = 0; i < writeRWs.Count; i++)
                {
                    if (ReadDisp.CancelFlag) 
                    {
                        _bAbort = true;
                    }
                    // On abort, the port is closed and ComPortOpen cleared only when LULCom exists
                    // and the port is open. Every branch leaves the loop, so the remaining items
                    // are not sent, but the end-of-pass checks below still run.
                    if (_bAbort)
                    {
                        if (_task.LULCom != null)
                        {
                            if (_task.ComPortOpen == true)
                            {
                                _task.LULCom.PortClose();
                                _task.ComPortOpen = false;
                                break;
                            }
                            else
                            {
                                break;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                    nCom = writeRWs[i].nCom;
                    nHidigit = writeRWs[i].hundredsDigit;
                    nDataNo = writeRWs[i].DataNo;
                    // Each item's own timeout is lengthened by the task-wide DeviceTimeout.
                    _task.LULCom.TimeOut = writeRWs[i].TimeOut + _task.DeviceTimeout;
                    szWriteData = "";
                    // The key is nCom written as four digits (17 gives "0017"). The short stored
                    // under it is turned into hex text, prefixed with "0000" and passed to
                    // API.Right with length 4 to form the data field.
                    var szKey = Common.GetDicKey(nCom);
                    short WrtData = _task.DataRD[szKey];
                    szWriteData += API.Right("0000" + API.ConvShortToHex(WrtData), 4);

                    // The last argument is false here, while ThreadWriteOneItem passes true. Any
                    // result other than Ecst._OK counts as a failed item.
                    Ecst wrt = _task.Sendcomm.OneItemWrite(nEqNo, nCom, nHidigit, nDataNo, szWriteData, false);

                    if (wrt != Ecst._OK)
                    {
                        // Each failure takes the next slot at ComErrorNo and stores the
                        // communication number, the result code and a memo index. The memo is 2
                        // for _OutRange on Com_0017 to Com_0032, 1 for _OutRange on Com_0081 to
                        // Com_0096, and 0 otherwise; so nCom 20 out of range gives 2, nCom 85
                        // gives 1 and nCom 40 gives 0.
                        _task.ComErrorLst.KmkIndex[_task.ComErrorNo] = nCom;
                        _task.ComErrorLst.ErrorIndex[_task.ComErrorNo] = wrt;

                        if (nCom >= Common.Com_0017 && nCom <= Common.Com_0032)
                        {
                            if(wrt == Ecst._OutRange)
                            {
                                _task.ComErrorLst.MemoStrIndex[_task.ComErrorNo] = 2;
                            }
                            else
                            {
                                _task.ComErrorLst.MemoStrIndex[_task.ComErrorNo] = 0;
                            }
                        }
                        else if (nCom >= Common.Com_0081 && nCom <= Common.Com_0096)
                        {
                            if(wrt == Ecst._OutRange)
                            {
                                _task.ComErrorLst.MemoStrIndex[_task.ComErrorNo] = 1;
                            }
                            else
                            {
                                _task.ComErrorLst.MemoStrIndex[_task.ComErrorNo] = 0;
                            }
                        }
                        else
                        {
                            _task.ComErrorLst.MemoStrIndex[_task.ComErrorNo] = 0;
                        }
                        _task.ComErrorNo++;
                    }
                    // One failed item, or an exception below, marks the whole pass as failed.
                    if(_task.Download_WriteError != true && wrt != Ecst._OK)
                    {
                        _task.Download_WriteError = true;
                    }

                    // Pauses 50 ms and processes pending window messages before updating progress,
                    // which is (i + 1) / Count × 100: item 3 of 12 gives 25, shown as "25% "
                    // followed by msg0181.
                    System.Threading.Thread.Sleep(50);
                    Application.DoEvents();
                    _dProgressValue = Convert.ToDouble(i + 1) / Convert.ToDouble(writeRWs.Count) * 100;
                    ReadDisp.ProgressValue = _dProgressValue;
                    ReadDisp.lblpercent.Text = ((int)_dProgressValue).ToString()  + "% " + Properties.Resources.msg0181 + "...";
                }
                if (_bLoadingDisp)
                {
                    ReadDisp.CloseScreen();
                }
                // The device's communication-error flag takes priority: it sets
                // DownloadComunicationError and FormErrorUpdateReq, and the warning is msg150 when
                // data errors were also recorded or msg144 otherwise. Without that flag, recorded
                // data errors alone give msg150, and with neither no message appears.
                if(_task.ComunicationError[nEqNo] == true)
                {
                    _task.DownloadComunicationError = true;
                    _task.FormErrorUpdateReq = true;
                    if (_task.Download_WriteError)
                    {
                        _task.FormErrorUpdateReq = true;
                        // データの送信に失敗しました。通信エラーとデータ不正がありました
                        string strMsg =
                                      String.Format(Properties.Resources.msg150);
                        MessageBox.Show(strMsg, Properties.Resources.msg000, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        // データの送信に失敗しました
                        string strMsg =
                                 String.Format(Properties.Resources.msg144);
                        MessageBox.Show(strMsg, Properties.Resources.msg000, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else if(_task.Download_WriteError != false)
                {
                    _task.FormErrorUpdateReq = true;
                    // データの送信に失敗しました。データ不正
                    string strMsg = String.Format(Properties.Resources.msg150);
                    MessageBox.Show(strMsg, Properties.Resources.msg000, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                // A pass cut short is a failed write: SendComplete rolls it back.
                _task.Download_WriteError = true;
                // ReadDisp is still null if the formReadDisp constructor threw; otherwise the form
                // is closed whether or not it was shown.
                if (ReadDisp != null)
                {
                    ReadDisp.Close();
                }
                MessageBox.Show(ex.Message, MethodBase.GetCurrentMethod().Name);
            }
            // SendComplete must run before the flags below are cleared. Its rollback decision
            // reads ComunicationError and Download_WriteError for this pass, and clearing them
            // first would leave the failed values in DataRD.
            SendComplete();
            if(_task.ComunicationError[nEqNo])
            {
                _task.ComunicationError[nEqNo] = false;
            }
            if(_task.Download_WriteError)
            {
                _task.Download_WriteError = false;
            }
        }
        /// <summary>
        /// 完了通知イベント 
        /// </summary>
        private void SendComplete()
        {
            // Everything here, including the rollback, happens only when a handler is attached;
            // with no subscriber, DataRD and RDFStat stay as the loop left them.
            if (OnComplete != null)
            {
                EventArgs e = new EventArgs();
                // Handlers run on the worker thread before the rollback below, so they still see
                // DataRD holding the values that were just written.
                OnComplete(this, e);

                //====================================================================
                // 送信失敗時は退避しておいたデータに戻す
                List<ComRWInf> RWLst = _task.GetItemList(EListType._AllRD, 0);
                ushort nCom;                                                         // 通信番号
                string idx;
                // In the _CopyData state, a failed pass copies each item's value back from
                // DataTemporary under the same four-digit key. A successful pass sets ReadStat,
                // switches RDFStat to _LULFile and requests a display refresh.
                if(_task.RDFStat == ERDFs._CopyData)
                {
                    if (_task.ComunicationError[_nWriteEqNo] || _task.Download_WriteError)
                    {
                        for (int i = 0; i < RWLst.Count; i++)
                        {
                            nCom = RWLst[i].nCom;
                            idx = Common.GetDicKey(nCom);
                            _task.DataRD[idx] = _task.DataTemporary[idx];

                        }
                    }
                    else
                    {
                        _task.ReadStat = true;
                        _task.RDFStat = ERDFs._LULFile;
                        _task.SubDispUpdateReq = true;
                    }
                }

                // This check is reached after the _CopyData branch too. A success there has
                // already switched RDFStat to _LULFile and a failure leaves it at _CopyData, so at
                // most one of the two branches acts per call.
                if (_task.RDFStat == ERDFs._ReadFile)
                {
                    if (_task.ComunicationError[_nWriteEqNo] || _task.Download_WriteError)
                    {
                        for (int i = 0; i < RWLst.Count; i++)
                        {
                            nCom = RWLst[i].nCom;
                            idx = Common.GetDicKey(nCom);
                            _task.DataRD[idx] = _task.DataTemporary[idx];
                        }
                        return;
                    }
                    else
                    {
                        _task.ReadStat = true;
                        _task.RDFStat = ERDFs._LULFile;
                        _task.SubDispUpdateReq = true;
                    }
                }
            }
        }
    }
}
