/*
 * Shows a startup screen with an image and a progress bar, and a serial-port settings panel that
 * reads from and writes to `_task.SystemXML.Parameter`. On load, the form fills the port list from
 * the ports Windows reports, unless the all-ports box is checked, and sets every control from the
 * saved settings. The OK button copies the controls back and calls `Write()`. Then it either hides
 * the panel, when the initial-setup flag is set, or sets `_task.ForceEnd`. Closing is blocked
 * until `EndFlag` is set from outside, and `FormLoadingFlg` stops the checkbox handler from
 * running while the load code sets the checkbox.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;
using System.IO.Ports;
using System.IO;
using System.Reflection;
using System.Diagnostics;

namespace PELRETO
{
    public partial class formOpening : Form
    {
        /// <summary>
        /// Set only through `EndFlag`; while it is false, every close attempt is cancelled in
        /// `formOpening_FormClosing`.
        /// </summary>
        private bool _bEndFlag;
        private TaskMgr _task;
        /// <summary>
        /// True only while `formOpening_Load` assigns `ckbAllPort.Checked`, so
        /// `ckbAllPort_CheckedChanged` skips its work at that moment.
        /// </summary>
        private bool FormLoadingFlg;

        /// <summary>
        /// 駆動完了フラグ
        /// </summary>
        public bool EndFlag
        {
            set { this._bEndFlag = value; }
        }

        /// <summary>
        /// 初期化処理終了して、プログレスバー進行
        /// </summary>
        public double ProgressValue
        {
            set
            {
                // The bar's `Maximum` is 1000, so a value from 0 to 100 maps onto it; for example
                // 45.67 becomes 456.7 and is truncated to 456. Values outside 0 to 100 give a
                // result outside the bar's range, and the `ProgressBar.Value` setter throws.
                double dProgress = value * 10;
                int iProgress = (int)dProgress;
                this.progressBar1.Value = iProgress;
                // `Refresh` repaints at once, so the bar updates even while the UI thread is busy.
                this.progressBar1.Refresh();
            }
        }

        #region 画面メッセージ
        private void InitLang_formOpening()
        {
            this.Text = Properties.Resources.Opening_0000_formOpening; // 初期画面(システム情報未設定の場合)
            // Clearing first keeps the items set by `InitializeComponent` from being listed twice;
            // the index order is still what `ValueRead` relies on.
            this.cmbValueRead.Items.Clear();
            this.cmbValueRead.Items.AddRange(new object[] {
            Properties.Resources.Opening_0001_cmbValueRead_Items,
            Properties.Resources.Opening_0002_cmbValueRead_Items1});
            this.lblCommPort.Text = Properties.Resources.Main_024_Label4;
            this.lblCommProtocol.Text = Properties.Resources.Main_029_Label1; // 通信プロトコル
            this.lblCommNo.Text = Properties.Resources.Main_031_Label; // 機器番号
            this.lblCommSpeed.Text = Properties.Resources.Main_025_Label3; // 通信速度
            this.lblCommDatabitParity.Text = Properties.Resources.Main_030_Label5; // データ長とパリティ
            this.lblMaxConnect.Text = Properties.Resources.Main_023_Label7;
            this.lblReading.Text = Properties.Resources.Main_026_Label2; // 数値取得
            this.toolStripStatusLabelMakerName.Text = Properties.Resources.Opening_0007_toolStripStatusLabelMakerName; // メーカー名
            this.lblCommStopbit.Text = Properties.Resources.Main_032_stopbit; // ストップビット
            this.ckbAllPort.Text = Properties.Resources.ckbAllPort;
            this.btnDeviceMng.Text = Properties.Resources.btnDeviceMng;
        }
        #endregion 画面メッセージ

        /// <summary>
        /// 初期化処理
        /// </summary>
        public formOpening(TaskMgr task)
        {
            // `InitializeComponent` must run first, because `InitLang_formOpening` overwrites
            // texts that the designer applied from resources.
            InitializeComponent();
            InitLang_formOpening();
            this._task = task;
        }

        /// <summary>
        /// 初期化ロード処理
        /// </summary>
        private void formOpening_Load(object sender, EventArgs e)
        {
            try
            {
                this.Icon = Properties.Resources.icon_main;
                //画面オープンイメージ
                Bitmap bmp;
                // An `Open.png` in the `Image` folder beside the executable overrides the built-in
                // opening image.
                string LoadImageFile = Path.Combine(Application.StartupPath, "Image", "Open.png");
                if (File.Exists(LoadImageFile))
                {
                    bmp = new Bitmap(LoadImageFile);
                }
                else
                {
                    bmp = new Bitmap(Properties.Resources.Open);
                }
                this.picLoad.Height = bmp.Height;
                this.picLoad.Width = bmp.Width;
                // The picture box gets a clone, so disposing `bmp` here does not affect what is
                // displayed and releases the file.
                this.picLoad.Image = (Image)bmp.Clone();
                bmp.Dispose();

                // スレッドタスク用　comPort取得
                this.FormLoadingFlg = true;
                // Assigning `Checked` raises `CheckedChanged`; the flag makes that handler return,
                // so the list is built by the code below instead.
                this.ckbAllPort.Checked = _task.SystemXML.Parameter.AllPortCheck;
                this.FormLoadingFlg = false;

                if (!this.ckbAllPort.Checked)
                {
                    // ComPort取得
                    string[] portList = SerialPort.GetPortNames();

                    this.cmbCommPort.Items.Clear();
                    List<string> portList2 = new List<string>();

                    // When no port is found, COM1 is offered as the only entry, so `portList2` is
                    // never empty.
                    if (portList.Count() > 0)
                    {
                        for (int i = 0; i < portList.Length; i++)
                        {
                            this.cmbCommPort.Items.Add(portList[i]);
                            portList2.Add(portList[i]);
                        }
                    }
                    else
                    {
                        this.cmbCommPort.Items.Add("COM1");
                        portList2.Add("COM1");
                    }

                    // Selection falls back in order: the saved port, then COM1, then the first
                    // listed port.
                    if (portList2.Contains(this._task.SystemXML.Parameter.CommPort))
                    {
                        this.cmbCommPort.Text = _task.SystemXML.Parameter.CommPort;
                    }
                    else
                    {
                        if (portList2.Contains("COM1"))
                        {
                            this.cmbCommPort.Text = "COM1";
                        }
                        else
                        {
                            this.cmbCommPort.Text = portList2[0];
                        }
                    }
                }
                else
                {
                    // With all ports chosen, the list keeps the items loaded by
                    // `InitializeComponent`, and only the saved name is applied.
                    this.cmbCommPort.Text = this._task.SystemXML.Parameter.CommPort;
                }

                this.numMaxConnect.Value = _task.SystemXML.Parameter.MaxConnect;
                this.cmbCommProtocol.Text = _task.SystemXML.Parameter.CommProtocol;
                // `SelectedIndex` throws if the saved number is outside the list; the catch below
                // then reports it, and the remaining fields are not set.
                this.cmbCommNo.SelectedIndex = _task.SystemXML.Parameter.CommNo;
                this.cmbCommDatabitParity.Text = _task.SystemXML.Parameter.CommDatabitParity;
                this.cmbCommSpeed.Text = _task.SystemXML.Parameter.CommSpeed;
                this.cmbCommStopbit.Text = _task.SystemXML.Parameter.CommStopbit;
                this.cmbValueRead.SelectedIndex = _task.SystemXML.Parameter.ValueRead;
            }
            catch (Exception ex)
            {
                // The caption is the name of this handler, taken by reflection.
                MessageBox.Show(ex.Message, MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// formクローズ中チェック処理
        /// </summary>
        private void formOpening_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Answering Yes only sets `_task.ForceEnd`; the close is cancelled in both cases, and
            // the form stays open until `EndFlag` is set.
            if (!this._bEndFlag)
            {
                DialogResult result;
                string msg = Properties.Resources.msg001; // プレゼンス制御を終了しますか？
                string caption = Properties.Resources.msg002; // プレゼンス制御
                result = MessageBox.Show(msg, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    _task.ForceEnd = true;
                }
                //応答なしOKボタンを押してもフォームが閉じない
                e.Cancel = true;
            }
            else
            {
                // Runs 50 passes of `DoEvents` with a 10 ms sleep, about half a second of pumping
                // pending messages before the form closes.
                for (int i = 0; i < 50; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(10);
                }
            }
        }

        
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Every control value is copied into the parameter object before `Write()` persists
            // it, so the saved file reflects the whole panel.
            this._task.SystemXML.Parameter.MaxConnect = (int)numMaxConnect.Value;
            this._task.SystemXML.Parameter.CommPort = cmbCommPort.Text;
            this._task.SystemXML.Parameter.CommProtocol = cmbCommProtocol.Text;
            this._task.SystemXML.Parameter.CommNo = cmbCommNo.SelectedIndex;
            this._task.SystemXML.Parameter.CommDatabitParity = cmbCommDatabitParity.Text;
            this._task.SystemXML.Parameter.CommSpeed = cmbCommSpeed.Text;
            this._task.SystemXML.Parameter.CommStopbit = cmbCommStopbit.Text;
            this._task.SystemXML.Parameter.ValueRead = cmbValueRead.SelectedIndex;
            this._task.SystemXML.Parameter.AllPortCheck = this.ckbAllPort.Checked;
            this._task.SystemXML.Write();

            //設定完了フラグOFF
            if (_task._systemXML.bInitSystemFileFlag)
            {
                // For the initial-setup case, the flag is cleared, the panel is hidden behind the
                // port button, and the method returns without setting `ForceEnd`.
                _task._systemXML.bInitSystemFileFlag = false;
                this.pnlCommCondition.Visible = false;
                this.btnportset.Visible = true;
                return;
            }

            // In all other cases, saving the settings sets `_task.ForceEnd`.
            this._task.ForceEnd = true;
        }

        private void mnuExit_Click(object sender, EventArgs e)
        {
            // `Close` goes through `formOpening_FormClosing`, so without `EndFlag` it only asks
            // the question and stays open.
            this.Close();
        }

        private void btnportset_Click(object sender, EventArgs e)
        {
            // Reopens the settings panel that a first-time save hid.
            this.pnlCommCondition.Visible = true;
            this.btnportset.Visible = false;
        }

        private void btnDeviceMng_Click(object sender, EventArgs e)
        {
            // Starts the Windows Device Manager console.
            System.Diagnostics.Process.Start("devmgmt.msc");
        }

        // 「すべてのポート」チェック変更の場合
        private void ckbAllPort_CheckedChanged(object sender, EventArgs e)
        {
            // Skips the rebuild while the load code is setting the checkbox.
            if (this.FormLoadingFlg)
            {
                return;
            }

            if (this.ckbAllPort.Checked)
            {
                this.cmbCommPort.Items.Clear();
                // Lists COM1 up to `COM{Common.MaxPortNo}`; for example, a maximum of 3 gives
                // COM1, COM2 and COM3, whether or not those ports exist.
                for (int i = 1; i <= Common.MaxPortNo; i++)
                {
                    this.cmbCommPort.Items.Add("COM" + i.ToString());
                }

                // Keeps the saved port shown after the list is replaced.
                this.cmbCommPort.Text = this._task.SystemXML.Parameter.CommPort;
            }
            else
            {
                // ComPort取得
                string[] portList = SerialPort.GetPortNames();

                // Repeats the load logic: detected ports, or COM1 when none are found.
                this.cmbCommPort.Items.Clear();
                List<string> portList2 = new List<string>();

                if (portList.Count() > 0)
                {
                    for (int i = 0; i < portList.Length; i++)
                    {
                        this.cmbCommPort.Items.Add(portList[i]);
                        portList2.Add(portList[i]);
                    }
                }
                else
                {
                    this.cmbCommPort.Items.Add("COM1");
                    portList2.Add("COM1");
                }

                // The early returns give the same order as the load code: the saved port, then
                // COM1, then the first entry.
                if (portList2.Contains(this._task.SystemXML.Parameter.CommPort))
                {
                    this.cmbCommPort.Text = _task.SystemXML.Parameter.CommPort;
                    return;
                }

                if (portList2.Contains("COM1"))
                {
                    this.cmbCommPort.Text = "COM1";
                    return;
                }
                else
                {
                    this.cmbCommPort.Text = portList2[0];
                }
            }
        }
    }
}
