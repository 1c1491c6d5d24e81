/*
 * Main window of a settings tool. On load it runs a startup sequence behind an opening form: it
 * waits for first-run comm settings, builds the data dictionaries, sets up the serial link from
 * System.xml and may read values from the connected device. It then lists the items of the group
 * selected in the tree. Menu handlers pass file, print, transfer and port-search work to the
 * shared TaskMgr, and they reuse one transfer dialog. A timer polls TaskMgr flags to refresh the
 * grid, to enable or disable the window and to show the online state. The file also declares
 * public structs, enums and group-number constants.
 */
#region " using "
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;
using System.Timers;


using ShinkoComm_V205;
using TenKeyLibrary;
using PELRETO.Properties;
using System.ComponentModel.Design;
#endregion

namespace PELRETO
{
  /// <summary>
  /// Main window. It starts the program behind the opening screen, then shows the setting items
  /// of the group chosen in the tree.
  /// </summary>
  public partial class formMain : Form
  {
      /// <summary>
      /// Two filter entries with the csv entry first, so both dialogs open on *.csv by default.
      /// </summary>
      private const string FILE_FILTER = "Setting files (*.csv)|*.csv|All files (*.*)|*.*";
      /// <summary>
      /// Created in StartUp, so it is null before that; FormClosing checks for this.
      /// </summary>
      private TaskMgr _task;
      /// <summary>
      /// Built on first use by TransferDialog and then kept; FormClosing sets its EndFlag before
      /// closing it.
      /// </summary>
      private formSubDisp_TRS _formTRS;

      public formMain()
      {
          InitializeComponent();
      }

      private void formMain_Load(object sender, EventArgs e)
      {
          this.Icon = Resources.icon_main;
          // When startup ends with ForceEnd the form closes before the tree or timer is touched,
          // and FormClosing then returns early.
          if (!StartUp())
          {
              Close();
              return;
          }
          // Selecting the node raises AfterSelect, which stores the group number and fills the
          // grid for group 0.
          treeGroup.SelectedNode = treeGroup.Nodes[NodeName._LogTimeGrp];
          // Started last, once startup succeeded and the first group is on screen.
          tmUpdate.Start();
      }

      /// <summary>
      /// Sets the program going behind the opening screen. False when the user ended it there.
      /// </summary>
      private bool StartUp()
      {
          _task = new TaskMgr();
          formOpening opening = new formOpening(_task);
          opening.Show();
          opening.ProgressValue = 10;
          // DoEvents lets the opening form paint and take input while this method still runs on
          // the UI thread.
          Application.DoEvents();
          // 初回起動時は通信設定を保存するまで待つ
          if (_task.SystemXML.bInitSystemFileFlag)
          {
              // Shows the comm settings panel, then pumps messages every 50 ms until the init flag
              // clears or ForceEnd is set; both are re-read from TaskMgr on each pass.
              opening.pnlCommCondition.Visible = true;
              while (_task.SystemXML.bInitSystemFileFlag && !_task.ForceEnd)
              {
                  Application.DoEvents();
                  System.Threading.Thread.Sleep(50);
              }
          }
          if (!_task.ForceEnd)
          {
              opening.ProgressValue = 30;
              // The dictionaries are built before the link is configured and before the optional
              // device read.
              _task.CreateDictionary();
              opening.ProgressValue = 60;
              LoadComSetFromSystemXML();
              _task.Live = true;
              _task.MonitorVer = Common.GetAssemblyVersion();
              // Starting state is no file and offline, so SetWriteOrder would take its values from
              // DataDefaut.
              _task.RDFStat = ERDFs._NoneFile;
              _task.OnlineStat = OnlineStatus._Offline;
              opening.ProgressValue = 80;
              // 起動時に計器から設定値を読み込む
              if (_task.SystemXML.Parameter.ValueRead == 0 && _task.Sendcomm.ConnectChk(_task.OCK.ConnectNo) == 2)
              {
                  // This branch runs only when ValueRead is 0 and ConnectChk returns 2 for the
                  // configured connection number; the state is set to online and _LULFile before
                  // the read.
                  _task.RDFStat = ERDFs._LULFile;
                  _task.OnlineStat = OnlineStatus._Online;
                  // ReadCancel goes back to offline itself when the read fails
                  _task.ReadCancel(_task.OCK.ConnectNo);
              }
              opening.ProgressValue = 100;
              Application.DoEvents();
          }
          // EndFlag is set before Close on every path, including a forced end.
          opening.EndFlag = true;
          opening.Close();
          return !_task.ForceEnd;
      }

