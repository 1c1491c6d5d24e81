using System;
using System.Threading;
using System.Windows.Forms;

namespace PELRETO
{
    /// <summary>
    /// Owns one background thread for regular reading. Call ProcStart only once, because a Thread
    /// object cannot be restarted.
    /// </summary>
    class ThreadRegularReading
    {
        private Thread _thread;			// スレッド
        /// <summary>
        /// Only stop signal for the thread. The thread method has to poll Abort and return, or the
        /// Join in ProcEnd waits forever.
        /// </summary>
        private bool _bAbort;			// スレッドの終了要求
        private TaskMgr _task;			// TaskMgrのインスタンス

        // スレッドの終了要求
        public bool Abort { get { return _bAbort; } }

        /// <summary>
        /// ThreadRegularReadingのインスタンス生成
        /// </summary>
        /// <param name="task">TaskMgrのインスタンス</param>
        public ThreadRegularReading(TaskMgr task)
        {
            _task = task;
            // フィールドの初期化
            _bAbort = false;
            // スレッドの初期化
            _thread = new Thread(new ThreadStart(ThreadMethod));
            // A background thread does not keep the process alive after the last foreground thread
            // ends.
            _thread.IsBackground = true;						// バックグラウンドスレッド化
            _thread.Priority = ThreadPriority.AboveNormal;		// 優先度高に設定
        }

        /// <summary>
        /// スレッド開始
        /// </summary>
        public void ProcStart()
        {
            // Throws ThreadStateException if called a second time or after the thread has
            // finished.
            _thread.Start();
        }

        /// <summary>
        /// スレッド終了待ち
        /// </summary>
        public void ProcEnd()
        {
            // スレッド終了要求
            _bAbort = true;
            // スレッド終了待ち
            _thread.Join();
        }

        private void ThreadMethod()
        {

        }

        private void RegularReadingProc()
        {

        }

        /// <summary>
        /// 定時リード用プロトコル作成
        /// </summary>
        /// <param name="nReadIndex">read index</param>
        /// <returns>定時リード用プロトコル情報</returns>
        public ComRWInf RegularComRWInf(short nReadIndex)
        {
            return new ComRWInf();
        }

        /// <summary>
        /// モニタ更新
        /// </summary>
        /// <param name="nEqNo">装置NO</param>
        /// <param name="sznCom">コマンド</param>
        private void MonitorUpdate(int nEqNo, ushort sznCom)
        {

        }

        /// <summary>
        /// 表示用文字列作成 指定桁未満は0詰め
        /// </summary>
        /// <param name="sValue">変換前の数値</param>
        /// <param name="sDigit">表示桁数</param>
        /// <returns>表示用文字列</returns>
        private string MakeText(Int16 sValue, Int16 sDigit)
        {
            return String.Empty;
        }

    }
}
