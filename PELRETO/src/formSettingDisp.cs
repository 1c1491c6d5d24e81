using System;
using System.Windows.Forms;

namespace PELRETO
{
	public class formSettingDisp : System.Windows.Forms.Form
	{
		public enum EDispMode
		{
			TIME,
			VALUE
		}
		#region Windows フォーム デザイナで生成されたコード

		//フォームがコンポーネントの一覧をクリーンアップするために dispose をオーバーライドします。
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		//この呼び出しは、Windows フォーム デザイナで必要とされます。
		#region 変数定義
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblNiten;
		private System.Windows.Forms.TextBox txtSec;
		private System.Windows.Forms.TextBox txtMin;
		private System.Windows.Forms.Button cmdDel;
		private System.Windows.Forms.Button cmdTen;
		private System.Windows.Forms.TextBox txtSetDisp;
		private System.Windows.Forms.Button cmd3;
		private System.Windows.Forms.Button cmd2;
		private System.Windows.Forms.Label lblRange;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.Button cmdOk;
		private System.Windows.Forms.Label lblValue;
		private System.Windows.Forms.Label Label1;
		private System.Windows.Forms.Label Label3;
		private System.Windows.Forms.Button cmd0;
		private System.Windows.Forms.Button cmdSign;
		private System.Windows.Forms.Button cmdCe;
		private System.Windows.Forms.Button cmd7;
		private System.Windows.Forms.Button cmd8;
		private System.Windows.Forms.Button cmd9;
		private System.Windows.Forms.Button cmd4;
		private System.Windows.Forms.Button cmd5;
		private System.Windows.Forms.Button cmd6;
		private System.Windows.Forms.Button cmd1;
		private TaskMgr _task;
		private Int32 _nEqNo;
		private ushort _nCHNo;
		private ushort _sznCom;
		private ushort _szhundredsDigit;
		private short _sCurrentValue;
		private short _sSettingValue;
		private EDispMode _dispMode;
		private RANGE _range;
		private bool _bInMs;
		/// <summary>
		/// Order matters: index 0 is txtMin, 1 is txtSec and 2 is txtSetDisp, matching the _nIndex
		/// values set on key press and focus loss.
		/// </summary>
		private System.Collections.Generic.List<TextBox> _lstTexts;
		private int _nIndex;
		private int _nStart;
		private int _nSel;
		private int _nTextLen;
		private string _szTextSet;
		#endregion

		#region 初期化

		//注意: 以下のプロシージャは Windows フォーム デザイナで必要です。
		//Windows フォーム デザイナを使用して変更してください。
		//コード エディタでは変更しないでください。
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(formSettingDisp));
			lblNiten = new System.Windows.Forms.Label();
			txtSec = new System.Windows.Forms.TextBox();
			txtMin = new System.Windows.Forms.TextBox();
			cmdDel = new System.Windows.Forms.Button();
			cmdTen = new System.Windows.Forms.Button();
			txtSetDisp = new System.Windows.Forms.TextBox();
			cmd3 = new System.Windows.Forms.Button();
			cmd2 = new System.Windows.Forms.Button();
			lblRange = new System.Windows.Forms.Label();
			cmdCancel = new System.Windows.Forms.Button();
			cmdOk = new System.Windows.Forms.Button();
			lblValue = new System.Windows.Forms.Label();
			Label1 = new System.Windows.Forms.Label();
			Label3 = new System.Windows.Forms.Label();
			cmd0 = new System.Windows.Forms.Button();
			cmdSign = new System.Windows.Forms.Button();
			cmdCe = new System.Windows.Forms.Button();
			cmd7 = new System.Windows.Forms.Button();
			cmd8 = new System.Windows.Forms.Button();
			cmd9 = new System.Windows.Forms.Button();
			cmd4 = new System.Windows.Forms.Button();
			cmd5 = new System.Windows.Forms.Button();
			cmd6 = new System.Windows.Forms.Button();
			cmd1 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblNiten
			// 
			resources.ApplyResources(this.lblNiten, "lblNiten");
			this.lblNiten.Name = "lblNiten";
			// 
			// txtSec
			// 
			resources.ApplyResources(this.txtSec, "txtSec");
			this.txtSec.Name = "txtSec";
			this.txtSec.Tag = "15";
			// 
			// txtMin
			// 
			resources.ApplyResources(this.txtMin, "txtMin");
			this.txtMin.Name = "txtMin";
			this.txtMin.Tag = "14";
			// 
			// cmdDel
			// 
			resources.ApplyResources(this.cmdDel, "cmdDel");
			this.cmdDel.CausesValidation = false;

