/*
 * Holds the shared state of the device tool: the item table loaded from DadrLUL.dat into the
 * parallel Com_ arrays, a family of Int16 dictionaries keyed by item number, serial port settings,
 * a background read thread and the screen-print state. CreateDictionary must run before almost
 * anything else, because it fills the Com_ arrays and creates the one key set that every
 * dictionary shares; later lookups index those dictionaries directly and throw on a missing key.
 * RDFStat decides which dictionary is the current source of values. The editing methods snapshot
 * DataRD into DataTemporary, copy the current source into DataRD, show a dialog, and restore
 * DataRD from the snapshot on cancel. Reads run through ThreadReadStart, ThreadReadEnd and
 * _threadRead_OnComplete. The formatting helpers turn raw values into text using bit fields taken
 * from the item table.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;
using System.IO;
using System.Media;
using System.Linq;
using System.Reflection;
using System.Text;

using Microsoft.VisualBasic.FileIO;  // VB6用のTextFileクラスを参照させるため

using PELRETO.Properties;

using ShinkoComm_V205;
using System.Drawing.Printing;


namespace PELRETO
{
    /// <summary>
    /// One instance is built by the constructor and passed to ComCheck here, and to ThreadRead and
    /// the setting dialogs later, so those helpers work on this object's public fields rather than
    /// on copies.
    /// </summary>
    public class TaskMgr
    {

        #region 構造体定義
        // 一般的な照会を行うアイテム
        [Serializable]
        public struct COMSET
        {
            /// <summary>
            /// Protocol, TimeOut and Sendwait are Int16, and Port, Speed and Databit are strings,
            /// which are the same types LoadComSet compares against LULCom.SelectProtocol, Port,
            /// BaudRate and DataBit.
            /// </summary>
            public Int16 Protocol;
            public string Port;
            public string Speed;
            public string Databit;
            public StopBits Stopbit;
            public Parity Parity;
            /// <summary>
            /// TimeOut and Sendwait match the Int16 parameters that LoadComSet assigns to LULCom
            /// without comparing first.
            /// </summary>
            public Int16 TimeOut;
            public Int16 Sendwait;
        }
        // OCK 通信用
        public struct OCKTYPE
        {
            /// <summary>
            /// OCK holds the only instance in this class. Protocol_Update fills its Protocol
            /// member, and tenkey_SettingChanged reads ConnectNo as the device number for online
            /// writes.
            /// </summary>
            public COMSET Com;
            public ProtocolParameter Protocol;
            public EPID PID;
            public int ConnectCnt;
            /// <summary>
            /// tenkey_SettingChanged passes this value to Sendcomm.OneItemWrite as the device
            /// number.
            /// </summary>
            public int ConnectNo;
            public int MainSelectEqNo;  // 計器番号選択
            public HEATERTYPE HeaterType;  // 加熱器種類タイプ
            public INPUTTYPE InputType;  //入力種類タイプ 
        }
        public struct ProtocolParameter
        {
            /// <summary>
            /// Protocol_Update fills every string here, building the command fields from single
            /// bytes through API.ConvByteToString and setting Datanum and Bytenum to fixed digit
            /// strings.
            /// </summary>
            public string SubCode;   // サブコード
            public string ReadCode; // 読出しコマンド
            public string WriteCode;    // 書出しコマンド
            public string BlkReadCode;  // 一括読出しコマンド
            public string BlkWriteCode; // 一括書出しコマンド
            public string Datanum;
            public string Bytenum;
        }
        // 通信エラー一覧
        public struct ComErrorList
        {
            public ushort[] KmkIndex;
            public Ecst[] ErrorIndex;
            public ushort[] MemoStrIndex;
        }
        #endregion

        private bool _bForceEnd;
        public bool ForceEnd
        {
            get { return _bForceEnd; }
            set { _bForceEnd = value; }
        }


        // セットデータ設定ファイル保存先
        private string _szSetDataDir = string.Empty;

        /// <summary>
        /// Returns the same object as the public _systemXML field, created once in the constructor.
        /// CreateDictionary reads Parameter.MaxConnect from it, and Monitor_end calls Write on it.
        /// </summary>
        public SystemXML SystemXML
        {
            get { return _systemXML; }
        }

        /// <summary>
        /// Starts as string.Empty because the backing field is initialised that way, so a caller
        /// gets an empty string rather than null until something assigns a path.
        /// </summary>
        public string SetDataDir
        {
            get { return _szSetDataDir; }
            set { _szSetDataDir = value; }
        }

        #region 内部通信設定
        /// <summary>
        /// Assigned outside this class. LoadComSet and ComErrMk use it without a null check, while
        /// ThreadReadEnd's completion path, CheckReadWriteEnable and Monitor_end test for null
        /// before closing it. Monitor_end sets it back to null.
        /// </summary>
        public STDComm LULCom;  //VC TX and BS comport
        public bool Live;
        /// <summary>
        /// Closing code in _threadRead_OnComplete and CheckReadWriteEnable acts only while this is
        /// true, and clears it after calling PortClose.
        /// </summary>
        public bool ComPortOpen;
        /// <summary>
        /// ComHandleChk and the 8012 path of LoadComSet set this to false; a successful LoadComSet
        /// sets it to true. A match in ComHandleChk leaves it unchanged.
        /// </summary>
        public bool ComPortHandle;
        // 接続CH番号
        public short SelectedNodeNo;

        // 通信エラー
        public bool UploadComunicationError;
        public bool DownloadComunicationError;

        // 状態表示
        public StateMgr Option_InforFlag;

        // Read Write Atribut Dictionary
        public Dictionary<string, ItemCommonInfo> ItemCommon;
        // Option機種フラグ
        public int OptionTypeFlag;

        public bool ReadError;
        public bool WriteError;
        public bool Download_WriteError;

        #endregion

        #region プログラム用

        /// <summary>
        /// Created once in the constructor and exposed both directly and through the SystemXML
        /// property, so both routes reach one object.
        /// </summary>
        public SystemXML _systemXML;

        public double _dProgressValue;
        public double _dProgressLogValue;

        public bool FormErrorUpdateReq;
        public bool UpdateDatagridViewReq;

        public string MonitorVer;
        // 計器通信番号
        public short ReadPRSNo;
        public short LULPRSNo = 2010;

        public bool ComUpdate_ComPortOpen;

        public string RD_VER_number_text;
        public bool ComboxUpdateDataFlg;

        // 画面表示制御
        public bool MainDispEnable = true;
        /// <summary>
        /// This class sets it to true when a read ends or is ended, when a setting dialog is
        /// accepted and after a file load, and never reads it itself. MainDispEnable is cleared
        /// while a read runs and set back when it stops.
        /// </summary>
        public bool SubDispUpdateReq = true;

        public bool DataType_Ascii = true;
        public bool StartFlg = true;
        internal List<short> RunItemArr = new List<short>();

        #endregion

        #region TeraTerm 通信処理用

        /// <summary>
        /// Created in the constructor with this instance. UpdateStateFlag uses it for single-item
        /// reads and tenkey_SettingChanged uses it for single-item writes.
        /// </summary>
        internal ComCheck Sendcomm;
        /// <summary>
        /// OCK is a field of struct type, so nested assignments such as OCK.Protocol.ReadCode
        /// change it in place. Copying OCK into a local and changing the copy would leave this
        /// field unchanged.
        /// </summary>
        internal OCKTYPE OCK;
        internal ComErrorList ComErrorLst;
        public short DeviceTimeout = 10;
        #endregion

        #region ログ関連


        public List<FrameAnalyzeData> lstAnalyzeItems = new List<FrameAnalyzeData>();
        public List<FrameAnalyzeData> lstAnalyzeItemsRaw = new List<FrameAnalyzeData>();
        public List<LogHostMonitorData> lstLogHostMonitorDataItems = new List<LogHostMonitorData>();
        public List<string> lstAnalyzeShinkoRTUOnelineItems = new List<string>();

        public List<string> lstLogTimeData = new List<string>();

        public List<uint> lstOneCycleLogCommandNo = new List<uint>();
        public List<uint> lstOneCycleLogCommand_Block4No = new List<uint>();

        /// <summary>
        /// Keeps a list of frame texts next to a list of send/receive flags. The constructor
        /// creates both lists empty so callers can Add at once; nothing here keeps their lengths
        /// equal.
        /// </summary>
        public class FrameAnalyzeData
        {
            public List<string> FrameAnalyzeItem;
            public List<bool> LogAnalyzeData_SendReciveFlg;

            public FrameAnalyzeData()
            {
                FrameAnalyzeItem = new List<string>();
                LogAnalyzeData_SendReciveFlg = new List<bool>();
            }
        }

        /// <summary>
        /// Holds the text of one logging cycle in a list created empty by the constructor.
        /// </summary>
        public class LogHostMonitorData
        {
            public List<string> LogHostMonitorOneCycleItem;

            public LogHostMonitorData()
            {
                LogHostMonitorOneCycleItem = new List<string>();
            }
        }

        /// <summary>
        /// One slot per device up to Common.MaxEqCount; the slots start as null strings.
        /// </summary>
        public string[] EqNames = new string[Common.MaxEqCount];

        /// <summary>
        /// Entry i is the item count of grid node i. GetComNoFromDatagridviewcell sums the entries
        /// before a node to find that node's first item, so the order of this array fixes the item
        /// numbering of every node.
        /// </summary>
        public UInt16[] GroupNodekmkNo = new UInt16[] { Common.LogTimeGrpkmkNo, Common.ComParaGrpkmkNo, Common.LogFuncGrpkmkNo, Common.LogItemYesNoGrpkmkNo, Common.LogKikiNoGrpkmkNo, Common.CommandTypeGrpkmkNo, Common.AddressGrpkmkNo, Common.DataNoGrpkmkNo, Common.TenPositionGrpkmkNo, Common.ProductAboupGrpkmkNo };


        #endregion
        #region Dictionary定義
        // 機器状態取得用
        // DadrLUL.datの値(カレントから取得した値)
        public Dictionary<string, Int16> DataRD = new Dictionary<string, Int16>();
        // ログ保存する時にRD620の処理で格納し、ログ保存データ列を一つにして記述するために使用する。
        public Dictionary<string, Int16> DataRD_ForLogYesNoDataNo = new Dictionary<string, Int16>();
        // ファイルが何も読み込まれていない時の値
        public Dictionary<string, Int16> DataDefaut = new Dictionary<string, Int16>();
        // 設定表示用の値
        public Dictionary<string, Int16> DataSetDisplay = new Dictionary<string, Int16>();
        // 各設定変更するときに値を格納
        public Dictionary<string, Int16> DataScreenSetting = new Dictionary<string, Int16>();
        // 一時的に値を格納する
        public Dictionary<string, Int16> DataTemporary = new Dictionary<string, Int16>();
        /// <summary>
        /// All dictionaries in this region receive one identical key set from CreateDictionary, one
        /// key per online-read item through Common.GetDicKey. Reading any key outside that set,
        /// here or in DictionaryCopy, throws KeyNotFoundException.
        /// </summary>
        public Dictionary<string, Int16> DataTemporary1 = new Dictionary<string, Int16>();
        // グラフ更新項目、データが存在しない場合はTrue
        public Dictionary<string, bool> DataEmpty = new Dictionary<string, bool>();
        // 編集画面の値
        public Dictionary<string, Int16> DataCopy = new Dictionary<string, Int16>();
        // ファイルから読み込んだ値
        public Dictionary<string, Int16> DataRead = new Dictionary<string, Int16>();
        #endregion

        #region LULデータ管理

        // データ定義  
        // 項目定義
        public string[] Com_Mno = new string[Common.MaxAdrCount];
        /// <summary>
        /// The Com_ arrays are parallel and filled from the rows of DadrLUL.dat. CreateDictionary
        /// then indexes them by item number (for example Com_Skc[ncom]), so row n of the file must
        /// describe item n.
        /// </summary>
        public string[] Com_Kmk = new string[Common.MaxAdrCount];
        /// <summary>
        /// Bit field parsed from hex. MakeText uses bits 8 to 12 and B13, GetDigit the low three
        /// bits, and MakeRange bits 3 to 7.
        /// </summary>
        public int[] Com_Sbt = new int[Common.MaxAdrCount];
        /// <summary>
        /// Bit field parsed from hex. MakeUnit uses its low three bits as a selector and bits 3 to
        /// 6 as the unit index.
        /// </summary>
        public int[] Com_Tbt = new int[Common.MaxAdrCount];
        /// <summary>
        /// Lower bound used by MakeRange and SettingProc. It is parsed as Int16, so it accepts
        /// -32768 to 32767.
        /// </summary>
        public short[] Com_Min = new short[Common.MaxAdrCount];
        /// <summary>
        /// Upper bound parsed as UInt16. This allows 0 to 65535 but no negatives, and MakeRange
        /// widens it to float.
        /// </summary>
        public ushort[] Com_Max = new ushort[Common.MaxAdrCount];
        /// <summary>
        /// Initial value copied into every dictionary for this item by CreateDictionary.
        /// GetDataOffline also restores items to these values.
        /// </summary>
        public short[] Com_Skc = new short[Common.MaxAdrCount];
        public short[] Com_Wrn = new short[Common.MaxAdrCount];
        /// <summary>
        /// CreateDictionary sets every slot to true.
        /// </summary>
        public bool[] Com_Visible = new bool[Common.MaxAdrCount];

        // ログ項目の書込み順序とログ有無フラグ
        public int[] LogYesNo_DataNo_WriteOrder = new int[16];
        /// <summary>
        /// GetItemList(_WRITEALL) uses each value of LogYesNo_DataNo_WriteOrder as an index into
        /// this array and as an offset from items 17 and 81. Each order value must therefore lie
        /// between 0 and 15.
        /// </summary>
        public bool[] LogYesItemFlg = new bool[16];

        #endregion


        #region 通信エラー

        // 通信エラー
        public bool[] ComunicationError = new bool[Common.MaxEqCount];
        /// <summary>
        /// Indexed by device number. ThreadReadStart clears the entry for the device it reads, so
        /// that number must be below Common.MaxEqCount.
        /// </summary>
        public bool[] ReadOptionError = new bool[Common.MaxEqCount];
        public ushort ComErrorNo;

        // 計器状態
        // 各計器ごとの状態フラグを作成（0:制御中、1:内部エラー）
        // コンストラクタの中にデータ領域がないため実行時にエラー発生してしまう。
        public StateMgr Mon1_StateFlag = new StateMgr();

        #endregion


        #region プログラムファイルパス


        /// <summary>
        /// CreateDatFile sets both paths. DataFileReset reads DatPath, so CreateDatFile has to run
        /// before it.
        /// </summary>
        public string DatFilePath;
        public string DatPath;

        public string VersionDatFilePath;
        public string VersionDatPath;

        #endregion

        #region キー操作関連のパラメータ
        internal bool ReadStat;
        internal bool DataConnect;
        /// <summary>
        /// tenkey_SettingChanged writes to the device only when this is _Online and RDFStat is
        /// _LULFile. ReadCancel sets it to _Offline after a failed read.
        /// </summary>
        internal OnlineStatus OnlineStat;
        /// <summary>
        /// Chooses the current value source: _CopyData uses DataCopy, _ReadFile uses DataRead,
        /// _ScreenSettingValue uses DataScreenSetting, _NoneFile uses DataDefaut, and _LULFile uses
        /// DataRD itself. The editing and saving methods branch on it.
        /// </summary>
        internal ERDFs RDFStat;
        /// <summary>
        /// When true, GetItemList(_WRITEALL) adds items 1 to 5 and item 120 to the write list.
        /// </summary>
        public bool DataTimeSetFlg;
        public bool AutoChangeHexTypeFlg;
        /// <summary>
        /// A value of -1 means no device is recorded. ThreadReadEnd and _threadRead_OnComplete
        /// reset it to -1 whenever a read stops.
        /// </summary>
        private int _nKeyOpeClearEqNo = -1;
        #endregion

        #region ログ関連


        /// <summary>
        /// Used as the print dialog's maximum page, so the dialog offers a single page.
        /// </summary>
        private const int  MAX_PAGE_COUNT = 1;
        /// <summary>
        /// Non-null exactly while a read is in progress. ThreadReadState derives the read status
        /// from this field and _bReadAbort.
        /// </summary>
        private ThreadRead _threadRead;
        /// <summary>
        /// Cleared when a read starts and copied from the thread's Abort flag on completion.
        /// ThreadReadEnd leaves it unchanged.
        /// </summary>
        private bool _bReadAbort;

        public string LogData_LogFolder;
        public string LogData_LogFileName;
        public string LogData_LogMode;
        public string LogData_LogAuto;
        public string LogData_LogCycleTime;
        public string LogData_LogProtocol;

        // 「2秒~1分」or「1分~30分」or「2時間~5時間」の数値用を入れるnum
        // 「秒」or「分」or「時間」単位を入れる文字列変数
        public short SetLogItemCount;

        public Int16 LogCycleTimeNum;
        public string LogCycleUnit;

        public UInt32 LogDataCount_LogCycleNo;
        public ushort LogDataColNoDefault_Analysis = 4;   //通信データ行数。
        public UInt32 LogDataColNo_HostMonitor;  //ホストモニター時の取得データ行数。（TestMaster側で記録取る行のおかげで、かなり大きく設定する。）
        public double LogDataRowNo;

        public bool ReadedLogItemFlg;
        public bool LogMode_Analysis = true;

        public bool LogDataLoadingFlg;

        #endregion
        #region 印刷
        /// <summary>
        /// Printset fills this from the clipboard and doc_PrintPage draws it. The print event
        /// handler has no other way to reach the image.
        /// </summary>
        private Image _printScreen;
        /// <summary>
        /// _pageNumber and _copyNumber carry position across successive PrintPage events of one
        /// job. doc_PrintPage resets both at the end, so a second rendering (preview, then print)
        /// starts over.
        /// </summary>
        private int _pageNumber ;
        private int _copyNumber ;
        #endregion
        #region  関数呼ばれる前 初期化

        /// <summary>
        /// Field initialisers have already run when this body executes. The body replaces
        /// Mon1_StateFlag, creates the settings object and hands this instance to a new ComCheck.
        /// The dictionaries stay empty until a caller runs CreateDictionary.
        /// </summary>
        public TaskMgr()
        {
            Mon1_StateFlag = new StateMgr();
            _systemXML = new SystemXML();
            Sendcomm = new ComCheck(this);
        }
        #endregion
        #region LUL Class
        // 各計器のステータスビット情報取得
        public void UpdateStateFlag(int nEqNo)
        {
            // 状態フラグ更新
            Sendcomm.OneItemRead(nEqNo, 129, 1, 0);

            // Takes the result from DataRD, so it relies on OneItemRead having stored the reply
            // for item 129 there. The key exists only after CreateDictionary has run.
            string szkey = Common.GetDicKey(129);
            // Replaces the whole flag word. CheckReadWriteEnable then tests bits B15 and B0 of it.
            Mon1_StateFlag.IntData = DataRD[szkey];

        }


        /// <summary>
        /// The address byte is 32 plus nNo; for example, nNo 1 gives byte 33. The byte cast is
        /// unchecked, so a result above 255 wraps instead of throwing.
        /// </summary>
        public string GetEqAddr(int nNo)
        {
            return API.ConvByteToString((byte)(32 + nNo));
        }
        #endregion

        #region Dictionary管理

        // 各Dictionaryの作成
        public void CreateDictionary()
        {
            string[] items;

            // configファイルないとき、作成する
            CreateDatFile();

            // CreateDatFile has just copied the default file if it was missing. This branch fails
            // only when that copy also failed.
            if (System.IO.File.Exists(DatFilePath))
            {
                short CSVfileLineCount = 0;
                // TextFieldParser splits on commas and honours quoted fields, so a quoted name may
                // itself contain a comma.
                TextFieldParser myTextFieldParser = new TextFieldParser(DatFilePath);
                myTextFieldParser.Delimiters = new string[] { "," };
                try
                {
                    // Each row fills index CSVfileLineCount of eight Com_ arrays from columns 0 to
                    // 7. Columns 2 and 3 are hex, the rest decimal. A short row, a bad number or
                    // more than Common.MaxAdrCount rows throws, and nothing here catches it.
                    while (!myTextFieldParser.EndOfData)
                    {
                        items = myTextFieldParser.ReadFields();
                        Com_Mno[CSVfileLineCount] = items[0];
                        Com_Kmk[CSVfileLineCount] = (items[1]);
                        Com_Sbt[CSVfileLineCount] = API.ConvHexToInt(items[2]);
                        Com_Tbt[CSVfileLineCount] = API.ConvHexToInt(items[3]);
                        Com_Min[CSVfileLineCount] = Int16.Parse(items[4]);
                        // Parsed as UInt16, so a column of 65535 is accepted but -1 throws
                        // OverflowException. The Int16 columns around it accept negatives.
                        Com_Max[CSVfileLineCount] = UInt16.Parse(items[5]);
                        Com_Skc[CSVfileLineCount] = Int16.Parse(items[6]);
                        Com_Wrn[CSVfileLineCount] = Int16.Parse(items[7]);
                        CSVfileLineCount++;
                    }
                }
                finally
                {
                    // Sits in finally so the file handle is released even when a parse exception
                    // leaves the method.
                    myTextFieldParser.Dispose();
                }
            }
            else
            {
                // Shows msg014 and ends the process with exit code 0, so nothing after this branch
                // runs when the file is absent.
                MessageBox.Show(Resources.msg014, Resources.msg000);
                //システムを終了させる
                Environment.Exit(0);
            }

            // Rebuilt from scratch on each call. The loop covers every slot up to
            // Common.MaxAdrCount, not only the rows read, so the file must supply that many rows
            // with distinct names. A null name throws ArgumentNullException and a repeated one
            // throws ArgumentException.
            ItemCommon = new Dictionary<string, ItemCommonInfo>();

            for (UInt16 j = 0; j < Common.MaxAdrCount; j++)
            {
                // Each entry receives its slot index j as the item number, together with that
                // row's two bit fields, minimum, maximum and initial value.
                ItemCommon.Add(Com_Kmk[j], new ItemCommonInfo(j, Com_Sbt[j], Com_Tbt[j], Com_Min[j], Com_Max[j], Com_Skc[j]));
                Com_Visible[j] = true;
            }
            // The online list holds 117 items: 0 to 5, 120, 6 to 112, 129, 160 and 161. These
            // become the only keys of every value dictionary.
            List<ComRWInf> lstReadItems = GetItemList(EListType._OnlineRD, 0);

            // Repeats once per configured connection. If MaxConnect is 0 or less, the body never
            // runs, every dictionary stays empty and OptionTypeFlag is not set.
            for (int i = 1; (i <= SystemXML.Parameter.MaxConnect); i++)
            {
                foreach (ComRWInf item in lstReadItems.ToList())
                {
                    ushort ncom = item.nCom;
                    string szkey = Common.GetDicKey(ncom);
                    // The keys name items only, so every connection shares one set of entries.
                    if (DataRD.ContainsKey(szkey)) continue;

                    // Com_Skc is indexed by item number, so Common.MaxAdrCount must exceed 161 for
                    // items 160 and 161.
                    DataRD.Add(szkey, Com_Skc[ncom]);
                    DataRD_ForLogYesNoDataNo.Add(szkey, Com_Skc[ncom]);
                    DataDefaut.Add(szkey, Com_Skc[ncom]);
                    DataTemporary.Add(szkey, Com_Skc[ncom]);
                    DataTemporary1.Add(szkey, Com_Skc[ncom]);
                    // Only DataRD is checked for an existing key. If another dictionary already
                    // held the key, its Add would throw, so the dictionaries must start empty
                    // together.
                    DataCopy.Add(szkey, Com_Skc[ncom]);
                    DataScreenSetting.Add(szkey, Com_Skc[ncom]);

                    DataSetDisplay.Add(szkey, Com_Skc[ncom]);
                    DataRead.Add(szkey, Com_Skc[ncom]);

                    // MakeText and the other text builders return a single space for a key marked
                    // true. Every key starts as false.
                    DataEmpty.Add(szkey, false);
                }


                // Takes item 161 from DataRD, which at this point still holds the initial Com_Skc
                // value. Later passes assign the same value again.
                OptionTypeFlag = DataRD[Common.GetDicKey(161)];

            }//COMMに接続指定CH数分登録
        }
        /// <summary>
        /// OS日本語設定の場合はDadrLUL.datが必要
        /// </summary>
        /// <remarks></remarks>
        public void CreateDatFile()
        {
            // The data file lives under the per-user application-data folder in two fixed
            // subfolders, so each Windows user gets an independent copy.
            string ApplicationDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            string ShinkoPath = System.IO.Path.Combine(ApplicationDataPath, "EXAMPLE DEVICES");
            DatPath = System.IO.Path.Combine(ShinkoPath, "TELRELOR-LUL101J_V101");
            DatFilePath = System.IO.Path.Combine(DatPath, "DadrLUL.dat");

            // Copies the default only when no file exists, so an edited file is kept across runs.
            if (!System.IO.File.Exists(DatFilePath))
            {
                DataFileReset();
            }
        }
        public void DataFileReset()
        {
            try
            {
                // Uses DatPath set by CreateDatFile. With DatPath still null, the exception is
                // caught below and shown.
                string DefaultDatFolderSave = DatPath;

                if (!System.IO.Directory.Exists(DefaultDatFolderSave))
                {
                    // CreateDirectory also creates any missing parent folders.
                    System.IO.Directory.CreateDirectory(DefaultDatFolderSave);
                }

                string applicationpath = Application.StartupPath;
                string DefaultDatFileCopy = System.IO.Path.Combine(applicationpath, "DadrLUL.dat");
                // Copies DadrLUL.dat from the executable's folder and overwrites any existing
                // file. A missing source throws FileNotFoundException, which the catch shows as a
                // message box, and CreateDictionary then exits with msg014.
                System.IO.File.Copy(DefaultDatFileCopy, DatFilePath, true);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        #endregion
        #region
        /// <summary>
        /// Each serial property is assigned only when it differs from the current one, while
        /// TimeOut and Sendwait are assigned every time. A changed port name closes the old port
        /// first. The port is left closed afterwards, so a caller must open it before the next
        /// transfer.
        /// </summary>
        public void LoadComSet(Int16 protocol, string Port,
   string Speed, Parity Parity, string Databit,
   StopBits Stopbit, Int16 Timeout, Int16 Sendwait)
        {
            try
            {

                //プロトコル設定
                if (LULCom.SelectProtocol != protocol)
                {
                    LULCom.SelectProtocol = protocol;
                }

                // パリティ
                if (LULCom.Parity != Parity)
                {
                    LULCom.Parity = Parity;
                }
                // 速度設定
                if (LULCom.BaudRate != Speed)
                {
                    LULCom.BaudRate = Speed;
                }
                // データビット長
                if (LULCom.DataBit != Databit)
                {
                    LULCom.DataBit = Databit;
                }
                // ストップビット長設定
                if (LULCom.StopBit != Stopbit)
                {
                    LULCom.StopBit = Stopbit;
                }

                // タイムアウト設定
                //レスポンスタイム（通信待ち時間）
                LULCom.TimeOut = Timeout;
                //送信間隔時間
                LULCom.Sendwait = Sendwait;

                if (LULCom.Port != Port)
                {
                    LULCom.PortClose();
                    LULCom.Port = Port;
                }

                //クローズは必ずしておかないと、通信途中計器のコネクタを外した際に
                //ポートオープンできない
                LULCom.PortClose();
                ComPortHandle = true;
            }
            catch (Exception)
            {
                // On VB error number 8012, the port is opened and closed once more, with
                // ComPortHandle false during the attempt. An exception from that PortOpen or
                // PortClose is not caught and leaves ComPortHandle false; any other error keeps
                // the previous ComPortHandle.
                if (Microsoft.VisualBasic.Information.Err().Number == 8012)
                {
                    ComPortHandle = false;
                    LULCom.PortOpen();
                    LULCom.PortClose();
                    ComPortHandle = true;
                }

            }
        }

        public void Protocol_Update(bool USBFlg = false)
        {
            // Fills OCK in place with fixed values whatever USBFlg is. The read and block-read
            // codes share one byte, and the write and block-write codes share another.
            OCK.Protocol.SubCode = API.ConvByteToString(0x20);
            // 読出しコマンド
            OCK.Protocol.ReadCode = API.ConvByteToString(0x20);
            //書出しコマンド
            OCK.Protocol.WriteCode = API.ConvByteToString(0x50);
            // 一括読出しコマンド
            OCK.Protocol.BlkReadCode = API.ConvByteToString(0x20);
            // 一括書出しコマンド
            OCK.Protocol.BlkWriteCode = API.ConvByteToString(0x50);
            OCK.Protocol.Datanum = "0001";
            OCK.Protocol.Bytenum = "02";
        }


        // Custom Event たくさんあるので要注意
        public void ReadCancel(int nEqNo, EListType itemlist = EListType._OnlineRD)
        {

            // Clears the error flag first, so only an error raised during this read is seen by the
            // check after the loop.
            UploadComunicationError = false;
            // Blocks the caller until the read stops. It polls every 100 ms and pumps Windows
            // messages through DoEvents, so other UI events can run inside this loop.
            ThreadReadStart(nEqNo, GetItemList(itemlist), true);

            // The loop ends when _threadRead becomes null, which happens in _threadRead_OnComplete
            // or ThreadReadEnd.
            while (ThreadReadState == EThreadState.Processing)
            {
                System.Threading.Thread.Sleep(100);
                System.Windows.Forms.Application.DoEvents();
            }
            // On an aborted read or a reported upload error, the tool falls back to offline with
            // no file: ReadStat false, RDFStat _NoneFile and OnlineStat _Offline. The error flag
            // is cleared for the next call.
            if (ThreadReadState == EThreadState.Abort || UploadComunicationError == true)
            {
                UploadComunicationError = false;

                ReadStat = false;

                //RD館、WR切替状態 
                RDFStat = ERDFs._NoneFile;

                //オンライン判断
                OnlineStat = OnlineStatus._Offline;

            }
        }
        public bool ComHandleChk(string szSetPort)
        {
            // SerialPort.GetPortNames lists the ports present right now. The match is an exact,
            // case-sensitive string comparison, so "com3" does not match "COM3".
            List<string> ComItemlist = new List<string>(System.IO.Ports.SerialPort.GetPortNames());

            foreach (var item in ComItemlist.ToList())
            {
                if (szSetPort == item)
                {
                    return true;
                }
            }

            // Clears ComPortHandle only on failure; a successful match does not set it to true.
            ComPortHandle = false;
            return false;
        }


        // 通信エラーチェック（上位計器から発生するエラー）
        public Ecst ComErrMk(int nEqNo, string szRecv)
        {
            // 機器番号補正

            nEqNo = Math.Max(1, nEqNo);
            Ecst ErrCodeRet = Ecst._OK;

            string szErr = null;
            string szErrCd = null;
            // エラーコード
            //      ',OK   ,OK
            //      ', "X 1" ,ﾑｼｮｳｺｰﾄﾞ
            //      ', "X 2" ,ﾑｼｮｳﾃﾞｰﾀ
            //      ', "X 3" ,ﾊﾝｲｶﾞｲ
            //      ', "X 4" ,ﾓｼﾞﾍﾝ(ｵﾝﾗｲﾝ)
            //      ', "X 5" ,ｽｳﾁ カッコ ｵｰﾊﾞｰ
            //      ',X      ,ﾀｲﾑｱｳﾄ
            //      ',X      ,ﾊｯｼﾞｭｳｿﾞｸｴﾗｰ
            //      ',X      ,BCC x
            //      ',X      ,ﾅﾝﾄｳﾀｲｾｲｴﾗｰ

            ErrCodeRet = Ecst._OK;

            // Only protocol 0 replies are decoded. For any other protocol the method returns _OK
            // whatever szRecv contains.
            if (LULCom.SelectProtocol == 0)
            {
                // The first character decides the outcome. An empty reply or ESC gives _NonRespon,
                // ACK gives _OK, NAK is decoded further, and anything else gives _NG.
                szErr = API.Left(szRecv, 1);
                if (szErr == "" || szErr == API.ConvByteToString((byte)Common.ESC))
                {
                    ErrCodeRet = Ecst._NonRespon;
                }
                else if (szErr == API.ConvByteToString((byte)Common.ACK))
                { // ACK                
                    ErrCodeRet = Ecst._OK;
                }
                else if (szErr == API.ConvByteToString((byte)Common.NAK))
                { // NAK
                    // The NAK error digit is at index 2. A reply shorter than three characters
                    // throws ArgumentOutOfRangeException, and a non-digit makes Convert.ToInt16
                    // throw FormatException; neither is caught here.
                    szErrCd = szRecv.Substring(2, 1);

                    int ErrCd = Convert.ToInt16(szErrCd);

                    // Digits 1 to 5 map to the five listed statuses; for example, a 3 gives
                    // _OutRange. Digit 0 or 6 to 9 gives _NG.
                    switch (ErrCd)
                    {
                        case 1:
                                ErrCodeRet = Ecst._NonCmd;
                                break;
                        case 2:
                                ErrCodeRet = Ecst._NonItem;
                                break;
                        case 3:
                            ErrCodeRet = Ecst._OutRange;
                            break;
                        case 4:
                                ErrCodeRet = Ecst._ATStat;
                                break;
                        case 5:  // 動作スイッチでのENTキー操作中
                            ErrCodeRet = Ecst._KeyStat;
                            break;
                        default:
                                ErrCodeRet = Ecst._NG;
                                break;
                    }
                }
                else
                {
                    ErrCodeRet = Ecst._NG;
                }
            }
            return ErrCodeRet;
        }

        // 読出しスレッド状態
        public EThreadState ThreadReadState
        {
            get
            {
                // Processing wins while a thread object exists. Abort is reported only after the
                // last read completed with its Abort flag set. Before any read, and after
                // ThreadReadEnd, the result is End.
                if (_threadRead != null)
                {
                    return EThreadState.Processing;
                }
                if (_bReadAbort)
                {
                    return EThreadState.Abort;
                }
                return EThreadState.End;
            }
        }

        // 読出しスレッド開始
        public void ThreadReadStart(int nReadEqNo, List<ComRWInf> lstReadItems, bool bReadDisp = true, bool ReloadAfterWriteFlg = false)
        {
            // Stops any running read first. That resets the display flags, so MainDispEnable is
            // cleared again on the next line.
            ThreadReadEnd();
            MainDispEnable = false;
            _threadRead = new ThreadRead(this);
            // Clearing the abort flag makes ThreadReadState report Processing now and End
            // afterwards unless the new thread reports an abort.
            _bReadAbort = false;
            _threadRead.LoadingDisp = bReadDisp;
            _threadRead.SetParameter(nReadEqNo, lstReadItems, ReloadAfterWriteFlg);
            // The completion handler is attached before ReadStart, so a read that finishes at once
            // still reaches _threadRead_OnComplete.
            _threadRead.OnComplete += _threadRead_OnComplete;
            // Uses the device number as an index, so it must be below Common.MaxEqCount or this
            // throws before the read starts.
            ComunicationError[nReadEqNo] = false;
            _threadRead.ReadStart();
        }

        // 読出しスレッド終了
        public void ThreadReadEnd()
        {
            if (_threadRead != null)
            {
                // Detaches the handler before ReadAbort so the abort cannot run
                // _threadRead_OnComplete. Because _bReadAbort is left unchanged, ThreadReadState
                // afterwards reports End, not Abort.
                _threadRead.OnComplete -= _threadRead_OnComplete;
                _threadRead.ReadAbort();
                _threadRead = null;
                SubDispUpdateReq = true;
                MainDispEnable = true;
                if (_nKeyOpeClearEqNo >= 0)
                {
                    _nKeyOpeClearEqNo = -1;
                }
            }
        }

        // 読出し完了
        private void _threadRead_OnComplete(object sender, EventArgs e)
        {
            // Copies the Abort flag before dropping the thread reference, so ThreadReadState can
            // still report an aborted read afterwards.
            _bReadAbort = _threadRead.Abort;
            _threadRead.OnComplete -= _threadRead_OnComplete;
            _threadRead = null;
            SubDispUpdateReq = true;
            MainDispEnable = true;
            if (_nKeyOpeClearEqNo >= 0)
            {
                _nKeyOpeClearEqNo = -1;
            }
            // Closes the port after a read unless the session is online, where the port stays open
            // for the next exchange.
            if (OnlineStat != OnlineStatus._Online && LULCom != null && ComPortOpen)
            {
                //ポートクローズ
                LULCom.PortClose();
                ComPortOpen = false;
            }
        }

        // COM項目から処理種別を決める
        public EListType GetEListType(ushort sznCom)
        {
            // Each number not listed maps to _OneKmk, so the initial _AllRD is always overwritten.
            // For example, 55 gives _CommandType and 14 gives _OneKmk, because only 13 maps to
            // _StartTimeSet.
            EListType type = EListType._AllRD;

            switch (sznCom)
            {
                case 1:
                    type = EListType._YearSet;
                    break;
                case 2:
                    type = EListType._MonthSet;
                    break;
                case 6:
                    type = EListType._ComProtocolRD;
                    break;
                case 11:
                    type = EListType._LogMode;
                    break;
                case 13:
                    type = EListType._StartTimeSet;
                    break;
                case 49:
                case 50:
                case 51:
                case 52:
                case 53:
                case 54:
                case 55:
                case 56:
                case 57:
                case 58:
                case 59:
                case 60:
                case 61:
                case 62:
                case 63:
                case 64:
                    type = EListType._CommandType;
                    break;
                default:
                    type = EListType._OneKmk;
                    break;
            }
            return type;
        }

        public List<ComRWInf> GetItemList(EListType type, ushort sznCom = 0)
        {
            // Returns a new list on each call, so callers may change it without affecting later
            // calls.
            List<ComRWInf> lstItems = new List<ComRWInf>();
            lstItems.Clear();

            // tmpItem is a struct. Each Add stores a copy, so reusing the one local for every
            // entry leaves earlier entries unchanged.
            ComRWInf tmpItem;

            switch (type)
            {
                case EListType._AllRD:
                case EListType._OnlineRD:

                    // The online and full read lists are identical: items 0 to 5, then 120, then 6
                    // to 112, then 129, then 160 and 161. That is 117 entries, each with a 2000
                    // timeout.
                    for (ushort ncom = 0; ncom <= 5; ncom++)
                    {
                        tmpItem.nCom = ncom;
                        tmpItem.hundredsDigit = 0;
                        tmpItem.DataNo = 0;
                        tmpItem.TimeOut = 2000;
                        lstItems.Add(tmpItem);
                    }
                    tmpItem.nCom = 120;
                    tmpItem.hundredsDigit = 0;
                    tmpItem.DataNo = 0;
                    tmpItem.TimeOut = 2000;
                    lstItems.Add(tmpItem);

                    for (ushort ncom = 6; ncom <= 112; ncom++)
                    {
                        tmpItem.nCom = ncom;
                        tmpItem.hundredsDigit = 0;
                        tmpItem.DataNo = 0;
                        tmpItem.TimeOut = 2000;
                        lstItems.Add(tmpItem);
                    }
                    tmpItem.nCom = 129;
                    tmpItem.hundredsDigit = 0;
                    tmpItem.DataNo = 0;
                    tmpItem.TimeOut = 2000;
                    lstItems.Add(tmpItem);

                    for (ushort ncom = 160; ncom <= 161; ncom++)
                    {
                        tmpItem.nCom = ncom;
                        tmpItem.hundredsDigit = 0;
                        tmpItem.DataNo = 0;
                        tmpItem.TimeOut = 2000;
                        lstItems.Add(tmpItem);
                    }

                    break;
                case EListType._WRITEALL:
                    #region
                    #region
                    // The mode (11) and the protocol (6) are placed first with a 500 timeout,
                    // ahead of every other item in this list.
                    tmpItem.nCom = 11;//Mode
                    tmpItem.hundredsDigit = 0;
                    tmpItem.DataNo = 0;
                    tmpItem.TimeOut = 500;
                    lstItems.Add(tmpItem);

                    tmpItem.nCom = 6;//Protocol
                    tmpItem.hundredsDigit = 0;
                    tmpItem.DataNo = 0;
                    tmpItem.TimeOut = 500;
                    lstItems.Add(tmpItem);
                    #endregion
                    // Items 1 to 5 and 120 are added only when DataTimeSetFlg is set. The full
                    // list therefore has 107 entries without them and 113 with them.
                    if (DataTimeSetFlg == true)
                    {
                        #region　メンバー
                        //'現在時刻
                        for (ushort i = 0; i <= 4; i++)//1～5  
                        {
                            tmpItem.nCom = (ushort)(1 + i);
                            tmpItem.hundredsDigit = 0;
                            tmpItem.DataNo = 0;
                            tmpItem.TimeOut = 300;
                            lstItems.Add(tmpItem);
                        }
                        #endregion

                        tmpItem.nCom = 120;//OP CHANGE
                        tmpItem.hundredsDigit = 0;
                        tmpItem.DataNo = 0;
                        tmpItem.TimeOut = 300;
                        lstItems.Add(tmpItem);
                    }

                    #region
                    //'境界アラーム点
                    for (ushort i = 0; i <= 3; i++)//7～10)
                    {
                        tmpItem.nCom = (ushort)(7 + i);
                        tmpItem.hundredsDigit = 0;
                        tmpItem.DataNo = 0;
                        tmpItem.TimeOut = 300;
                        lstItems.Add(tmpItem);
                    }

                    //'動作時間
                    for (ushort i = 0; i <= 4; i++)//12～16 
                    {
                        tmpItem.nCom = (ushort)(12 + i);
                        tmpItem.hundredsDigit = 0;
                        tmpItem.DataNo = 0;
                        tmpItem.TimeOut = 300;
                        lstItems.Add(tmpItem);
                    }
                    //'ソレノイド
                    //'レベル設定       
                    for (ushort i = 0; i <= 47; i++)//33～80)
                    {
                        tmpItem.nCom = (ushort)(33 + i);
                        tmpItem.hundredsDigit = 0;
                        tmpItem.DataNo = 0;
                        tmpItem.TimeOut = 300;
                        lstItems.Add(tmpItem);
                    }
                    //'KOMOKU yES NO
                    for (ushort i = 0; i <= 15; i++)//97～112)
                    {
                        tmpItem.nCom = (ushort)(97 + i);
                        tmpItem.hundredsDigit = 0;
                        tmpItem.DataNo = 0;
                        tmpItem.TimeOut = 300;
                        lstItems.Add(tmpItem);
                    }
                    //'MEMORY_NOと項目NO
                    // NO YES NO　FIRST
                    for (ushort i = 0; i <= 15; i++)
                    {
                        // A repeated order value writes that pair twice and leaves another pair
                        // out, so the order must hold each of 0 to 15 once.
                        int Orderno = LogYesNo_DataNo_WriteOrder[i];
                        if (LogYesItemFlg[Orderno] == false)
                        {
                            tmpItem.nCom = (ushort)(17 + Orderno);
                            tmpItem.hundredsDigit = 0;
                            tmpItem.DataNo = 0;
                            tmpItem.TimeOut = 300;
                            lstItems.Add(tmpItem);

                            tmpItem.nCom = (ushort)(81 + Orderno);
                            tmpItem.hundredsDigit = 0;
                            tmpItem.DataNo = 0;
                            tmpItem.TimeOut = 300;
                            lstItems.Add(tmpItem);
                        }
                    }

                    // ITEM YES  YES Ａfter 
                    for (ushort i = 0; i <= 15; i++)
                    {
                        int Orderno = LogYesNo_DataNo_WriteOrder[i];
                        if (LogYesItemFlg[Orderno])
                        {
                            tmpItem.nCom = (ushort)(81 + Orderno);
                            tmpItem.hundredsDigit = 0;
                            tmpItem.DataNo = 0;
                            tmpItem.TimeOut = 300;
                            lstItems.Add(tmpItem);
                        }
                    }

                    for (ushort i = 0; i <= 15; i++)
                    {
                        int Orderno = LogYesNo_DataNo_WriteOrder[i];
                        if (LogYesItemFlg[Orderno])
                        {
                            tmpItem.nCom = (ushort)(17 + Orderno);
                            tmpItem.hundredsDigit = 0;
                            tmpItem.DataNo = 0;
                            tmpItem.TimeOut = 300;
                            lstItems.Add(tmpItem);
                        }
                    }
                    #endregion
                    #endregion
                    break;

                // The list holds items 33 to 64, 32 entries in all. TimeOut is set once before the
                // loop because tmpItem keeps it across iterations.
                case EListType._ComProtocolRD:
                    #region
                    ushort[] ItemListArr = new ushort[]
                  {
                        //prevent changing CH
                        33, 34, 35, 36, 37, 38, 39, 40, 41, 42, 43,44, 45,46, 47, 48, 49, 50, 51, 52,
                        53,54,55,56,57,58,59,60,61,62,63,64
                  };

                    tmpItem.TimeOut = 300;
                    for (ushort i = 0; i < ItemListArr.Length; i++)
                    {
                        tmpItem.nCom = ItemListArr[i];
                        tmpItem.hundredsDigit = 0;
                        tmpItem.DataNo = 0;
                        lstItems.Add(tmpItem);
                    }


                    #endregion
                    break;

                case EListType._CommandType:
                    #region
                    short tmpNum = 0;
                    // Maps 49 to 64 onto 81 to 96; for example, 55 gives 6 and then item 87. A
                    // number below 49, including the default 0, gives a negative offset and an
                    // empty list.
                    tmpNum = (short)(sznCom - 49);
                    if (tmpNum >= 0)
                    {
                        tmpItem.hundredsDigit = 0;
                        tmpItem.DataNo = 0;
                        tmpItem.TimeOut = 250;
                        tmpItem.nCom = (ushort)(tmpNum + 81);
                        lstItems.Add(tmpItem);
                    }
                    break;

                #endregion
                // The year and month types both return the single item 2.
                case EListType._YearSet:
                case EListType._MonthSet:
                    #region 年月
                    tmpItem.hundredsDigit = 0;
                    tmpItem.DataNo = 0;
                    tmpItem.TimeOut = 250;
                    tmpItem.nCom = 2;
                    lstItems.Add(tmpItem);
                    break;
                    #endregion
                case EListType._StartTimeSet:
                    #region
                    tmpItem.hundredsDigit = 0;
                    tmpItem.DataNo = 0;
                    tmpItem.TimeOut = 250;
                    tmpItem.nCom = 14;
                    lstItems.Add(tmpItem);
                    break;
                    #endregion
                case EListType._LogMode:
                    #region
                    tmpItem.hundredsDigit = 0;
                    tmpItem.DataNo = 0;
                    tmpItem.TimeOut = 250;
                    tmpItem.nCom = 15;
                    lstItems.Add(tmpItem);
                    break;
                    #endregion
                 
                 // Returns items 17 to 32 followed by items 81 to 96, 32 entries, each with a 300
                 // timeout.
                 case EListType._LogItemYesNoDataNo:
                    #region 

                    for (ushort ncom = 0; ncom < 16; ncom++)
                    {
                        tmpItem.nCom = (ushort)(17 +ncom);
                        tmpItem.hundredsDigit = 0;
                        tmpItem.DataNo = 0;
                        tmpItem.TimeOut = 300;
                        lstItems.Add(tmpItem);
                    }
                    for (ushort ncom = 0; ncom < 16; ncom++)
                    {
                        tmpItem.nCom = (ushort)(81 + ncom);
                        tmpItem.hundredsDigit = 0;
                        tmpItem.DataNo = 0;
                        tmpItem.TimeOut = 300;
                        lstItems.Add(tmpItem);
                    }
                    break;
                    #endregion
                // Returns just the requested item. Any type without a case returns an empty list.
                case EListType._OneKmk:
                    #region
                    tmpItem.hundredsDigit = 0;
                    tmpItem.DataNo = 0;
                    tmpItem.TimeOut = 250;
                    tmpItem.nCom = sznCom;
                    lstItems.Add(tmpItem);
                    break;
                    #endregion
            }
            return lstItems;
        }

        #endregion

        #region　印刷処理　

        ///<summary>画面印刷</summary>
        public void Printset(object sender)
        {
            try
            {
                // Returns silently when sender is not a Form, so no error is shown for other
                // callers.
                Form UIForm = sender as Form;
                if (UIForm == null)
                    return;

                // The form's TopMost state is saved, forced on for the capture, and restored right
                // after the key send.
                bool topmostflag = UIForm.TopMost;

                // オーナーの設定
                UIForm.TopMost = true;
                // 表示の更新
                UIForm.Refresh();
                // ウィンドウの再描画待ち
                System.Threading.Thread.Sleep(40);

                // Alt キー、 PrtSc キーを送信
                SendKeys.SendWait("%{PRTSC}");
                // オーナーの設定
                UIForm.TopMost = topmostflag;

                // ウィンドウの再描画待ち
                System.Threading.Thread.Sleep(100);

                // クリップボードから画像を取り出す
                _printScreen = null;
                // If the clipboard holds no bitmap after the wait, the method stops without a
                // message.
                if (Clipboard.ContainsImage())
                {
                    _printScreen = Clipboard.GetData(System.Windows.Forms.DataFormats.Bitmap) as System.Drawing.Image;
                }
                if (_printScreen == null)
                {
                    // 画像が取得出来ない場合は印刷を行わない
                    return;
                }

                using (PrintDocument printDocument = new PrintDocument())
                {
                    // Landscape A4 is used when the printer lists A4; otherwise the printer's
                    // default size stays. Margins are in hundredths of an inch.
                    printDocument.DefaultPageSettings.Landscape = true;
                    foreach (PaperSize paperSize in printDocument.PrinterSettings.PaperSizes)
                    {
                        if (paperSize.Kind == PaperKind.A4)
                        {

                            printDocument.DefaultPageSettings.PaperSize = paperSize;
                            break;
                        }
                    }
                    printDocument.DefaultPageSettings.Margins.Top = 20;
                    printDocument.DefaultPageSettings.Margins.Bottom = 20;
                    printDocument.DefaultPageSettings.Margins.Left = 30;
                    printDocument.DefaultPageSettings.Margins.Right = 20;

                    using (PrintDialog printDlg = new PrintDialog())
                    {
                        printDlg.Document = printDocument;
                        printDlg.AllowCurrentPage = false;
                        //印刷ページ範囲の表示
                        printDlg.AllowSomePages = false;
                        printDlg.AllowSelection = false;
                        // The dialog range is fixed to page 1 of 1, and AllowSomePages and
                        // AllowSelection are off.
                        printDlg.PrinterSettings.MinimumPage = 1;
                        printDlg.PrinterSettings.MaximumPage = MAX_PAGE_COUNT;
                        printDlg.PrinterSettings.FromPage = 1;
                        printDlg.PrinterSettings.ToPage = 1;
                        printDlg.UseEXDialog = true;

                        // 印刷ダイアログを表示する
                        if (printDlg.ShowDialog(UIForm) != DialogResult.OK)
                        {
                            // キャンセルボタンがクリックされた場合は印刷を中止する
                            return;
                        }
                        // Sets the starting page for doc_PrintPage from the range the dialog
                        // returns. Each case except SomePages also fixes FromPage and ToPage on
                        // the document.
                        switch (printDlg.PrinterSettings.PrintRange)
                        {
                            case System.Drawing.Printing.PrintRange.AllPages:
                                _pageNumber = 1;  // 現在の印刷ページを 1 ページ目に指定する
                                printDocument.PrinterSettings.FromPage = 1;        // 開始ページを 1 に設定する
                                printDocument.PrinterSettings.ToPage = 1;
                                break;
                            case System.Drawing.Printing.PrintRange.CurrentPage:   // 現在表示されているページを印刷します
                                _pageNumber = 1;  // 現在の印刷ページを 1 ページ目に指定する
                                printDocument.PrinterSettings.FromPage = 1;        // 開始ページを 1 に設定する
                                printDocument.PrinterSettings.ToPage = 1;
                                break;
                            case System.Drawing.Printing.PrintRange.Selection:  // 選択した部分
                                _pageNumber = 2;  // 現在の印刷ページを 2 ページ目に指定する
                                printDocument.PrinterSettings.FromPage = 2;        // 開始ページを 2 に設定する
                                printDocument.PrinterSettings.ToPage = 3;
                                break;
                            case System.Drawing.Printing.PrintRange.SomePages:      // ページ範囲が 5 から 3 ページと指定されていた場合は、3 ページから印刷を開始する
                                _pageNumber = printDlg.PrinterSettings.FromPage;                   // 現在の印刷ページに指定されたページ範囲の開始ページを指定する
                                break;
                        }
                    }

                    // The handler is attached only while the preview dialog is open. Both the
                    // preview rendering and a print started from the preview raise PrintPage
                    // through it.
                    printDocument.PrintPage += this.doc_PrintPage;
                    // Starts every job at copy 1. doc_PrintPage compares this against
                    // PrinterSettings.Copies.
                    _copyNumber = 1;

                    // Create a new PrintPreviewDialog to preview our print job.
                    using (PrintPreviewDialog printPrev = new PrintPreviewDialog())
                    {
                        // Associate the document with the PrintPreviewDialog.
                        printPrev.Document = printDocument;

                        printPrev.StartPosition = FormStartPosition.CenterScreen;
                        //印刷ダイアログの表示範囲指定
                        printPrev.Size = new Size(800, 600);
                        //インアイコンの表示
                        printPrev.ShowIcon = false;

                        // Show our print preview!
                        printPrev.ShowDialog(UIForm);
                    }
                    printDocument.PrintPage -= this.doc_PrintPage;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }

        //印刷処理メソッド
        private void doc_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // コピーする画像の範囲
            Rectangle srcRect = new Rectangle(0, 0, _printScreen.Width, _printScreen.Height);

            // 貼り付け座標を指定
            //  →多くの場合は原点(0,0)からの印刷になるのでマージンを指定する
            Rectangle destRect = new Rectangle(80, 30, 1024,768);

            // The whole captured image is scaled into a fixed 1024 by 768 rectangle at 80,30 in
            // page units, whatever its own size or aspect ratio. Every page shows the same image.
            e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
            e.Graphics.DrawImage(_printScreen, destRect, srcRect, GraphicsUnit.Pixel);

            // Collated output finishes all pages of one copy before the next copy. With pages 1 to
            // 2 and 2 copies, the events print p1, p2, p1, p2. The last event resets both
            // counters.
            if (e.PageSettings.PrinterSettings.Collate)
            {
                //Collate = True＝印刷時に部数指定を行った場合
                if (_pageNumber < e.PageSettings.PrinterSettings.ToPage)
                {
                    //次に印刷するページがあるかどうか
                    e.HasMorePages = true;
                    _pageNumber++;

                }
                else if (_copyNumber < e.PageSettings.PrinterSettings.Copies)
                {
                    //部数指定している場合
                    //次に印刷するページがあるかどうか
                    e.HasMorePages = true;
                    _pageNumber = e.PageSettings.PrinterSettings.FromPage;
                    _copyNumber++;

                }
                else
                {
                    e.HasMorePages = false;
                    _copyNumber = 1;
                    _pageNumber = e.PageSettings.PrinterSettings.FromPage;
                }
                return;
            }
            //Collate = False＝印刷時に部数指定を行わなかった場合
            if (_copyNumber < e.PageSettings.PrinterSettings.Copies)
            {
                //部数指定している場合
                //次に印刷するページがあるかどうか
                e.HasMorePages = true;
                _copyNumber++;

            }
            else if (_pageNumber < e.PageSettings.PrinterSettings.ToPage)
            {
                //次に印刷するページがあるかどうか
                e.HasMorePages = true;
                _copyNumber = 1;
                _pageNumber++;

            }
            else
            {
                e.HasMorePages = false;
                _copyNumber = 1;
                _pageNumber = e.PageSettings.PrinterSettings.FromPage;
            }

        }
        #endregion

        public void Monitor_end()
        {
            try
            {
                // Settings are saved before the port is closed. If Write throws, the port stays
                // open and the exception text is shown with this method's name.
                this.SystemXML.Write();
                if (LULCom != null)
                {
                    LULCom.PortClose();
                    // After this, LoadComSet and ComErrMk, which use LULCom without a null check,
                    // throw until a new object is assigned.
                    LULCom = null;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }

        }


        #region 変換関数
        public long BinToDec(string Value)
        {
            // Parses a base-2 string; for example, "101" gives 5. Any character other than 0 or 1
            // throws FormatException.
            return Convert.ToInt64(Value, 2);
        }
        public string DecToBin(long Value)
        {
            // Gives the base-2 digits without leading zeros. A negative value gives the 64-digit
            // two's-complement form.
            return Convert.ToString(Value, 2);
        }
        public long RollLeft(long Value, byte n)
        {
            string szVal = null;
            long Ret = 0;

            szVal = DecToBin(Value);

            // Works on the binary digit string rather than with a shift operator. When n is not
            // less than the digit count, the result is 0.
            if (n < szVal.Length)
            {
                szVal = API.Mid(szVal, n + 1) + new string('0', n);
                Ret = BinToDec(szVal);
            }
            return Ret;
        }

        public long RollRight(long Value, byte n)
        {
            string szVal = null;
            long Ret = 0;

            szVal = DecToBin(Value);

            // Shifts right by dropping the last n binary digits. For example, Com_Sbt masked with
            // 0x1F00 to 0x0300 is "1100000000"; dropping 8 digits leaves "11", which is 3. When n
            // is not less than the digit count, the result is 0.
            if (n < szVal.Length)
            {
                szVal = szVal.Substring(0, szVal.Length - n);
                Ret = BinToDec(szVal);
            }
            return Ret;
        }


        public string MakeText(UInt16 nCom)
        {
            string szRet = null;


            string szkey = Common.GetDicKey(nCom);
            // DataRD is read before the emptiness check, so the key must exist in both DataRD and
            // DataEmpty even when the item is empty.
            Int16 wData = DataRD[szkey];

            if (DataEmpty[szkey] == true)
            {
                return " ";
            }

            // Bits 8 to 12 of Com_Sbt select the display kind; only kind 0 with bit B13 set gets
            // special handling here.
            long sbit = RollRight((Com_Sbt[nCom] & 0x1F00),8);// 種別ビット取り出し

            switch (sbit)
            { // 単表示
                case (0): // 意味なし
                    // 時間設定
                    if ((Com_Sbt[nCom] & BIT.B13) == BIT.B13)
                    {
                        {
                            // The value is minutes shown as hours and minutes; for example, 125
                            // gives "02:05" and 6000 gives "100:00". A negative value gives
                            // "----".
                            if (wData < 0)
                            {
                                szRet = "----";
                            }
                            else
                            {
                                szRet = string.Format("{0:00}:{1:00}", wData / 60, wData % 60);
                            }
                        }
                        return szRet;
                    }
                    break;
            }
            // Any other item is shown as a decimal number, with the count of decimals taken from
            // GetDigit.
            return MakeDigit(wData, GetDigit(nCom));
        }

        /// <summary>
        /// NODE ADDRESS専用テキスト作成関数
        /// </summary>
        /// <param name="nCom"></param>
        /// <returns></returns>
        public string MakeTextForAddressItem(UInt16 nCom)
        {
            string szWRkey = Common.GetDicKey(nCom);
            if (DataEmpty[szWRkey] == true)
            {
                return " ";
            }
            // Casting a negative short to uint sign-extends it, so -1 becomes 0xFFFFFFFF before
            // the hex text is built. The "0000" prefix with API.Right then yields four characters.
            uint nData = (uint)DataRD[szWRkey];

            return API.Right("0000" + API.ToHex(nData, 4), 4);
        }

        public string MakeTextToHexVersion(UInt16 nCom)
        {

            string szWRkey = Common.GetDicKey(nCom);
            if (DataEmpty[szWRkey] == true)
            {
                return " ";
            }
            short nData = DataRD[szWRkey];

            string szRet = API.ShortToHex(nData, 4);

            // Builds major.minor text from the four-digit hex form. The minor part is the last two
            // hex digits read as decimal and cut to two digits by API.Right; for example, 12 gives
            // "18", while FF gives 255 and keeps "55".
            szRet = API.Right("0" + API.ConvHexToInt(API.Mid(szRet, 2, 1)), 1) + "." + API.Right("00" + API.ConvHexToInt(API.Right(szRet, 2)), 2);
            return szRet;
        }

        public string MakeDigit(short sValue, short sDigit)
        {
            string szRet = string.Empty;
            // Divides by ten to the power sDigit; for example, 1234 with sDigit 2 gives 12.34 and
            // "12.34". The decimal separator follows the current culture. sDigit outside 0 to 4
            // returns an empty string.
            double dValue = sValue / (Math.Pow(10, sDigit));

            switch (sDigit)
            {
                case 0:
                    szRet = string.Format("{0:F0}", dValue);
                    break;
                case 1:
                    szRet = string.Format("{0:F1}", dValue);
                    break;
                case 2:
                    szRet = string.Format("{0:F2}", dValue);
                    break;
                case 3:
                    szRet = string.Format("{0:F3}", dValue);
                    break;
                case 4:
                    szRet = string.Format("{0:F4}", dValue);
                    break;
            }
            return szRet;
        }

        public Int16 GetDigit(int nCom)
        {
            short hundredsDigitRet = 0;

            // The low three bits of Com_Sbt give the decimals: 1, 2 and 3 map to themselves, and 0
            // or 4 to 7 give 0. At most three decimals can result.
            long sBit = RollRight(Com_Sbt[nCom] & 0b0111, 0); // 種別ビット取り出し
            switch (sBit)
            {
                case 0:
                    if ((Com_Sbt[nCom] & 0b010000000000000) == 0)
                    {
                    }
                    else
                    {
                        hundredsDigitRet = 0;
                    }
                    break;
                case 1:
                    hundredsDigitRet = 1;
                    break;
                case 2:
                    hundredsDigitRet = 2;
                    break;
                case 3:
                    hundredsDigitRet = 3;
                    break;
                default:
                    hundredsDigitRet = 0;
                    break;
            }
            return hundredsDigitRet;
        }
        public string MakeUnit(int nCHNo, UInt16 nCom)
        {
            string szRet = string.Empty;
            string szUnitNON = Resources.tani000;  //なし
            string szUnitDGC = Resources.tani001;  //℃
            string szUnitDGF = Resources.tani002;  //°F
            string szUnitVLT = Resources.tani003;  //V
            string szUnitSES = Resources.tani004;  //秒
            string szUnitPER = Resources.tani005;  //％
            string szUnitRH = Resources.tani006;   //%RH
            string szUnitMA = Resources.tani007;    //mA

            // A unit is chosen only when the low three bits of Com_Tbt equal 3; bits 3 to 6 then
            // index the eight unit resources. For example, 0x0B has low bits 3 and (0x0B & 0x78)
            // >> 3 = 1, which gives tani001. Index values 8 to 15, or low bits other than 3, give
            // an empty string.
            long wWork = RollRight(Com_Tbt[nCom] & 0x78, 3); // 単位ビット取り出し
            switch ((Com_Tbt[nCom] & 7))
            {
                case 0:
                    szRet = string.Empty;
                    break;
                case 3:
                    switch (wWork)
                    {
                        case 0:
                            szRet = szUnitNON;
                            break;
                        case 1:
                            szRet = szUnitDGC;
                            break;
                        case 2:
                            szRet = szUnitDGF;
                            break;
                        case 3:
                            szRet = szUnitVLT;
                            break;
                        case 4:
                            szRet = szUnitSES;
                            break;
                        case 5:
                            szRet = szUnitPER;
                            break;
                        case 6:
                            szRet = szUnitRH;
                            break;
                        case 7:
                            szRet = szUnitMA;
                            break;
                    }
                    break;
            }
            return szRet;
        }

        public RANGE MakeRange(int nEqNo, int nCHNo, UInt16 nCom)
        {
            RANGE Ret;
            Ret = new RANGE();

            float upper = 0;
            float lower = 0;

            // Bits 3 to 7 of Com_Sbt select the range rule. A rule value above 3 leaves both
            // bounds at 0.
            long wWork = RollRight((Com_Sbt[nCom] & 0xF8), 3);  // 種別ビット取り出し
            switch (wWork)
            {
                case 0:

                    // Item 3's upper bound follows item 2. Values 4, 6, 9 and 11 give 30, and
                    // value 2 gives 29 or 28 depending on whether item 1 divides by 4; for
                    // example, item 1 of 24 gives 29 and 23 gives 28. The others keep Com_Max.
                    if (nCom == 3)
                    {
                        switch (DataRD[Common.GetDicKey(2)])
                        {
                            case 1:
                            case 3:
                            case 5:
                            case 7:
                            case 8:
                            case 10:
                            case 12:
                                upper = Com_Max[nCom];
                                break;
                            case 4:
                            case 6:
                            case 9:
                            case 11:
                                upper = 30;
                                break;
                            case 2:
                                if (DataRD[Common.GetDicKey(1)] % 4 == 0)
                                {
                                    upper = 29;
                                }
                                else
                                {
                                    upper = 28;
                                }
                                break;
                            default:
                                upper = Com_Max[nCom];
                                break;
                        }
                    }
                    else
                    {
                        upper = Com_Max[nCom];
                    }
                    lower = Com_Min[nCom];
                    break;
                case 1:
                    // Shift Center  
                    if (DataRD[Common.GetDicKey(6)] == 0)
                    {
                        upper = Com_Max[nCom];
                        lower = Com_Min[nCom];
                    }
                    else
                    {
                        upper = Com_Min[nCom];
                        lower = Com_Min[nCom];
                    }
                    break;
                case 2:
                    // HBA                    
                    if (DataRD[Common.GetDicKey(6)] == 0)
                    {
                        upper = Com_Max[nCom];
                        lower = Com_Min[nCom];
                    }
                    else
                    {
                        upper = 16;
                        lower = 1;
                    }
                    break;
                case 3:
                    // ｱﾗｰﾑ点 

                    upper = Com_Max[nCom];
                    // The lower bound is the current value of item 13 in DataRD, so it changes
                    // whenever item 13 is edited.
                    lower = DataRD[Common.GetDicKey(13)];
                    break;
            }
            Ret.Upper = upper;
            Ret.Lower = lower;
            Ret.Digit = GetDigit(nCom);

            return Ret;
        }



        #endregion

        #region Value Setting
        public void SettingProcAddressValue(UInt16 nCom, Control owner)
        {
            TenKeyLibrary.Tenkey frmSet;
            // tenkey_SettingChanged receives the entered value while the dialog is still open, so
            // the value is applied before ShowDialog returns.
            TenKeyLibrary.Tenkey.SettingEventHandler dlgParam = new TenKeyLibrary.Tenkey.SettingEventHandler(tenkey_SettingChanged);
            TenKeyLibrary.TenKey.TenKeyDataInfor settingInfor; 
            
            settingInfor= new TenKeyLibrary.TenKey.TenKeyDataInfor();
            settingInfor.Title = Resources.SettingDisp_000_formSettingDisp;
            settingInfor.DispMode = TenKeyLibrary.TenKey.EDispMode.DEC;
            settingInfor.DecimalPoint = 0;

            // Snapshots DataRD into DataTemporary before DataRD is overwritten from the source
            // chosen by RDFStat. In _LULFile state, DataRD is left as it is.
            DictionaryCopy(DataRD, DataTemporary, GetItemList(EListType._AllRD));

            switch (RDFStat)
            {
                case ERDFs._CopyData:
                    DictionaryCopy(DataCopy, DataRD, GetItemList(EListType._AllRD));
                    break;
                case ERDFs._ReadFile:
                    DictionaryCopy(DataRead, DataRD, GetItemList(EListType._AllRD));
                    break;
                case ERDFs._ScreenSettingValue:
                    DictionaryCopy(DataScreenSetting, DataRD, GetItemList(EListType._AllRD));
                    break;
                case ERDFs._NoneFile:
                    DictionaryCopy(DataDefaut, DataRD, GetItemList(EListType._AllRD));
                    break;
            }


            string szkey = Common.GetDicKey(nCom);
            // Casting the short to UInt16 turns negative values into their 16-bit form; for
            // example, -1 becomes 65535, which fits the 0 to 65535 limits below.
            UInt16 nData = (UInt16)DataRD[szkey];

            settingInfor.Tag1 = nCom;
            settingInfor.CurrentValue = nData;
            settingInfor.HexTypeFlg = true;
            settingInfor.HighLimit = 65535;
            settingInfor.LowLimit = 0;
           
            frmSet = new TenKeyLibrary.Tenkey(this,settingInfor);
            // The handler is attached only for the life of this dialog and removed before Dispose.
            frmSet.SettingChanged += dlgParam;

            DialogResult ret = frmSet.ShowDialog();
            frmSet.SettingChanged -= dlgParam;
            frmSet.Dispose();
            // Cancel puts back the DataRD snapshot. On OK, DataRD keeps the copied source plus any
            // changes the handler made.
            if (ret == DialogResult.Cancel)
            {
                DictionaryCopy(DataTemporary, DataRD, GetItemList(EListType._AllRD));
                return;
            }
            SubDispUpdateReq = true;
            frmSet = null;
        }

        // テンキー入力の設定値反映
        private void tenkey_SettingChanged(object sender, TenKeyLibrary.TenKey.SettingChangeEventArgs e)
        {
            try
            {
                if (e.ResultOk)
                {
                    // Works only on a confirmed entry whose value differs from the current one;
                    // other events change nothing.
                    ushort nNewValue = (ushort)e.dataInfor.NewValue;
                    ushort nCom = (ushort)e.dataInfor.Tag1;
                    int nEqNo = OCK.ConnectNo;

                    if ((uint)e.dataInfor.CurrentValue != nNewValue)
                    {
                        string szValue = API.Right("0000" + API.ToHex(nNewValue, 4), 4);

                        // When online with device data, the value is written to the device as four
                        // hex digits and no dictionary is touched here.
                        if (RDFStat == ERDFs._LULFile && OnlineStat == OnlineStatus._Online)
                        {
                            // オンライン時は計器へ書込み
                            Sendcomm.OneItemWrite(nEqNo, nCom, 0, 0, szValue, true);
                        }
                        else
                        {
                            // On the first offline edit, the whole current source is copied into
                            // DataScreenSetting and RDFStat switches to _ScreenSettingValue. Later
                            // edits then accumulate there without copying again.
                            if (RDFStat != ERDFs._ScreenSettingValue)
                            {
                                string szkey = "";
                                List<ComRWInf> lstItems = GetItemList(EListType._AllRD);

                                foreach (ComRWInf item in lstItems)
                                {
                                    szkey = Common.GetDicKey(item.nCom);

                                    switch (RDFStat)
                                    {
                                        case ERDFs._CopyData:
                                            DataScreenSetting[szkey] = DataCopy[szkey];
                                            break;
                                        case ERDFs._ReadFile:
                                            DataScreenSetting[szkey] = DataRead[szkey];
                                            break;
                                        case ERDFs._NoneFile:
                                            DataScreenSetting[szkey] = DataDefaut[szkey];
                                            break;
                                        case ERDFs._LULFile:
                                            DataScreenSetting[szkey] = DataRD[szkey];
                                            break;
                                    }
                                }
                                RDFStat = ERDFs._ScreenSettingValue;
                            }

                            string szItemKey = Common.GetDicKey(nCom);
                            // The ushort is stored as short, so 65535 becomes -1. DataTemporary is
                            // written as well, so the restore two lines below keeps the new value.
                            DataScreenSetting[szItemKey] = (short)nNewValue;
                            DataRD[szItemKey] = (short)nNewValue;
                            DataTemporary[szItemKey] = (short)nNewValue;

                            // Applies dependent corrections through GetDataOffline, which also
                            // writes DataTemporary. DataRD is then rebuilt from DataTemporary so
                            // it holds the edit and its corrections.
                            GetDataOffline(GetEListType(nCom), 0, nCom);
                            DictionaryCopy(DataTemporary, DataRD, GetItemList(EListType._AllRD));
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }




        public void SettingProc(int nEqNo, int RowNo, int ColNo, Control owner)
        {

            string szItemKey = string.Empty;
            UInt16 nCom;
            // The item number comes from SelectedNodeNo and the row, not from nEqNo. Switching
            // nodes therefore changes which item a given row edits.
            nCom = (ushort)GetComNoFromDatagridviewcell(SelectedNodeNo, RowNo, ColNo);

            UInt16 CHNo = 0;
            szItemKey = Common.GetDicKey(nCom);

            RANGE Range;
            Range = new RANGE();

            Range.Lower = Com_Min[nCom];
            Range.Upper = Com_Max[nCom];

            #region 設定画面表示
            // 数値設定
            // setting value
            formSettingDisp setting;
            setting = new formSettingDisp(this);
            // Items 13 and 14 are edited in time mode; all others use value mode.
            if (nCom == 13 || nCom == 14)
            {
                // 時刻表示
                // Xu ly hien thi thoi gian
                setting.DispMode = formSettingDisp.EDispMode.TIME;
            }
            else
            {
                setting.DispMode = formSettingDisp.EDispMode.VALUE;
            }
            setting.EqNo = nEqNo;
            setting.nCom = nCom;
            setting.CHNo = CHNo;
            setting.hundredsDigit= 0;

            // Same pattern as SettingProcAddressValue: snapshot DataRD, load the chosen source
            // into DataRD, and restore the snapshot on cancel.
            DictionaryCopy(DataRD, DataTemporary, GetItemList(EListType._AllRD));
            // For onlineFile


            switch (RDFStat)
            {
                case ERDFs._CopyData:
                    //編集データをコピー
                    DictionaryCopy(DataCopy, DataRD, GetItemList(EListType._AllRD));
                    break;
                case ERDFs._ReadFile:
                    //For read File
                    DictionaryCopy(DataRead, DataRD, GetItemList(EListType._AllRD));
                    break;
                case ERDFs._ScreenSettingValue:
                    //Screen Setting in memory
                    DictionaryCopy(DataScreenSetting, DataRD, GetItemList(EListType._AllRD));
                    break;

                case ERDFs._NoneFile:
                    //For new File
                    DictionaryCopy(DataDefaut, DataRD, GetItemList(EListType._AllRD));
                    break;
            }

            // The dialog starts from DataRD after the source copy, so it shows the value of the
            // current source rather than the last device reading.
            setting.CurrentValue = DataRD[szItemKey];
            DialogResult rt = setting.ShowDialog(owner);
            setting.Dispose();

            if (rt == DialogResult.Cancel)
            {
                DictionaryCopy(DataTemporary, DataRD, GetItemList(EListType._AllRD));
                return;
            }
            SubDispUpdateReq = true;
            #endregion
        }

        /// <summary>DataGridViewから渡されるCOM項目の指定から、12/16進表示テキスト切り替え用の表示文字を作成する</summary>
        /// <param name="nCom">COM項目</param>
        public string GetResourceSelectTextFromComNo(UInt16 nCom)
        {
            // Returns a resource-name prefix for items that have a choice list and an empty string
            // for all others. Ranges 17 to 32, 49 to 64 and 97 to 112 each share one prefix.
            string resourceStr = "";

            switch (nCom)
            {
                default:
                    resourceStr = "";
                    break;
                case 6:
                    resourceStr = "Select_Main_Protocol_";
                    break;
                case 7:
                    resourceStr = "Select_Main_Speed_";
                    break;
                case 8:
                    resourceStr = "Select_Main_Parity_";
                    break;
                case 9:
                    resourceStr = "Select_Main_Stop_";
                    break;
                case 11:
                    resourceStr = "Select_Main_Mode_";
                    break;
                case 12:
                    resourceStr = "Select_Main_AutoStart_";
                    break;
                case 15:
                    resourceStr = "Select_Main_Period_";
                    break;
                case 16:
                    resourceStr = "Select_Main_DIPriority_";
                    break;
                case 17:
                case 18:
                case 19:
                case 20:
                case 21:
                case 22:
                case 23:
                case 24:
                case 25:
                case 26:
                case 27:
                case 28:
                case 29:
                case 30:
                case 31:
                case 32:
                    resourceStr = "Select_Main_KmkYesNo_";
                    break;

                case 49:
                case 50:
                case 51:
                case 52:
                case 53:
                case 54:
                case 55:
                case 56:
                case 57:
                case 58:
                case 59:
                case 60:
                case 61:
                case 62:
                case 63:
                case 64:
                    resourceStr = "Select_Main_Command_";
                    break;
                case 97:
                case 98:
                case 99:
                case 100:
                case 101:
                case 102:
                case 103:
                case 104:
                case 105:
                case 106:
                case 107:
                case 108:
                case 109:
                case 110:
                case 111:
                case 112:
                    resourceStr = "Select_Main_TenPosition_";
                    break;
            }
            return resourceStr;
        }

        //DataGridViewからcom番号を取る
        public int GetComNoFromDatagridviewcell(int NodeNo, int RowNo, int ColNo)
        { 
            int ComNo = 0;
            UInt16 nRowOffset = 0;
            // Node 9 maps row 2 to item 129 and other rows to 160 plus the row, so rows 0 and 1
            // give 160 and 161.
            if (NodeNo == 9)
            {
                if (RowNo == 2)
                {
                    ComNo = 129;
                }
                else
                {
                    ComNo = 160 + RowNo;
                }
            }
            else if (NodeNo == 0)
            {
                // Node 0 maps row 5 to item 120 and rows 0 to 4 to items 1 to 5.
                if (RowNo == 5)
                {
                    ComNo = 120;
                }
                else
                {
                    ComNo = 1 + nRowOffset + RowNo;
                }
            }
            else
            {
                if (NodeNo>= 1)
                {
                    for (short i = 0; i < NodeNo; i++)
                    {
                        nRowOffset+= GroupNodekmkNo[i];
                    }
                }
                // The result is the sum of the counts of all earlier nodes plus the row. For
                // example, if the first two counts were 6 and 1, node 2 row 3 would give item 10.
                // A node of 10 or more reads past GroupNodekmkNo and throws.
                ComNo = 1 + (nRowOffset-1) + RowNo;
            }
            return ComNo;
        }


        public void GetDataOffline(EListType type, int nCHNo, ushort sznCom = 0)
        {
            List<ComRWInf> lstItems = new List<ComRWInf>();
            lstItems.Clear();

            ComRWInf tmpItem;

            switch (type)
            {
                #region ComProtocol
                case EListType._ComProtocolRD:

                    // With item 6 at 0, any item among 33 to 48 at 16 or above is cut to 15; for
                    // example, 20 becomes 15. Items 49 to 64 and 81 to 96 go back to their initial
                    // values.
                    if (DataRD[Common.GetDicKey(6)] == 0)
                    {
                        for (Int16 i = 0; i < 16; i++)
                        {
                            if (DataRD[Common.GetDicKey((ushort)(33 + i))] >= 16)
                            {
                                DataScreenSetting[Common.GetDicKey((ushort)(33 + i))] = 15;
                            }

                            DataScreenSetting[Common.GetDicKey((ushort)(49 + i))] = Com_Skc[49 + i];
                            DataScreenSetting[Common.GetDicKey((ushort)(81 + i))] = Com_Skc[81 + i];
                        }

                    }
                    else
                    {
                        // With item 6 non-zero, any item among 33 to 48 equal to 0 becomes 1, and
                        // items 49 to 64 are set to 0.
                        for (Int16 i = 0; i < 16; i++)
                        {
                            if (DataRD[Common.GetDicKey((ushort)(33 + i))] == 0)
                            {
                                DataScreenSetting[Common.GetDicKey((ushort)(33 + i))] = 1;
                            }

                            DataScreenSetting[Common.GetDicKey((ushort)(49 + i))] = 0;
                        }

                    }
                    // Copies all 48 items of these ranges from DataScreenSetting into DataRD and
                    // DataTemporary, uncorrected ones included. DataScreenSetting must therefore
                    // already hold the current values, as tenkey_SettingChanged ensures.
                    for (Int16 i = 0; i < 16; i++)
                    {
                        CopyFromDataScreenSettingToDataRD(Common.GetDicKey((ushort)(33 + i)));
                        CopyFromDataScreenSettingToDataRD(Common.GetDicKey((ushort)(49 + i)));
                        CopyFromDataScreenSettingToDataRD(Common.GetDicKey((ushort)(81 + i)));

                    }


                    UInt16[] ItemListArr = new UInt16[]
                  {             //prevent changing CH
                        33, 34, 35, 36, 37, 38, 39, 40, 41, 42, 43,44, 45,46, 47, 48, 49, 50, 51, 52,
                        53,54,55,56,57,58,59,60,61,62,63,64 , 81, 82, 83, 84, 85, 86, 87, 88, 89, 90,
                         91,92,93,94,95,96 //点灯動作項目追加
                  };

                    tmpItem.TimeOut = 300;

                    for (int i = 0; i < ItemListArr.Length; i++)
                    {
                        tmpItem.nCom = ItemListArr[i];
                        tmpItem.hundredsDigit = 0;
                        tmpItem.DataNo = 0;
                        lstItems.Add(tmpItem);
                    }

                    break;
                #endregion

                #region Command Type
                case EListType._CommandType:

                    //ComProtocol = Log
                    if (DataRD[Common.GetDicKey(6)] == 0)
                    {
                        //ComProtocol = Log, DO IS CHANGED

                        if (sznCom >= 49 && sznCom <= 64 && DataRD[Common.GetDicKey(sznCom)] == 0)
                        {
                            short tmpNum = 0;
                            tmpNum = (short)(sznCom - 49);
                            //log項目 = DO??はNO,無変換
                            DataScreenSetting[Common.GetDicKey((ushort)(81 + tmpNum))] = Com_Skc[81 + tmpNum];
                            CopyFromDataScreenSettingToDataRD(Common.GetDicKey((ushort)(81 + tmpNum)));

                            //データを送信
                            tmpItem.hundredsDigit = 0;
                            tmpItem.DataNo = 0;
                            tmpItem.TimeOut = 300;
                            tmpItem.nCom = (ushort)(81 + tmpNum);
                            lstItems.Add(tmpItem);
                        }
                    }

                    break;
                #endregion

                #region Year Set
                case EListType._YearSet:
                    // When the year does not divide by 4, the month is 2 and the day is 28 or
                    // more, the day is set to 28. A day of exactly 28 is rewritten unchanged.
                    if (!(DataRD[Common.GetDicKey(1)] % 4 == 0) && DataRD[Common.GetDicKey(2)] == 2 && DataRD[Common.GetDicKey(3)] >= 28)
                    {
                        DataScreenSetting[Common.GetDicKey(3)] = 28;
                        CopyFromDataScreenSettingToDataRD(Common.GetDicKey(3));

                        tmpItem.hundredsDigit = 0;
                        tmpItem.DataNo = 0;
                        tmpItem.TimeOut = 300;
                        tmpItem.nCom = 3;
                        lstItems.Add(tmpItem);
                    }

                    break;
                #endregion

                #region Log Mode
                case EListType._LogMode:
                    // When item 11 equals 2, item 15 is forced to 0.
                    if (DataRD[Common.GetDicKey(11)] == 2 && DataRD[Common.GetDicKey(15)] != 0)
                    {
                        DataScreenSetting[Common.GetDicKey(15)] = 0;
                        CopyFromDataScreenSettingToDataRD(Common.GetDicKey(15));

                        tmpItem.hundredsDigit = 0;
                        tmpItem.DataNo = 0;
                        tmpItem.TimeOut = 300;
                        tmpItem.nCom = 3;
                        lstItems.Add(tmpItem);
                    }
                    break;

                #endregion

                #region 月set
                case EListType._MonthSet:

                    // Months 3, 5 and 10 pass unchanged. Months 4, 6, 9 and 11 cap the day at 30,
                    // and month 2 caps it at 28 or 29 by the divide-by-4 rule. Months not listed
                    // leave the day unchanged.
                    switch (DataRD[Common.GetDicKey(2)])
                    {
                        case 3:
                        case 5:
                        case 10:
                            break;
                        case 4:
                        case 6:
                        case 9:
                        case 11:
                            if (DataRD[Common.GetDicKey(3)] > 30)
                            {
                                DataScreenSetting[Common.GetDicKey(3)] = 30;
                                CopyFromDataScreenSettingToDataRD(Common.GetDicKey(3));

                                tmpItem.hundredsDigit = 0;
                                tmpItem.DataNo = 0;
                                tmpItem.TimeOut = 300;
                                tmpItem.nCom = 3;
                                lstItems.Add(tmpItem);
                            }
                            break;
                        case 2:
                            if (DataRD[Common.GetDicKey(1)] % 4 != 0)
                            {
                                if (DataRD[Common.GetDicKey(3)] > 28)
                                {
                                    DataScreenSetting[Common.GetDicKey(3)] = 28;
                                    CopyFromDataScreenSettingToDataRD(Common.GetDicKey(3));

                                    tmpItem.hundredsDigit = 0;
                                    tmpItem.DataNo = 0;
                                    tmpItem.TimeOut = 300;
                                    tmpItem.nCom = 3;
                                    lstItems.Add(tmpItem);
                                }
                            }
                            else
                            {
                                if (DataRD[Common.GetDicKey(3)] > 29)
                                {
                                    DataScreenSetting[Common.GetDicKey(3)] = 29;
                                    CopyFromDataScreenSettingToDataRD(Common.GetDicKey(3));

                                    tmpItem.hundredsDigit = 0;
                                    tmpItem.DataNo = 0;
                                    tmpItem.TimeOut = 300;
                                    tmpItem.nCom = 3;
                                    lstItems.Add(tmpItem);
                                }
                            }
                            break;
                    }

                    break;
                #endregion
 
                #region Start Time Set
                case EListType._StartTimeSet:
                    // When item 13 exceeds item 14 in DataRD, item 14 takes item 13's
                    // DataScreenSetting value. The two match when the edit came through
                    // tenkey_SettingChanged, which writes both.
                    if (DataRD[Common.GetDicKey(13)] > DataRD[Common.GetDicKey(14)])
                    {
                        DataScreenSetting[Common.GetDicKey(14)] = DataScreenSetting[Common.GetDicKey(13)];
                        CopyFromDataScreenSettingToDataRD(Common.GetDicKey(14));

                        tmpItem.hundredsDigit = 0;
                        tmpItem.DataNo = 0;
                        tmpItem.TimeOut = 300;
                        tmpItem.nCom = 3;
                        lstItems.Add(tmpItem);
                    }

                    break;
                #endregion
                default:
                    break;
            }
        }




        private void CopyFromDataScreenSettingToDataRD(string _szkey)
        {
            // DataTemporary is written too, so the DataTemporary-to-DataRD copy that follows
            // GetDataOffline keeps the correction.
            DataRD[_szkey] = DataScreenSetting[_szkey];
            DataTemporary[_szkey] = DataScreenSetting[_szkey];
        }
        #endregion

        #region

        public bool CheckReadWriteEnable(int nEqNo, bool bDownloadFlg = true, bool DataClearFlg = false)
        {
            //Mon1_StateFlag = 操作状態と領域
            UpdateStateFlag(nEqNo);

            // B15 is tested only for downloads. The message depends on DataClearFlg, the port is
            // closed if this class holds it open, and a beep follows the message.
            if (bDownloadFlg && Mon1_StateFlag.BitONCheck(BIT.B15))
            {
                if (DataClearFlg == true)
                {
                    MessageBox.Show(Resources.msg178, Resources.msg000, MessageBoxButtons.OK);
                    //通信処理中にスレがロックする
                    if (LULCom != null && ComPortOpen == true)
                    {
                        //ポートクローズ    
                        LULCom.PortClose();
                        ComPortOpen = false;
                    }

                }
                else
                {
                    MessageBox.Show(Resources.msg177, Resources.msg000, MessageBoxButtons.OK);
                    //通信処理中にスレがロックする
                    if (LULCom != null && ComPortOpen == true)
                    {
                        //ポートクローズ    
                        LULCom.PortClose();
                        ComPortOpen = false;
                    }

                }
                System.Media.SystemSounds.Beep.Play();
                return true;
            }

            // 制御中状判断
            if (Mon1_StateFlag.BitONCheck(BIT.B0))
            {   //  制御中    
                if (bDownloadFlg)
                {
                    if (DataClearFlg == true)
                    {
                        MessageBox.Show(Resources.msg179, Resources.msg000, MessageBoxButtons.OK);
                    }
                    else
                    {
                        MessageBox.Show(Resources.msg037, Resources.msg000, MessageBoxButtons.OK);
                    }
                }
                else
                {
                    MessageBox.Show(Resources.msg0371, Resources.msg000, MessageBoxButtons.OK);
                }
                System.Media.SystemSounds.Beep.Play();
                return true;
            }

            return false;
        }
        #endregion


        #region Copy between dictionarys

        public void DictionaryCopy(Dictionary<string, Int16> DictionarySource, Dictionary<string, Int16> DictionaryTarget, List<ComRWInf> lstItems)
        {
            string szkey = "";
            UInt16 ncom;

            // Copies only the listed items; for example, the _AllRD list copies all 117 keys. A
            // key missing from the source throws KeyNotFoundException, while a key missing from
            // the target is added by the indexer.
            foreach (ComRWInf item in lstItems.ToList())
            {
                ncom = item.nCom;

                szkey = Common.GetDicKey(ncom);
                DictionaryTarget[szkey] = DictionarySource[szkey];
            }

        }

        #endregion

        /// <summary>ログ保存項目数量の確認</summary>
        internal Int16 CheckLogItemCount()
        {
            Int16 ret = 0;

            try
            {
                UInt16 nCom;
                string szkeyYesNo;
                UInt16 nComLogDataNo;
                string szkeyLogDataNo;
                Int16 TmpCount = 0;

                // Adds the value of item 81+i for each i whose item 17+i is exactly 1; for
                // example, item 17 = 1 with item 81 = 3 and item 20 = 1 with item 84 = 2 gives 5.
                // Any other flag value counts as off.
                for (Int16 i = 0; i < 16; i++)
                {
                    //チェックするnCom決める
                    nCom = (UInt16)(17 + i);
                    // 項目とチェックするnComキー作り
                    szkeyYesNo = Common.GetDicKey(nCom);

                    //データ読んで
                    if (DataRD[szkeyYesNo] == 1)
                    {
                        nComLogDataNo = (UInt16)(81 + i);
                        szkeyLogDataNo = Common.GetDicKey(nComLogDataNo);
                        // The Int16 cast wraps instead of throwing if the total passes 32767.
                        TmpCount = (Int16)(TmpCount + DataRD[szkeyLogDataNo]);
                    }
                }
                ret = TmpCount;
                return ret;

            }
            catch (Exception)
            {
                // A missing key lands here and returns 0, because ret is assigned only after the
                // loop completes.
                return ret;

            }



        }


        internal Int16 CheckLogItemCount_ExceptSettingItem(UInt16 SettingnCom)
        {
            Int16 ret = 0;


            try
            {
                UInt16 nCom;
                string szkeyYesNo;
                UInt16 nComLogDataNo;
                string szkeyLogDataNo;
                Int16 TmpCount = 0;


                for (Int16 i = 0; i < 16; i++)
                {
                    //チェックするnCom決める
                    nCom = (UInt16)(17 + i);
                    // 項目とチェックするnComキー作り
                    szkeyYesNo = Common.GetDicKey(nCom);

                    //データ読んで
                    if (DataRD[szkeyYesNo] == 1)
                    {
                        nComLogDataNo = (UInt16)(81 + i);

                        // Leaves SettingnCom out of the sum, which gives the total of the other
                        // log items; for example, totals of 3 and 2 with SettingnCom 84 give 3.
                        if (nComLogDataNo != SettingnCom)
                        {
                            szkeyLogDataNo = Common.GetDicKey(nComLogDataNo);
                            TmpCount = (Int16)(TmpCount + DataRD[szkeyLogDataNo]);
                        }
                    }
                }
                ret = TmpCount;

                return ret;
            }
            catch (Exception)
            {
                return ret;
            }


        }


        /// <summary>ファイル保存処理</summary>
        /// <param name="szFileName"></param>
        public void DatFileSaveProc(string szFileName)
        {
            try
            {
                List<string> lstText = new List<string>();
                StringBuilder sb = new StringBuilder();
                UInt16 nCom;
                string szCom;
                System.Resources.ResourceManager rm = Resources.ResourceManager;
                string resource = "Com_";

                sb.Clear();
                // The first line is MonitorVer. A null version appends nothing and writes an empty
                // first line.
                sb.Append(MonitorVer);
                lstText.Add(sb.ToString());

                sb.Clear();

                foreach (ComRWInf item in GetItemList(EListType._OnlineRD).ToList())
                {
                    nCom = item.nCom;
                    // The display name comes from resource "Com_" plus the four-digit item number,
                    // such as Com_0007. A missing resource gives null, which formats as an empty
                    // name field.
                    szCom = rm.GetString(resource + nCom.ToString("0000"));

                    string szkey = Common.GetDicKey(nCom);
                    sb.Clear();

                    // Values come from the dictionary chosen by RDFStat. Items 65 to 80 are
                    // written as four hex digits and the rest as signed decimal; for example, -1
                    // is "FFFF" at item 70 and "-1" elsewhere. A state without a case writes an
                    // empty line.
                    switch (RDFStat)
                    {
                        case ERDFs._CopyData:

                            if (nCom >= 65 && nCom <= 80)
                            {
                                string szValue = API.Right("0000" + API.ToHex((uint)DataCopy[szkey], 4), 4);
                                sb.Append(string.Format("{0},{1},{2}", szkey, szCom, szValue));
                            }
                            else
                            {
                                sb.Append(string.Format("{0},{1},{2}", szkey, szCom, DataCopy[szkey]));
                            }
                            break;
                             
                        case ERDFs._ReadFile:
                            if (nCom >= 65 && nCom <= 80)
                            {
                                string szValue = API.Right("0000" + API.ToHex((uint)DataRead[szkey], 4), 4);
                                sb.Append(string.Format("{0},{1},{2}", szkey, szCom, szValue));
                            }
                            else
                            {
                                sb.Append(string.Format("{0},{1},{2}", szkey, szCom, DataRead[szkey]));
                            }
                            break;
                        case ERDFs._NoneFile:
                            if (nCom >= 65 && nCom <= 80)
                            {
                                string szValue = API.Right("0000" + API.ToHex((uint)DataDefaut[szkey], 4), 4);
                                sb.Append(string.Format("{0},{1},{2}", szkey, szCom, szValue));
                            }
                            else
                            {
                                sb.Append(string.Format("{0},{1},{2}", szkey, szCom, DataDefaut[szkey]));
                            }
                            break;
                        case ERDFs._LULFile:
                            if (nCom >= 65 && nCom <= 80)
                            {
                                string szValue = API.Right("0000" + API.ToHex((uint)DataRD[szkey], 4), 4);
                                sb.Append(string.Format("{0},{1},{2}", szkey, szCom, szValue));
                            }
                            else
                            {
                                sb.Append(string.Format("{0},{1},{2}", szkey, szCom, DataRD[szkey]));
                            }
                            break;
                        case ERDFs._ScreenSettingValue:
                            if (nCom >= 65 && nCom <= 80)
                            {
                                string szValue = API.Right("0000" + API.ToHex((uint)DataScreenSetting[szkey], 4), 4);
                                sb.Append(string.Format("{0},{1},{2}", szkey, szCom, szValue));
                            }
                            else
                            {
                                sb.Append(string.Format("{0},{1},{2}", szkey, szCom, DataScreenSetting[szkey]));
                            }
                            break;
                    }

                    lstText.Add(sb.ToString());
                }

                // Writes UTF-8 with a byte order mark, one line per item in the online-read order.
                System.IO.File.WriteAllLines(szFileName, lstText.ToArray(), System.Text.Encoding.UTF8);
                // Marks the file read-only, so saving again under the same name throws
                // UnauthorizedAccessException and the catch shows msg055.
                System.IO.File.SetAttributes(szFileName, System.IO.FileAttributes.ReadOnly);
            }
            catch (Exception)
            {
                MessageBox.Show(Resources.msg055, Resources.msg000, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>ファイル読込処理</summary>
        /// <remarks>Reads a file that DatFileSaveProc wrote into DataRead and shows it.</remarks>
        public void DatFileLoadProc(string szFileName)
        {
            try
            {
                // Reads with UTF-8, so the byte order mark written by DatFileSaveProc is consumed.
                string[] lines = System.IO.File.ReadAllLines(szFileName, System.Text.Encoding.UTF8);
                // The first line holds the version; each other line is key,name,value.
                for (int i = 1; i < lines.Length; i++)
                {
                    string[] items = lines[i].Split(',');
                    // DatFileSaveProc writes the Common.GetDicKey text in this field, so this
                    // parse requires that text to be a plain decimal number. A blank or malformed
                    // line throws, and the load stops with msg056.
                    UInt16 nCom = UInt16.Parse(items[0]);
                    // Takes the last field as the value, so a display name that contains commas
                    // does not shift it.
                    string szValue = items[items.Length - 1];
                    // Items 65 to 80 are read back as hex to match how DatFileSaveProc wrote them;
                    // the rest are signed decimal.
                    if (nCom >= 65 && nCom <= 80)
                    {
                        DataRead[Common.GetDicKey(nCom)] = (short)API.ConvHexToInt(szValue);
                    }
                    else
                    {
                        DataRead[Common.GetDicKey(nCom)] = Int16.Parse(szValue);
                    }
                }
                // Items absent from the file keep their previous DataRead values before the copy
                // into DataRD. Switching to _ReadFile then makes DataRead the source for later
                // edits and saves.
                DictionaryCopy(DataRead, DataRD, GetItemList(EListType._AllRD));
                RDFStat = ERDFs._ReadFile;
                SubDispUpdateReq = true;
            }
            catch (Exception)
            {
                MessageBox.Show(Resources.msg056, Resources.msg000, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