      /// <summary>
      /// Fills OCK.Com and OCK.ConnectNo from System.xml and applies them to the serial link.
      /// </summary>
      private void LoadComSetFromSystemXML()
      {
          SystemXML.SystemParamater par = _task.SystemXML.Parameter;
          // CommDatabitParity holds data bits and parity split by one space, e.g. "7 even" gives
          // Databit "7" and Parity.Even (the parse ignores case); text with no space leaves index
          // 1 missing and throws IndexOutOfRangeException.
          string[] databitParity = par.CommDatabitParity.Split(' ');
          _task.OCK.Com.Protocol = 0;
          _task.OCK.Com.Port = par.CommPort;
          _task.OCK.Com.Speed = par.CommSpeed;
          _task.OCK.Com.Databit = databitParity[0];
          _task.OCK.Com.Parity = (Parity)Enum.Parse(typeof(Parity), databitParity[1], true);
          // Only "2" selects two stop bits; any other text gives one.
          _task.OCK.Com.Stopbit = par.CommStopbit == "2" ? StopBits.Two : StopBits.One;
          _task.OCK.Com.TimeOut = 1000;
          _task.OCK.Com.Sendwait = 0;
          _task.OCK.ConnectNo = par.CommNo;
          // The comm object is made once and reused on later calls, such as after a port search.
          if (_task.LULCom == null)
          {
              _task.LULCom = new STDComm();
          }
          // Protocol_Update runs first, then LoadComSet gets every field just copied into OCK.Com.
          _task.Protocol_Update();
          _task.LoadComSet(_task.OCK.Com.Protocol, _task.OCK.Com.Port, _task.OCK.Com.Speed, _task.OCK.Com.Parity, _task.OCK.Com.Databit, _task.OCK.Com.Stopbit, _task.OCK.Com.TimeOut, _task.OCK.Com.Sendwait);
          _task.ComPortOpen = false;
      }

      // 終了処理
      private void formMain_FormClosing(object sender, FormClosingEventArgs e)
      {
          // Nothing to clean up when startup never created the task or ended by force.
          if (_task == null || _task.ForceEnd)
          {
              return;
          }
          // Stops the read thread, then ends the transfer dialog, then calls Monitor_end; this
          // also runs when mnuExit calls Close.
          _task.ThreadReadEnd();
          if (_formTRS != null)
          {
              _formTRS.EndFlag = true;
              _formTRS.Close();
          }
          _task.Monitor_end();
      }

      // 設定値の編集
      private void dgvItems_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
      {
          // Only the value column of a data row starts an edit; header clicks give RowIndex -1.
          if (e.RowIndex < 0 || e.ColumnIndex != colValue.Index)
          {
              return;
          }
          ushort nCom = (ushort)_task.GetComNoFromDatagridviewcell(_task.SelectedNodeNo, e.RowIndex, e.ColumnIndex);
          // Items 65 through 80 (16 items) go to SettingProcAddressValue by item number, the same
          // range MakeValueText sends to MakeTextForAddressItem; all others go to SettingProc by
          // row and column.
          if (nCom >= 65 && nCom <= 80)
          {
              _task.SettingProcAddressValue(nCom, this);
          }
          else
          {
              _task.SettingProc(_task.OCK.ConnectNo, e.RowIndex, e.ColumnIndex, this);
          }
      }

      private void mnuOpen_Click(object sender, EventArgs e)
      {
          using (OpenFileDialog dialog = new OpenFileDialog())
          {
              dialog.Filter = FILE_FILTER;
              // Only an OK result passes the chosen path on; the dialog is disposed either way.
              if (dialog.ShowDialog(this) == DialogResult.OK)
              {
                  _task.DatFileLoadProc(dialog.FileName);
              }
          }
      }

      private void mnuSave_Click(object sender, EventArgs e)
      {
          using (SaveFileDialog dialog = new SaveFileDialog())
          {
              dialog.Filter = FILE_FILTER;
              if (dialog.ShowDialog(this) == DialogResult.OK)
              {
                  _task.DatFileSaveProc(dialog.FileName);
              }
          }
      }

      private void mnuPrint_Click(object sender, EventArgs e)
      {
          _task.Printset(this);
      }

      private void mnuExit_Click(object sender, EventArgs e)
      {
          Close();
      }

