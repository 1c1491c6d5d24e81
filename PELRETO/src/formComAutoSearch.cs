/*
 * Searches the machine's serial ports for a device that answers. Each port is tried with one fixed
 * setting: 9600 baud, 7 data bits, even parity, one stop bit, protocol 0 and connect number 0.
 * Clicking Search clears the cancel flag and runs CommunicationSearch on the UI thread. For each
 * port, the search opens the shared TaskMgr's LULCom, pushes the settings with LoadComSet and
 * makes one read at address "0000". The dialog closes with OK on a matching reply, and with Cancel
 * on a non-matching reply or when no port gives a normal reply. The task's ComPortOpen is updated
 * whenever LULCom is opened or closed.
 */
using PELRETO.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
namespace PELRETO
{
    public class formComAutoSearch : Form
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a window whose minimum and maximum sizes are equal, so it cannot be resized. A
        /// row of six white labels shows the port, speed, connect number, parity/data bits, stop
        /// bits and protocol, which ScreenUpdate fills in. The texts set here are replaced by
        /// InitLang_formComAutoSearch.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(formComAutoSearch));
            this.Cmd_Cancel = new Button();
            this.Lbl_Protocol = new Label();
            this.Lbl_Stopbit = new Label();
            this.Lbl_Parity = new Label();
            this.Lbl_No = new Label();
            this.Lbl_Speed = new Label();
            this.Lbl_Port = new Label();
            this.Label2 = new Label();
            this.Label1 = new Label();
            this.btnSearch = new Button();
            base.SuspendLayout();
            this.Cmd_Cancel.Cursor = Cursors.Default;
            this.Cmd_Cancel.ImeMode = ImeMode.NoControl;
            this.Cmd_Cancel.Location = new Point(227, 150);
            this.Cmd_Cancel.Name = "Cmd_Cancel";
            this.Cmd_Cancel.Size = new Size(114, 28);
            this.Cmd_Cancel.TabIndex = 21;
            this.Cmd_Cancel.Text = "Cancel";
            this.Cmd_Cancel.UseVisualStyleBackColor = true;
            this.Cmd_Cancel.Click += this.Cmd_Cancel_Click;
            this.Lbl_Protocol.BackColor = Color.White;
            this.Lbl_Protocol.BorderStyle = BorderStyle.Fixed3D;
            this.Lbl_Protocol.Font = new Font("ＭＳ Ｐゴシック", 9f);
            this.Lbl_Protocol.ImageAlign = ContentAlignment.MiddleRight;
            this.Lbl_Protocol.ImeMode = ImeMode.NoControl;
            this.Lbl_Protocol.Location = new Point(312, 106);
            this.Lbl_Protocol.Name = "Lbl_Protocol";
            this.Lbl_Protocol.Size = new Size(83, 21);
            this.Lbl_Protocol.TabIndex = 20;
            this.Lbl_Protocol.TextAlign = ContentAlignment.MiddleRight;
            this.Lbl_Stopbit.BackColor = Color.White;
            this.Lbl_Stopbit.BorderStyle = BorderStyle.Fixed3D;
            this.Lbl_Stopbit.Font = new Font("ＭＳ Ｐゴシック", 9f);
            this.Lbl_Stopbit.ImageAlign = ContentAlignment.MiddleRight;
            this.Lbl_Stopbit.ImeMode = ImeMode.NoControl;
            this.Lbl_Stopbit.Location = new Point(276, 106);
            this.Lbl_Stopbit.Name = "Lbl_Stopbit";
            this.Lbl_Stopbit.Size = new Size(30, 21);
            this.Lbl_Stopbit.TabIndex = 19;
            this.Lbl_Stopbit.TextAlign = ContentAlignment.MiddleRight;
            this.Lbl_Parity.BackColor = Color.White;
            this.Lbl_Parity.BorderStyle = BorderStyle.Fixed3D;
            this.Lbl_Parity.Font = new Font("ＭＳ Ｐゴシック", 9f);
            this.Lbl_Parity.ImageAlign = ContentAlignment.MiddleRight;
            this.Lbl_Parity.ImeMode = ImeMode.NoControl;
            this.Lbl_Parity.Location = new Point(204, 106);
            this.Lbl_Parity.Name = "Lbl_Parity";
            this.Lbl_Parity.Size = new Size(64, 21);
            this.Lbl_Parity.TabIndex = 17;
            this.Lbl_Parity.TextAlign = ContentAlignment.MiddleRight;
            this.Lbl_No.BackColor = Color.White;
            this.Lbl_No.BorderStyle = BorderStyle.Fixed3D;
            this.Lbl_No.Font = new Font("ＭＳ Ｐゴシック", 9f);
            this.Lbl_No.ImageAlign = ContentAlignment.MiddleRight;
            this.Lbl_No.ImeMode = ImeMode.NoControl;
            this.Lbl_No.Location = new Point(159, 106);
            this.Lbl_No.Name = "Lbl_No";
            this.Lbl_No.Size = new Size(36, 21);
            this.Lbl_No.TabIndex = 16;
            this.Lbl_No.TextAlign = ContentAlignment.MiddleRight;
            this.Lbl_Speed.BackColor = Color.White;
            this.Lbl_Speed.BorderStyle = BorderStyle.Fixed3D;
            this.Lbl_Speed.Font = new Font("ＭＳ Ｐゴシック", 9f);
            this.Lbl_Speed.ImageAlign = ContentAlignment.MiddleRight;
            this.Lbl_Speed.ImeMode = ImeMode.NoControl;
            this.Lbl_Speed.Location = new Point(87, 106);
            this.Lbl_Speed.Name = "Lbl_Speed";
            this.Lbl_Speed.Size = new Size(61, 21);
            this.Lbl_Speed.TabIndex = 15;
            this.Lbl_Speed.TextAlign = ContentAlignment.MiddleRight;
            this.Lbl_Port.BackColor = Color.White;
            this.Lbl_Port.BorderStyle = BorderStyle.Fixed3D;
            this.Lbl_Port.Font = new Font("ＭＳ Ｐゴシック", 9f);
            this.Lbl_Port.ImageAlign = ContentAlignment.MiddleRight;
            this.Lbl_Port.ImeMode = ImeMode.NoControl;
            this.Lbl_Port.Location = new Point(25, 106);
            this.Lbl_Port.Name = "Lbl_Port";
            this.Lbl_Port.Size = new Size(56, 21);
            this.Lbl_Port.TabIndex = 14;
            this.Lbl_Port.TextAlign = ContentAlignment.MiddleRight;
            this.Label2.Font = new Font("ＭＳ Ｐゴシック", 15.75f);
            this.Label2.ImeMode = ImeMode.NoControl;
            this.Label2.Location = new Point(21, 58);
            this.Label2.Name = "Label2";
            this.Label2.Size = new Size(383, 24);
            this.Label2.TabIndex = 13;
            this.Label2.Text = "Searching Communication conditions now.";
            this.Label2.TextAlign = ContentAlignment.MiddleCenter;
            this.Label1.Font = new Font("ＭＳ Ｐゴシック", 18f);
            this.Label1.ImeMode = ImeMode.NoControl;
            this.Label1.Location = new Point(35, 16);
            this.Label1.Name = "Label1";
            this.Label1.Size = new Size(359, 24);
            this.Label1.TabIndex = 12;
            this.Label1.Text = "Please wait a moment.";
            this.Label1.TextAlign = ContentAlignment.MiddleCenter;
            this.btnSearch.Cursor = Cursors.Default;
            this.btnSearch.ImeMode = ImeMode.NoControl;
            this.btnSearch.Location = new Point(93, 149);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new Size(114, 28);
            this.btnSearch.TabIndex = 22;
            this.btnSearch.Text = "Search";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += this.btnSearch_Click;
            base.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(186, 215, 166);
            base.ClientSize = new Size(433, 197);
            base.Controls.Add(this.btnSearch);
            base.Controls.Add(this.Cmd_Cancel);
            base.Controls.Add(this.Lbl_Protocol);
            base.Controls.Add(this.Lbl_Stopbit);
            base.Controls.Add(this.Lbl_Parity);
            base.Controls.Add(this.Lbl_No);
            base.Controls.Add(this.Lbl_Speed);
            base.Controls.Add(this.Lbl_Port);
            base.Controls.Add(this.Label2);
            base.Controls.Add(this.Label1);
            base.Icon = (Icon)resources.GetObject("$this.Icon");
            base.MaximizeBox = false;
            this.MaximumSize = new Size(449, 236);
            this.MinimumSize = new Size(449, 236);
            base.Name = "formComAutoSearch";
            this.Text = "formComAutoSearch";
            base.FormClosing += this.formComAutoSearch_FormClosing;
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Reset only by btnSearch_Click. Any close runs FormClosing and sets the flag, including
        /// the OK close after a successful search, so it reads true once the dialog is gone.
        /// </summary>
        public bool CancelFlag
        {
            get
            {
                return this._bCancelFlag;
            }
        }

