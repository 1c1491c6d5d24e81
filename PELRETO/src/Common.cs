/*
 * Holds the constants the rest of PELRETO shares, a few static helpers, and UintStateMgr, a small
 * bit-flag holder. The constants cover device and log limits, serial control codes, protocol and
 * log-mode text, per-user folder names, group numbers, and the Com_ table of communication numbers
 * 0 to 170. XMLRead and XMLWrite keep data as XML in one per-user application-data folder and
 * create that folder when it is missing. GetDicKey turns a Com_ number into the four-digit text
 * that the writer threads use as the key into the task's data tables, so those tables must be
 * keyed in the same format.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Reflection;

namespace PELRETO
{
    /// <summary>
    /// その他共通
    /// </summary>
    public class Common
    {
        /*****************************************************************************************/
        /*  定数                                                                                  */
        /*****************************************************************************************/

        // 接続機器仕様
        public const Int16 MaxEqCount = 96;                  // 接続機器数

        // グローバルデータ最大数
        public const Int16 MaxKikiCount = 16;           // ロガー初期化ダイアログのデバイス数
        /// <summary>
        /// Host and monitor log modes share this limit of 16 items, the same value as MaxKikiCount
        /// and MaxSetLogItem.
        /// </summary>
        public const Int16 MaxLogkmkNo_HostMonitorMode = 16;  // ホスト・モニターモードの時のログ項目数

        public const Int16 MaxCHCount = 4;              // 全モードの局番・ＣＨ最大数
        public const Int16 MaxSetLogItem = 16;              // 全モードのデータ設定項目最大数
        /// <summary>
        /// Equals the size of the Com_ table below: Com_0000 to Com_0170 is 171 entries, so the
        /// largest valid communication number is MaxAdrCount - 1.
        /// </summary>
        public const Int16 MaxAdrCount = 171;             // 全モードの通信番号アドレスの最大数

        /// <summary>
        /// Holds the same 65500 as MaxLogDataCount_TimeRow but is typed Int64, whereas that one is
        /// UInt32; use the constant whose type matches the counter being compared to avoid signed
        /// and unsigned mixing.
        /// </summary>
        public const Int64 MaxLogDataCount = 65500;        // 呼び出し可能な最大ログデータ行数
        public const UInt32 MaxLogDataCount_TimeRow = 65500;        // 時刻データ付きのログデータ最大数
        /// <summary>
        /// 262000 is exactly four times MaxLogDataCount (4 × 65500).
        /// </summary>
        public const Int64 MaxLogDataCommandCount_1Cycle = 262000; // 1周期の最大ログコマンド回数

        public const Int32 LogDataRowDefaultNo = 30;           //液晶にロググラフを表示する時に表示する行数のデフォ値

        public const Int16 MaxKmkCount_KakuKmkDownload = 360;

        public const UInt16 NodeNoMax = 10;              // ノードフォルダ数
        public const UInt16 MainFolderNoMax = 3;               // メインフォルダ数

        public const UInt16 MaxPortNo = 256;               // 通信ポートを表示できる最大数

        // パラメータ定義******************
        public const UInt16 STX = 0x02;                     // ｽﾀｰﾄｺｰﾄﾞ
        /// <summary>
        /// ACK, NAK and ESC, like STX above, carry the standard ASCII control-character values.
        /// </summary>
        public const UInt16 ACK = 0x06;                     // 正常応答
        public const UInt16 NAK = 0x15;                     // 異常応答
        public const UInt16 ESC = 0x1B;                     // ｴｽｹｰﾌﾟ

        /// <summary>
        /// A bare file name with no folder, so the code that uses it decides which folder it is
        /// looked up in.
        /// </summary>
        public const string DataFile = "DadrLUL.dat";   // データベースファイル名
        /// <summary>
        /// These protocol names are plain text, so a text comparison against them matches only with
        /// the exact case and spacing, such as one space in "MODBUS RTU".
        /// </summary>
        public const string ModbusAscii = "MODBUS ASCII"; // プロトコルMODBUS ASCII
        public const string ModbusRTU = "MODBUS RTU";   // プロトコルMODBUS RTU
        public const string TalvilioProtocol = "TALVILIO";   // 独自プロトコル

        public const string LogMode_Host = "host mode";      //ログモード：ホストモード
        public const string LogMode_Monitor = "monitor mode";   //ログモード：モニターモード
        public const string LogMode_Analyze = "analyze mode";   //ログモード：アナライズモード

        /// <summary>
        /// The log-auto setting is held as the text "yes" or "no" rather than as a bool.
        /// </summary>
        public const string LogAuto_Yes = "yes";          //ログオート:あり
        public const string LogAuto_No = "no";           //ログオート:なし

        public const string LogCycleTimeUnit_Sec = "s";            //ログ周期時間単位：秒
        public const string LogCycleTimeUnit_Min = "min";          //ログ周期時間単位：分

        public const string StartTimeText = "start time";   //開始時刻

        /// <summary>
        /// Together with PELRETO_Vxx_FOLDER, this forms the two-level subfolder under the user's
        /// application-data folder that XMLRead and XMLWrite use; SETDATA_FOLDER is not part of
        /// that path.
        /// </summary>
        public const string SHINKOLORBEVIO_FOLDER = "TALVILIO LORBEVIO";            //スタートアップフォルダ
        public const string PELRETO_Vxx_FOLDER = "TELRELOR-LUL101J_V101";            //スタートアップフォルダ
        public const string SETDATA_FOLDER = "Setdata";            //スタートアップフォルダ

        // ERR発生ログ
        private const string G_ERRLOGFILE = @"\error.log";
        /// <summary>
        /// G_ERRLOGFILE above begins with a backslash. Appended to a folder path by plain
        /// concatenation it names a file inside that folder, whereas Path.Combine would treat it as
        /// rooted and drop the folder.
        /// </summary>
        private const int G_MAX_ERRORLOG_SIZE = 1048576;         // 最大1MB



        /*****************************************************************************************/
        /*  国際化                                                                               */
        /*****************************************************************************************/

        // 機器共通
        public const UInt16 LogTimeGrpkmkNo = 6;               // ロググループ番号

        public const UInt16 ComParaGrpkmkNo = 5;               // 通信パラメータのグループ番号
        /// <summary>
        /// LogFuncGrpkmkNo shares the value 6 with LogTimeGrpkmkNo, and the six names that follow
        /// it all share 16, so the number alone does not tell these groups apart.
        /// </summary>
        public const UInt16 LogFuncGrpkmkNo = 6;               // 通信パラメータのグループ番号
        public const UInt16 LogItemYesNoGrpkmkNo = 16;              // ロググループ番号
        public const UInt16 LogKikiNoGrpkmkNo = 16;              // ロググループ番号
        public const UInt16 CommandTypeGrpkmkNo = 16;              // ロググループ番号
        public const UInt16 AddressGrpkmkNo = 16;              // ロググループ番号
        public const UInt16 DataNoGrpkmkNo = 16;              // ロググループ番号
        public const UInt16 TenPositionGrpkmkNo = 16;              // ロググループ番号

        public const UInt16 ProductAboupGrpkmkNo = 3;

        /*****************************************************************************************/
        /*  履歴                                                                                 */
        /*****************************************************************************************/

        // 機器共通
        public const UInt64 SetValueMax = 0xffffffff;       // 設定値最大

        public const string Err1Text = "W_E4";

        /*****************************************************************************************/
        /*  IPC初期化　コマンドインデックス　チャンネル・ＬＵＬ                                  */
        /*****************************************************************************************/

        // チャンネルＭＩＸ変換表
        public const UInt16 Com_0000 = 0;		/* 変数１ */
        /// <summary>
        /// Each Com_ constant equals the number in its name, so Com_0017 is 17 and
        /// GetDicKey(Com_0017) yields "0017"; the table runs without gaps from Com_0000.
        /// </summary>
        public const UInt16 Com_0001 = 1;		/* 変数２ */
        public const UInt16 Com_0002 = 2;		/* 変数３ */
        public const UInt16 Com_0003 = 3;		/* 変数４ */
        public const UInt16 Com_0004 = 4;		/* 変数５ */
        public const UInt16 Com_0005 = 5;		/* 変数６ */
        public const UInt16 Com_0006 = 6;		/* 変数７ */
        public const UInt16 Com_0007 = 7;		/* 変数８ */
        public const UInt16 Com_0008 = 8;		/* 変数９ */
        public const UInt16 Com_0009 = 9;		/* 変数１０ */
        public const UInt16 Com_0010 = 10;		/* 変数１１ */
        public const UInt16 Com_0011 = 11;		/* 変数１２ */
        public const UInt16 Com_0012 = 12;		/* 変数１３ */
        public const UInt16 Com_0013 = 13;		/* 変数１４ */
        public const UInt16 Com_0014 = 14;		/* 変数１５ */
        public const UInt16 Com_0015 = 15;		/* 変数１６ */
        public const UInt16 Com_0016 = 16;		/* 変数１７ */
        /// <summary>
        /// Com_0017 to Com_0032 (16 numbers) is the first range ThreadWrite singles out: a write
        /// here that fails with _OutRange is recorded with memo index 2.
        /// </summary>
        public const UInt16 Com_0017 = 17;		/* 変数１８ */
        public const UInt16 Com_0018 = 18;		/* 変数１９ */
        public const UInt16 Com_0019 = 19;		/* 変数２０ */
        public const UInt16 Com_0020 = 20;		/* 変数２１ */
        public const UInt16 Com_0021 = 21;		/* 変数２２ */
        public const UInt16 Com_0022 = 22;		/* 変数２３ */
        public const UInt16 Com_0023 = 23;		/* 変数２４ */
        public const UInt16 Com_0024 = 24;		/* 変数２５ */
        public const UInt16 Com_0025 = 25;		/* 変数２６ */
        public const UInt16 Com_0026 = 26;		/* 変数２７ */
        public const UInt16 Com_0027 = 27;		/* 変数２８ */
        public const UInt16 Com_0028 = 28;		/* 変数２９ */
        public const UInt16 Com_0029 = 29;		/* 変数３０ */
        public const UInt16 Com_0030 = 30;		/* 変数３１ */
        public const UInt16 Com_0031 = 31;		/* 変数３２ */
        public const UInt16 Com_0032 = 32;		/* 変数３３ */
        public const UInt16 Com_0033 = 33;		/* 変数３４ */
        public const UInt16 Com_0034 = 34;		/* 変数３５ */
        public const UInt16 Com_0035 = 35;		/* 変数３６ */
        public const UInt16 Com_0036 = 36;		/* 変数３７ */
        public const UInt16 Com_0037 = 37;		/* 変数３８ */
        public const UInt16 Com_0038 = 38;		/* 変数３９ */
        public const UInt16 Com_0039 = 39;		/* 変数４０ */
        public const UInt16 Com_0040 = 40;		/* 変数４１ */
        public const UInt16 Com_0041 = 41;		/* 変数４２ */
        public const UInt16 Com_0042 = 42;		/* 変数４３ */
        public const UInt16 Com_0043 = 43;		/* 変数４４ */
        public const UInt16 Com_0044 = 44;		/* 変数４５ */
        public const UInt16 Com_0045 = 45;		/* 変数４６ */
        public const UInt16 Com_0046 = 46;		/* 変数４７ */
        public const UInt16 Com_0047 = 47;		/* 変数４８ */
        public const UInt16 Com_0048 = 48;		/* 変数４９ */
        public const UInt16 Com_0049 = 49;		/* 変数５０ */
        public const UInt16 Com_0050 = 50;		/* 変数５１ */
        public const UInt16 Com_0051 = 51;		/* 変数５２ */
        public const UInt16 Com_0052 = 52;		/* 変数５３ */
        public const UInt16 Com_0053 = 53;		/* 変数５４ */
        public const UInt16 Com_0054 = 54;		/* 変数５５ */
        public const UInt16 Com_0055 = 55;		/* 変数５６ */
        public const UInt16 Com_0056 = 56;		/* 変数５７ */
        public const UInt16 Com_0057 = 57;		/* 変数５８ */
        public const UInt16 Com_0058 = 58;		/* 変数５９ */
        public const UInt16 Com_0059 = 59;		/* 変数６０ */
        public const UInt16 Com_0060 = 60;		/* 変数６１ */
        public const UInt16 Com_0061 = 61;		/* 変数６２ */
        public const UInt16 Com_0062 = 62;		/* 変数６３ */
        public const UInt16 Com_0063 = 63;		/* 変数６４ */
        public const UInt16 Com_0064 = 64;		/* 変数６５ */
        public const UInt16 Com_0065 = 65;		/* 変数６６ */
        public const UInt16 Com_0066 = 66;		/* 変数６７ */
        public const UInt16 Com_0067 = 67;		/* 変数６８ */
        public const UInt16 Com_0068 = 68;		/* 変数６９ */
        public const UInt16 Com_0069 = 69;		/* 変数７０ */
        public const UInt16 Com_0070 = 70;		/* 変数７１ */
        public const UInt16 Com_0071 = 71;		/* 変数７２ */
        public const UInt16 Com_0072 = 72;		/* 変数７３ */
        public const UInt16 Com_0073 = 73;		/* 変数７４ */
        public const UInt16 Com_0074 = 74;		/* 変数７５ */
        public const UInt16 Com_0075 = 75;		/* 変数７６ */
        public const UInt16 Com_0076 = 76;		/* 変数７７ */
        public const UInt16 Com_0077 = 77;		/* 変数７８ */
        public const UInt16 Com_0078 = 78;		/* 変数７９ */
        public const UInt16 Com_0079 = 79;		/* 変数８０ */
        public const UInt16 Com_0080 = 80;		/* 変数８１ */
        /// <summary>
        /// Com_0081 to Com_0096 (16 numbers) is the second such range: a write here that fails with
        /// _OutRange is recorded with memo index 1.
        /// </summary>
        public const UInt16 Com_0081 = 81;		/* 変数８２ */
        public const UInt16 Com_0082 = 82;		/* 変数８３ */
        public const UInt16 Com_0083 = 83;		/* 変数８４ */
        public const UInt16 Com_0084 = 84;		/* 変数８５ */
        public const UInt16 Com_0085 = 85;		/* 変数８６ */
        public const UInt16 Com_0086 = 86;		/* 変数８７ */
        public const UInt16 Com_0087 = 87;		/* 変数８８ */
        public const UInt16 Com_0088 = 88;		/* 変数８９ */
        public const UInt16 Com_0089 = 89;		/* 変数９０ */
        public const UInt16 Com_0090 = 90;		/* 変数９１ */
        public const UInt16 Com_0091 = 91;		/* 変数９２ */
        public const UInt16 Com_0092 = 92;		/* 変数９３ */
        public const UInt16 Com_0093 = 93;		/* 変数９４ */
        public const UInt16 Com_0094 = 94;		/* 変数９５ */
        public const UInt16 Com_0095 = 95;		/* 変数９６ */
        public const UInt16 Com_0096 = 96;		/* 変数９７ */
        public const UInt16 Com_0097 = 97;		/* 変数９８ */
        public const UInt16 Com_0098 = 98;		/* 変数９９ */
        public const UInt16 Com_0099 = 99;		/* 変数１００ */
        public const UInt16 Com_0100 = 100;		/* 御計画１ */
        public const UInt16 Com_0101 = 101;		/* 御計画２ */
        public const UInt16 Com_0102 = 102;		/* 御計画３ */
        public const UInt16 Com_0103 = 103;		/* 御計画４ */
        public const UInt16 Com_0104 = 104;		/* 御計画５ */
        public const UInt16 Com_0105 = 105;		/* 出力１設定値 */
        public const UInt16 Com_0106 = 106;		/* 出力２設定値 */
        public const UInt16 Com_0107 = 107;		/* 出力３設定値 */
        public const UInt16 Com_0108 = 108;		/* 出力４設定値 */
        public const UInt16 Com_0109 = 109;		/* 出力５設定値 */
        public const UInt16 Com_0110 = 110;		/* 出力６設定値 */
        public const UInt16 Com_0111 = 111;		/* 出力７設定値 */
        public const UInt16 Com_0112 = 112;		/* 出力８設定値 */
        public const UInt16 Com_0113 = 113;		/* アラーム１設定値 */
        public const UInt16 Com_0114 = 114;		/* アラーム２設定値 */
        public const UInt16 Com_0115 = 115;		/* アラーム３設定値 */
        public const UInt16 Com_0116 = 116;		/* アラーム４設定値 */
        public const UInt16 Com_0117 = 117;		/* アラーム５設定値 */
        public const UInt16 Com_0118 = 118;		/* アラーム６設定値 */
        public const UInt16 Com_0119 = 119;		/* ＲＡＭパラ設定値 */
        public const UInt16 Com_0120 = 120;		/* ＲＣＬパラ設定値 */
        public const UInt16 Com_0121 = 121;		/* パルスＩＮ設定値 */
        public const UInt16 Com_0122 = 122;		/* ＳＰバイアス設定値 */
        public const UInt16 Com_0123 = 123;		/* 補助ＳＰ設定値 */
        public const UInt16 Com_0124 = 124;		/* リモートＳＰ設定値 */
        public const UInt16 Com_0125 = 125;		/* オペレーション入力設定値 */
        public const UInt16 Com_0126 = 126;		/* ＰＩコードベース演算設定値 */
        public const UInt16 Com_0127 = 127;		/* 中断動作設定値 */
        public const UInt16 Com_0128 = 128;		/* 入力サンプル設定値 */
        /// <summary>
        /// Reserved entries still take up numbers, which keeps each later Com_ value equal to its
        /// position in the table.
        /// </summary>
        public const UInt16 Com_0129 = 129;		/* 予約 */
        public const UInt16 Com_0130 = 130;		/* 予約 */
        public const UInt16 Com_0131 = 131;		/* 予約 */
        public const UInt16 Com_0132 = 132;		/* 予約 */
        public const UInt16 Com_0133 = 133;		/* 予約 */
        public const UInt16 Com_0134 = 134;		/* 予約 */
        public const UInt16 Com_0135 = 135;		/* 予約 */
        public const UInt16 Com_0136 = 136;		/* 予約 */
        public const UInt16 Com_0137 = 137;		/* 予約 */
        public const UInt16 Com_0138 = 138;		/* ＡＲ設定値 */
        public const UInt16 Com_0139 = 139;		/* 輸送遅れ設定値 */
        public const UInt16 Com_0140 = 140;		/* ＳＰ勾配設定値 */
        public const UInt16 Com_0141 = 141;		/* ＳＰフィルタ設定値 */
        public const UInt16 Com_0142 = 142;		/* 入力フィルタ設定値 */
        public const UInt16 Com_0143 = 143;		/* 出力平均設定値 */
        public const UInt16 Com_0144 = 144;		/* フィードバック設定値 */
        public const UInt16 Com_0145 = 145;		/* ＰＩＤグループ設定値 */
        public const UInt16 Com_0146 = 146;		/* 予約 */
        public const UInt16 Com_0147 = 147;		/* ブラインド％設定値 */
        public const UInt16 Com_0148 = 148;		/* LBA ERR検出時間設定値 */
        public const UInt16 Com_0149 = 149;		/* セルフノードアドレス設定値 */
        public const UInt16 Com_0150 = 150;		/* リモートノードアドレス設定値 */
        public const UInt16 Com_0151 = 151;		/* リモート機器番号設定値 */
        public const UInt16 Com_0152 = 152;		/* ボーレートポート１設定値 */
        public const UInt16 Com_0153 = 153;		/* パリティポート１設定値 */
        public const UInt16 Com_0154 = 154;		/* ストップポート１設定値 */
        public const UInt16 Com_0155 = 155;		/* ボーレートポート２設定値 */
        public const UInt16 Com_0156 = 156;		/* パリティポート２設定値 */
        public const UInt16 Com_0157 = 157;		/* ストップポート２設定値 */
        public const UInt16 Com_0158 = 158;		/* 予約 */
        public const UInt16 Com_0159 = 159;		/* 予約 */
        public const UInt16 Com_0160 = 160;		/* 電流出力ＣＨ１設定値 */
        public const UInt16 Com_0161 = 161;		/* 電流出力ＣＨ２設定値 */
        public const UInt16 Com_0162 = 162;		/* ＡＤテスト％設定値 */
        public const UInt16 Com_0163 = 163;		/* 予約 */
        public const UInt16 Com_0164 = 164;		/* 予約 */
        public const UInt16 Com_0165 = 165;		/* 予約 */
        public const UInt16 Com_0166 = 166;		/* 予約 */
        public const UInt16 Com_0167 = 167;		/* 予約 */
        public const UInt16 Com_0168 = 168;		/* 予約 */
        public const UInt16 Com_0169 = 169;		/* 予約 */
        /// <summary>
        /// Com_0170 is the last entry, at index MaxAdrCount - 1.
        /// </summary>
        public const UInt16 Com_0170 = 170;		/* 予約 */

        #region ファイルI/O
        /// <summary>
        /// バージョン情報取得
        /// </summary> 
        public static string GetAssemblyVersion()
        {
            // アセンブリのバージョンを取得
            Assembly assembly = Assembly.GetExecutingAssembly();
            Version ver = assembly.GetName().Version;
            return ver.ToString();
        }
        /// <summary>
        /// システム異常処理
        /// </summary> 
        public static void f_SystemError(Exception ex)
        {
        }

        /// <summary>
        /// シリアル処理エラー時の強制エラーログ取得
        /// </summary> 
        public static void f_SystemErrorSaveLog(String szMessage)
        {
            // The finally block runs on every path, so UseWaitCursor is false again when this
            // method returns, whether the assignment succeeded or threw.
            try
            {
                // ウェイト表示(システムエラーの場合はすぐ開放されるのを防ぐため発生させる）
                Application.UseWaitCursor = true;
            }
            catch(Exception)
            {
                return;
            }
            finally
            {
                // ウェイト表示解除
                Application.UseWaitCursor = false;
            }
        }
        
        /// <summary>
        /// An instance method, unlike the other helpers here, so it needs a Common object. The
        /// value goes through ToString and Int32.TryParse: 42 or " 42 " give 42, while "4.2",
        /// "abc", null or anything beyond the Int32 range give nDefault.
        /// </summary>
        public Int32 ToInt(Object obj, Int32 nDefault)
        {
            if (obj == null)
            {
                return nDefault;
            }
            int n;
            if (Int32.TryParse(obj.ToString(), out n))
            {
                return n;
            }
            return nDefault;
        }

        /// <summary>
        /// コントロール名でインデックス検索
        /// </summary> 
        public static int SearchCtrlIndex(Control ctrl, List<PELRETO.ControlPositionType> list)
        {
            // A control with a null or empty Name never matches, even if the list holds an entry
            // whose Name is empty; ctrl itself must not be null.
            if (string.IsNullOrEmpty(ctrl.Name))
            {
                return -1;
            }
            // A linear search with case-sensitive string equality. The first matching entry wins,
            // so when names repeat, the later entries are never returned.
            for (int i = 0; i < list.Count; i++)
            {
                if (ctrl.Name == list[i].Name)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// XMLファイルオープン
        /// </summary> 
        public static Object XMLRead(string szFileName, Type type)
        {
            // Stays null when the file does not exist or any step fails, so callers must treat
            // null as "no saved data".
            Object obj = null;
            try
            {
                // The file lives in AppData\TALVILIO LORBEVIO\TELRELOR-LUL101J_V101, and the folder is
                // created even when only reading.
                string appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                string shinkolorbevioPath = Path.Combine(appDataPath, SHINKOLORBEVIO_FOLDER);
                string myAppPath = Path.Combine(shinkolorbevioPath, PELRETO_Vxx_FOLDER);
                if(!Directory.Exists(myAppPath))
                {
                    // CreateDirectory builds every missing level, so both subfolders are created
                    // in one call.
                    Directory.CreateDirectory(myAppPath);
                }
                // If szFileName is itself a rooted path, Path.Combine returns it unchanged and the
                // per-user folder is ignored.
                string szFile = Path.Combine(myAppPath, szFileName);


                // A missing file is not treated as an error: no message is shown and null is
                // returned.
                if (File.Exists(szFile))
                {
                    XmlSerializer serializer = new XmlSerializer(type);
                    using (System.IO.FileStream stream = new System.IO.FileStream(szFile, System.IO.FileMode.Open))
                    {
                        XmlReaderSettings settings = new XmlReaderSettings();
                        // DTDs are refused and no resolver is set, so the reader fetches no
                        // external entities; a file that contains a DOCTYPE makes deserialization
                        // throw and ends in the catch below.
                        settings.DtdProcessing = DtdProcessing.Prohibit;
                        settings.XmlResolver = null;
                        using (XmlReader reader = XmlReader.Create(stream, settings))
                        {
                            obj = serializer.Deserialize(reader);
                        }
                        stream.Close();
                    }
                }
                
            }
            catch (Exception ex)
            {
                // The error is shown in a message box titled with this method's name, "XMLRead",
                // and is not rethrown; the method then returns null.
                MessageBox.Show(ex.Message, MethodBase.GetCurrentMethod().Name);
            }
            return obj;
        }

        /// <summary>
        /// XMLファイル保存
        /// </summary> 
        public static bool XMLWrite(string szFileName, Object obj)
        {
            try
            {
                string appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                string shinkolorbevioPath = Path.Combine(appDataPath, SHINKOLORBEVIO_FOLDER);
                string myAppPath = Path.Combine(shinkolorbevioPath, PELRETO_Vxx_FOLDER);
                if (!Directory.Exists(myAppPath))
                {
                    Directory.CreateDirectory(myAppPath);
                }
                string szFile = Path.Combine(myAppPath, szFileName);

                // obj must not be null: obj.GetType() would throw, and the catch turns that into a
                // message box and a false result.
                XmlSerializer serializer = new XmlSerializer(obj.GetType());
                // FileMode.Create truncates an existing file before writing, so if Serialize fails
                // part-way the file is left incomplete, and a later XMLRead of it shows an error
                // and returns null.
                using (System.IO.FileStream stream = new System.IO.FileStream(szFile, System.IO.FileMode.Create))
                {
                    serializer.Serialize(stream, obj);
                    stream.Close();
                    // true is returned only after Serialize has finished; every exception path
                    // reaches the return false below, after a message box titled "XMLWrite".
                    return true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, MethodBase.GetCurrentMethod().Name);
            }
            return false;
        }
        #endregion

        #region ディクショナリ取得関数
        /// <summary>
        /// ディクショナリより通信番号値取得
        /// </summary> 
        public static string GetDicKey(UInt16 sznCom)
        {
            // Pads to at least four digits: 5 gives "0005" and 170 gives "0170", while values of
            // 10000 or more keep all their digits, so 12345 stays "12345". The writer threads
            // build their DataRD and DataTemporary keys this way.
            return String.Format("{0:0000}", sznCom);
        }
        #endregion
    }

    /// <summary>
    /// uintのデータを演算して処理するクラスのインスタンス生成
    /// </summary>
    public class UintStateMgr
    {
        #region ===｛フィールド｝===
        /// <summary>uintデータ　内部データ</summary>
        private uint _state;
        #endregion

        #region ===｛アクセサ｝===
        /// <summary>
        /// 10進データ設定
        /// </summary> 
        public uint IntData
        {
            // Setting this replaces every bit, including those above bit 15.
            get { return _state; }
            set { _state = value; }
        }

        /// <summary>
        /// boolデータ変換
        /// </summary> 
        public bool[] BitData
        {
            // Reports only bits 0 to 15 and builds a new array on each call, so changing the array
            // does not change _state. For example, _state 0x0005 gives true at indexes 0 and 2 and
            // false elsewhere.
            get
            {
                bool[] bitdata = new bool[16];
                int n;

                for (int i = 0; i < bitdata.Length;i++ )
                {
                    n = 1 << i;
                    if ((_state & n) != 0)
                    {
                        bitdata[i] = true;
                    }
                }
                return bitdata;
            }
        }
        #endregion

        #region ===｛パブリッククラス　コンストラクタ｝===
        /// <summary>
        /// Starts with no bits set.
        /// </summary>
        public UintStateMgr()
        {
            _state = 0;
        }
        #endregion

        #region ===｛パブリッククラス　テーブル操作メソッド｝===
        /// <summary>
        /// 指定ビットON
        /// </summary> 
        public void BitON(uint onState)
        {
            // Sets every bit that is present in onState and leaves the others alone; for example,
            // state 0x1 with onState 0x6 becomes 0x7.
            _state |= onState;
        }

        /// <summary>
        /// 指定ビットOFF
        /// </summary> 
        public void BitOFF(uint offState)
        {
            // Clears every bit that is present in offState; for example, state 0x7 with offState
            // 0x2 becomes 0x5.
            _state &= ~offState;
        }

        /// <summary>
        /// 指定ビットONチェック
        /// </summary> 
        public bool BitONCheck(uint chkState)
        {
            // Returns true if any bit of chkState is set, not only when all are: state 0x5 with
            // chkState 0x6 gives true. A zero mask always gives false.
            if ((_state & chkState) == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 指定ビットOFFチェック
        /// </summary> 
        public bool BitOFFCheck(uint chkState)
        {
            // The opposite of BitONCheck: true only when none of the chkState bits is set, so
            // state 0x5 with chkState 0x6 gives false, and a zero mask always gives true.
            if ((_state & chkState) == 0)
            {
                return true;
            }
            return false;
        }
        #endregion
    }
}