			this.cmdDel.Name = "cmdDel";
			this.cmdDel.TabStop = false;
			this.cmdDel.Tag = "12";
			this.cmdDel.UseVisualStyleBackColor = true;
			// 
			// cmdTen
			// 
			resources.ApplyResources(this.cmdTen, "cmdTen");
			this.cmdTen.CausesValidation = false;

			this.cmdTen.Name = "cmdTen";
			this.cmdTen.TabStop = false;
			this.cmdTen.Tag = "10";
			this.cmdTen.UseVisualStyleBackColor = true;
			// 
			// txtSetDisp
			// 
			resources.ApplyResources(this.txtSetDisp, "txtSetDisp");
			this.txtSetDisp.Name = "txtSetDisp";
			this.txtSetDisp.Tag = "16";
			// 
			// cmd3
			// 
			resources.ApplyResources(this.cmd3, "cmd3");
			this.cmd3.CausesValidation = false;

			this.cmd3.Name = "cmd3";
			this.cmd3.TabStop = false;
			this.cmd3.Tag = "3";
			this.cmd3.UseVisualStyleBackColor = true;
			// 
			// cmd2
			// 
			resources.ApplyResources(this.cmd2, "cmd2");
			this.cmd2.CausesValidation = false;

			this.cmd2.Name = "cmd2";
			this.cmd2.TabStop = false;
			this.cmd2.Tag = "2";
			this.cmd2.UseVisualStyleBackColor = true;
			// 
			// lblRange
			// 
			resources.ApplyResources(this.lblRange, "lblRange");
			this.lblRange.Name = "lblRange";
			// 
			// cmdCancel
			// 
			resources.ApplyResources(this.cmdCancel, "cmdCancel");
			this.cmdCancel.CausesValidation = false;

			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.TabStop = false;
			this.cmdCancel.UseVisualStyleBackColor = true;
			this.cmdCancel.Click += new System.EventHandler(cmdCancel_Click);
			// 
			// cmdOk
			// 
			resources.ApplyResources(this.cmdOk, "cmdOk");
			this.cmdOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.cmdOk.Name = "cmdOk";
			this.cmdOk.TabStop = false;
			this.cmdOk.UseVisualStyleBackColor = true;
			this.cmdOk.Click += new System.EventHandler(cmdOk_Click);
			// 
			// lblValue
			// 
			resources.ApplyResources(this.lblValue, "lblValue");
			this.lblValue.Name = "lblValue";
			// 
			// Label1
			// 
			resources.ApplyResources(this.Label1, "Label1");
			this.Label1.Name = "Label1";
			// 
			// Label3
			// 
			resources.ApplyResources(this.Label3, "Label3");
			this.Label3.Name = "Label3";
			// 
			// cmd0
			// 
			resources.ApplyResources(this.cmd0, "cmd0");
			this.cmd0.CausesValidation = false;

			this.cmd0.Name = "cmd0";
			this.cmd0.TabStop = false;
			this.cmd0.Tag = "0";
			this.cmd0.UseVisualStyleBackColor = true;
			// 
			// cmdSign
			// 
			resources.ApplyResources(this.cmdSign, "cmdSign");
			this.cmdSign.CausesValidation = false;

			this.cmdSign.Name = "cmdSign";
			this.cmdSign.TabStop = false;
			this.cmdSign.Tag = "11";
			this.cmdSign.UseVisualStyleBackColor = true;
			// 
			// cmdCe
			// 
			resources.ApplyResources(this.cmdCe, "cmdCe");
			this.cmdCe.CausesValidation = false;

			this.cmdCe.Name = "cmdCe";
			this.cmdCe.TabStop = false;
			this.cmdCe.Tag = "13";
			this.cmdCe.UseVisualStyleBackColor = true;
			// 
			// cmd7
			// 
			resources.ApplyResources(this.cmd7, "cmd7");
			this.cmd7.CausesValidation = false;

			this.cmd7.Name = "cmd7";
			this.cmd7.TabStop = false;
			this.cmd7.Tag = "7";
			this.cmd7.UseVisualStyleBackColor = true;
			// 
			// cmd8
			// 
			resources.ApplyResources(this.cmd8, "cmd8");
			this.cmd8.CausesValidation = false;

			this.cmd8.Name = "cmd8";
			this.cmd8.TabStop = false;
			this.cmd8.Tag = "8";
			this.cmd8.UseVisualStyleBackColor = true;
			// 
			// cmd9
			// 
			resources.ApplyResources(this.cmd9, "cmd9");
			this.cmd9.CausesValidation = false;

			this.cmd9.Name = "cmd9";
			this.cmd9.TabStop = false;
			this.cmd9.Tag = "9";
			this.cmd9.UseVisualStyleBackColor = true;
			// 
			// cmd4
			// 
			resources.ApplyResources(this.cmd4, "cmd4");
			this.cmd4.CausesValidation = false;

