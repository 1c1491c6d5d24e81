/*
 * Handles the serial exchange with field devices. ReadDT and WriteDT choose a read, block-read,
 * write or block-write command code from the protocol settings in TaskMgr, then hand everything to
 * SendDT. SendDT takes a lock, reopens the port when TaskMgr marks it closed, clears the buffers
 * and calls RWcomm. OneItemRead, OneItemWrite and the two connect checks build the device address
 * and hex counts, send through _task.Sendcomm, classify the reply with ComErrMk, and then either
 * store the decoded value in TaskMgr's dictionaries or raise its error flags. CommErrorShow reads
 * the VB Err state after a failure and closes or reopens the port.
 */
using System;
using System.Diagnostics;
using System.Media;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using PELRETO.Properties;

namespace PELRETO
{
    public class ComCheck
    {
        /// <summary>
        /// Shared owner of all port state (ComPortOpen, LULCom, timeouts) and of the result
        /// dictionaries and error flags that every method here reads or sets.
        /// </summary>
        private readonly TaskMgr _task;
        /// <summary>
        /// Per-instance monitor used only by SendDT. It serialises only callers that share this
        /// ComCheck object, so one buffer clear plus RWcomm exchange cannot interleave with
        /// another.
        /// </summary>
        private readonly object _lock;


        public ComCheck(TaskMgr task)
        {
            _task = task;
            _lock = new object();
        }


