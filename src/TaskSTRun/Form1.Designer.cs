namespace TaskSTRun
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem eulaToolStripMenuItem;
        private System.Windows.Forms.SplitContainer splitContainerMain;
        private System.Windows.Forms.SplitContainer splitContainerProcesses;
        private System.Windows.Forms.ListView listViewProcesses;
        private System.Windows.Forms.TreeView treeViewProcesses;
        private System.Windows.Forms.ImageList imageListProcesses;
        private System.Windows.Forms.ContextMenuStrip contextMenuProcesses;
        private System.Windows.Forms.ToolStripMenuItem modulesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem memoryToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuAutostart;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
        private System.Windows.Forms.TabControl tabControlAutostart;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.ListView listViewAutostart;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.ListView listViewRun;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.ListView listViewShell;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.ListView listViewTasks;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.ListView listViewProxy;
        private System.Windows.Forms.TabPage tabPage6;
        private System.Windows.Forms.ListView listViewDns;
        private System.Windows.Forms.TabPage tabPage7;
        private System.Windows.Forms.ListView listViewHijack;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.ColumnHeader columnHeader11;
        private System.Windows.Forms.ColumnHeader columnHeader12;
        private System.Windows.Forms.ColumnHeader columnHeader13;
        private System.Windows.Forms.ColumnHeader columnHeader14;
        private System.Windows.Forms.ColumnHeader columnHeader15;
        private System.Windows.Forms.ColumnHeader columnHeader16;
        private System.Windows.Forms.ColumnHeader columnHeader17;
        private System.Windows.Forms.ColumnHeader columnHeader18;
        private System.Windows.Forms.ColumnHeader columnHeader19;
        private System.Windows.Forms.ColumnHeader columnHeader20;
        private System.Windows.Forms.ColumnHeader columnHeader21;
        private System.Windows.Forms.ColumnHeader columnHeader22;
        private System.Windows.Forms.ColumnHeader columnHeader23;
        private System.Windows.Forms.ColumnHeader columnHeader24;
        private System.Windows.Forms.ColumnHeader columnHeader25;
        private System.Windows.Forms.ColumnHeader columnHeader26;
        private System.Windows.Forms.ColumnHeader columnHeader27;
        private System.Windows.Forms.ColumnHeader columnHeader28;
        private System.Windows.Forms.ColumnHeader columnHeader29;
        private System.Windows.Forms.ColumnHeader columnHeader30;
        private System.Windows.Forms.ColumnHeader columnHeader31;
        private System.Windows.Forms.ColumnHeader columnHeader32;
        private System.Windows.Forms.ColumnHeader columnHeader33;
        private System.Windows.Forms.ColumnHeader columnHeader34;
        private System.Windows.Forms.ColumnHeader columnHeader35;
        private System.Windows.Forms.ColumnHeader columnHeader36;
        private System.Windows.Forms.ColumnHeader columnHeader37;
        private System.Windows.Forms.ColumnHeader columnHeader38;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Modules));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.eulaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainerMain = new System.Windows.Forms.SplitContainer();
            this.splitContainerProcesses = new System.Windows.Forms.SplitContainer();
            this.listViewProcesses = new System.Windows.Forms.ListView();
            this.treeViewProcesses = new System.Windows.Forms.TreeView();
            this.imageListProcesses = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuProcesses = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.modulesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.memoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuAutostart = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControlAutostart = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.listViewAutostart = new System.Windows.Forms.ListView();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.listViewRun = new System.Windows.Forms.ListView();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.listViewShell = new System.Windows.Forms.ListView();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.listViewTasks = new System.Windows.Forms.ListView();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.listViewProxy = new System.Windows.Forms.ListView();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.listViewDns = new System.Windows.Forms.ListView();
            this.tabPage7 = new System.Windows.Forms.TabPage();
            this.listViewHijack = new System.Windows.Forms.ListView();
            this.columnHeader1 = (new System.Windows.Forms.ColumnHeader());
            this.columnHeader2 = (new System.Windows.Forms.ColumnHeader());
            this.columnHeader3 = (new System.Windows.Forms.ColumnHeader());
            this.columnHeader4 = (new System.Windows.Forms.ColumnHeader());
            this.columnHeader5 = (new System.Windows.Forms.ColumnHeader());
            this.columnHeader6 = (new System.Windows.Forms.ColumnHeader());
            this.columnHeader7 = (new System.Windows.Forms.ColumnHeader());
            this.columnHeader8 = (new System.Windows.Forms.ColumnHeader());
            this.columnHeader9 = (new System.Windows.Forms.ColumnHeader());
            this.columnHeader10 = (new System.Windows.Forms.ColumnHeader());
            this.columnHeader11 = (new System.Windows.Forms.ColumnHeader());
            this.columnHeader12 = (new System.Windows.Forms.ColumnHeader());
            this.columnHeader13 = (new System.Windows.Forms.ColumnHeader());
            this.columnHeader14 = (new System.Windows.Forms.ColumnHeader());
            this.columnHeader15 = (new System.Windows.Forms.ColumnHeader());
            this.columnHeader16 = (new System.Windows.Forms.ColumnHeader());
            this.columnHeader17 = (new System.Windows.Forms.ColumnHeader());
            this.columnHeader18 = (new System.Windows.Forms.ColumnHeader());
            this.columnHeader19 = (new System.Windows.Forms.ColumnHeader());
            this.columnHeader20 = (new System.Windows.Forms.ColumnHeader());
            this.columnHeader21 = (new System.Windows.Forms.ColumnHeader());
            this.columnHeader22 = (new System.Windows.Forms.ColumnHeader());
            this.columnHeader23 = (new System.Windows.Forms.ColumnHeader());
            this.columnHeader24 = (new System.Windows.Forms.ColumnHeader());
            this.columnHeader25 = (new System.Windows.Forms.ColumnHeader());
            this.columnHeader26 = (new System.Windows.Forms.ColumnHeader());
            this.columnHeader27 = (new System.Windows.Forms.ColumnHeader());
            this.columnHeader28 = (new System.Windows.Forms.ColumnHeader());
            this.columnHeader29 = (new System.Windows.Forms.ColumnHeader());
            this.columnHeader30 = (new System.Windows.Forms.ColumnHeader());
            this.columnHeader31 = (new System.Windows.Forms.ColumnHeader());
            this.columnHeader32 = (new System.Windows.Forms.ColumnHeader());
            this.columnHeader33 = (new System.Windows.Forms.ColumnHeader());
            this.columnHeader34 = (new System.Windows.Forms.ColumnHeader());
            this.columnHeader35 = (new System.Windows.Forms.ColumnHeader());
            this.columnHeader36 = (new System.Windows.Forms.ColumnHeader());
            this.columnHeader37 = (new System.Windows.Forms.ColumnHeader());
            this.columnHeader38 = (new System.Windows.Forms.ColumnHeader());
            this.menuStrip1.SuspendLayout();
            this.splitContainerMain.Panel1.SuspendLayout();
            this.splitContainerMain.Panel2.SuspendLayout();
            this.splitContainerMain.SuspendLayout();
            this.splitContainerProcesses.Panel1.SuspendLayout();
            this.splitContainerProcesses.Panel2.SuspendLayout();
            this.splitContainerProcesses.SuspendLayout();
            this.contextMenuProcesses.SuspendLayout();
            this.contextMenuAutostart.SuspendLayout();
            this.tabControlAutostart.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.tabPage6.SuspendLayout();
            this.tabPage7.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1100, 24);
            this.menuStrip1.TabIndex = 0;
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.eulaToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Text = "?";
            // 
            // eulaToolStripMenuItem
            // 
            this.eulaToolStripMenuItem.Name = "eulaToolStripMenuItem";
            this.eulaToolStripMenuItem.Text = "EULA";
            this.eulaToolStripMenuItem.Click += new System.EventHandler(this.eulaToolStripMenuItem_Click);
            // 
            // splitContainerMain
            // 
            this.splitContainerMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerMain.Location = new System.Drawing.Point(0, 24);
            this.splitContainerMain.Name = "splitContainerMain";
            this.splitContainerMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainerMain.Panel1.Controls.Add(this.splitContainerProcesses);
            this.splitContainerMain.Panel2.Controls.Add(this.tabControlAutostart);
            this.splitContainerMain.Size = new System.Drawing.Size(1100, 676);
            this.splitContainerMain.SplitterDistance = 420;
            this.splitContainerMain.TabIndex = 1;
            // 
            // splitContainerProcesses
            // 
            this.splitContainerProcesses.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerProcesses.Location = new System.Drawing.Point(0, 0);
            this.splitContainerProcesses.Name = "splitContainerProcesses";
            this.splitContainerProcesses.Panel1.Controls.Add(this.listViewProcesses);
            this.splitContainerProcesses.Panel2.Controls.Add(this.treeViewProcesses);
            this.splitContainerProcesses.Size = new System.Drawing.Size(1100, 420);
            this.splitContainerProcesses.SplitterDistance = 780;
            this.splitContainerProcesses.TabIndex = 0;
            // 
            // listViewProcesses
            // 
            this.listViewProcesses.BackColor = System.Drawing.SystemColors.InfoText;
            this.listViewProcesses.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                        this.columnHeader1,
                        this.columnHeader2,
                        this.columnHeader3,
                        this.columnHeader4,
                        this.columnHeader5,
                        this.columnHeader6,
                        this.columnHeader7,
                        this.columnHeader8,
                        this.columnHeader9,
                        this.columnHeader10});
            this.listViewProcesses.ContextMenuStrip = this.contextMenuProcesses;
            this.listViewProcesses.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewProcesses.ForeColor = System.Drawing.Color.Snow;
            this.listViewProcesses.FullRowSelect = true;
            this.listViewProcesses.Location = new System.Drawing.Point(0, 0);
            this.listViewProcesses.Name = "listViewProcesses";
            this.listViewProcesses.Size = new System.Drawing.Size(780, 420);
            this.listViewProcesses.TabIndex = 0;
            this.listViewProcesses.UseCompatibleStateImageBehavior = false;
            this.listViewProcesses.View = System.Windows.Forms.View.Details;
            this.listViewProcesses.SelectedIndexChanged += new System.EventHandler(this.listViewProcesses_SelectedIndexChanged);
            this.listViewProcesses.DoubleClick += new System.EventHandler(this.listViewProcesses_DoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 120;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "PID";
            this.columnHeader2.Width = 50;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Priority";
            this.columnHeader3.Width = 70;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Path";
            this.columnHeader4.Width = 250;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Size (KB)";
            this.columnHeader5.Width = 70;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Parent PID";
            this.columnHeader6.Width = 70;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Parent Name";
            this.columnHeader7.Width = 100;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "Description";
            this.columnHeader8.Width = 150;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "Company";
            this.columnHeader9.Width = 120;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "Architecture";
            this.columnHeader10.Width = 80;
            // 
            // treeViewProcesses
            // 
            this.treeViewProcesses.BackColor = System.Drawing.SystemColors.InfoText;
            this.treeViewProcesses.ContextMenuStrip = this.contextMenuProcesses;
            this.treeViewProcesses.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewProcesses.ForeColor = System.Drawing.Color.Snow;
            this.treeViewProcesses.HideSelection = false;
            this.treeViewProcesses.ImageList = this.imageListProcesses;
            this.treeViewProcesses.Location = new System.Drawing.Point(0, 0);
            this.treeViewProcesses.Name = "treeViewProcesses";
            this.treeViewProcesses.Size = new System.Drawing.Size(316, 420);
            this.treeViewProcesses.TabIndex = 0;
            this.treeViewProcesses.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewProcesses_AfterSelect);
            this.treeViewProcesses.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewProcesses_NodeMouseClick);
            this.treeViewProcesses.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewProcesses_NodeMouseDoubleClick);
            // 
            // imageListProcesses
            // 
            this.imageListProcesses.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageListProcesses.ImageSize = new System.Drawing.Size(16, 16);
            this.imageListProcesses.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // contextMenuProcesses
            // 
            this.contextMenuProcesses.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.modulesToolStripMenuItem,
                                    this.memoryToolStripMenuItem});
            this.contextMenuProcesses.Name = "contextMenuProcesses";
            this.contextMenuProcesses.Size = new System.Drawing.Size(130, 48);
            // 
            // modulesToolStripMenuItem
            // 
            this.modulesToolStripMenuItem.Name = "modulesToolStripMenuItem";
            this.modulesToolStripMenuItem.Text = "Modules";
            this.modulesToolStripMenuItem.Click += new System.EventHandler(this.modulesToolStripMenuItem_Click);
            // 
            // memoryToolStripMenuItem
            // 
            this.memoryToolStripMenuItem.Name = "memoryToolStripMenuItem";
            this.memoryToolStripMenuItem.Text = "Memory";
            this.memoryToolStripMenuItem.Click += new System.EventHandler(this.memoryToolStripMenuItem_Click);
            // 
            // contextMenuAutostart
            // 
            this.contextMenuAutostart.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.deleteToolStripMenuItem,
                                    this.refreshToolStripMenuItem});
            this.contextMenuAutostart.Name = "contextMenuAutostart";
            this.contextMenuAutostart.Size = new System.Drawing.Size(130, 48);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.Text = "Refresh";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // tabControlAutostart
            // 
            this.tabControlAutostart.Controls.Add(this.tabPage1);
            this.tabControlAutostart.Controls.Add(this.tabPage2);
            this.tabControlAutostart.Controls.Add(this.tabPage3);
            this.tabControlAutostart.Controls.Add(this.tabPage4);
            this.tabControlAutostart.Controls.Add(this.tabPage5);
            this.tabControlAutostart.Controls.Add(this.tabPage6);
            this.tabControlAutostart.Controls.Add(this.tabPage7);
            this.tabControlAutostart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlAutostart.Location = new System.Drawing.Point(0, 0);
            this.tabControlAutostart.Name = "tabControlAutostart";
            this.tabControlAutostart.SelectedIndex = 0;
            this.tabControlAutostart.Size = new System.Drawing.Size(1100, 252);
            this.tabControlAutostart.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.listViewAutostart);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Text = "Autostart of the selection";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // listViewAutostart
            // 
            this.listViewAutostart.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                        this.columnHeader11,
                        this.columnHeader12,
                        this.columnHeader13,
                        this.columnHeader14});
            this.listViewAutostart.ContextMenuStrip = this.contextMenuAutostart;
            this.listViewAutostart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewAutostart.FullRowSelect = true;
            this.listViewAutostart.Location = new System.Drawing.Point(0, 0);
            this.listViewAutostart.MultiSelect = false;
            this.listViewAutostart.Name = "listViewAutostart";
            this.listViewAutostart.TabIndex = 0;
            this.listViewAutostart.UseCompatibleStateImageBehavior = false;
            this.listViewAutostart.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "Name / Root";
            this.columnHeader11.Width = 150;
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "Target / Key";
            this.columnHeader12.Width = 300;
            // 
            // columnHeader13
            // 
            this.columnHeader13.Text = "Type / Value";
            this.columnHeader13.Width = 120;
            // 
            // columnHeader14
            // 
            this.columnHeader14.Text = "Path / Data";
            this.columnHeader14.Width = 300;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.listViewRun);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Text = "Run keys";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // listViewRun
            // 
            this.listViewRun.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                        this.columnHeader15,
                        this.columnHeader16,
                        this.columnHeader17,
                        this.columnHeader18});
            this.listViewRun.ContextMenuStrip = this.contextMenuAutostart;
            this.listViewRun.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewRun.FullRowSelect = true;
            this.listViewRun.Location = new System.Drawing.Point(0, 0);
            this.listViewRun.MultiSelect = false;
            this.listViewRun.Name = "listViewRun";
            this.listViewRun.TabIndex = 0;
            this.listViewRun.UseCompatibleStateImageBehavior = false;
            this.listViewRun.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader15
            // 
            this.columnHeader15.Text = "Root";
            this.columnHeader15.Width = 150;
            // 
            // columnHeader16
            // 
            this.columnHeader16.Text = "Key";
            this.columnHeader16.Width = 300;
            // 
            // columnHeader17
            // 
            this.columnHeader17.Text = "Value";
            this.columnHeader17.Width = 120;
            // 
            // columnHeader18
            // 
            this.columnHeader18.Text = "Data";
            this.columnHeader18.Width = 300;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.listViewShell);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Text = "Shell / Winlogon";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // listViewShell
            // 
            this.listViewShell.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                        this.columnHeader19,
                        this.columnHeader20,
                        this.columnHeader21,
                        this.columnHeader22});
            this.listViewShell.ContextMenuStrip = this.contextMenuAutostart;
            this.listViewShell.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewShell.FullRowSelect = true;
            this.listViewShell.Location = new System.Drawing.Point(0, 0);
            this.listViewShell.MultiSelect = false;
            this.listViewShell.Name = "listViewShell";
            this.listViewShell.TabIndex = 0;
            this.listViewShell.UseCompatibleStateImageBehavior = false;
            this.listViewShell.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader19
            // 
            this.columnHeader19.Text = "Root";
            this.columnHeader19.Width = 150;
            // 
            // columnHeader20
            // 
            this.columnHeader20.Text = "Key";
            this.columnHeader20.Width = 300;
            // 
            // columnHeader21
            // 
            this.columnHeader21.Text = "Value";
            this.columnHeader21.Width = 120;
            // 
            // columnHeader22
            // 
            this.columnHeader22.Text = "Data";
            this.columnHeader22.Width = 300;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.listViewTasks);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Text = "Startup and tasks";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // listViewTasks
            // 
            this.listViewTasks.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                        this.columnHeader23,
                        this.columnHeader24,
                        this.columnHeader25,
                        this.columnHeader26});
            this.listViewTasks.ContextMenuStrip = this.contextMenuAutostart;
            this.listViewTasks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewTasks.FullRowSelect = true;
            this.listViewTasks.Location = new System.Drawing.Point(0, 0);
            this.listViewTasks.MultiSelect = false;
            this.listViewTasks.Name = "listViewTasks";
            this.listViewTasks.TabIndex = 0;
            this.listViewTasks.UseCompatibleStateImageBehavior = false;
            this.listViewTasks.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader23
            // 
            this.columnHeader23.Text = "Name";
            this.columnHeader23.Width = 150;
            // 
            // columnHeader24
            // 
            this.columnHeader24.Text = "Target";
            this.columnHeader24.Width = 300;
            // 
            // columnHeader25
            // 
            this.columnHeader25.Text = "Type";
            this.columnHeader25.Width = 120;
            // 
            // columnHeader26
            // 
            this.columnHeader26.Text = "Path";
            this.columnHeader26.Width = 300;
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.listViewProxy);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Text = "Proxy";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // listViewProxy
            // 
            this.listViewProxy.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                        this.columnHeader27,
                        this.columnHeader28,
                        this.columnHeader29,
                        this.columnHeader30});
            this.listViewProxy.ContextMenuStrip = this.contextMenuAutostart;
            this.listViewProxy.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewProxy.FullRowSelect = true;
            this.listViewProxy.Location = new System.Drawing.Point(0, 0);
            this.listViewProxy.MultiSelect = false;
            this.listViewProxy.Name = "listViewProxy";
            this.listViewProxy.TabIndex = 0;
            this.listViewProxy.UseCompatibleStateImageBehavior = false;
            this.listViewProxy.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader27
            // 
            this.columnHeader27.Text = "Root";
            this.columnHeader27.Width = 150;
            // 
            // columnHeader28
            // 
            this.columnHeader28.Text = "Key";
            this.columnHeader28.Width = 300;
            // 
            // columnHeader29
            // 
            this.columnHeader29.Text = "Value";
            this.columnHeader29.Width = 120;
            // 
            // columnHeader30
            // 
            this.columnHeader30.Text = "Data";
            this.columnHeader30.Width = 300;
            // 
            // tabPage6
            // 
            this.tabPage6.Controls.Add(this.listViewDns);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Text = "DNS";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // listViewDns
            // 
            this.listViewDns.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                        this.columnHeader31,
                        this.columnHeader32,
                        this.columnHeader33,
                        this.columnHeader34});
            this.listViewDns.ContextMenuStrip = this.contextMenuAutostart;
            this.listViewDns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewDns.FullRowSelect = true;
            this.listViewDns.Location = new System.Drawing.Point(0, 0);
            this.listViewDns.MultiSelect = false;
            this.listViewDns.Name = "listViewDns";
            this.listViewDns.TabIndex = 0;
            this.listViewDns.UseCompatibleStateImageBehavior = false;
            this.listViewDns.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader31
            // 
            this.columnHeader31.Text = "Root";
            this.columnHeader31.Width = 150;
            // 
            // columnHeader32
            // 
            this.columnHeader32.Text = "Key";
            this.columnHeader32.Width = 300;
            // 
            // columnHeader33
            // 
            this.columnHeader33.Text = "Value";
            this.columnHeader33.Width = 120;
            // 
            // columnHeader34
            // 
            this.columnHeader34.Text = "Data";
            this.columnHeader34.Width = 300;
            // 
            // tabPage7
            // 
            this.tabPage7.Controls.Add(this.listViewHijack);
            this.tabPage7.Name = "tabPage7";
            this.tabPage7.Text = "Hijack";
            this.tabPage7.UseVisualStyleBackColor = true;
            // 
            // listViewHijack
            // 
            this.listViewHijack.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                        this.columnHeader35,
                        this.columnHeader36,
                        this.columnHeader37,
                        this.columnHeader38});
            this.listViewHijack.ContextMenuStrip = this.contextMenuAutostart;
            this.listViewHijack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewHijack.FullRowSelect = true;
            this.listViewHijack.Location = new System.Drawing.Point(0, 0);
            this.listViewHijack.MultiSelect = false;
            this.listViewHijack.Name = "listViewHijack";
            this.listViewHijack.TabIndex = 0;
            this.listViewHijack.UseCompatibleStateImageBehavior = false;
            this.listViewHijack.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader35
            // 
            this.columnHeader35.Text = "Root";
            this.columnHeader35.Width = 150;
            // 
            // columnHeader36
            // 
            this.columnHeader36.Text = "Key";
            this.columnHeader36.Width = 300;
            // 
            // columnHeader37
            // 
            this.columnHeader37.Text = "Value";
            this.columnHeader37.Width = 120;
            // 
            // columnHeader38
            // 
            this.columnHeader38.Text = "Data";
            this.columnHeader38.Width = 300;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1100, 700);
            this.Controls.Add(this.splitContainerMain);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.Text = "TaskSTRun";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Shown += new System.EventHandler(this.Form1_Shown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.splitContainerMain.Panel1.ResumeLayout(false);
            this.splitContainerMain.Panel2.ResumeLayout(false);
            this.splitContainerMain.ResumeLayout(false);
            this.splitContainerProcesses.Panel1.ResumeLayout(false);
            this.splitContainerProcesses.Panel2.ResumeLayout(false);
            this.splitContainerProcesses.ResumeLayout(false);
            this.contextMenuProcesses.ResumeLayout(false);
            this.contextMenuAutostart.ResumeLayout(false);
            this.tabControlAutostart.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.tabPage5.ResumeLayout(false);
            this.tabPage6.ResumeLayout(false);
            this.tabPage7.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