			this.cmd4.Name = "cmd4";
			this.cmd4.TabStop = false;
			this.cmd4.Tag = "4";
			this.cmd4.UseVisualStyleBackColor = true;
			// 
			// cmd5
			// 
			resources.ApplyResources(this.cmd5, "cmd5");
			this.cmd5.CausesValidation = false;

			this.cmd5.Name = "cmd5";
			this.cmd5.TabStop = false;
			this.cmd5.Tag = "5";
			this.cmd5.UseVisualStyleBackColor = true;
			// 
			// cmd6
			// 
			resources.ApplyResources(this.cmd6, "cmd6");
			this.cmd6.CausesValidation = false;

			this.cmd6.Name = "cmd6";
			this.cmd6.TabStop = false;
			this.cmd6.Tag = "6";
			this.cmd6.UseVisualStyleBackColor = true;
			// 
			// cmd1
			// 
			resources.ApplyResources(this.cmd1, "cmd1");
			this.cmd1.CausesValidation = false;

			this.cmd1.Name = "cmd1";
			this.cmd1.TabStop = false;
			this.cmd1.Tag = "1";
			this.cmd1.UseVisualStyleBackColor = true;
			// 
			// formSettingDisp
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.FromArgb(186, 215, 166);
			resources.ApplyResources(this, "$this");

