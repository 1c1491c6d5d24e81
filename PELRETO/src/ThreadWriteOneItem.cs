/*
 * Sends a list of already formatted values to one device on a background thread and then raises
 * OnComplete. It uses the same call order as ThreadWrite (construct, SetParameter, WriteStart,
 * then WriteAbort if needed), but it shows no progress form, adds nothing to ComErrorLst and shows
 * no warning. A failed item only sets Download_WriteError, an exception shows its message, and
 * SendComplete does no rollback.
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
    class ThreadWriteOneItem
    {
        #region===｛＝＝＝＝＝＝＝＝＝＝＝＝＝＝　プロパティ　＝＝＝＝＝＝＝＝＝＝＝＝＝＝｝===
        // プロパティ定義*****************************************
        public event EventHandler OnComplete;                   //S
        #endregion===｛＝＝＝＝＝＝＝＝＝＝＝＝＝＝　プロパティ　＝＝＝＝＝＝＝＝＝＝＝＝＝＝｝===

        #region===｛＝＝＝＝＝＝＝＝＝＝＝＝＝＝　フィールド　＝＝＝＝＝＝＝＝＝＝＝＝＝＝｝===
        // フィールド定義*****************************************
        private Thread _thread;                 // スレッド
        private bool _bAbort;                   // 中止フラグ
        private TaskMgr _task;

        // スレッド処理引数***************************************
        private int _nWriteEqNo;                // 書き込み機器番号
        private bool _bLoadingDisp;
        /// <summary>
        /// Holds the caller's list, not a copy. Each ComWriteInf supplies its own nCom, DataNo,
        /// TimeOut and the data text in szData.
        /// </summary>
        private List<ComWriteInf> _lstWritenCom;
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
        #endregion===｛＝＝＝＝＝＝＝＝＝＝＝＝＝＝　アクセサ　＝＝＝＝＝＝＝＝＝＝＝＝＝＝｝===

        //===| UIアクセス |===============================================================================
        #region UIアクセス
        /// <summary>
        /// ThreadWriteOneItem　コンストラクタ
        /// </summary>
        public ThreadWriteOneItem(TaskMgr task)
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
        public void SetParameter(int nEqNo, List<ComWriteInf> lstItems)
        {
            _nWriteEqNo = nEqNo;
            _lstWritenCom = lstItems;
        }

        /// <summary>
        /// スレッド開始
        /// </summary> 
        public void WriteStart()
        {
            _thread.Start();
        }

        /// <summary>
        /// スレッド停止待ち
        /// </summary> 
        public void WriteAbort()
        {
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
            List<ComWriteInf> ItemList = _lstWritenCom;

            ushort _Eqno = 0;
            ushort nCom;                                                         // 通信番号
            int nDataNo;                                                    // データ番号
            string szWriteData = "";                                        // 送受データ列

            try
            {
                for (int i = 0; i < ItemList.Count; i++)
                {
                    // Abort only leaves the loop; unlike ThreadWrite, the port is not closed here.
                    if (_bAbort)
                    {
                        break;
                    }
                    nCom = ItemList[i].nCom;
                    nDataNo = ItemList[i].DataNo;
                    _Eqno = 1;                                              // 機器番号は1
                    _task.LULCom.TimeOut = ItemList[i].TimeOut + _task.DeviceTimeout;

                    // szData is used as given, with "0000" in front and passed to API.Right with
                    // length 4; it is not read from DataRD. The third argument to OneItemWrite is
                    // always 1 and the last one is true.
                    szWriteData = API.Right("0000" + ItemList[i].szData, 4);
                    Ecst wrt = _task.Sendcomm.OneItemWrite(nEqNo, nCom, _Eqno, nDataNo, szWriteData, true);
                    // One failed item, or an exception below, marks the whole pass as failed.
                    if (_task.Download_WriteError != true && wrt != Ecst._OK)
                    {
                        _task.Download_WriteError = true;
                    }

                    System.Threading.Thread.Sleep(50);
                    Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                // An exception marks the pass as failed in the same way as a rejected item.
                _task.Download_WriteError = true;
                MessageBox.Show(ex.Message, MethodBase.GetCurrentMethod().Name);
            }
            // The handler runs before the flags are cleared, so it can still read
            // ComunicationError and Download_WriteError for this pass; both are reset afterwards
            // so the next pass starts clean.
            SendComplete();
            if (_task.ComunicationError[nEqNo])
            {
                _task.ComunicationError[nEqNo] = false;
            }
            if (_task.Download_WriteError)
            {
                _task.Download_WriteError = false;
            }
        }
        /// <summary>
        /// 完了通知イベント 
        /// </summary>
        private void SendComplete()
        {
            // Nothing happens when there is no subscriber, and this class does no data rollback.
            if (OnComplete != null)
            {
                EventArgs e = new EventArgs();
                OnComplete(this, e);
            }
        }

    }
}
