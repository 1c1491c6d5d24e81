#region " using "
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;
using System.Timers;


using ShinkoComm;
using jp.zennevex.RegLib;
using jp.zennevex.RegUtility;
using jp.zennevex.ComUtility;
using jp.zennevex.StopWatchLib;
using jp.zennevex.TenKeyLibrary;
using PELRETO.Properties;
using System.ComponentModel.Design;
#endregion

namespace PELRETO
{
  #region " 構造体 "

  public struct ControlPositionType
  {
      public float Left;
      public float Top;
      public float Width;
      public float Height;
      public float FontSize;
      public string FontName;
      public long Fontcolor;
      public FontStyle FontStyle;
      public string TextAlign;
      public string Text;
      public string Shape;
      public float order;
      public string Name;
      public Font Font;
  }
   
  //スレッド間通信構造体
  public struct ComRWInf
  {
    /// <summary>
    /// Same request fields as ComWriteInf, minus the text payload that a write carries.
    /// </summary>
    public ushort nCom;
    public ushort hundredsDigit;
    public short DataNo;
    public short TimeOut;
  }
  //スレッド間通信構造体
  public struct ComWriteInf
  {
    public ushort nCom;
    public ushort hundredsDigit;
    public short DataNo;
    public short TimeOut;
    public string szData;
  }
  /// <summary>
  /// Lower and Upper bound a value, and Digit gives its digit count.
  /// </summary>
  public struct RANGE
  {
      // データ範囲下限値
      public float Lower;
      // データ範囲上限値
      public float Upper;
      // データ桁
      public short Digit;
  }
  #endregion

  #region " 列挙体 "
  // 状態遷移の状態
  public enum ECState
  {
    END,       //終了待ち
    READ,      //読み込み動作
    SHOW       //表示動作
  } ;

  // Ｅのーえらー
  public enum Ecst
  {
    /// <summary>
    /// _NG is pinned to 99 so it cannot collide with _OK and the codes after it, which count up
    /// from 0 as 1 through 10.
    /// </summary>
    _NG = 99,       // ＮＧ
    _OK = 0,        // 正常
    _NonCmd,        // 未対応の応答
    _NonItem,       // 異常応答（非定義データ項目
    _OutRange,      // 異常応答（データ範囲外
    _ATStat,        // 異常応答（自チューニング実行中
    _KeyStat,       // 異常応答（ Key操作実行中
    _NonRespon,      // 無応答
    _chksum,         // チェックサムエラー
    /// <summary>
    /// Members after an explicit value keep counting from it, so adding a member before this point
    /// shifts every later code.
    /// </summary>
    _ReSendRequest,  // Reクエスト
    _ErrorEnd        // エラー終了
  }
  public enum INPUTTYPE
  {
      _M,
      _A,
      _V
  }
  // PID、PI切換
  public enum EPID
  {
      /// <summary>
      /// The values count up from 0, so _OnOff is 0 and _I is 5; reordering the members changes any
      /// stored or compared number.
      /// </summary>
      _OnOff = 0,
      _P,
      _PI,
      _PD,
      _PID,
      _I
  } ;
  // オンライン、オフライン
  public enum OnlineStatus
  {
      _Online,
      _Offline,
      _OnlinetoOfflineDuring,
      _OfflineToOnlineDuring
  }
  public enum EThreadState
  {
      Processing,
      End,
      Abort
  }
  public enum ERDFs
  {
      _NoneFile,
      _ReadFile,
      _LULFile,
      _CopyData,
      _ScreenSettingValue
  }

  public enum HEATERTYPE
  {
      _None,
      _1Phase20A,
      _1Phase100A,
      _3Phase20A,
      _3Phase100A
  }

  public enum EListType
  {
      _AllRD = 0,
      _CH1RD,
      _CH2RD,
      _CH3RD,
      _CH4RD,
      _OnlineRD,
      _InputRD,
      _UpSclRD,
      _DnSclRD,
      _Alm1RD,
      _Alm2RD,
      _Alm3RD,
      _Alm4RD,
      _WRITEALL,
      /// <summary>
      /// Pinned to 15, so 14 is never produced; _WRITEALL is 13 and _PID follows as 16.
      /// </summary>
      _OneKmk = 15,
      _PID,
      _TaniCFRD,
      _SeigyoDousa,
      _IDTen,
      _SIF,
      _AutoManuChange,
      _SeigyoONOFF,
      _EventInType,
      _InputFunc,
      _OutFunc,
      _Expansion,
      /// <summary>
      /// Pinned to 28, so 27 is never produced; _Expansion is 26 and _ComProtocolRD follows as 29.
      /// </summary>
      _ControlAllowProbihite = 28,
      _ComProtocolRD,
      _CommandType,
      _YearSet,
      _MonthSet,
      _LogItemYesNoDataNo,
      _LogMode,
      _StartTimeSet
   } ;
    public static class NodeName
    {
        /// <summary>
        /// Group identifiers run 0 through 9 with no gaps or duplicates, so each value names
        /// exactly one group.
        /// </summary>
        public const short _LogTimeGrp = 0;
        public const short _ComParaGrp = 1;
        public const short _LogFuncGrp = 2;
        public const short _LogItemYesNoGrp = 3;
        public const short _LogKikiNoGrp = 4;
        public const short _CommandTypeGrp = 5;
        public const short _AddressGrp = 6;
        public const short _DataNoGrp = 7;
        public const short _TenPositionGrp = 8;
        public const short _ProductAboutGrp = 9;
    }
  #endregion


}