			this.ControlBox = false;
			this.Controls.Add(this.lblNiten);
			this.Controls.Add(this.txtSec);
			this.Controls.Add(this.txtMin);
			this.Controls.Add(this.cmdDel);
			this.Controls.Add(this.cmdTen);
			this.Controls.Add(this.txtSetDisp);
			this.Controls.Add(this.cmd3);
			this.Controls.Add(this.cmd2);
			this.Controls.Add(this.lblRange);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cmdOk);
			this.Controls.Add(this.lblValue);
			this.Controls.Add(this.Label1);
			this.Controls.Add(this.Label3);
			this.Controls.Add(this.cmd0);
			this.Controls.Add(this.cmdSign);
			this.Controls.Add(this.cmdCe);
			this.Controls.Add(this.cmd7);
			this.Controls.Add(this.cmd8);
			this.Controls.Add(this.cmd9);
			this.Controls.Add(this.cmd4);
			this.Controls.Add(this.cmd5);
			this.Controls.Add(this.cmd6);
			this.Controls.Add(this.cmd1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "formSettingDisp";
			this.Load += new System.EventHandler(formSettingDisp_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#endregion
		#region プロパティ

		public int EqNo
		{
			set { _nEqNo = value; }
		}
		public ushort CHNo
		{
			set { _nCHNo = value; }
		}
		public ushort nCom
		{
			set { _sznCom = value; }
		}
		public ushort hundredsDigit
		{
			set { _szhundredsDigit = value; }
		}
		public EDispMode DispMode
		{
			set { _dispMode = value; }
		}
		public short CurrentValue
		{
			set { _sCurrentValue = value; }
		}
		#endregion
		#region  多言語対応 
		/// <summary>
		/// 画面を初期化する
		/// </summary>
		private void InitLang_formSettingDisp()
		{
			this.Text = Properties.Resources.SettingDisp_000_formSettingDisp;
			this.Label1.Text = Properties.Resources.SettingDisp_001_Label1;
			this.Label3.Text = Properties.Resources.SettingDisp_002_Label3;
			this.cmdOk.Text = Properties.Resources.SettingDisp_003_cmdOk;
			this.cmdCancel.Text = Properties.Resources.SettingDisp_004_cmdCancel;
		}
		#endregion
		#region コンストラクタ

		public formSettingDisp(TaskMgr task)
		{
			InitializeComponent();
			InitLang_formSettingDisp();
			_task = task;
		}
		#endregion
		#region Formイベント

		private void formSettingDisp_Load(object sender, EventArgs e)
		{
			txtMin.Enter += Text_Enter;
			txtSec.Enter += Text_Enter;
			txtSetDisp.Enter += Text_Enter;
			txtMin.Validating += Text_Validating;
			txtSec.Validating += Text_Validating;
			txtSetDisp.Validating += Text_Validating;
			txtMin.Validated += Text_Validated;
			txtSec.Validated += Text_Validated;
			txtSetDisp.Validated += Text_Validated;
			txtMin.LostFocus += Text_LostFocus;
			txtSec.LostFocus += Text_LostFocus;
			txtSetDisp.LostFocus += Text_LostFocus;
			this.txtMin.KeyPress += Text_KeyPress;
			this.txtSec.KeyPress += Text_KeyPress;
			this.txtSetDisp.KeyPress += Text_KeyPress;
			this.cmd0.Click += Cmd_Click;
			this.cmd1.Click += Cmd_Click;
			this.cmd2.Click += Cmd_Click;
			this.cmd3.Click += Cmd_Click;
			this.cmd4.Click += Cmd_Click;
			this.cmd5.Click += Cmd_Click;
			this.cmd6.Click += Cmd_Click;
			this.cmd7.Click += Cmd_Click;
			this.cmd8.Click += Cmd_Click;
			this.cmd9.Click += Cmd_Click;
			this.cmdTen.Click += Cmd_Click;
			this.cmdSign.Click += Cmd_Click;
			this.cmdDel.Click += Cmd_Click;
			this.cmdCe.Click += Cmd_Click;
			_lstTexts = new System.Collections.Generic.List<TextBox>();
			_lstTexts.Add(this.txtMin);
			_lstTexts.Add(this.txtSec);
			_lstTexts.Add(this.txtSetDisp);
			// Starting equal to the current value means OK without an edit writes nothing.
			_sSettingValue = _sCurrentValue;
			_range = _task.MakeRange(_nEqNo, _nCHNo, _sznCom);
			string szUnit = _task.MakeUnit(_nCHNo, _sznCom);
			switch (_dispMode) {
				case EDispMode.TIME:
					txtMin.Visible = true;
					txtSec.Visible = true;
					lblNiten.Visible = true;
					txtSetDisp.Visible = false;
					cmdSign.Enabled = false;
					cmdTen.Enabled = false;

					// Example: 754 shows as "12" and "34".
					txtMin.Text = string.Format("{0:00}", _sCurrentValue / 60);
					txtSec.Text = string.Format("{0:00}", _sCurrentValue % 60);
					lblValue.Text = string.Format("{0}:{1}{2}", txtMin.Text, txtSec.Text, szUnit);
					if (_sznCom == 14) {
						string szLower = string.Format("{0:00}:{1:00}", (short)(_range.Lower / 60), (short)(_range.Lower % 60));
						lblRange.Text = string.Format("{0} {1} 23:59", szLower, Properties.Resources.tani010);
					} else {
						lblRange.Text = string.Format("00:00 {0} 23:59", Properties.Resources.tani010);
					}
					break;
				case EDispMode.VALUE:
					txtMin.Visible = false;
					txtSec.Visible = false;
					lblNiten.Visible = false;
					txtSetDisp.Visible = true;
					// The sign and decimal keys are offered only when the range allows negatives
					// or decimal places, and typed '-' and '.' follow the same enables.
					if (_range.Lower >= 0) {
						cmdSign.Enabled = false;
					} else {
						cmdSign.Enabled = true;
					}
					if (_range.Digit == 0) {
						cmdTen.Enabled = false;
					} else {
						cmdTen.Enabled = true;
					}
					// Stored values are scaled integers: 1234 with Digit 2 shows as "12.34".
					txtSetDisp.Text = MakeText(_sCurrentValue, _range.Digit);
					lblValue.Text = string.Format("{0}{1}", txtSetDisp.Text, szUnit);
					lblRange.Text = string.Format("{0} {1} {2}", MakeText((short)_range.Lower, _range.Digit), Properties.Resources.tani010, MakeText((short)_range.Upper, _range.Digit));
					break;
			}
		}
		#endregion
		#region OK/Cancelボタン

		private void cmdOk_Click(object sender, EventArgs e)
		{
			bool bRst;
			short sMin, sSec;
			short sTime = 0;
			if (_sCurrentValue != _sSettingValue) {
				//変更がある時
				if (_sznCom == 14) {
					bRst = short.TryParse(txtMin.Text, out sMin);
					if (!bRst) {
						sMin = 0;
					}
					bRst = short.TryParse(txtSec.Text, out sSec);
					if (!bRst) {
						sSec = 0;
					}
					sTime = (short)(sMin * 60 + sSec);
					// Setting DialogResult to None keeps the dialog open despite the OK button's
					// own DialogResult.
					if (sTime < (short)_range.Lower) {
						MessageBox.Show(Properties.Resources.msg040, Properties.Resources.msg000);
						this.DialogResult = System.Windows.Forms.DialogResult.None;
						return;
					}
				}
				//値をASCIIコードにして送る
				string szData = API.Right("0000" + API.ConvShortToHex(_sSettingValue), 4);
				// When online with instrument data loaded, the value goes to the instrument;
				// otherwise only the in-memory data changes.
				if (_task.RDFStat == ERDFs._LULFile && _task.OnlineStat == OnlineStatus._Online) {
					_task.Sendcomm.OneItemWrite(_nEqNo, _sznCom, _szhundredsDigit, 0, szData, true);
				} else {
					// 設定値画面初回起動時には設定値データを作成します。
					if (_task.RDFStat != ERDFs._ScreenSettingValue) {
						ushort sznCom;
						string szKey = "";
						System.Collections.Generic.List<ComRWInf> lstRW = _task.GetItemList(EListType._AllRD, 0);
						for (int nIndex = 0; nIndex < lstRW.Count; nIndex++) {
							sznCom = lstRW[nIndex].nCom;
							szKey = Common.GetDicKey(sznCom);
							switch (_task.RDFStat) {
								case ERDFs._CopyData:
									_task.DataScreenSetting[szKey] = _task.DataCopy[szKey];
									continue;
								case ERDFs._ReadFile:
									_task.DataScreenSetting[szKey] = _task.DataRead[szKey];
									continue;
								case ERDFs._NoneFile:
									_task.DataScreenSetting[szKey] = _task.DataDefaut[szKey];
									continue;
								case ERDFs._LULFile:
									_task.DataScreenSetting[szKey] = _task.DataRD[szKey];
									continue;
							}
						}
						_task.RDFStat = ERDFs._ScreenSettingValue;
					}
					// 変更値をデータに保存します。
					string vszKey = Common.GetDicKey(_sznCom);
					// The new value goes into all three dictionaries before the offline
					// recalculation and the copy that follows.
					_task.DataScreenSetting[vszKey] = _sSettingValue;
					_task.DataRD[vszKey] = _sSettingValue;
					_task.DataTemporary[vszKey] = _sSettingValue;
					_task.GetDataOffline(_task.GetEListType(_sznCom), _nCHNo, _sznCom);
					_task.DictionaryCopy(_task.DataTemporary, _task.DataRD, _task.GetItemList(EListType._AllRD, 0));
				}
			}
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Close();
		}
		private void cmdCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Close();
		}
		#endregion
		#region テキストボックス

		private void Text_Enter(object sender, EventArgs e)
		{
			// _bInMs is true only in txtMin, and Cmd_Click passes it to SelectNextControl as the
			// forward flag.
			if (sender.Equals(txtSec)) {
				_bInMs = false;
				txtSec.SelectAll();
			}
			if (sender.Equals(txtMin)) {
				_bInMs = true;
				txtMin.SelectAll();
			}
			if (sender.Equals(txtSetDisp)) {
				_bInMs = false;
				txtSetDisp.SelectAll();
			}
		}
		private void Text_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Validation is skipped while the active control has CausesValidation false, as the
			// keypad and Cancel buttons do.
			if (!this.ActiveControl.CausesValidation || !this.CausesValidation) {
				return;
			}
			// Mono also validates the boxes that this mode hides when the dialog closes
			if (!((Control)sender).Visible) {
				return;
			}
			bool bRst;
			bool bErr = false;
			try {
				short sMin, sSec;
				// Seconds must be 0 to 59, and nonzero seconds are refused above 23 minutes. A
				// failing txtMin counts as 0 here, so only the validated box reports a parse
				// error.
				if (sender.Equals(txtSec)) {
					bRst = short.TryParse(txtMin.Text, out sMin);
					if (!bRst) {
						sMin = 0;
					}
					bRst = short.TryParse(txtSec.Text, out sSec);
					if (!bRst) {
						sSec = 0;
						bErr = true;
					}
					if (bErr) {
						MessageBox.Show(Properties.Resources.msg040, Properties.Resources.msg000);
						e.Cancel = true;
						_lstTexts[_nIndex].SelectAll();
					} else if (sSec < 0 || sSec > 59 || (sMin > 23 && sSec != 0)) {
						MessageBox.Show(Properties.Resources.msg040, Properties.Resources.msg000);
						e.Cancel = true;
						_lstTexts[_nIndex].SelectAll();
					}
				}
				// Minutes must be 0 to 23, and here too only the validated box reports a parse
				// error.
				if (sender.Equals(txtMin)) {
					bRst = short.TryParse(txtMin.Text, out sMin);
					if (!bRst) {
						sMin = 0;
						bErr = true;
					}
					bRst = short.TryParse(txtSec.Text, out sSec);
					if (!bRst) {
						sSec = 0;
					}
					if (bErr) {
						MessageBox.Show(Properties.Resources.msg040, Properties.Resources.msg000);
						e.Cancel = true;
						_lstTexts[_nIndex].SelectAll();
					} else if (sMin < 0 || sMin > 23 || (sMin > 23 && sSec > 0)) {
						MessageBox.Show(Properties.Resources.msg040, Properties.Resources.msg000);
						e.Cancel = true;
						_lstTexts[_nIndex].SelectAll();
					}
				}
				if (sender.Equals(txtSetDisp)) {
					float fDisp;
					// Counts the decimal places after the last '.' in the range text and in the
					// entry, where no '.' gives -1. Example: a range ending "99.9" allows 1, so
					// "5.25" with 2 is refused.
					int nSyou = lblRange.Text.LastIndexOf(".");
					nSyou = nSyou > -1 ? (lblRange.Text.Length - 1) - nSyou : -1;
					int nSyou2 = txtSetDisp.Text.LastIndexOf(".");
					nSyou2 = nSyou2 > -1 ? (txtSetDisp.Text.Length - 1) - nSyou2 : -1;
					// Text that does not parse is checked as 0.
					bRst = float.TryParse(txtSetDisp.Text, out fDisp);
					if (!bRst) {
						fDisp = 0;
					}
					// For items 81 to 96 a failed range check does not return early, so both
					// messages can appear.
					if ((_sznCom >= 81) && (_sznCom <= 96)) {
						if ((fDisp < float.Parse(MakeText((short)_range.Lower, _range.Digit))) || (fDisp > float.Parse(MakeText((short)_range.Upper, _range.Digit))) || nSyou2 > nSyou) {
							MessageBox.Show(Properties.Resources.msg040, Properties.Resources.msg000);
							e.Cancel = true;
							_lstTexts[_nIndex].SelectAll();
						}

						//check log logic.
						ushort nCh = (ushort)(_sznCom - 81);
						short val = (short)fDisp;
						ushort nLogYesCom = (ushort)(17 + nCh);
						string szKey1 = Common.GetDicKey(nLogYesCom);
						// Example: item 85 gives nCh 4 and log-enable item 21. When that item
						// reads 1, the other log items plus this value may not exceed 16.
						if (_task.DataRD[szKey1] == 1)   //item was enable.
						{
							short nLogItemCount = _task.CheckLogItemCount_ExceptSettingItem(_sznCom);
							if ((short)(nLogItemCount + val) > 16) {
								MessageBox.Show(Properties.Resources.msg172, Properties.Resources.msg000);
								e.Cancel = true;
								_lstTexts[_nIndex].SelectAll();
							}
						}
					} else if (fDisp < float.Parse(MakeText((short)_range.Lower, _range.Digit)) || fDisp > float.Parse(MakeText((short)_range.Upper, _range.Digit)) || nSyou2 > nSyou) {
						MessageBox.Show(Properties.Resources.msg040, Properties.Resources.msg000);
						e.Cancel = true;
						_lstTexts[_nIndex].SelectAll();
					}
				}
			} catch (Exception) {
				// Any exception here, such as float.Parse failing on an empty range text, counts
				// as invalid input.
				MessageBox.Show(Properties.Resources.msg040, Properties.Resources.msg000);
				e.Cancel = true;
				_lstTexts[_nIndex].SelectAll();
			}
		}
		private void Text_Validated(object sender, EventArgs e)
		{
			if (!this.ActiveControl.CausesValidation || !this.CausesValidation) {
				return;
			}
			bool bRst;
			bool bErr = false;
			if (sender.Equals(txtSec) || sender.Equals(txtMin)) {
				short sMin, sSec;
				bRst = short.TryParse(txtMin.Text, out sMin);
				if (!bRst) {
					sMin = 0;
					bErr = true;
				}
				bRst = short.TryParse(txtSec.Text, out sSec);
				if (!bRst) {
					sSec = 0;
					bErr = true;
				}
                // Both boxes reading "--" stores -1. Otherwise a box that fails to parse counts as
                // 0, and 12 with 34 gives 754.
                if ((bErr) && ((txtSec.Text == "--") && (txtMin.Text == "--")))
                {
                    _sSettingValue = -1;
                }
                else {
				    _sSettingValue = (short)(sMin * 60 + sSec);
                }
			}
			if (sender.Equals(txtSetDisp)) {
				float fSet;
				bRst = float.TryParse(txtSetDisp.Text, out fSet);
				if (!bRst) {
					fSet = 0;
				} else {
					// Example: "12.34" with Digit 2 becomes 1234. Only Digit 3 or more is rounded;
					// below that the cast truncates toward zero.
					fSet = fSet * (float)Math.Pow(10, _range.Digit);
					if (_range.Digit >= 3) {
						fSet = (float)Math.Round(fSet);
					}
				}
				_sSettingValue = (short)fSet;
			}
		}
		private void Text_LostFocus(object sender, EventArgs e)
		{
			// Records which box was left last and its caret, so a keypad click edits that box.
			if (sender.Equals(txtMin)) {
				_nIndex = 0;
			}
			if (sender.Equals(txtSec)) {
				_nIndex = 1;
			}
			if (sender.Equals(txtSetDisp)) {
				_nIndex = 2;
			}
			TextIchi();
		}
		private void Text_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.Handled)
				return;
			if (sender.Equals(txtMin)) {
				_nIndex = 0;
			}
			if (sender.Equals(txtSec)) {
				_nIndex = 1;
			}
			if (sender.Equals(txtSetDisp)) {
				_nIndex = 2;
			}
			TextIchi();
			// 文字列を作る
			string s = string.Empty;
			// s is the text with the selection removed: "1234" with the caret at 1 and 2
			// characters selected gives "14".
			if (_nTextLen != 0) {
				s = string.Format("{0}{1}", _szTextSet.Substring(0, _nStart), _szTextSet.Substring(_nStart + _nSel, _nTextLen - (_nStart + _nSel)));
			}
			switch (e.KeyChar) {
				case '0':
				case '1':
				case '2':
				case '3':
				case '4':
				case '5':
				case '6':
				case '7':
				case '8':
				case '9':
					// MaxLengthは別として、_lstTexts[_nIndex].MaxLengthを制御する。
					if ((_lstTexts[_nIndex].Text.Length >= _lstTexts[_nIndex].MaxLength) && _nSel == 0) {
						// At MaxLength with nothing selected the key is dropped, and lowering
						// _nStart cancels the +1 applied to the caret below, so the caret stays
						// put.
						_nStart -= 1;
					} else {
						s = s.Insert(_nStart, string.Format("{0}", e.KeyChar));
					}
					break;
				case '-':
					if (cmdSign.Enabled) {
						s = s.Insert(_nStart, string.Format("{0}", e.KeyChar));
					} else {
						e.Handled = true;
						return;
					}
					break;
				case '.':
					if (!cmdTen.Enabled) {
						e.Handled = true;
						return;
					}
					//終わりならSkip
					if ((_lstTexts[_nIndex].TextLength >= _lstTexts[_nIndex].MaxLength) && _nSel == 0) {
						_nStart -= 1;
					} else if ((s.IndexOf(".") >= 0) && _nSel == 0) {
						//小数点が入ってるならSkip
						_nStart -= 1;
					} else {
						s = s.Insert(_nStart, string.Format("{0}", e.KeyChar));
					}
					break;
				// The caret ends at _nStart - 1 after the +1 below, and Math.Max keeps it from
				// going under 0. At position 0 nothing is removed.
				case (char)8:
					//BackSpace
					if (s == string.Empty || _nSel != 0) {
						_nStart -= 1;
					} else {
						//カーソルが前にある: 消す文字はない
						if (_nStart == 0) {
							//カーソルが後ろにある
						} else if (_nStart == _nTextLen) {
							s = s.Substring(0, _nTextLen - 1);
						} else {
							s = string.Format("{0}{1}", s.Substring(0, _nStart - 1), s.Substring(_nStart));
						}
						_nStart = Math.Max(-1, _nStart - 2);
					}
					break;
				// Esc and Enter close the dialog through the Cancel and OK buttons.
				case (char)27:
					//Esc
					_lstTexts[_nIndex].Modified = false;
					cmdCancel.PerformClick();
					break;
				case (char)13:
					//Enter
					_lstTexts[_nIndex].Modified = true;
					cmdOk.PerformClick();
					break;
				default:
					// Every other key is swallowed, so only digits, '-', '.', BackSpace, Esc and
					// Enter reach the box.
					e.Handled = true;
					return;
			}
			// 文字列をセット
			_lstTexts[_nIndex].Text = s;
			_lstTexts[_nIndex].SelectionStart = (_nStart + 1);
			TextIchi();
			_lstTexts[_nIndex].Modified = true;
			e.Handled = true;
		}
		private void Cmd_Click(object sender, EventArgs e)
		{
			// Indexed by button Tag: 0 to 9 are digits, 10 is '.' and 11 is '-'. Tags 12 and 13
			// are BackSpace and clear, which use no entry.
			string[] keyTexts = {
				"0",
				"1",
				"2",
				"3",
				"4",
				"5",
				"6",
				"7",
				"8",
				"9",
				".",
				"-"
			};
			// Focus returns to a text box before editing, with the direction taken from _bInMs.
			this.TopLevelControl.SelectNextControl(this, _bInMs, true, true, true);
			// 文字列を作る
			string s = string.Empty;
			if (_nTextLen != 0) {
				s = string.Format("{0}{1}", _szTextSet.Substring(0, _nStart), _szTextSet.Substring(_nStart + _nSel, _nTextLen - (_nStart + _nSel)));
			}
			Button ctrl = sender as Button;
			int nTag = Convert.ToInt32(ctrl.Tag);
			switch (nTag) {
				case 0:
				case 1:
				case 2:
				case 3:
				case 4:
				case 5:
				case 6:
				case 7:
				case 8:
				case 9:
					//最大値オーバーしたらSkip
					if ((_lstTexts[_nIndex].Text.Length >= _lstTexts[_nIndex].MaxLength) && _nSel == 0) {
						_nStart -= 1;
					} else {
						s = s.Insert(_nStart, keyTexts[nTag]);
					}
					break;
				case 10:
					//終わりならSkip
					if ((_lstTexts[_nIndex].TextLength >= _lstTexts[_nIndex].MaxLength) && _nSel == 0) {
						_nStart -= 1;
					} else if ((s.IndexOf(".") >= 0) && _nSel == 0) {
						//小数点が入ってるならSkip
						_nStart -= 1;
					} else {
						s = s.Insert(_nStart, keyTexts[nTag]);
					}
					break;
				// The minus toggles: an existing one is dropped from the front and the caret moves
				// back, otherwise one is put in front.
				case 11:
					//終わりでマイナス記号が入ってないならSkip
					if ((_lstTexts[_nIndex].TextLength >= _lstTexts[_nIndex].MaxLength) && _lstTexts[_nIndex].Text.Substring(0, 1) != "-" && _nSel == 0) {
						//「＋－＋」にならないように
						_nStart -= 1;
					} else if (s.IndexOf("-") >= 0) {
						//マイナス記号が入ってるなら外す
						s = s.Substring(1);
						_nStart = Math.Max(-1, _nStart - 2);
						//マイナスが入ってない
					} else {
						s = s.Insert(0, keyTexts[nTag]);
					}
					break;
				case 12:
					//BackSpace
					if (s == string.Empty || _nSel != 0) {
						_nStart -= 1;
					} else {
						//カーソルが前に先頭にある: 消す文字はない
						if (_nStart == 0) {
							//カーソルが後ろ終わりにある
						} else if (_nStart == _nTextLen) {
							s = s.Substring(0, _nTextLen - 1);
							//BackSpace
						} else {
							s = string.Format("{0}{1}", s.Substring(0, _nStart - 1), s.Substring(_nStart));
						}
						_nStart = Math.Max(-1, _nStart - 2);
					}
					break;
				// Tag 13 empties the whole box rather than one character.
				case 13:
					//Esc
					s = string.Empty;
					_nStart -= 1;
					break;
			}
			// 文字列をセット
			_lstTexts[_nIndex].Text = s;
			_lstTexts[_nIndex].SelectionStart = (_nStart + 1);
			_lstTexts[_nIndex].SelectionLength = 0;
			_lstTexts[_nIndex].Modified = true;
		}
		private void TextIchi()
		{
			_szTextSet = _lstTexts[_nIndex].Text;
			double dData;
			// Partial entries "-", "-." and "." count as editable. Any other text that does not
			// parse resets the snapshot to empty with the caret at 0.
			if (!double.TryParse(_szTextSet, out dData) && _szTextSet != "-" && _szTextSet != "-." && _szTextSet != ".") {
				_nStart = 0;
				_nSel = 0;
				_nTextLen = 0;
				_szTextSet = string.Empty;
			} else {
				_nStart = _lstTexts[_nIndex].SelectionStart;
				_nSel = _lstTexts[_nIndex].SelectionLength;
				_nTextLen = _lstTexts[_nIndex].TextLength;
			}
		}
		#endregion
		#region 単位変換

		/// <summary>
		/// Example: -505 with Digit 1 gives "-50.5". Formatting uses _range.Digit rather than
		/// sDigit, and every caller here passes _range.Digit.
		/// </summary>
		private string MakeText(short sValue, short sDigit)
		{
			double dValue = sValue / (System.Math.Pow(10, sDigit));
			return MakeRangeText((float)dValue);
		}
		private string MakeRangeText(float fValue)
		{
			string szText = string.Empty;
			// A Digit outside 0 to 4 yields an empty string.
			switch (_range.Digit) {
				case 0:
					szText = string.Format("{0:F0}", fValue);
					break;
				case 1:
					szText = string.Format("{0:F1}", fValue);
					break;
				case 2:
					szText = string.Format("{0:F2}", fValue);
					break;
				case 3:
					szText = string.Format("{0:F3}", fValue);
					break;
				case 4:
					szText = string.Format("{0:F4}", fValue);
					break;
			}
			return szText;
		}
		#endregion
	}
}
