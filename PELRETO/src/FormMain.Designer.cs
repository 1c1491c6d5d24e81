namespace PELRETO
{
    partial class formMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.treeGroup = new System.Windows.Forms.TreeView();
            this.dgvItems = new System.Windows.Forms.DataGridView();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colUnit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.statusStripMain = new System.Windows.Forms.StatusStrip();
            this.lblOnline = new System.Windows.Forms.ToolStripStatusLabel();
            this.tmUpdate = new System.Windows.Forms.Timer(this.components);
            this.menuStripMain = new System.Windows.Forms.MenuStrip();
            this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSave = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCommunication = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOnlineOffline = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSearchPort = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSend = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuReceive = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuClockWrite = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuVersion = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.dgvItems)).BeginInit();
            this.statusStripMain.SuspendLayout();
            this.menuStripMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStripMain
            // 
            this.menuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFile,
            this.mnuCommunication,
            this.mnuHelp});
            this.menuStripMain.Name = "menuStripMain";
            // 
            // mnuFile
            // 
            this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuOpen,
            this.mnuSave,
            this.mnuPrint,
            this.mnuExit});
            this.mnuFile.Name = "mnuFile";
            this.mnuFile.Text = "&File";
            // 
            // mnuOpen
            // 
            this.mnuOpen.Name = "mnuOpen";
            this.mnuOpen.Text = "&Open...";
            this.mnuOpen.Click += new System.EventHandler(this.mnuOpen_Click);
            // 
            // mnuSave
            // 
            this.mnuSave.Name = "mnuSave";
            this.mnuSave.Text = "&Save...";
            this.mnuSave.Click += new System.EventHandler(this.mnuSave_Click);
            // 
            // mnuPrint
            // 
            this.mnuPrint.Name = "mnuPrint";
            this.mnuPrint.Text = "&Print";
            this.mnuPrint.Click += new System.EventHandler(this.mnuPrint_Click);
            // 
            // mnuExit
            // 
            this.mnuExit.Name = "mnuExit";
            this.mnuExit.Text = "E&xit";
            this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
            // 
            // mnuCommunication
            // 
            this.mnuCommunication.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuOnlineOffline,
            this.mnuSend,
            this.mnuReceive,
            this.mnuClockWrite,
            this.mnuSearchPort});
            this.mnuCommunication.Name = "mnuCommunication";
            this.mnuCommunication.Text = "&Communication";
            // 
            // mnuOnlineOffline
            // 
            this.mnuOnlineOffline.Name = "mnuOnlineOffline";
            this.mnuOnlineOffline.Text = "&Online/Offline...";
            this.mnuOnlineOffline.Click += new System.EventHandler(this.mnuOnlineOffline_Click);
            // 
            // mnuSend
            // 
            this.mnuSend.Enabled = false;
            this.mnuSend.Name = "mnuSend";
            this.mnuSend.Text = "Send &to instrument";
            this.mnuSend.Click += new System.EventHandler(this.mnuSend_Click);
            // 
            // mnuReceive
            // 
            this.mnuReceive.Enabled = false;
            this.mnuReceive.Name = "mnuReceive";
            this.mnuReceive.Text = "&Receive from instrument";
            this.mnuReceive.Click += new System.EventHandler(this.mnuReceive_Click);
            // 
            // mnuClockWrite
            // 
            this.mnuClockWrite.CheckOnClick = true;
            this.mnuClockWrite.Name = "mnuClockWrite";
            this.mnuClockWrite.Text = "&Write the clock with a send";
            this.mnuClockWrite.CheckedChanged += new System.EventHandler(this.mnuClockWrite_CheckedChanged);
            // 
            // mnuSearchPort
            // 
            this.mnuSearchPort.Name = "mnuSearchPort";
            this.mnuSearchPort.Text = "&Search port...";
            this.mnuSearchPort.Click += new System.EventHandler(this.mnuSearchPort_Click);
            // 
            // mnuHelp
            // 
            this.mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuVersion});
            this.mnuHelp.Name = "mnuHelp";
            this.mnuHelp.Text = "&Help";
            // 
            // mnuVersion
            // 
            this.mnuVersion.Name = "mnuVersion";
            this.mnuVersion.Text = "&Version...";
            this.mnuVersion.Click += new System.EventHandler(this.mnuVersion_Click);
            // 
            // treeGroup
            // 
            this.treeGroup.Dock = System.Windows.Forms.DockStyle.Left;
            this.treeGroup.HideSelection = false;
            this.treeGroup.Name = "treeGroup";
            this.treeGroup.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            new System.Windows.Forms.TreeNode("Log time"),
            new System.Windows.Forms.TreeNode("Communication parameters"),
            new System.Windows.Forms.TreeNode("Log function"),
            new System.Windows.Forms.TreeNode("Log items"),
            new System.Windows.Forms.TreeNode("Device numbers"),
            new System.Windows.Forms.TreeNode("Command types"),
            new System.Windows.Forms.TreeNode("Addresses"),
            new System.Windows.Forms.TreeNode("Data numbers"),
            new System.Windows.Forms.TreeNode("Decimal points"),
            new System.Windows.Forms.TreeNode("Product information")});
            this.treeGroup.Size = new System.Drawing.Size(210, 500);
            this.treeGroup.TabIndex = 0;
            this.treeGroup.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeGroup_AfterSelect);
            // 
            // dgvItems
            // 
            this.dgvItems.AllowUserToAddRows = false;
            this.dgvItems.AllowUserToDeleteRows = false;
            this.dgvItems.AllowUserToResizeRows = false;
            this.dgvItems.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colName,
            this.colValue,
            this.colUnit});
            this.dgvItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvItems.MultiSelect = false;
            this.dgvItems.Name = "dgvItems";
            this.dgvItems.ReadOnly = true;
            this.dgvItems.RowHeadersVisible = false;
            this.dgvItems.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvItems.TabIndex = 1;
            this.dgvItems.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvItems_CellDoubleClick);
            // 
            // colName
            // 
            this.colName.HeaderText = "Item";
            this.colName.Name = "colName";
            this.colName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colName.Width = 220;
            // 
            // colValue
            // 
            this.colValue.HeaderText = "Value";
            this.colValue.Name = "colValue";
            this.colValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colValue.Width = 160;
            // 
            // colUnit
            // 
            this.colUnit.HeaderText = "Unit";
            this.colUnit.Name = "colUnit";
            this.colUnit.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colUnit.Width = 80;
            // 
            // statusStripMain
            // 
            this.statusStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblOnline});
            this.statusStripMain.Name = "statusStripMain";
            // 
            // lblOnline
            // 
            this.lblOnline.Name = "lblOnline";
            this.lblOnline.Text = "Offline";
            // 
            // tmUpdate
            // 
            this.tmUpdate.Interval = 200;
            this.tmUpdate.Tick += new System.EventHandler(this.tmUpdate_Tick);
            // 
            // formMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(700, 480);
            this.Controls.Add(this.dgvItems);
            this.Controls.Add(this.treeGroup);
            this.Controls.Add(this.statusStripMain);
            this.Controls.Add(this.menuStripMain);
            this.MainMenuStrip = this.menuStripMain;
            this.Name = "formMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PELRETO";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.formMain_FormClosing);
            this.Load += new System.EventHandler(this.formMain_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvItems)).EndInit();
            this.statusStripMain.ResumeLayout(false);
            this.statusStripMain.PerformLayout();
            this.menuStripMain.ResumeLayout(false);
            this.menuStripMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TreeView treeGroup;
        private System.Windows.Forms.DataGridView dgvItems;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn colUnit;
        private System.Windows.Forms.StatusStrip statusStripMain;
        private System.Windows.Forms.ToolStripStatusLabel lblOnline;
        private System.Windows.Forms.Timer tmUpdate;
        private System.Windows.Forms.MenuStrip menuStripMain;
        private System.Windows.Forms.ToolStripMenuItem mnuFile;
        private System.Windows.Forms.ToolStripMenuItem mnuOpen;
        private System.Windows.Forms.ToolStripMenuItem mnuSave;
        private System.Windows.Forms.ToolStripMenuItem mnuPrint;
        private System.Windows.Forms.ToolStripMenuItem mnuExit;
        private System.Windows.Forms.ToolStripMenuItem mnuCommunication;
        private System.Windows.Forms.ToolStripMenuItem mnuOnlineOffline;
        private System.Windows.Forms.ToolStripMenuItem mnuSearchPort;
        private System.Windows.Forms.ToolStripMenuItem mnuSend;
        private System.Windows.Forms.ToolStripMenuItem mnuReceive;
        private System.Windows.Forms.ToolStripMenuItem mnuClockWrite;
        private System.Windows.Forms.ToolStripMenuItem mnuHelp;
        private System.Windows.Forms.ToolStripMenuItem mnuVersion;
    }
}