        /// <summary>通信エラーチェック</summary>
        /// <returns>True:異常あり False:異常なし</returns>
        public bool CommErrorShow(Exception ex = null)
        {
            // This returns true only when Err holds one of the three listed numbers, or when the
            // reopen below fails or throws. A caught exception sets Err, as VB's catch does.
            if (ex != null)
            {
                // Loads the exception into VB's Err object so the number checks below see it;
                // without an exception the current Err state is inspected unchanged.
                ProjectData.SetProjectError(ex);
            }
            var bRet = false;
            // Err numbers outside these three and other than 0 take neither branch, so nothing is
            // shown and false is returned.
            if (Information.Err().Number == 8018 || Information.Err().Number == 8021 ||
                Information.Err().Number == 5)
            {
                SystemSounds.Beep.Play();
                // The message box appears only on the open-to-closed transition, so repeated
                // failures while the port is already marked closed just beep.
                if (_task.ComPortOpen)
                {
                    _task.ComPortOpen = false;
                    var strMsg = string.Format("{0}\n{1}", Resources.msg005, Resources.msg007);
                    var strTitle = Resources.msg000;
                    MessageBox.Show(strMsg, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                bRet = true;
            }
            else if (Information.Err().Number == 0)
            {
                // With no pending error and the port marked open, the port is cycled (closed, then
                // reopened) to recover the link.
                if (_task.ComPortOpen)
                {
                    try
                    {
                        if (_task.LULCom != null)
                        {
                            _task.LULCom.PortClose();
                            _task.ComPortOpen = false;
                        }
                        // If LULCom is null the close is skipped and this call throws, which lands
                        // in the catch below and reports a failure.
                        var ComOpen = _task.LULCom.PortOpen();
                        if (ComOpen == false)
                        {
                            _task.ComPortOpen = false;
                            // A failed reopen raises the box only while online; in every other
                            // status it fails silently with true.
                            if (_task.OnlineStat == OnlineStatus._Online)
                            {
                                var strMsg = string.Format("{0}\n{1}", Resources.msg005, Resources.msg007);
                                var strTitle = Resources.msg000;
                                MessageBox.Show(strMsg, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            }
                            bRet = true;
                        }
                        else
                        {
                            _task.ComPortOpen = true;
                        }
                    }
                    catch
                    {
                        // Any throw from PortClose or PortOpen is treated like a failed reopen,
                        // but here the box is shown regardless of online status.
                        _task.ComPortOpen = false;
                        var strMsg = string.Format("{0}\n{1}", Resources.msg005, Resources.msg007);
                        var strTitle = Resources.msg000;
                        MessageBox.Show(strMsg, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);

                        bRet = true;
                    }
                }
                else
                {
                    // Port already marked closed: it is closed again, and the flag is left alone.
                    if(_task.LULCom != null)
                        _task.LULCom.PortClose();
                }
            }
            // Resets Err so a later call does not act on this error again.
            ProjectData.ClearProjectError();
            return bRet;
        }


        /// <summary>
        /// 指定機器の状態を取得する
        /// </summary>
        /// <param name="szAddr">通信機器ｱﾄﾞﾚｽ</param>
        /// <param name="szItem">ｱｲﾃﾑｺｰﾄﾞ</param>
        /// <param name="sRetry">通信ﾘﾄﾗｲ回数 1:ﾘﾄﾗｲ無し 2:ﾘﾄﾗｲあり</param>
        /// <returns></returns>
        public string ReadDT(string szAddr, string szItem, short sRetry = 2)
        {
            // Single-item read; the data count comes from the protocol settings rather than from
            // the caller.
            return SendDT(szAddr, _task.OCK.Protocol.SubCode, _task.OCK.Protocol.ReadCode, szItem, string.Empty, sRetry,
                _task.OCK.Protocol.Datanum);
        }

        /// <summary>
        /// 指定機器の状態を取得する
        /// </summary>
        /// <param name="szAddr">通信機器ｱﾄﾞﾚｽ</param>
        /// <param name="szItem">ｱｲﾃﾑｺｰﾄﾞ(7byte目から24byte分取得)</param>
        /// <param name="szDataNo">取得ﾃﾞｰﾀ数 10進数で記述</param>
        /// <param name="sRetry">通信ﾘﾄﾗｲ回数 1:ﾘﾄﾗｲ無し 2:ﾘﾄﾗｲあり</param>
        /// <returns></returns>
        public string ReadDT(string szAddr, string szItem, string szDataNo, short sRetry = 2)
        {
            // Block read; szDataNo is the caller's count string and is passed straight through as
            // the data-number field.
            return SendDT(szAddr, _task.OCK.Protocol.SubCode, _task.OCK.Protocol.BlkReadCode, szItem, string.Empty, sRetry,
                szDataNo);
        }

        /// <summary>
        /// 指定機器へデータを書き込む
        /// </summary>
        /// <param name="szAddr">通信機器ｱﾄﾞﾚｽ</param>
        /// <param name="szItem">ｱｲﾃﾑｺｰﾄﾞ</param>
        /// <param name="szData">ﾃﾞｰﾀ</param>
        /// <param name="sRetry">通信ﾘﾄﾗｲ回数 1:ﾘﾄﾗｲ無し 2:ﾘﾄﾗｲあり</param>
        /// <returns></returns>
        public string WriteDT(string szAddr, string szItem, string szData, short sRetry = 2)
        {
            // Single-item write using the protocol's default data count; no byte count is sent.
            return SendDT(szAddr, _task.OCK.Protocol.SubCode, _task.OCK.Protocol.WriteCode, szItem, szData, sRetry,
                _task.OCK.Protocol.Datanum);
        }

        /// <summary>
        /// 指定機器へデータを書き込む
        /// </summary>
        /// <param name="szAddr">通信機器ｱﾄﾞﾚｽ</param>
        /// <param name="szItem">ｱｲﾃﾑｺｰﾄﾞ(7byte目から24byte分取得)</param>
        /// <param name="szData">ﾃﾞｰﾀ</param>
        /// <param name="szDataNo">設定ﾃﾞｰﾀ数 10進数で記述</param>
        /// <param name="szByteNo">設定ﾊﾞｲﾄ数 byte数を16進数で記述</param>
        /// <param name="sRetry">通信ﾘﾄﾗｲ回数 1:ﾘﾄﾗｲ無し 2:ﾘﾄﾗｲあり</param>
        /// <returns></returns>
        public string WriteDT(string szAddr, string szItem, string szData, string szDataNo, string szByteNo,
            short sRetry = 3)
        {
            // Block write carrying both the data count and the byte count. Its default retry is 3,
            // unlike the others.
            return SendDT(szAddr, _task.OCK.Protocol.SubCode, _task.OCK.Protocol.BlkWriteCode, szItem, szData, sRetry,
                szDataNo,
                szByteNo);
        }

        /// <summary>
        /// Returns RWcomm's reply text, or an empty string when the link is not live, the reopen
        /// fails, or RWcomm throws. ComErrMk receives that empty string and classifies it as a
        /// failed exchange.
        /// </summary>
        private string SendDT(string szAddr, string szSub, string szCmd, string szItem, string szData = "", short sRtry = 1,
            string szDtnum = "", string szBnum = "")
        {
            lock (_lock)
            {
                bool sResult;
                //通信OFF中は本メソッドが来ないようにするならこの記述は不要
                if (!_task.Live)
                    return string.Empty;

                // When the port is marked closed it is closed and then reopened before sending.
                // The connect checks clear ComPortOpen on purpose to force this reopen.
                if (!_task.ComPortOpen)
                {
                    _task.LULCom.PortClose();
                    sResult = _task.LULCom.PortOpen();
                    if (sResult)
                    {
                        _task.ComPortOpen = true;
                    }
                    else
                    {
                        _task.ComPortOpen = false;
                        return string.Empty;
                    }
                }
                // Both buffers are emptied so leftover bytes from an earlier exchange cannot be
                // parsed as this reply.
                _task.LULCom.RecvBufClear();
                _task.LULCom.SendBufClear();
                _task.LULCom.EventsCheck = false;

                string sStr;

                try
                {
                    sStr=_task.LULCom.RWcomm(szAddr, szSub, szCmd, szItem, szData, sRtry, szDtnum, szBnum);
                }
                catch (Exception ex)
                {
                    //通信を止めたとき,シリアルポートが切られて何か起こる
                    Debug.Print(ex.Message);
                    // Passes the exception to CommErrorShow, which may close or cycle the port and
                    // show a message before the empty reply is returned.
                    CommErrorShow(ex);
                    return string.Empty;
                }
                return sStr;
            }
        }


        ///--------------------<ComCheck>
		public Ecst OneItemRead(int nEqNo, ushort sznCom, int szhundredsDigit, int szDataNo, bool ReadSpecItemFlg = false)
        {
            // The address is upper-cased to match the hex case used for the counts below.
            var szAddr = _task.GetEqAddr(nEqNo);
            szAddr = szAddr.ToUpper();
            var sStr = string.Empty;
            var szCom = _task.Com_Kmk[sznCom];

            string szKey;

            string szDataCount;
            // A count of 0 is sent as 1, so at least one word is always requested. For example, 0
            // gives "0001" and 10 gives "000A".
            if (szDataNo == 0)
            {
                szDataCount = string.Format("{0:x4}", szDataNo + 1);
                szDataCount = szDataCount.ToUpper();
            }
            else
            {
                szDataCount = string.Format("{0:x4}", szDataNo);
                szDataCount = szDataCount.ToUpper();
            }

            try
            {
                // Block read with retry 3. If it throws, sStr stays empty and ComErrMk below
                // reports the failure.
                sStr = _task.Sendcomm.ReadDT(szAddr, szCom, szDataCount, 3);
            }
            catch (Exception ex)
            {
                //通信を止めたとき,シリアルポートが切られて何か起こる
                Debug.Print(ex.Message);
                CommErrorShow(ex);
            }

            var ret = _task.ComErrMk(nEqNo, sStr);

            if (ret == Ecst._SetTxtStat)
            {
                // ReadSpecItemFlg only chooses which dictionary receives the value; both paths
                // decode GetNData as hex and truncate it to short.
                if (ReadSpecItemFlg == false)
                {
                    var sValue = (short) API.ConvHexToInt(_task.LULCom.GetNData(null));
                    szKey = Common.GetDicKey(sznCom);
                    _task.DataRD[szKey] = sValue;
                    // Reading item 161 also copies the stored value into OptionTypeFlag.
                    if (sznCom == 161)
                    {
                        _task.OptionTypeFlag = _task.DataRD[Common.GetDicKey(161)];
                    }
                }
                else
                {
                    var sValue = (short)API.ConvHexToInt(_task.LULCom.GetNData(null));
                    szKey = Common.GetDicKey(sznCom);
                    _task.DataRD_ForLogYesNoDataNo[szKey] = sValue;
                }


            }
            else if (ret >= Ecst._SetWaitOf)
            {
                _task.ComunicationError[nEqNo] = true;
                _task.ReadOptionError[nEqNo] = true;
                _task.ReadError = true;
            }
            return ret;
        }


        public Ecst OneItemWrite(int nEqNo, ushort sznCom, ushort szhundredsDigit, int szDataNo, string szData,
            bool bReadChk = true)
        {
            // Items 6 and 11 get the device timeout plus 1000. The finally block below restores
            // the configured timeout after every attempt, success or throw.
            if (sznCom == 6 ||
                sznCom == 11)
            {
                _task.LULCom.TimeOut = 1000 + _task.DeviceTimeout;
            }

            var szAddr = _task.GetEqAddr(nEqNo);
            szAddr = szAddr.ToUpper();
            var sStr = string.Empty;
            var szCom = _task.Com_Kmk[sznCom];

            string szKey;

            string szDataCount;
            string szByteno;
            // Byte count is two bytes per data word, written as two hex digits. For example, 0
            // becomes 1 word, giving "0001" and "02"; 10 words give "000A" and "14".
            if (szDataNo == 0)
            {
                szDataCount = string.Format("{0:x4}", szDataNo + 1);
                szByteno = string.Format("{0:x2}", 2*(szDataNo + 1));
            }
            else
            {
                szDataCount = string.Format("{0:x4}", szDataNo);
                szDataCount = szDataCount.ToUpper();
                szByteno = string.Format("{0:x2}", 2*szDataNo);
                szByteno = szByteno.ToUpper();
            }

            try
            {
                // Data is upper-cased so the hex payload matches the case of the address and
                // counts.
                szData = szData.ToUpper();
                sStr = _task.Sendcomm.WriteDT(szAddr, szCom, szData, szDataCount, szByteno, 3);
            }
            catch (Exception ex)
            {
                //通信を止めたとき,シリアルポートが切られて何か起こる
                Debug.Print(ex.Message);
                CommErrorShow(ex);
            }
            finally
            {
                _task.LULCom.TimeOut = _task.OCK.Com.TimeOut;
            }

            var ret = _task.ComErrMk(nEqNo, sStr);
            if (ret == Ecst._SetTxtStat)
            {
                // After a successful write, the item is read back with retry 2 so DataRD holds the
                // device's actual value rather than the requested one.
                if (bReadChk)
                {
                    try
                    {
                        sStr = _task.Sendcomm.ReadDT(szAddr, szCom, szDataCount, 2);
                    }
                    catch (Exception ex)
                    {
                        //通信を止めたとき,シリアルポートが切られて何か起こる
                        Debug.Print(ex.Message);
                        CommErrorShow(ex);

                    }

                    var ret2 = _task.ComErrMk(nEqNo, sStr);
                    if (ret2 == Ecst._SetTxtStat)
                    {
                        var ch = (short) API.ConvHexToInt(_task.LULCom.GetNData(null));
                        szKey = Common.GetDicKey(sznCom);
                        _task.DataRD[szKey] = ch;
                        // For items that belong to a list type other than a single item, a thread
                        // read of that list is started so related values are refreshed.
                        if (_task.GetEListType(sznCom) != EListType._OneKmk)
                        {
                            _task.ThreadReadStart(nEqNo, _task.GetItemList(_task.GetEListType(sznCom), 0), true);
                        }
                    }
                    else if (ret2 >= Ecst._SetWaitOf)
                    {
                        _task.ReadError = true;
                    }
                }
            }

            // Write failures are split by the range of the Ecst order. Results from _SetWaitOf to
            // _SetDataFull set the download and write flags, and results from _SetNoChange upward
            // mark the device's communication error as well.
            if (ret >= Ecst._SetWaitOf && ret <= Ecst._SetDataFull)
            {
                _task.Download_WriteError = true;
                _task.WriteError = true;

            }
            else if (ret >= Ecst._SetNoChange)
            {
                _task.ComunicationError[nEqNo] = true;
                _task.WriteError = true;
            }

            return ret;
        }

        internal short OptionChk(int nEqNo = 999)
        {
            short nRet = 0;
            try
            {
                // The flag is cleared first so that only the OneItemRead below can set it.
                _task.ReadOptionError[nEqNo] = false;
                _task.Sendcomm.OneItemRead(nEqNo, 0, 1, 0);
                // Returns 2 when item 0 was read without error. Otherwise it returns 0 and clears
                // the flag again so later checks start clean.
                if (!_task.ReadOptionError[nEqNo])
                {
                    //オプションあり
                    nRet = 2;
                }
                else
                {
                    nRet = 0;
                    _task.ReadOptionError[nEqNo] = false;
                }
            }
            catch (Exception ex)
            {

                // Exceptions here are shown in a box titled with this method's name, and 0 is
                // returned.
                MessageBox.Show(ex.Message, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return nRet;
        }
        /// <summary>
        /// オフライン運転立ち上げ時、仕分け機の機番を読み取り
        /// パラメータ:取りに行く機器番号
        /// 戻り値　　:0=通信異常、機番が合わない、その他
        ///             1=ローカルビジー
        ///             2=正常（情報取得OK）
        /// </summary>
        /// <returns></returns>
        internal short ConnectChk_LogStatus(int nEqNo = 999, bool DownLoadFlg=false)
        {
            short nRet = 0;
            try
            {
                // Reads item Com_0000 from the address of OCK.ConnectNo; nEqNo is only passed to
                // ComErrMk for classification.
                ushort nCom = Common.Com_0000;
                var szCom = _task.Com_Kmk[nCom];
                // Clearing the flag makes SendDT close and reopen the port before this read.
                _task.ComPortOpen = false;
                var szAddr = _task.GetEqAddr(_task.OCK.ConnectNo);
                szAddr = szAddr.ToUpper();
                var szKey = Common.GetDicKey(nCom);

                string sStr;
                try
                {
                    sStr = _task.Sendcomm.ReadDT(szAddr, szCom, 3);
                }
                catch (Exception ex)
                {
                    //通信を止めたとき,シリアルポートが切られて何か起こる
                    Debug.Print(ex.Message);
                    CommErrorShow(ex);
                    return nRet;
                }

                var ret = _task.ComErrMk(nEqNo, sStr);
                //応答あり------------->
                if (ret == Ecst._SetTxtStat)
                {
                    _task.DataRD[szKey] = (short)API.ConvHexToInt(_task.LULCom.GetNData(null));

                    // A match is accepted against either the expected Com_Skc value or LULPRSNo. A
                    // reply that matches neither gives 1.
                    if (_task.DataRD[szKey] == _task.Com_Skc[nCom] || _task.DataRD[szKey] == _task.LULPRSNo)
                    {
                        nRet = 2;
                        _task.DataEmpty[szKey] = false;
                        _task.DataConnect = true;
                    }
                    else
                    {
                        nRet = 1;
                    }
                }
                else if (ret == Ecst._ATStat)
                {
                    if (DownLoadFlg)
                    {
                        nRet = 3;
                    }
                    else
                    {
                        nRet = 4;
                    }
                }
                else if (ret == Ecst._KeyStat)
                {
                    nRet = 5;
                }
                else
                {
                    //応答なし
                    _task.DataEmpty[szKey] = true;
                    _task.DataConnect = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return nRet;
        }

        /// <summary>
        /// オフライン運転立ち上げ時、仕分け機の機番を読み取り
        /// パラメータ:取りに行く機器番号
        /// 戻り値　　:0=通信異常、機番が合わない、その他
        ///             1=ローカルビジー
        ///             2=正常（情報取得OK）
        /// </summary>
        /// <returns></returns>
        internal short ConnectChk(int nEqNo = 999)
        {
            short nRet = 0;
            try
            {
                ushort nCom = Common.Com_0000;
                var szCom = _task.Com_Kmk[nCom];
                // Forces SendDT to cycle the port before the connect read, as in
                // ConnectChk_LogStatus.
                _task.ComPortOpen = false;
                var szAddr = _task.GetEqAddr(_task.OCK.ConnectNo);
                szAddr = szAddr.ToUpper();
                var szKey = Common.GetDicKey(nCom);
                string sStr;

                try
                {
                    sStr = _task.Sendcomm.ReadDT(szAddr, szCom, 3);
                }
                catch (Exception ex)
                {
                    //通信を止めたとき,シリアルポートが切られて何か起こる
                    Debug.Print(ex.Message);
                    CommErrorShow(ex);
                    return nRet;
                }

                var ret = _task.ComErrMk(nEqNo, sStr);
                //応答あり------------->
                if (ret == Ecst._SetTxtStat)
                {
                    _task.DataRD[szKey] = (short) API.ConvHexToInt(_task.LULCom.GetNData(null));

                    // On a match DataConnect is set. On a mismatch 1 is returned and DataConnect
                    // keeps its prior value.
                    if (_task.DataRD[szKey] == _task.Com_Skc[nCom] || _task.DataRD[szKey] == _task.LULPRSNo)
                    {
                        nRet = 2;
                        _task.DataEmpty[szKey] = false;
                        _task.DataConnect = true;
                    }
                    else
                    {
                        nRet = 1;
                    }
                }
                else
                {
                    //応答なし
                    _task.DataEmpty[szKey] = true;
                    _task.DataConnect = false;
                }
            }
            catch (Exception ex)
            {
                // Any unexpected exception is shown in a box titled with this method's name, and
                // the method still returns its current result code.
                MessageBox.Show(ex.Message, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return nRet;
        }
    }
}