      // バージョン情報
      private void mnuVersion_Click(object sender, EventArgs e)
      {
          // Shows item 160 from DataRD as 4 hex digits whatever the source; the third argument is
          // true only when RDFStat is _LULFile.
          string szVersion = API.ShortToHex(_task.DataRD[Common.GetDicKey(160)], 4);
          using (formSubDisp_About about = new formSubDisp_About(Common.GetAssemblyVersion(), szVersion, _task.RDFStat == ERDFs._LULFile))
          {
              about.ShowDialog(this);
          }
      }

      // オンライン/オフライン切替
      private void mnuOnlineOffline_Click(object sender, EventArgs e)
      {
          // Every state except _Offline, the two transitional ones included, switches straight to
          // offline and closes the port if it is open.
          if (_task.OnlineStat != OnlineStatus._Offline)
          {
              _task.OnlineStat = OnlineStatus._Offline;
              if (_task.LULCom != null && _task.ComPortOpen)
              {
                  _task.LULCom.PortClose();
                  _task.ComPortOpen = false;
              }
              return;
          }
          // Going online sets up the write order first, then shows the transfer dialog modeless
          // and brings it to the front.
          SetWriteOrder();
          TransferDialog().Show();
          _formTRS.BringToFront();
      }

      // 計器へ送信
      private void mnuSend_Click(object sender, EventArgs e)
      {
          // SetWriteOrder runs before download so the flags and order match the current data
          // source.
          SetWriteOrder();
          TransferDialog().download(true);
      }

      // 計器から受信
      private void mnuReceive_Click(object sender, EventArgs e)
      {
          // Receiving does not call SetWriteOrder.
          TransferDialog().upload(true, true);
      }

      private void mnuClockWrite_CheckedChanged(object sender, EventArgs e)
      {
          _task.DataTimeSetFlg = mnuClockWrite.Checked;
      }

      /// <summary>
      /// Fills LogYesItemFlg and the write order from the values that a download sends, as
      /// formSubDisp_TRS.download picks them.
      /// </summary>
      private void SetWriteOrder()
      {
          // DataRD is the default source and stays only for _LULFile, the one ERDFs value with no
          // case; _DataDefault equals _NoneFile and so gets DataDefaut.
          Dictionary<string, short> source = _task.DataRD;
          switch (_task.RDFStat)
          {
              case ERDFs._CopyData:
                  source = _task.DataCopy;
                  break;
              case ERDFs._ReadFile:
                  source = _task.DataRead;
                  break;
              case ERDFs._NoneFile:
                  source = _task.DataDefaut;
                  break;
              case ERDFs._ScreenSettingValue:
                  source = _task.DataScreenSetting;
                  break;
          }
          // Items 17 through 32 give the 16 flags: for i = 3 the key of item 20 is read, and only
          // a stored 1 counts as true. The order is reset to 0..15, and a missing key throws
          // KeyNotFoundException.
          for (int i = 0; i < 16; i++)
          {
              _task.LogYesItemFlg[i] = source[Common.GetDicKey((ushort)(17 + i))] == 1;
              _task.LogYesNo_DataNo_WriteOrder[i] = i;
          }
      }

      // Made once and kept: closing it only hides it
      private formSubDisp_TRS TransferDialog()
      {
          // The first call builds the dialog with the shared task; later calls return the same
          // instance.
          if (_formTRS == null)
          {
              _formTRS = new formSubDisp_TRS(_task);
          }
          return _formTRS;
      }

      // ポート検索
      private void mnuSearchPort_Click(object sender, EventArgs e)
      {
          using (formComAutoSearch search = new formComAutoSearch(_task))
          {
              // Only OK copies the port now in OCK.Com.Port into System.xml and saves it. The
              // reload below runs either way, so after a cancel it puts the saved port back into
              // OCK.Com.
              if (search.ShowDialog(this) == DialogResult.OK)
              {
                  _task.SystemXML.Parameter.CommPort = _task.OCK.Com.Port;
                  _task.SystemXML.Write();
              }
          }
          LoadComSetFromSystemXML();
      }

      private void treeGroup_AfterSelect(object sender, TreeViewEventArgs e)
      {
          // The node's position among its siblings becomes the group number, so tree order has to
          // match the NodeName constants.
          _task.SelectedNodeNo = (short)e.Node.Index;
          GridUpdate();
      }