        /// <summary>
        /// Must run after InitializeComponent, because it overwrites the texts of controls created
        /// there with localized resource strings.
        /// </summary>
        private void InitLang_formComAutoSearch()
        {
            this.Text = Resources.ReadDisp_000_formReadDisp;
            this.Label1.Text = Resources.Subdisp_Searchportparameter_lbl1;
            this.Label2.Text = Resources.Subdisp_Searchportparameter_lbl2;
            this.Cmd_Cancel.Text = Resources.SubDisp_TRS_001_btnEND;
            this.btnSearch.Text = Resources.Subdisp_Searchportparameter_btn1;
        }

        /// <summary>
        /// The TaskMgr is shared, and the search changes its port, communication settings and
        /// ComPortOpen in place rather than in a copy.
        /// </summary>
        public formComAutoSearch(TaskMgr task)
        {
            this.InitializeComponent();
            this.InitLang_formComAutoSearch();
            this._task = task;
            this._bCancelFlag = false;
        }

        public void CommunicationSearch()
        {
            // The timeout and send wait are set once, before the loop, and stay in force for every
            // port tried.
            this._task.OCK.Com.TimeOut = 100;
            this._task.OCK.Com.Sendwait = 0;
            string[] portNames = SerialPort.GetPortNames();
            for (int i = 0; i < portNames.Length; i++)
            {
                // Ports that ComHandleChk rejects are skipped without being opened.
                if (this._task.ComHandleChk(portNames[i]))
                {
                    this._task.OCK.Com.Port = portNames[i];
                    // LULCom is pointed at the port chosen in OCK.Com. Closing first means the
                    // open below starts from a closed port, even if an earlier attempt left one
                    // open.
                    this._task.LULCom.Port = this._task.OCK.Com.Port;
                    this._task.LULCom.PortClose();
                    if (this._task.LULCom.PortOpen())
                    {
                        this._task.ComPortOpen = true;
                    }
                    else
                    {
                        this._task.ComPortOpen = false;
                        // A port that fails to open is skipped, and the scan moves on to the next
                        // name.
                        continue;
                    }
                    this._task.OCK.Com.Protocol = 0;
                    this._task.OCK.ConnectNo = 0;
                    this._task.OCK.Com.Speed = "9600";
                    this._task.OCK.Com.Databit = "7";
                    this._task.OCK.Com.Parity = Parity.Even;
                    this._task.OCK.Com.Stopbit = StopBits.One;
                    // Checked only after the port was opened, so a cancelled scan closes it again.
                    if (this._bCancelFlag)
                    {
                        this._task.LULCom.PortClose();
                        this._task.ComPortOpen = false;
                        this.btnSearch.Enabled = true;
                        return;
                    }
                    // Shows the condition being tried before the settings are loaded and the
                    // device is probed.
                    this.ScreenUpdate();
                    this._task.Protocol_Update(false);
                    this._task.LoadComSet(this._task.OCK.Com.Protocol, this._task.OCK.Com.Port, this._task.OCK.Com.Speed, this._task.OCK.Com.Parity, this._task.OCK.Com.Databit, this._task.OCK.Com.Stopbit, this._task.OCK.Com.TimeOut, this._task.OCK.Com.Sendwait);
                    // When ComPortHandle is false the port is not probed and the loop moves on.
                    // LULCom is closed again by the next opened port's PortClose or by the one
                    // after the loop.
                    if (this._task.ComPortHandle)
                    {
                        // Messages are pumped here and the thread waits 5 ms, then the port is
                        // closed and reopened after LoadComSet. This is the loop's only pump, so a
                        // Cancel click is handled here and seen by the flag check on the next
                        // port.
                        Application.DoEvents();
                        Thread.Sleep(5);
                        this._task.LULCom.PortClose();
                        if (this._task.LULCom.PortOpen())
                        {
                            this._task.ComPortOpen = true;
                        }
                        else
                        {
                            this._task.ComPortOpen = false;
                            continue;
                        }
                        // Both buffers are emptied and EventsCheck is turned off so that only the
                        // probe's reply is read.
                        this._task.LULCom.RecvBufClear();
                        this._task.LULCom.SendBufClear();
                        this._task.LULCom.EventsCheck = false;
                        // id 0 selects both the DataRD key and the Com_Skc entry that the reply is
                        // compared with.
                        ushort id = 0;
                        string wk;
                        try
                        {
                            // Probes the device at the equipment address for connect number 0,
                            // starting at "0000", for one item. Any exception skips to the next
                            // port, which closes LULCom before opening it.
                            wk = this._task.LULCom.RWcomm(this._task.GetEqAddr(this._task.OCK.ConnectNo), this._task.OCK.Protocol.SubCode, this._task.OCK.Protocol.ReadCode, "0000", "", 1, this._task.OCK.Protocol.Datanum, this._task.OCK.Protocol.Bytenum);
                        }
                        catch (Exception)
                        {
                            continue;
                        }
                        // Any result other than _Normal from ComErrMk falls through to the next
                        // port.
                        Ecst ecst = this._task.ComErrMk(this._task.OCK.ConnectNo, wk);
                        if (ecst == Ecst._Normal)
                        {
                            string dicKey = Common.GetDicKey(id);
                            // Data field 1 of the reply is converted from hex and stored as a
                            // short under the key for id 0, replacing the value DataRD held.
                            this._task.DataRD[dicKey] = (short)API.ConvHexToInt(this._task.LULCom.GetNData((string)null, 1));
                            // A match against either Com_Skc[0] or LULPRSNo ends the search with
                            // OK. The port found and its settings stay in OCK.Com for the caller,
                            // though the port itself is closed.
                            if (this._task.DataRD[dicKey] == this._task.Com_Skc[id] || this._task.DataRD[dicKey] == this._task.LULPRSNo)
                            {
                                MessageBox.Show(Resources.msg152, Resources.msg000, MessageBoxButtons.OK);
                                if (this._task.LULCom != null && this._task.ComPortOpen)
                                {
                                    this._task.LULCom.PortClose();
                                    this._task.ComPortOpen = false;
                                }
                                base.DialogResult = DialogResult.OK;
                                base.Close();
                                return;
                            }
                            // A device answered with some other value. The scan stops here rather
                            // than trying the remaining ports, and the port is closed.
                            this._task.LULCom.PortClose();
                            this._task.ComPortOpen = false;
                            MessageBox.Show(Resources.msg160, Resources.msg000, MessageBoxButtons.OK);
                            base.DialogResult = DialogResult.Cancel;
                            base.Close();
                            return;
                        }
                    }
                }
            }
            // Reached only when no port gave a _Normal reply, so the port is closed and the dialog
            // returns Cancel.
            this._task.LULCom.PortClose();
            this._task.ComPortOpen = false;
            MessageBox.Show(Resources.msg151, Resources.msg000, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            base.DialogResult = DialogResult.Cancel;
            base.Close();
        }

        /// <summary>
        /// The parity label is written only for 7 data bits with even parity, and the stop-bit
        /// label only for one or two stop bits; any other setting keeps the earlier text. Refresh
        /// repaints at once, because the search loop holds the UI thread.
        /// </summary>
        public void ScreenUpdate()
        {
            this.Lbl_Protocol.Text = "Shinko";
            this.Lbl_Port.Text = this._task.OCK.Com.Port;
            this.Lbl_Speed.Text = this._task.OCK.Com.Speed;
            if (this._task.OCK.Com.Parity == Parity.Even && this._task.OCK.Com.Databit == "7")
            {
                this.Lbl_Parity.Text = "7 even";
            }
            if (this._task.OCK.Com.Stopbit == StopBits.One)
            {
                this.Lbl_Stopbit.Text = "1";
            }
            if (this._task.OCK.Com.Stopbit == StopBits.Two)
            {
                this.Lbl_Stopbit.Text = "2";
            }
            this.Lbl_No.Text = this._task.OCK.ConnectNo.ToString();
            base.Refresh();
        }

        public void ShowScreen()
        {
            base.BringToFront();
            base.Show();
            base.Refresh();
        }

        /// <summary>
        /// Pumps messages 50 times with a 10 ms sleep each, about half a second, so that pending
        /// paints and clicks are handled before the form closes.
        /// </summary>
        public void CloseScreen()
        {
            for (int i = 0; i < 50; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            base.Close();
        }

        /// <summary>
        /// Closing would set the flag through FormClosing anyway; setting it here first marks the
        /// cancel even if the close does not go through.
        /// </summary>
        private void Cmd_Cancel_Click(object sender, EventArgs e)
        {
            this._bCancelFlag = true;
            base.Close();
        }

        private void formComAutoSearch_FormClosing(object sender, FormClosingEventArgs e)
        {
            this._bCancelFlag = true;
        }

        /// <summary>
        /// Search stays disabled for the whole scan. Only the cancel path inside the loop turns it
        /// back on, because every other exit closes the form.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            this.btnSearch.Enabled = false;
            this._bCancelFlag = false;
            this.CommunicationSearch();
        }

        private IContainer components;

        internal Button Cmd_Cancel;

        internal Label Lbl_Protocol;

        internal Label Lbl_Stopbit;

        internal Label Lbl_Parity;

        internal Label Lbl_No;

        internal Label Lbl_Speed;

        internal Label Lbl_Port;

        internal Label Label2;

        internal Label Label1;

        internal Button btnSearch;

        private TaskMgr _task;

        private bool _bCancelFlag;
    }
}
