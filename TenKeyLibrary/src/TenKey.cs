using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TenKeyLibrary
{
    /// <summary>
    /// Keypad dialog for one setting value. It validates the entry against dataInfor's range on OK,
    /// raises SettingChanged with the accepted value, and closes only through OK or Cancel.
    /// </summary>
    public class Tenkey : Form
    {
        #region 部品宣言

        private Label lblNiten;
        private TextBox txtSec;
        private TextBox txtMin;
        private Button cmdDel;
        private Button cmdTen;
        private TextBox TextSetDisp;
        private Button cmd3;
        private Button cmd2;
        private Label LabelRange;
        private Button cmdCancel;
        private Button cmdOk;
        private Label LabelValue;
        private Label LabelLine1;
        private Label LabelLine2;
        private Button cmd0;
        private Button cmdSign;
        private Button cmdCe;
        private Button cmd7;
        private Button cmd8;
        private Button cmd9;
        private Button cmd4;
        private Button cmd5;
        private Button cmd6;
        private Button cmd1;
        private Button cmdA;
        private Button cmdB;
        private Button cmdC;
        private Button cmdD;
        private Button cmdE;
        private Button cmdF;
        /// <summary>
        /// The method required to handle the event when
        /// the value is changed.
        /// </summary>
        /// <param name="sender">Indicates the form object.</param>
        /// <param name="e">Indicates the value type of change information.</param>
        public delegate void SettingEventHandler(object sender,
            TenKey.SettingChangeEventArgs e);

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Indicates the instance of the class that makes the setting value changes.
        /// </summary>
        private object _handler;
        /// <summary>
        /// Set to true only just before Close() in the OK and Cancel paths; Tenkey_FormClosing
        /// cancels every other close.
        /// </summary>
        private bool allowClose = false;
        private TenKey.TenKeyDataInfor dataInfor;

        /// <summary>
        /// Clear the used resources.
        /// </summary>
        /// <param name="disposing">Specify true to release both the managed and
        /// unmanaged resources. Specify false to release the unmanaged resources.</param> 
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Displays the value change form.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Tenkey));
            this.lblNiten = new System.Windows.Forms.Label();
            this.txtSec = new System.Windows.Forms.TextBox();
            this.txtMin = new System.Windows.Forms.TextBox();
            this.cmdDel = new System.Windows.Forms.Button();
            this.cmdTen = new System.Windows.Forms.Button();
            this.TextSetDisp = new System.Windows.Forms.TextBox();
            this.cmd3 = new System.Windows.Forms.Button();
            this.cmd2 = new System.Windows.Forms.Button();
            this.LabelRange = new System.Windows.Forms.Label();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdOk = new System.Windows.Forms.Button();
            this.LabelValue = new System.Windows.Forms.Label();
            this.LabelLine1 = new System.Windows.Forms.Label();
            this.LabelLine2 = new System.Windows.Forms.Label();
            this.cmd0 = new System.Windows.Forms.Button();
            this.cmdSign = new System.Windows.Forms.Button();
            this.cmdCe = new System.Windows.Forms.Button();
            this.cmd7 = new System.Windows.Forms.Button();
            this.cmd8 = new System.Windows.Forms.Button();
            this.cmd9 = new System.Windows.Forms.Button();
            this.cmd4 = new System.Windows.Forms.Button();
            this.cmd5 = new System.Windows.Forms.Button();
            this.cmd6 = new System.Windows.Forms.Button();
            this.cmd1 = new System.Windows.Forms.Button();
            this.cmdA = new System.Windows.Forms.Button();
            this.cmdB = new System.Windows.Forms.Button();
            this.cmdC = new System.Windows.Forms.Button();
            this.cmdD = new System.Windows.Forms.Button();
            this.cmdE = new System.Windows.Forms.Button();
            this.cmdF = new System.Windows.Forms.Button();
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
            this.cmdDel.CausesValidation = false;
            resources.ApplyResources(this.cmdDel, "cmdDel");
            this.cmdDel.Name = "cmdDel";
            this.cmdDel.TabStop = false;
            this.cmdDel.Tag = "12";
            this.cmdDel.UseVisualStyleBackColor = true;
            // 
            // cmdTen
            // 
            this.cmdTen.CausesValidation = false;
            resources.ApplyResources(this.cmdTen, "cmdTen");
            this.cmdTen.Name = "cmdTen";
            this.cmdTen.TabStop = false;
            this.cmdTen.Tag = "10";
            this.cmdTen.UseVisualStyleBackColor = true;
            // 
            // TextSetDisp
            // 
            resources.ApplyResources(this.TextSetDisp, "TextSetDisp");
            this.TextSetDisp.Name = "TextSetDisp";
            this.TextSetDisp.Tag = "16";
            this.TextSetDisp.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextSetDisp_KeyPress);
            // 
            // cmd3
            // 
            this.cmd3.CausesValidation = false;
            resources.ApplyResources(this.cmd3, "cmd3");
            this.cmd3.Name = "cmd3";
            this.cmd3.TabStop = false;
            this.cmd3.Tag = "3";
            this.cmd3.UseVisualStyleBackColor = true;
            // 
            // cmd2
            // 
            this.cmd2.CausesValidation = false;
            resources.ApplyResources(this.cmd2, "cmd2");
            this.cmd2.Name = "cmd2";
            this.cmd2.TabStop = false;
            this.cmd2.Tag = "2";
            this.cmd2.UseVisualStyleBackColor = true;
            // 
            // LabelRange
            // 
            resources.ApplyResources(this.LabelRange, "LabelRange");
            this.LabelRange.Name = "LabelRange";
            // 
            // cmdCancel
            // 
            this.cmdCancel.CausesValidation = false;
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cmdCancel, "cmdCancel");
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.TabStop = false;
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdOk
            // 
            this.cmdOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.cmdOk, "cmdOk");
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.TabStop = false;
            this.cmdOk.UseVisualStyleBackColor = true;
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            // 
            // LabelValue
            // 
            resources.ApplyResources(this.LabelValue, "LabelValue");
            this.LabelValue.Name = "LabelValue";
            // 
            // LabelLine1
            // 
            resources.ApplyResources(this.LabelLine1, "LabelLine1");
            this.LabelLine1.Name = "LabelLine1";
            // 
            // LabelLine2
            // 
            resources.ApplyResources(this.LabelLine2, "LabelLine2");
            this.LabelLine2.Name = "LabelLine2";
            // 
            // cmd0
            // 
            this.cmd0.CausesValidation = false;
            resources.ApplyResources(this.cmd0, "cmd0");
            this.cmd0.Name = "cmd0";
            this.cmd0.TabStop = false;
            this.cmd0.Tag = "0";
            this.cmd0.UseVisualStyleBackColor = true;
            // 
            // cmdSign
            // 
            this.cmdSign.CausesValidation = false;
            resources.ApplyResources(this.cmdSign, "cmdSign");
            this.cmdSign.Name = "cmdSign";
            this.cmdSign.TabStop = false;
            this.cmdSign.Tag = "11";
            this.cmdSign.UseVisualStyleBackColor = true;
            // 
            // cmdCe
            // 
            this.cmdCe.CausesValidation = false;
            resources.ApplyResources(this.cmdCe, "cmdCe");
            this.cmdCe.Name = "cmdCe";
            this.cmdCe.TabStop = false;
            this.cmdCe.Tag = "13";
            this.cmdCe.UseVisualStyleBackColor = true;
            // 
            // cmd7
            // 
            this.cmd7.CausesValidation = false;
            resources.ApplyResources(this.cmd7, "cmd7");
            this.cmd7.Name = "cmd7";
            this.cmd7.TabStop = false;
            this.cmd7.Tag = "7";
            this.cmd7.UseVisualStyleBackColor = true;
            // 
            // cmd8
            // 
            this.cmd8.CausesValidation = false;
            resources.ApplyResources(this.cmd8, "cmd8");
            this.cmd8.Name = "cmd8";
            this.cmd8.TabStop = false;
            this.cmd8.Tag = "8";
            this.cmd8.UseVisualStyleBackColor = true;
            // 
            // cmd9
            // 
            this.cmd9.CausesValidation = false;
            resources.ApplyResources(this.cmd9, "cmd9");
            this.cmd9.Name = "cmd9";
            this.cmd9.TabStop = false;
            this.cmd9.Tag = "9";
            this.cmd9.UseVisualStyleBackColor = true;
            // 
            // cmd4
            // 
            this.cmd4.CausesValidation = false;
            resources.ApplyResources(this.cmd4, "cmd4");
            this.cmd4.Name = "cmd4";
            this.cmd4.TabStop = false;
            this.cmd4.Tag = "4";
            this.cmd4.UseVisualStyleBackColor = true;
            // 
            // cmd5
            // 
            this.cmd5.CausesValidation = false;
            resources.ApplyResources(this.cmd5, "cmd5");
            this.cmd5.Name = "cmd5";
            this.cmd5.TabStop = false;
            this.cmd5.Tag = "5";
            this.cmd5.UseVisualStyleBackColor = true;
            // 
            // cmd6
            // 
            this.cmd6.CausesValidation = false;
            resources.ApplyResources(this.cmd6, "cmd6");
            this.cmd6.Name = "cmd6";
            this.cmd6.TabStop = false;
            this.cmd6.Tag = "6";
            this.cmd6.UseVisualStyleBackColor = true;
            // 
            // cmd1
            // 
            this.cmd1.CausesValidation = false;
            resources.ApplyResources(this.cmd1, "cmd1");
            this.cmd1.Name = "cmd1";
            this.cmd1.TabStop = false;
            this.cmd1.Tag = "1";
            this.cmd1.UseVisualStyleBackColor = true;
            // 
            // cmdA
            // 
            this.cmdA.CausesValidation = false;
            resources.ApplyResources(this.cmdA, "cmdA");
            this.cmdA.Name = "cmdA";
            this.cmdA.TabStop = false;
            this.cmdA.Tag = "14";
            this.cmdA.UseVisualStyleBackColor = true;
            // 
            // cmdB
            // 
            this.cmdB.CausesValidation = false;
            resources.ApplyResources(this.cmdB, "cmdB");
            this.cmdB.Name = "cmdB";
            this.cmdB.TabStop = false;
            this.cmdB.Tag = "15";
            this.cmdB.UseVisualStyleBackColor = true;
            // 
            // cmdC
            // 
            this.cmdC.CausesValidation = false;
            resources.ApplyResources(this.cmdC, "cmdC");
            this.cmdC.Name = "cmdC";
            this.cmdC.TabStop = false;
            this.cmdC.Tag = "16";
            this.cmdC.UseVisualStyleBackColor = true;
            // 
            // cmdD
            // 
            this.cmdD.CausesValidation = false;
            resources.ApplyResources(this.cmdD, "cmdD");
            this.cmdD.Name = "cmdD";
            this.cmdD.TabStop = false;
            this.cmdD.Tag = "17";
            this.cmdD.UseVisualStyleBackColor = true;
            // 
            // cmdE
            // 
            this.cmdE.CausesValidation = false;
            resources.ApplyResources(this.cmdE, "cmdE");
            this.cmdE.Name = "cmdE";
            this.cmdE.TabStop = false;
            this.cmdE.Tag = "18";
            this.cmdE.UseVisualStyleBackColor = true;
            // 
            // cmdF
            // 
            this.cmdF.CausesValidation = false;
            resources.ApplyResources(this.cmdF, "cmdF");
            this.cmdF.Name = "cmdF";
            this.cmdF.TabStop = false;
            this.cmdF.Tag = "19";
            this.cmdF.UseVisualStyleBackColor = true;
            // 
            // Tenkey
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(215)))), ((int)(((byte)(166)))));
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.cmdF);
            this.Controls.Add(this.cmdE);
            this.Controls.Add(this.cmdD);
            this.Controls.Add(this.cmdC);
            this.Controls.Add(this.cmdB);
            this.Controls.Add(this.cmdA);
            this.Controls.Add(this.lblNiten);
            this.Controls.Add(this.txtSec);
            this.Controls.Add(this.txtMin);
            this.Controls.Add(this.cmdDel);
            this.Controls.Add(this.cmdTen);
            this.Controls.Add(this.TextSetDisp);
            this.Controls.Add(this.cmd3);
            this.Controls.Add(this.cmd2);
            this.Controls.Add(this.LabelRange);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOk);
            this.Controls.Add(this.LabelValue);
            this.Controls.Add(this.LabelLine1);
            this.Controls.Add(this.LabelLine2);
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
            this.Name = "Tenkey";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Tenkey_FormClosing);
            this.Load += new System.EventHandler(this.Tenkey_Load);
            this.BackColorChanged += new System.EventHandler(this.Tenkey_BackColorChanged);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region イベントの作成

        /// <summary>
        /// Create the event when the value is changed.
        /// </summary>
        public event SettingEventHandler SettingChanged;

        /// <summary>
        /// Call the method that handles the event when the value is changed. 
        /// </summary>
        /// <param name="e">Indicates the information about value changes.</param>
        public virtual void OnValueChanged(TenKey.SettingChangeEventArgs e)
        {
            // Raised only after CheckRange and the parse succeed, and before the dialog closes.
            // Handlers receive the args carrying dataInfor with NewValue already set.
            if (SettingChanged != null)
            {
                SettingChanged(this, e);
            }
        }

        #endregion
        #endregion

        #region 言語の設定
        /// <summary>
        /// Indicates the initialization form.
        /// </summary>
        private void InitializeLangue()
        {
            LabelLine1.Text = Properties.Resources.tenKeyLabelLine1;
            LabelLine2.Text = Properties.Resources.tenKeyLabelLine2;
            cmdOk.Text = Properties.Resources.tenKeyButtonOK;
            cmdCancel.Text = Properties.Resources.tenKeyButtonCancel;

            if (String.IsNullOrEmpty(dataInfor.Title))
            {
                // An empty or null Title falls back to the resource caption. The same Title is
                // still used as the MessageBox caption on OK.
                this.Text = Properties.Resources.tenKeyTittle;
            }
            else
            {
                this.Text = dataInfor.Title;
            }
        }
        #endregion 
        
        #region 外部へ呼び出し
        /// <summary>
        /// Reference an external constructor.
        /// </summary>
        /// <param name="task">Indicates the class (class that makes the setting value changes).</param>
        /// <param name="dataInfor">Indicates the DataInfo class (the setting value change data).</param> 
        public Tenkey(object task, TenKey.TenKeyDataInfor dataInfor)
        {
            InitializeComponent();
            // dataInfor must be stored before InitializeLangue, which reads its Title.
            this.dataInfor = dataInfor;
            this._handler = task; //適用先クラスのインスタンスを格納

            //Display form defines the strings
            InitializeLangue();
            //Width measurement / Width Calculator from the text
            int labelRightPos = TextRenderer.MeasureText(LabelLine2.Text, LabelLine2.Font).Width;
            // LabelLine2 shrinks to its measured text width so LabelRange can start 5 px to its
            // right.
            LabelLine2.Width = labelRightPos;

            //The width of the label set / Set the width of the label
            labelRightPos = LabelLine2.Left + LabelLine2.Width + 5;
            LabelRange.Left = labelRightPos;
            // LabelRange fills the remaining form width less a 5 px margin. For example, with a
            // form width of 300 and LabelRange.Left of 80, the width is 215.
            LabelRange.Width = this.Width - (LabelRange.Left + 5);
            //After the width / Set the width of subsequent
            LabelValue.Text = dataInfor.CurrentValueAsString() + dataInfor.Unit;
            //Label display range low limit / Low limit range for the display label
            string lowLimitText = dataInfor.LowLimitAsString();
            //Label display range HighLimit / High Limit range for the label to display
            string highLimitText = dataInfor.HighLimitAsString();
            //For text width measurement / Calculate the width of the text
            string tmpStrMessage = lowLimitText + " " + Properties.Resources.tenKeyLabeTo + " " + highLimitText;
            //If the text is displayed in the label width / If the text is too large for the label
            int labelUnder;
            // If "low ～ high" does not fit on one line, the range wraps after the separator onto
            // two lines in a 50 px tall label. It sits 5 px below LabelLine1 instead of 15 px.
            if (TextRenderer.MeasureText(tmpStrMessage, LabelRange.Font).Width
                > LabelRange.Width)
            {
                //The position top / Label's position
                labelUnder = LabelLine1.Top + LabelLine1.Height + 5;
                //Set the Label height / Set label height
                LabelRange.Height = 50;
                //Line breaks inserted / Insert a line break
                LabelRange.Text = lowLimitText + " " + Properties.Resources.tenKeyLabeTo;
                // The "\n" breaks the label text before the high limit.
                LabelRange.Text += "\n" + highLimitText;
            }
            else
            {
                //The position top / Label position
                labelUnder = LabelLine1.Top + LabelLine1.Height + 15;
                //Set the Label height / Set the label height
                LabelRange.Height = 25;
                //Set the text / Set label text
                LabelRange.Text = tmpStrMessage;
            }

            //Setting the Label position / Set label position
            LabelLine2.Top = labelUnder;
            // LabelLine2 and LabelRange share one top so the caption and the range stay aligned.
            LabelRange.Top = labelUnder;
            //Display the set value in the set textbox / Display the current value into the displayed textbox
            TextSetDisp.Text = dataInfor.CurrentValueAsString();
            //Select the TextSetDisp text box / Select the textbox: TextSetDisp
            TextSetDisp.Select();

            //Set the item to the input control is prohibited / Set the items which can't be entered
            //Minus / Sign
            cmdSign.Enabled = dataInfor.LowLimit < 0;
            //Decimal point / Decimal point
            cmdTen.Enabled = dataInfor.DecimalPoint > 0;
        }
        #endregion

        #region ロード処理
        /// <summary>
        /// Attach the numeric input buttons.
        /// </summary>
        /// <param name="sender">Indicates the form object.</param>
        /// <param name="e">Indicates the Standard events.</param>
        private void Tenkey_Load(object sender, EventArgs e)
        {
            //Attach the numeric input buttons
            cmd0.Click += new EventHandler(Button_Click);
            // These are attached in Load, which fires once per form, so each button gets one
            // handler. cmdOk and cmdCancel keep their designer handlers and are not listed.
            cmd1.Click += new EventHandler(Button_Click);
            cmd2.Click += new EventHandler(Button_Click);
            cmd3.Click += new EventHandler(Button_Click);
            cmd4.Click += new EventHandler(Button_Click);
            cmd5.Click += new EventHandler(Button_Click);
            cmd6.Click += new EventHandler(Button_Click);
            cmd7.Click += new EventHandler(Button_Click);
            cmd8.Click += new EventHandler(Button_Click);
            cmd9.Click += new EventHandler(Button_Click);
            cmdTen.Click += new EventHandler(Button_Click);
            cmdSign.Click += new EventHandler(Button_Click);
            cmdDel.Click += new EventHandler(Button_Click);
            cmdCe.Click += new EventHandler(Button_Click);
            cmdA.Click += new EventHandler(Button_Click);
            cmdB.Click += new EventHandler(Button_Click);
            cmdC.Click += new EventHandler(Button_Click);
            cmdD.Click += new EventHandler(Button_Click);
            cmdE.Click += new EventHandler(Button_Click);
            cmdF.Click += new EventHandler(Button_Click);
        }
        #endregion

        #region 入力ボタンクリック
        /// <summary>
        /// Events when the input button is clicked
        /// </summary>
        /// <param name="sender">Indicates the form object.</param>
        /// <param name="e">Indicates the Standard events.</param>
        private void Button_Click(object sender, EventArgs e)
        {
            // A digit button is recognised by its Text parsing as an integer, not by its Tag. A
            // button whose localized Text is not a plain number falls through to the Tag switch,
            // where tags "0" to "9" hit default and insert nothing.
            Button button = (Button)sender;
            string tmpStr = "";
            int tmpInt;
            int curPointPos;
            int curPointNew;
            int intRet;
            //Check if the data in numericalized / If the data has been changed to the numerical value
            if (Int32.TryParse(button.Text, out intRet))
            {
                //Is converted to a string /Change the data to the string
                tmpStr = intRet.ToString();
            }
            else
            {
                // Tag codes: "10" decimal point, "11" sign, "12" backspace, "13" clear, "14" to
                // "19" the letters A to F. The sign, backspace and clear cases finish the edit
                // themselves and return. The other cases set tmpStr and fall through to the shared
                // insert code.
                switch ((string)button.Tag)
                {
                    //Decimal point / Decimal point
                    case "10":
                        //Get the current insertion position / Get the current Input Pointer
                        curPointPos = TextSetDisp.SelectionStart;
                        curPointNew = curPointPos;
                        //If there is a selection range / If a range has been selected
                        if (TextSetDisp.SelectionLength > 0)
                        {
                            //Delete the selected 1 / Erase the selecter characters
                            TextSetDisp.Text = TextSetDisp.Text.Remove(
                                TextSetDisp.SelectionStart, TextSetDisp.SelectionLength); 
                            //If it is greater than the string length / If it's more than the old length
                            if (curPointNew > TextSetDisp.Text.Length)
                            {
                                curPointNew = TextSetDisp.Text.Length;
                            }
                            //Insertion position is set to the textbox comes out / Set the input position to the output 
                            TextSetDisp.Select();
                            TextSetDisp.SelectionStart = curPointNew;
                            TextSetDisp.SelectionLength = 0;
                        }
                        //If a decimal point does not exist / If the decimal point doesn't exist
                        if (dataInfor.DecimalPoint > 0 && TextSetDisp.Text.IndexOf(".") < 0)
                        {
                            //Decima point / Decima point
                            tmpStr = ".";
                        }
                        // If a '.' is already present or no decimals are allowed, tmpStr stays
                        // empty. The insert code below then only rewrites the same text and resets
                        // the caret.
                        break;
                    //Sign / Sign
                    case "11":
                        //Get the current insertion position / Get the current input point
                        curPointPos = TextSetDisp.SelectionStart;
                        curPointNew = curPointPos;
                        //Delete current selection
                        TextSetDisp.Text = TextSetDisp.Text.Remove(
                            TextSetDisp.SelectionStart, TextSetDisp.SelectionLength); 

                        //If not set to something like -99 or something like 99 / If you put something like -99 or something like 99
                        if (TextSetDisp.Text.IndexOf("-") >= 0)
                        {
                            // Toggle rule: every '-' anywhere in the text is stripped, otherwise
                            // one is put in front. The caret moves by one so it stays beside the
                            // same digit, and stays at 0 when it stood before the sign.
                            TextSetDisp.Text = TextSetDisp.Text.Replace("-", "");
                            curPointNew = Math.Max(0, curPointNew - 1);
                        }
                        else
                        {
                            TextSetDisp.Text = "-" + TextSetDisp.Text;
                            curPointNew++;
                        }

                        //If it is greater than the string length / If the position is over the output length
                        if (curPointNew > TextSetDisp.Text.Length)
                        {
                            curPointNew = TextSetDisp.Text.Length;
                        }
                        //Insertion position is set to the textbox comes out / Set the new input pointer to the output textbox
                        TextSetDisp.Select();
                        TextSetDisp.SelectionStart = curPointNew;
                        TextSetDisp.SelectionLength = 0;

                        return;
                    //BackSpace
                    case "12":
                        //Get the current insertion position / Get the current input pointer
                        curPointPos = TextSetDisp.SelectionStart;
                        curPointNew = curPointPos;
                        //If there is a selection range / If you have dealt with a range
                        if (TextSetDisp.SelectionLength > 0)
                        {
                            //Delete the selected character / Erase the selected characters
                            TextSetDisp.Text = TextSetDisp.Text.Remove(
                                TextSetDisp.SelectionStart, TextSetDisp.SelectionLength);
                        }
                        else
                        {
                            //If it is not the first character of the insertion point / If the input Pointer isn't the first one
                            if (TextSetDisp.SelectionStart > 0)
                            {
                                //Delete a character / Delete one character
                                TextSetDisp.Text =
                                    TextSetDisp.Text.Remove(TextSetDisp.SelectionStart - 1, 1);
                                //Move the current insertion position byones / Move the current pointer only one
                                curPointNew--;
                            }
                            else
                            {
                                // With the caret at the start and nothing selected, the first
                                // character is removed instead. On non-empty text this key
                                // therefore always deletes something.
                                if (TextSetDisp.Text.Length > 0)
                                {
                                    TextSetDisp.Text =
                                        TextSetDisp.Text.Remove(0, 1);
                                }
                            }
                        }

                        //If it is greater than the string length / If it's more than the string length
                        if (curPointNew > TextSetDisp.Text.Length)
                        {
                            curPointNew = TextSetDisp.Text.Length;
                        }
                        //Insertion position is set to the textbox comes out / Set the input pointer to the output textbox
                        TextSetDisp.Select();
                        TextSetDisp.SelectionStart = curPointNew;
                        TextSetDisp.SelectionLength = 0;

                        return;
                    //Clear the textbox / Clear the Textbox
                    case "13":
                        TextSetDisp.Text = "";
                        TextSetDisp.Select();
                        return;
                    case "14":
                        tmpStr = "A";
                        //Continue the process once below / Continue the process once below ..
                        break;
                    case "15":
                        tmpStr = "B";
                        //Continue the process once below
                        break;
                    case "16":
                        tmpStr = "C";
                        //Continue the process once below
                        break;
                    case "17":
                        tmpStr = "D";
                        //Continue the process once below
                        break;
                    case "18":
                        tmpStr = "E";
                        //Continue the process once below
                        break;
                    case "19":
                        tmpStr = "F";
                        //Continue the process once below
                        break;
                    default:
                        break;
                }
            }

            //Numeric input section / Number input of the section
            //Get the current insertion position / Get the current input position
            tmpInt = TextSetDisp.SelectionLength;
            curPointPos = TextSetDisp.SelectionStart;
            //Get the text in the textbox / Get the text in the textbox
            string strTmpMae = TextSetDisp.Text;
            //The latter string of the insertion point / Strings after the input position
            string strTmpAtO = "";
            //Strings before the insertion position / Strings of before the input point
            string strTmpMaeO = "";
            //Delete the range selected / erase the selected range
            if (tmpInt > 0)
            {
                strTmpMae = strTmpMae.Remove(curPointPos, tmpInt);
            }

            //Get the string of subsequent / Get the strings after
            try
            {
                // The selection has already been cut, so the caret splits the remaining text into
                // before and after parts. The catches turn an out-of-range caret into an empty
                // part instead of aborting the key press.
                strTmpAtO = strTmpMae.Substring(curPointPos);
            }
            catch (ArgumentOutOfRangeException)
            {
                strTmpAtO = "";
            }

            //Get a string of the preceding / Get the strings before
            try
            {
                strTmpMaeO = strTmpMae.Substring(0, curPointPos);
            }
            catch (ArgumentOutOfRangeException)
            {
                strTmpMaeO = "";
            }

            //Text box output string / Get the output string of the textbox
            //When we put a string / Insert the string
            strTmpMae = strTmpMaeO + tmpStr;
            //One of the new input position / Set a new input position
            tmpInt = strTmpMae.Length;
            //Strings before the insertion position + string + string after the insertion position
            strTmpMae += strTmpAtO;
            //If it goes over the maximum length, block the entry
            if (strTmpMae.Length > TextSetDisp.MaxLength)
            {
                //nop
            }
            else
            {

                //Output string / Output the sting into the textbox
                TextSetDisp.Text = strTmpMae;

                //Insertion position is set to the textbox comes out / Set a new input position into the output textbox
                TextSetDisp.Select();
                // This is reached only when the result fits in MaxLength; a longer result drops
                // the key press and leaves text and caret as they were. The caret lands right
                // after the inserted text: "123" with "2" selected and "9" pressed gives "193"
                // with the caret at 2.
                TextSetDisp.SelectionStart = tmpInt;
                TextSetDisp.SelectionLength = 0;
            }
        }
        #endregion

        /// <summary>
        /// Occurs when you click the Cancel button.
        /// </summary>
        /// <param name="sender">Indicates the form object.</param>
        /// <param name="e">Indicates the Standard events.</param>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            //Cancel itemindicates so that let the form to be closed
            allowClose = true;
            //Cancel the return value / Cancel of the return value
            DialogResult = DialogResult.Cancel;
            //Close form / Close the form
            Close();
        }

        /// <summary>
        /// Occurs when you click the OK button.
        /// </summary>
        /// <param name="sender">Indicates the form object.</param>
        /// <param name="e">Indicates the Standard events.</param>
        private void cmdOk_Click(object sender, EventArgs e)
        {
            // An exception thrown before allowClose is set is swallowed here with no message, and
            // the dialog stays open. This includes one from CheckRange or from a SettingChanged
            // handler.
            try
            {
                //If within the range of the item to be changed / If it is within the range of the items for the change
                if (dataInfor.CheckRange(TextSetDisp.Text))
                {
                    //Work variables local / double variables for local work
                    double tmpAllowValue;
                    TenKey.SettingChangeEventArgs tmpE;

                    // On the decimal path, the text must pass CheckRange and also parse as a
                    // double. Otherwise the out-of-range message is shown and the dialog stays
                    // open.
                    if (!dataInfor.HexTypeFlg)
                    {
                        //Normal Proccess / Process for the normal data
                        //In if statement value has been stored in a temporary variables / Store values in a temporary variable in an if statement
                        if (Double.TryParse(TextSetDisp.Text, out tmpAllowValue))
                        {
                            tmpE = new TenKey.SettingChangeEventArgs();
                            //Pass the value to DataInfo
                            dataInfor.NewValue = tmpAllowValue;
                            tmpE.dataInfor = dataInfor;
                            tmpE.ResultOk = true;
                            OnValueChanged(tmpE);
                            //Indicates that set to close of the form / Indicate so that the form can be closed
                            allowClose = true;
                            //Set of return value / apply the return value
                            DialogResult = DialogResult.OK;
                            //Close form / Close the form
                            Close();
                        }
                        else
                        {
                            //Handling if a non numerical value has been found
                            MessageBox.Show(Properties.Resources.tenKeyMsg00, dataInfor.Title);
                        }
                    }
                    else
                    {
                        // The range is checked on the hex text first, then converted. With default
                        // unchecked arithmetic, the Int16 cast keeps only the low 16 bits, so
                        // "FFFF" (65535) becomes -1 in NewValue.
                        tmpAllowValue = (Int16)ConvHexToInt(TextSetDisp.Text);
                        tmpE = new TenKey.SettingChangeEventArgs();
                        //Pass the value to DataInfo
                        dataInfor.NewValue = tmpAllowValue;
                        tmpE.dataInfor = dataInfor;
                        tmpE.ResultOk = true;
                        OnValueChanged(tmpE);
                        //Indicates that set to close of the form
                        allowClose = true;
                        //Set of return value
                        DialogResult = DialogResult.OK;
                        //Close form
                        Close();
                    }
                }
                else
                {
                    //If it is out of range / If it is out of range
                    MessageBox.Show(Properties.Resources.tenKeyMsg00, dataInfor.Title);
                }
            }
            catch (Exception)
            {
                //nop
            }
        }

        /// <summary>
        /// Specify a Hexadecimal string and get the integer value.
        /// </summary>
        /// <param name="szHexValue">Indicates the hexadecimal string.</param>
        /// <returns>The integer value.</returns>
        public int ConvHexToInt(string szHexValue)
        {
            try
            {
                // Base-16 text is read as two's complement: "1F" gives 31 and "FFFFFFFF" gives -1.
                return Convert.ToInt32(szHexValue, 16);
            }
            catch
            {
                // Text that Convert.ToInt32 rejects, such as "G1", returns 0 instead of throwing,
                // so the caller cannot tell it from a real "0".
                return 0;
            }
        }
        
        /// <summary>
        /// Check the input character.
        /// </summary>
        /// <param name="sender">Indicates the form object.</param>
        /// <param name="e">Indicates contains event data.</param>
        private void TextSetDisp_KeyPress(object sender, KeyPressEventArgs e)
        {
            //Number / Number
            if (e.KeyChar >= 0x30 && 0x39 >= e.KeyChar)
            {
                //nop
            }
            else
            {
                int curPointNew;
                // Keys not listed below fall to default and are swallowed. Only digits, '.', A to
                // F or a to f, and the listed control characters reach the TextBox.
                switch (e.KeyChar)
                {
                    //Sign + / +
                    case (char)0x2b:
                        //If you have input any value
                        if (TextSetDisp.Text.IndexOf("-") >= 0)
                        {
                            curPointNew = TextSetDisp.SelectionStart;
                            TextSetDisp.Text = TextSetDisp.Text.Replace("-", "");
                            curPointNew--;
                            if (curPointNew < 0)
                            {
                                curPointNew = 0;
                            }
                            TextSetDisp.Select();
                            TextSetDisp.SelectionStart = curPointNew;
                            TextSetDisp.SelectionLength = 0;
                        }
                        // '+' is never inserted. It only removes an existing '-' and moves the
                        // caret back one place, clamped at 0.
                        e.Handled = true;
                        break;
                    //Sign - / -
                    case (char)0x2d:
                        //If there is a minus and punched / If you have input a minus
                        if (dataInfor.LowLimit < 0)
                        {
                            //If you have input any value
                            if (TextSetDisp.Text.IndexOf("-") < 0)
                            {
                                // '-' toggles a leading sign only when LowLimit is below zero.
                                // Otherwise the key is swallowed without changing the text.
                                curPointNew = TextSetDisp.SelectionStart;
                                
                                TextSetDisp.Text = TextSetDisp.Text.Remove(
                                    TextSetDisp.SelectionStart, TextSetDisp.SelectionLength);
                                // The sign always goes to the front, so the caret shifts right by
                                // one to stay beside the same character.
                                TextSetDisp.Text = TextSetDisp.Text.Insert(0, "-");
                                curPointNew++;
                                TextSetDisp.Select();
                                TextSetDisp.SelectionStart = curPointNew;
                                TextSetDisp.SelectionLength = 0;
                            }
                            else
                            {
                                curPointNew = TextSetDisp.SelectionStart;
                                TextSetDisp.Text = TextSetDisp.Text.Remove(
                                    TextSetDisp.SelectionStart, TextSetDisp.SelectionLength);
                                TextSetDisp.Text = TextSetDisp.Text.Replace("-", "");
                                curPointNew--;
                                if (curPointNew < 0)
                                {
                                    curPointNew = 0;
                                }
                                TextSetDisp.Select();
                                TextSetDisp.SelectionStart = curPointNew;
                                TextSetDisp.SelectionLength = 0;
                            }
                        }
                        else
                        {
                            //nop
                        }
                        // Handled in both branches so the TextBox never inserts the '-' itself;
                        // the sign is placed by the code above.
                        e.Handled = true;
                        break;
                    //BackSpace
                    case (char)0x08:
                        //nop
                        break;
                    // '%' and the apostrophe are not part of a number
                    case (char)0x25:
                    case (char)0x27:
                        e.Handled = true;
                        break;
                    //Esc
                    case (char)0x1b: //ESC
                        //Press the Cancel button
                        cmdCancel.PerformClick();
                        // Esc and Enter go through PerformClick so they take the same allowClose
                        // path as the buttons, including the range check on OK.
                        e.Handled = true; 
                        break;
                    //Enter
                    case (char)0x0d: //Enter
                        //Press the OK button
                        cmdOk.PerformClick();
                        e.Handled = true;
                        break;
                    //Decimal point
                    case (char)0x2e: //.
                        //If you have a decimal point and punched / If you have input a decimal point 
                        if (!(dataInfor.DecimalPoint > 0))
                        {
                            // '.' is accepted only when decimals are configured. This check does
                            // not look for an existing '.' the way the keypad's decimal button
                            // does.
                            e.Handled = true;
                        }
                        break;
                    //Alphabet / アルファベット
                    case 'A':
                    case 'B':
                    case 'C':
                    case 'D':
                    case 'E':
                    case 'F':
                        // A to F pass through unchanged whatever HexTypeFlg is; CheckRange decides
                        // on OK.
                        break;
                    case 'a':
                        // Assigning KeyChar makes the TextBox insert the uppercase letter,
                        // matching the keypad's A to F buttons.
                        e.KeyChar = 'A';
                        break;
                    case 'b':
                        e.KeyChar = 'B';
                        break;
                    case 'c':
                        e.KeyChar = 'C';
                        break;
                    case 'd':
                        e.KeyChar = 'D';
                        break;
                    case 'e':
                        e.KeyChar = 'E';
                        break;
                    case 'f':
                        e.KeyChar = 'F';
                        break;
                    default:
                        e.Handled = true;
                        break;
                }
            }
        }

        /// <summary>
        /// When occur to release the form.
        /// </summary>
        /// <param name="sender">Indicates the form object.</param>
        /// <param name="e">Indicate the forms in the unload event information.</param>
        private void Tenkey_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!allowClose)
            {
                // Every close is cancelled unless OK or Cancel has set allowClose, whatever the
                // close reason. Without this, cmdOk's designer DialogResult would end the modal
                // dialog even after the range check fails. Alt+F4 is blocked the same way, and
                // ControlBox is off in the designer.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Set the background color of each control.
        /// </summary>
        private void Tenkey_BackColorChanged(object sender, EventArgs e)
        {
            // This runs only for changes after InitializeComponent attaches it. The designer's
            // BackColor is set before that, so it does not pass through here.
            this.LabelLine1.BackColor = this.BackColor;
            this.LabelLine2.BackColor = this.BackColor;
            this.LabelValue.BackColor = this.BackColor;
            this.LabelRange.BackColor = this.BackColor;
        }
    }
}