      // 選択グループの項目を表示
      private void GridUpdate()
      {
          // Rebuilds the grid from scratch, one row per item of the group; GroupNodekmkNo gives
          // the row count.
          dgvItems.Rows.Clear();
          for (int row = 0; row < _task.GroupNodekmkNo[_task.SelectedNodeNo]; row++)
          {
              ushort nCom = (ushort)_task.GetComNoFromDatagridviewcell(_task.SelectedNodeNo, row, colValue.Index);
              // The name resource key is "Com_" plus the four-digit item number, e.g. item 65 uses
              // Com_0065; a missing resource yields null, shown as an empty cell.
              dgvItems.Rows.Add(Resources.ResourceManager.GetString("Com_" + nCom.ToString("0000")), MakeValueText(nCom), _task.MakeUnit(0, nCom));
          }
      }

      private string MakeValueText(ushort nCom)
      {
          // Checks in order: address items, item 160 as hex, a selection text, and finally plain
          // MakeText.
          if (nCom >= 65 && nCom <= 80)
          {
              return _task.MakeTextForAddressItem(nCom);
          }
          if (nCom == 160)
          {
              return _task.MakeTextToHexVersion(nCom);
          }
          string szkey = Common.GetDicKey(nCom);
          string szSelect = _task.GetResourceSelectTextFromComNo(nCom);
          // A selection text is used only with a non-empty prefix and a value not marked empty.
          // The key is the prefix followed by the stored number, and a missing resource falls
          // through to MakeText.
          if (szSelect != "" && !_task.DataEmpty[szkey])
          {
              string szText = Resources.ResourceManager.GetString(szSelect + _task.DataRD[szkey]);
              if (szText != null)
              {
                  return szText;
              }
          }
          return _task.MakeText(nCom);
      }

      private void tmUpdate_Tick(object sender, EventArgs e)
      {
          // The offline-to-online transitional state becomes online on the next tick.
          if (_task.OnlineStat == OnlineStatus._OfflineToOnlineDuring)
          {
              _task.OnlineStat = OnlineStatus._Online;
          }
          if (_task.SubDispUpdateReq)
          {
              // The request flag is cleared before the rebuild.
              _task.SubDispUpdateReq = false;
              GridUpdate();
          }
          // Enabled is assigned only when it differs from MainDispEnable.
          if (this.Enabled != _task.MainDispEnable)
          {
              this.Enabled = _task.MainDispEnable;
          }
          lblOnline.Text = _task.OnlineStat == OnlineStatus._Online ? "Online" : "Offline";
          // Send and receive are enabled only when online; both transitional states show as
          // Offline here.
          mnuSend.Enabled = mnuReceive.Enabled = _task.OnlineStat == OnlineStatus._Online;
      }
  }

  #region " 構造体 "

  public struct ControlPositionType
  {
      /// <summary>
      /// Position, size, font, text and order of one control as plain fields, with a Font object
      /// kept next to its name, size and style.
      /// </summary>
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
    /// <summary>
    /// The same four request fields as ComRWInf, plus szData as text.
    /// </summary>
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
    /// <summary>
    /// Values are 0, 1 and 2 in the order shown.
    /// </summary>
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
    /// <summary>
    /// _OK is 0, so _NonCmd is 1, _KeyStat 5, _NonRespon 6, _chksum 7 and _ErrorEnd 9.
    /// </summary>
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
    _ErrorEnd,       // エラー終了
    // 別名
    _Normal = _OK,
    _SetTxtStat = _OK,
    _SetWaitOf = _NonCmd,
    _SetDataFull = _KeyStat,
    _SetNoChange = _NonRespon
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
      /// <summary>
      /// _Online is 0 and _Offline 1; mnuOnlineOffline_Click treats every state but _Offline as
      /// online, while tmUpdate_Tick treats every state but _Online as offline.
      /// </summary>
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
      _ScreenSettingValue,
      /// <summary>
      /// Alias of _NoneFile (0), so the _NoneFile case in SetWriteOrder covers both.
      /// </summary>
      _DataDefault = _NoneFile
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
      /// <summary>
      /// Values count up from 0 in order, so _CH1RD is 1 and _Alm4RD is 12.
      /// </summary>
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
      /// <summary>
      /// The last value, 35.
      /// </summary>
      _StartTimeSet
   } ;
    /// <summary>
    /// Short constants, the same type as SelectedNodeNo; _LogTimeGrp also indexes the tree when the
    /// form loads.
    /// </summary>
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
