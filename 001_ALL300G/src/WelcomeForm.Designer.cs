using System.Drawing;
namespace ALL300G {
    partial class WelcomeForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WelcomeForm));
            this.msMenu = new System.Windows.Forms.MenuStrip();
            this.tsmiFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOpenJobFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSaveDeviceList = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiExit = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiProgramDrivers = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiUpdateDrivers = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRemoveDrivers = new System.Windows.Forms.ToolStripMenuItem();
            this.driverListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiProgrmmer = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiProgramStatus = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDiagnosticTest = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiUtility = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiHexFileConverter = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi2waySplitter = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi4waySplitter = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi2wayShuffler = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi4wayShuffler = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.languageSettingToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.englishToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TWToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CNToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmlUsersManual = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openJobFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.programDriverToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addUpdateDriversToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeDriversToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsShortCut = new System.Windows.Forms.ToolStrip();
            this.tsbOpenFile = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbUpdateDrivers = new System.Windows.Forms.ToolStripButton();
            this.tsbRemoveDrivers = new System.Windows.Forms.ToolStripButton();
            this.tsbDriversList = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbProgramStatus = new System.Windows.Forms.ToolStripButton();
            this.tsbDiagnosticTest = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbAbout = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.fileToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.openJobFileToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.jobFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.pnlSearch = new System.Windows.Forms.Panel();
            this.cbbHead = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cbbPartNo = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbbGroup = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cbbMfr = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.pnlAccess = new System.Windows.Forms.TableLayoutPanel();
            this.pnlPartNumber = new System.Windows.Forms.TableLayoutPanel();
            this.txbSearchPartNo = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlSelect = new System.Windows.Forms.TableLayoutPanel();
            this.label6 = new System.Windows.Forms.Label();
            this.rbnSelectMfr = new System.Windows.Forms.RadioButton();
            this.rbnSearchDevice = new System.Windows.Forms.RadioButton();
            this.btnCheck = new System.Windows.Forms.Button();
            this.seperateLine = new System.Windows.Forms.Label();
            this.lsvPartNo = new System.Windows.Forms.ListView();
            this.colHeaderMfr = new System.Windows.Forms.ColumnHeader();
            this.colHeaderPartNumber = new System.Windows.Forms.ColumnHeader();
            this.colHeaderHead = new System.Windows.Forms.ColumnHeader();
            this.colHeaderP = new System.Windows.Forms.ColumnHeader();
            this.pnlRecent = new System.Windows.Forms.TableLayoutPanel();
            this.hiloRecent = new GarneVan();
            this.btnRecent = new System.Windows.Forms.Button();
            this.labRecent = new System.Windows.Forms.Label();
            this.pnlSelectMfr = new System.Windows.Forms.TableLayoutPanel();
            this.label7 = new System.Windows.Forms.Label();
            this.cbbPack = new System.Windows.Forms.ComboBox();
            this.msMenu.SuspendLayout();
            this.tsShortCut.SuspendLayout();
            this.pnlAccess.SuspendLayout();
            this.pnlPartNumber.SuspendLayout();
            this.pnlSelect.SuspendLayout();
            this.pnlRecent.SuspendLayout();
            this.pnlSelectMfr.SuspendLayout();
            this.SuspendLayout();
            // 
            // msMenu
            // 
            this.msMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiFile,
            this.tsmiProgramDrivers,
            this.tsmiProgrmmer,
            this.tsmiUtility,
            this.tsmSetting,
            this.tsmiHelp});
            resources.ApplyResources(this.msMenu, "msMenu");
            this.msMenu.Name = "msMenu";
            this.msMenu.ShowItemToolTips = true;
            // 
            // tsmiFile
            // 
            this.tsmiFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiOpenJobFile,
            this.tsmiSaveDeviceList,
            this.toolStripSeparator7,
            this.tsmiExit});
            this.tsmiFile.Name = "tsmiFile";
            resources.ApplyResources(this.tsmiFile, "tsmiFile");
            // 
            // tsmiOpenJobFile
            // 
            this.tsmiOpenJobFile.Name = "tsmiOpenJobFile";
            resources.ApplyResources(this.tsmiOpenJobFile, "tsmiOpenJobFile");
            this.tsmiOpenJobFile.Click += new System.EventHandler(this.openJobFile_Click);
            // 
            // tsmiSaveDeviceList
            // 
            this.tsmiSaveDeviceList.Name = "tsmiSaveDeviceList";
            resources.ApplyResources(this.tsmiSaveDeviceList, "tsmiSaveDeviceList");
            this.tsmiSaveDeviceList.Click += new System.EventHandler(this.saveDeviceList_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // tsmiExit
            // 
            this.tsmiExit.Name = "tsmiExit";
            resources.ApplyResources(this.tsmiExit, "tsmiExit");
            this.tsmiExit.Click += new System.EventHandler(this.tsmiExit_Click);
            // 
            // tsmiProgramDrivers
            // 
            this.tsmiProgramDrivers.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiUpdateDrivers,
            this.tsmiRemoveDrivers,
            this.driverListToolStripMenuItem});
            this.tsmiProgramDrivers.Name = "tsmiProgramDrivers";
            resources.ApplyResources(this.tsmiProgramDrivers, "tsmiProgramDrivers");
            // 
            // tsmiUpdateDrivers
            // 
            this.tsmiUpdateDrivers.Name = "tsmiUpdateDrivers";
            resources.ApplyResources(this.tsmiUpdateDrivers, "tsmiUpdateDrivers");
            this.tsmiUpdateDrivers.Click += new System.EventHandler(this.updateDrivers_Click);
            // 
            // tsmiRemoveDrivers
            // 
            this.tsmiRemoveDrivers.Name = "tsmiRemoveDrivers";
            resources.ApplyResources(this.tsmiRemoveDrivers, "tsmiRemoveDrivers");
            this.tsmiRemoveDrivers.Click += new System.EventHandler(this.removeDrivers_Click);
            // 
            // driverListToolStripMenuItem
            // 
            this.driverListToolStripMenuItem.Name = "driverListToolStripMenuItem";
            resources.ApplyResources(this.driverListToolStripMenuItem, "driverListToolStripMenuItem");
            this.driverListToolStripMenuItem.Click += new System.EventHandler(this.listDrivers_Click);
            // 
            // tsmiProgrmmer
            // 
            this.tsmiProgrmmer.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiProgramStatus,
            this.tsmiDiagnosticTest});
            this.tsmiProgrmmer.Name = "tsmiProgrmmer";
            resources.ApplyResources(this.tsmiProgrmmer, "tsmiProgrmmer");
            // 
            // tsmiProgramStatus
            // 
            this.tsmiProgramStatus.Name = "tsmiProgramStatus";
            resources.ApplyResources(this.tsmiProgramStatus, "tsmiProgramStatus");
            this.tsmiProgramStatus.Click += new System.EventHandler(this.programStatus_Click);
            // 
            // tsmiDiagnosticTest
            // 
            this.tsmiDiagnosticTest.Name = "tsmiDiagnosticTest";
            resources.ApplyResources(this.tsmiDiagnosticTest, "tsmiDiagnosticTest");
            this.tsmiDiagnosticTest.Click += new System.EventHandler(this.diagnosticTest_Click);
            // 
            // tsmiUtility
            // 
            this.tsmiUtility.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiHexFileConverter,
            this.tsmi2waySplitter,
            this.tsmi4waySplitter,
            this.tsmi2wayShuffler,
            this.tsmi4wayShuffler});
            this.tsmiUtility.Name = "tsmiUtility";
            resources.ApplyResources(this.tsmiUtility, "tsmiUtility");
            // 
            // tsmiHexFileConverter
            // 
            this.tsmiHexFileConverter.Name = "tsmiHexFileConverter";
            resources.ApplyResources(this.tsmiHexFileConverter, "tsmiHexFileConverter");
            this.tsmiHexFileConverter.Click += new System.EventHandler(this.tsmiHexFileConverter_Click);
            // 
            // tsmi2waySplitter
            // 
            this.tsmi2waySplitter.Name = "tsmi2waySplitter";
            resources.ApplyResources(this.tsmi2waySplitter, "tsmi2waySplitter");
            this.tsmi2waySplitter.Click += new System.EventHandler(this.tsmi2waySplitter_Click);
            // 
            // tsmi4waySplitter
            // 
            this.tsmi4waySplitter.Name = "tsmi4waySplitter";
            resources.ApplyResources(this.tsmi4waySplitter, "tsmi4waySplitter");
            this.tsmi4waySplitter.Click += new System.EventHandler(this.tsmi4waySplitter_Click);
            // 
            // tsmi2wayShuffler
            // 
            this.tsmi2wayShuffler.Name = "tsmi2wayShuffler";
            resources.ApplyResources(this.tsmi2wayShuffler, "tsmi2wayShuffler");
            this.tsmi2wayShuffler.Click += new System.EventHandler(this.tsmi2wayShuffler_Click);
            // 
            // tsmi4wayShuffler
            // 
            this.tsmi4wayShuffler.Name = "tsmi4wayShuffler";
            resources.ApplyResources(this.tsmi4wayShuffler, "tsmi4wayShuffler");
            this.tsmi4wayShuffler.Click += new System.EventHandler(this.tsmi4wayShuffler_Click);
            // 
            // tsmSetting
            // 
            this.tsmSetting.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.languageSettingToolStripMenuItem1});
            this.tsmSetting.Name = "tsmSetting";
            resources.ApplyResources(this.tsmSetting, "tsmSetting");
            // 
            // languageSettingToolStripMenuItem1
            // 
            this.languageSettingToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.englishToolStripMenuItem,
            this.TWToolStripMenuItem,
            this.CNToolStripMenuItem});
            this.languageSettingToolStripMenuItem1.Name = "languageSettingToolStripMenuItem1";
            resources.ApplyResources(this.languageSettingToolStripMenuItem1, "languageSettingToolStripMenuItem1");
            // 
            // englishToolStripMenuItem
            // 
            this.englishToolStripMenuItem.Name = "englishToolStripMenuItem";
            resources.ApplyResources(this.englishToolStripMenuItem, "englishToolStripMenuItem");
            this.englishToolStripMenuItem.Click += new System.EventHandler(this.englishToolStripMenuItem_Click);
            // 
            // TWToolStripMenuItem
            // 
            this.TWToolStripMenuItem.Name = "TWToolStripMenuItem";
            resources.ApplyResources(this.TWToolStripMenuItem, "TWToolStripMenuItem");
            this.TWToolStripMenuItem.Click += new System.EventHandler(this.TWToolStripMenuItem_Click);
            // 
            // CNToolStripMenuItem
            // 
            this.CNToolStripMenuItem.Name = "CNToolStripMenuItem";
            resources.ApplyResources(this.CNToolStripMenuItem, "CNToolStripMenuItem");
            this.CNToolStripMenuItem.Click += new System.EventHandler(this.CNToolStripMenuItem_Click);
            // 
            // tsmiHelp
            // 
            this.tsmiHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmlUsersManual,
            this.toolStripSeparator8,
            this.tsmiAbout});
            this.tsmiHelp.Name = "tsmiHelp";
            resources.ApplyResources(this.tsmiHelp, "tsmiHelp");
            // 
            // tsmlUsersManual
            // 
            this.tsmlUsersManual.Name = "tsmlUsersManual";
            resources.ApplyResources(this.tsmlUsersManual, "tsmlUsersManual");
            this.tsmlUsersManual.Click += new System.EventHandler(this.tsmlUsersManual_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            // 
            // tsmiAbout
            // 
            this.tsmiAbout.Name = "tsmiAbout";
            resources.ApplyResources(this.tsmiAbout, "tsmiAbout");
            this.tsmiAbout.Click += new System.EventHandler(this.about_Click);
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            // 
            // openJobFileToolStripMenuItem
            // 
            this.openJobFileToolStripMenuItem.Name = "openJobFileToolStripMenuItem";
            resources.ApplyResources(this.openJobFileToolStripMenuItem, "openJobFileToolStripMenuItem");
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
            // 
            // programDriverToolStripMenuItem
            // 
            this.programDriverToolStripMenuItem.Name = "programDriverToolStripMenuItem";
            resources.ApplyResources(this.programDriverToolStripMenuItem, "programDriverToolStripMenuItem");
            // 
            // addUpdateDriversToolStripMenuItem
            // 
            this.addUpdateDriversToolStripMenuItem.Name = "addUpdateDriversToolStripMenuItem";
            resources.ApplyResources(this.addUpdateDriversToolStripMenuItem, "addUpdateDriversToolStripMenuItem");
            // 
            // removeDriversToolStripMenuItem
            // 
            this.removeDriversToolStripMenuItem.Name = "removeDriversToolStripMenuItem";
            resources.ApplyResources(this.removeDriversToolStripMenuItem, "removeDriversToolStripMenuItem");
            // 
            // tsShortCut
            // 
            this.tsShortCut.BackColor = System.Drawing.Color.Silver;
            this.tsShortCut.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsShortCut.ImageScalingSize = new System.Drawing.Size(30, 30);
            this.tsShortCut.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbOpenFile,
            this.toolStripSeparator4,
            this.tsbUpdateDrivers,
            this.tsbRemoveDrivers,
            this.tsbDriversList,
            this.toolStripSeparator5,
            this.tsbProgramStatus,
            this.tsbDiagnosticTest,
            this.toolStripSeparator6,
            this.tsbAbout});
            resources.ApplyResources(this.tsShortCut, "tsShortCut");
            this.tsShortCut.Name = "tsShortCut";
            // 
            // tsbOpenFile
            // 
            this.tsbOpenFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbOpenFile.Image = global::ALL300G.Properties.Resources.Button_OpenFile;
            resources.ApplyResources(this.tsbOpenFile, "tsbOpenFile");
            this.tsbOpenFile.Margin = new System.Windows.Forms.Padding(5, 1, 5, 2);
            this.tsbOpenFile.Name = "tsbOpenFile";
            this.tsbOpenFile.Click += new System.EventHandler(this.openJobFile_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // tsbUpdateDrivers
            // 
            this.tsbUpdateDrivers.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbUpdateDrivers.Image = global::ALL300G.Properties.Resources.Button_DriverUpdate;
            resources.ApplyResources(this.tsbUpdateDrivers, "tsbUpdateDrivers");
            this.tsbUpdateDrivers.Margin = new System.Windows.Forms.Padding(5, 1, 5, 2);
            this.tsbUpdateDrivers.Name = "tsbUpdateDrivers";
            this.tsbUpdateDrivers.Click += new System.EventHandler(this.updateDrivers_Click);
            // 
            // tsbRemoveDrivers
            // 
            this.tsbRemoveDrivers.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbRemoveDrivers.Image = global::ALL300G.Properties.Resources.Button_DriverRemove;
            resources.ApplyResources(this.tsbRemoveDrivers, "tsbRemoveDrivers");
            this.tsbRemoveDrivers.Margin = new System.Windows.Forms.Padding(5, 1, 5, 2);
            this.tsbRemoveDrivers.Name = "tsbRemoveDrivers";
            this.tsbRemoveDrivers.Click += new System.EventHandler(this.removeDrivers_Click);
            // 
            // tsbDriversList
            // 
            this.tsbDriversList.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbDriversList.Image = global::ALL300G.Properties.Resources.Button_DriverList;
            resources.ApplyResources(this.tsbDriversList, "tsbDriversList");
            this.tsbDriversList.Name = "tsbDriversList";
            this.tsbDriversList.Click += new System.EventHandler(this.listDrivers_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // tsbProgramStatus
            // 
            this.tsbProgramStatus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbProgramStatus.Image = global::ALL300G.Properties.Resources.Button_ProgramStatus;
            resources.ApplyResources(this.tsbProgramStatus, "tsbProgramStatus");
            this.tsbProgramStatus.Margin = new System.Windows.Forms.Padding(5, 1, 5, 2);
            this.tsbProgramStatus.Name = "tsbProgramStatus";
            this.tsbProgramStatus.Click += new System.EventHandler(this.programStatus_Click);
            // 
            // tsbDiagnosticTest
            // 
            this.tsbDiagnosticTest.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbDiagnosticTest.Image = global::ALL300G.Properties.Resources.Button_DiagnosticTest;
            resources.ApplyResources(this.tsbDiagnosticTest, "tsbDiagnosticTest");
            this.tsbDiagnosticTest.Margin = new System.Windows.Forms.Padding(5, 1, 5, 2);
            this.tsbDiagnosticTest.Name = "tsbDiagnosticTest";
            this.tsbDiagnosticTest.Click += new System.EventHandler(this.diagnosticTest_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // tsbAbout
            // 
            this.tsbAbout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAbout.Image = global::ALL300G.Properties.Resources.Button_About;
            resources.ApplyResources(this.tsbAbout, "tsbAbout");
            this.tsbAbout.Margin = new System.Windows.Forms.Padding(5, 1, 5, 2);
            this.tsbAbout.Name = "tsbAbout";
            this.tsbAbout.Click += new System.EventHandler(this.about_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // fileToolStripMenuItem1
            // 
            this.fileToolStripMenuItem1.Name = "fileToolStripMenuItem1";
            resources.ApplyResources(this.fileToolStripMenuItem1, "fileToolStripMenuItem1");
            // 
            // openJobFileToolStripMenuItem1
            // 
            this.openJobFileToolStripMenuItem1.Name = "openJobFileToolStripMenuItem1";
            resources.ApplyResources(this.openJobFileToolStripMenuItem1, "openJobFileToolStripMenuItem1");
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // exitToolStripMenuItem1
            // 
            this.exitToolStripMenuItem1.Name = "exitToolStripMenuItem1";
            resources.ApplyResources(this.exitToolStripMenuItem1, "exitToolStripMenuItem1");
            // 
            // jobFileDialog
            // 
            this.jobFileDialog.DefaultExt = "\"*.job2\"";
            resources.ApplyResources(this.jobFileDialog, "jobFileDialog");
            this.jobFileDialog.RestoreDirectory = true;
            // 
            // pnlSearch
            // 
            this.pnlSearch.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pnlSearch, "pnlSearch");
            this.pnlSearch.Name = "pnlSearch";
            // 
            // cbbHead
            // 
            resources.ApplyResources(this.cbbHead, "cbbHead");
            this.cbbHead.DropDownHeight = 220;
            this.cbbHead.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbHead.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.cbbHead.FormattingEnabled = true;
            this.cbbHead.Name = "cbbHead";
            this.cbbHead.Sorted = true;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.label5.Name = "label5";
            // 
            // cbbPartNo
            // 
            resources.ApplyResources(this.cbbPartNo, "cbbPartNo");
            this.cbbPartNo.DropDownHeight = 220;
            this.cbbPartNo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbPartNo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.cbbPartNo.FormattingEnabled = true;
            this.cbbPartNo.Name = "cbbPartNo";
            this.cbbPartNo.Sorted = true;
            this.cbbPartNo.SelectedIndexChanged += new System.EventHandler(this.cbbPartNo_SelectedIndexChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.label2.Name = "label2";
            // 
            // cbbGroup
            // 
            resources.ApplyResources(this.cbbGroup, "cbbGroup");
            this.cbbGroup.DropDownHeight = 200;
            this.cbbGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbGroup.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.cbbGroup.FormattingEnabled = true;
            this.cbbGroup.Name = "cbbGroup";
            this.cbbGroup.SelectedIndexChanged += new System.EventHandler(this.cbbGroup_SelectedIndexChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.label3.Name = "label3";
            // 
            // cbbMfr
            // 
            resources.ApplyResources(this.cbbMfr, "cbbMfr");
            this.cbbMfr.DropDownHeight = 200;
            this.cbbMfr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbMfr.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.cbbMfr.FormattingEnabled = true;
            this.cbbMfr.Name = "cbbMfr";
            this.cbbMfr.Sorted = true;
            this.cbbMfr.SelectedIndexChanged += new System.EventHandler(this.cbbMfr_SelectedIndexChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.label4.Name = "label4";
            // 
            // pnlAccess
            // 
            this.pnlAccess.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pnlAccess, "pnlAccess");
            this.pnlAccess.Controls.Add(this.pnlPartNumber, 1, 2);
            this.pnlAccess.Controls.Add(this.pnlSelect, 1, 0);
            this.pnlAccess.Controls.Add(this.btnCheck, 2, 3);
            this.pnlAccess.Controls.Add(this.seperateLine, 1, 1);
            this.pnlAccess.Controls.Add(this.pnlSearch, 1, 3);
            this.pnlAccess.Name = "pnlAccess";
            // 
            // pnlPartNumber
            // 
            resources.ApplyResources(this.pnlPartNumber, "pnlPartNumber");
            this.pnlPartNumber.Controls.Add(this.txbSearchPartNo, 1, 1);
            this.pnlPartNumber.Controls.Add(this.label1, 0, 1);
            this.pnlPartNumber.Name = "pnlPartNumber";
            // 
            // txbSearchPartNo
            // 
            resources.ApplyResources(this.txbSearchPartNo, "txbSearchPartNo");
            this.txbSearchPartNo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(110)))), ((int)(((byte)(180)))));
            this.txbSearchPartNo.Name = "txbSearchPartNo";
            this.txbSearchPartNo.TextChanged += new System.EventHandler(this.txbSearchPartNo_TextChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.label1.Name = "label1";
            // 
            // pnlSelect
            // 
            resources.ApplyResources(this.pnlSelect, "pnlSelect");
            this.pnlSelect.Controls.Add(this.label6, 0, 0);
            this.pnlSelect.Controls.Add(this.rbnSelectMfr, 3, 0);
            this.pnlSelect.Controls.Add(this.rbnSearchDevice, 2, 0);
            this.pnlSelect.Name = "pnlSelect";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.BackColor = System.Drawing.Color.SteelBlue;
            this.label6.ForeColor = System.Drawing.Color.White;
            this.label6.Name = "label6";
            // 
            // rbnSelectMfr
            // 
            resources.ApplyResources(this.rbnSelectMfr, "rbnSelectMfr");
            this.rbnSelectMfr.BackColor = System.Drawing.Color.Transparent;
            this.rbnSelectMfr.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.rbnSelectMfr.Name = "rbnSelectMfr";
            this.rbnSelectMfr.UseVisualStyleBackColor = false;
            this.rbnSelectMfr.CheckedChanged += new System.EventHandler(this.rbnSelectMfr_CheckedChanged);
            // 
            // rbnSearchDevice
            // 
            resources.ApplyResources(this.rbnSearchDevice, "rbnSearchDevice");
            this.rbnSearchDevice.BackColor = System.Drawing.Color.Transparent;
            this.rbnSearchDevice.Checked = true;
            this.rbnSearchDevice.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.rbnSearchDevice.Name = "rbnSearchDevice";
            this.rbnSearchDevice.TabStop = true;
            this.rbnSearchDevice.UseVisualStyleBackColor = false;
            this.rbnSearchDevice.CheckedChanged += new System.EventHandler(this.rbnSearchDevice_CheckedChanged);
            // 
            // btnCheck
            // 
            resources.ApplyResources(this.btnCheck, "btnCheck");
            this.btnCheck.BackColor = System.Drawing.Color.Transparent;
            this.btnCheck.BackgroundImage = global::ALL300G.Properties.Resources.Button_Check;
            this.btnCheck.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnCheck.FlatAppearance.BorderSize = 0;
            this.btnCheck.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Lavender;
            this.btnCheck.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(110)))), ((int)(((byte)(180)))));
            this.btnCheck.Name = "btnCheck";
            this.btnCheck.TabStop = false;
            this.btnCheck.UseCompatibleTextRendering = true;
            this.btnCheck.UseVisualStyleBackColor = false;
            this.btnCheck.Click += new System.EventHandler(this.btnSelectPartNo_Click);
            // 
            // seperateLine
            // 
            this.seperateLine.BackColor = System.Drawing.Color.Gray;
            resources.ApplyResources(this.seperateLine, "seperateLine");
            this.seperateLine.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(112)))), ((int)(((byte)(113)))), ((int)(((byte)(112)))));
            this.seperateLine.Name = "seperateLine";
            // 
            // lsvPartNo
            // 
            this.lsvPartNo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lsvPartNo.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colHeaderMfr,
            this.colHeaderPartNumber,
            this.colHeaderHead});
            resources.ApplyResources(this.lsvPartNo, "lsvPartNo");
            this.lsvPartNo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(110)))), ((int)(((byte)(180)))));
            this.lsvPartNo.FullRowSelect = true;
            this.lsvPartNo.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("lsvPartNo.Items")))});
            this.lsvPartNo.MultiSelect = false;
            this.lsvPartNo.Name = "lsvPartNo";
            this.lsvPartNo.UseCompatibleStateImageBehavior = false;
            this.lsvPartNo.View = System.Windows.Forms.View.Details;
            this.lsvPartNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lsvPartNo_KeyDown);
            this.lsvPartNo.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lsvPartNo_MouseDoubleClick);
            // 
            // colHeaderMfr
            // 
            resources.ApplyResources(this.colHeaderMfr, "colHeaderMfr");
            // 
            // colHeaderPartNumber
            // 
            resources.ApplyResources(this.colHeaderPartNumber, "colHeaderPartNumber");
            // 
            // colHeaderHead
            // 
            resources.ApplyResources(this.colHeaderHead, "colHeaderHead");
            // 
            // colHeaderP
            // 
            resources.ApplyResources(this.colHeaderP, "colHeaderP");
            // 
            // pnlRecent
            // 
            this.pnlRecent.BackColor = System.Drawing.Color.Silver;
            resources.ApplyResources(this.pnlRecent, "pnlRecent");
            this.pnlRecent.Controls.Add(this.hiloRecent, 1, 0);
            this.pnlRecent.Controls.Add(this.btnRecent, 2, 0);
            this.pnlRecent.Controls.Add(this.labRecent, 0, 0);
            this.pnlRecent.Name = "pnlRecent";
            // 
            // hiloRecent
            // 
            this.hiloRecent.ArrowBoxColor = System.Drawing.SystemColors.Control;
            this.hiloRecent.ArrowColor = System.Drawing.Color.Black;
            this.hiloRecent.BindedControl = null;
            this.hiloRecent.BorderStyle = GarneVan.TipiBordi._3D;
            this.hiloRecent.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.hiloRecent.ColumnNum = 3;
            this.hiloRecent.ColumnWidth = "150;220;140";
            this.hiloRecent.DisabledArrowBoxColor = System.Drawing.SystemColors.Control;
            this.hiloRecent.DisabledArrowColor = System.Drawing.Color.LightGray;
            this.hiloRecent.DisabledBackColor = System.Drawing.SystemColors.Control;
            this.hiloRecent.DisabledBorderColor = System.Drawing.SystemColors.InactiveBorder;
            this.hiloRecent.DisabledForeColor = System.Drawing.SystemColors.GrayText;
            this.hiloRecent.DisplayMember = "Text";
            this.hiloRecent.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.hiloRecent.DropDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(193)))), ((int)(((byte)(210)))), ((int)(((byte)(238)))));
            this.hiloRecent.DropDownForeColor = System.Drawing.Color.Black;
            this.hiloRecent.DropDownStyle = GarneVan.CustomDropDownStyle.ListBox;
            this.hiloRecent.DropDownWidth = 530;
            resources.ApplyResources(this.hiloRecent, "hiloRecent");
            this.hiloRecent.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.hiloRecent.GridLineColor = System.Drawing.Color.LightGray;
            this.hiloRecent.GridLineHorizontal = false;
            this.hiloRecent.GridLineVertical = false;
            this.hiloRecent.LoadingType = GarneVan.CaricamentoCombo.Manuale;
            this.hiloRecent.ManagingFastMouseMoving = true;
            this.hiloRecent.ManagingFastMouseMovingInterval = 30;
            this.hiloRecent.Name = "hiloRecent";
            this.hiloRecent.SelectedItem = null;
            this.hiloRecent.SelectedValue = null;
            // 
            // btnRecent
            // 
            resources.ApplyResources(this.btnRecent, "btnRecent");
            this.btnRecent.BackColor = System.Drawing.Color.Transparent;
            this.btnRecent.BackgroundImage = global::ALL300G.Properties.Resources.Button_Check;
            this.btnRecent.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnRecent.FlatAppearance.BorderSize = 0;
            this.btnRecent.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Lavender;
            this.btnRecent.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(110)))), ((int)(((byte)(180)))));
            this.btnRecent.Name = "btnRecent";
            this.btnRecent.TabStop = false;
            this.btnRecent.UseCompatibleTextRendering = true;
            this.btnRecent.UseVisualStyleBackColor = false;
            this.btnRecent.Click += new System.EventHandler(this.btnRecent_Click);
            // 
            // labRecent
            // 
            resources.ApplyResources(this.labRecent, "labRecent");
            this.labRecent.BackColor = System.Drawing.Color.Silver;
            this.labRecent.ForeColor = System.Drawing.Color.White;
            this.labRecent.Name = "labRecent";
            // 
            // pnlSelectMfr
            // 
            this.pnlSelectMfr.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pnlSelectMfr, "pnlSelectMfr");
            this.pnlSelectMfr.Controls.Add(this.cbbMfr, 2, 1);
            this.pnlSelectMfr.Controls.Add(this.cbbGroup, 2, 3);
            this.pnlSelectMfr.Controls.Add(this.cbbPartNo, 2, 5);
            this.pnlSelectMfr.Controls.Add(this.cbbHead, 2, 7);
            this.pnlSelectMfr.Controls.Add(this.label2, 1, 1);
            this.pnlSelectMfr.Controls.Add(this.label3, 1, 3);
            this.pnlSelectMfr.Controls.Add(this.label4, 1, 5);
            this.pnlSelectMfr.Controls.Add(this.label5, 1, 7);
            this.pnlSelectMfr.Controls.Add(this.label7, 1, 9);
            this.pnlSelectMfr.Controls.Add(this.cbbPack, 2, 9);
            this.pnlSelectMfr.Name = "pnlSelectMfr";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.label7.Name = "label7";
            // 
            // cbbPack
            // 
            resources.ApplyResources(this.cbbPack, "cbbPack");
            this.cbbPack.DropDownHeight = 220;
            this.cbbPack.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbPack.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.cbbPack.FormattingEnabled = true;
            this.cbbPack.Name = "cbbPack";
            this.cbbPack.Sorted = true;
            // 
            // WelcomeForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImage = global::ALL300G.Properties.Resources.Background_ALL300G;
            this.Controls.Add(this.pnlAccess);
            this.Controls.Add(this.pnlRecent);
            this.Controls.Add(this.tsShortCut);
            this.Controls.Add(this.msMenu);
            this.Controls.Add(this.lsvPartNo);
            this.Controls.Add(this.pnlSelectMfr);
            this.MainMenuStrip = this.msMenu;
            this.Name = "WelcomeForm";
            this.Load += new System.EventHandler(this.WelcomeForm_Load);
            this.Shown += new System.EventHandler(this.WelcomeForm_OnShown);
            this.msMenu.ResumeLayout(false);
            this.msMenu.PerformLayout();
            this.tsShortCut.ResumeLayout(false);
            this.tsShortCut.PerformLayout();
            this.pnlAccess.ResumeLayout(false);
            this.pnlPartNumber.ResumeLayout(false);
            this.pnlPartNumber.PerformLayout();
            this.pnlSelect.ResumeLayout(false);
            this.pnlSelect.PerformLayout();
            this.pnlRecent.ResumeLayout(false);
            this.pnlSelectMfr.ResumeLayout(false);
            this.pnlSelectMfr.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.MenuStrip msMenu;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openJobFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem programDriverToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addUpdateDriversToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeDriversToolStripMenuItem;
        private System.Windows.Forms.ToolStrip tsShortCut;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem openJobFileToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem1;
        private System.Windows.Forms.ToolStripButton tsbOpenFile;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton tsbUpdateDrivers;
        private System.Windows.Forms.ToolStripButton tsbRemoveDrivers;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton tsbProgramStatus;
        private System.Windows.Forms.ToolStripButton tsbDiagnosticTest;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton tsbAbout;
        private System.Windows.Forms.ToolStripMenuItem tsmiFile;
        private System.Windows.Forms.ToolStripMenuItem tsmiOpenJobFile;
        private System.Windows.Forms.ToolStripMenuItem tsmiSaveDeviceList;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem tsmiExit;
        private System.Windows.Forms.ToolStripMenuItem tsmiProgramDrivers;
        private System.Windows.Forms.ToolStripMenuItem tsmiUpdateDrivers;
        private System.Windows.Forms.ToolStripMenuItem tsmiRemoveDrivers;
        private System.Windows.Forms.ToolStripMenuItem tsmiProgrmmer;
        private System.Windows.Forms.ToolStripMenuItem tsmiProgramStatus;
        private System.Windows.Forms.ToolStripMenuItem tsmiDiagnosticTest;
        private System.Windows.Forms.ToolStripMenuItem tsmiUtility;
        private System.Windows.Forms.ToolStripMenuItem tsmiHexFileConverter;
        private System.Windows.Forms.ToolStripMenuItem tsmi2waySplitter;
        private System.Windows.Forms.ToolStripMenuItem tsmi4waySplitter;
        private System.Windows.Forms.ToolStripMenuItem tsmi2wayShuffler;
        private System.Windows.Forms.ToolStripMenuItem tsmi4wayShuffler;
        private System.Windows.Forms.ToolStripMenuItem tsmiHelp;
        private System.Windows.Forms.ToolStripMenuItem tsmlUsersManual;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem tsmiAbout;
        private System.Windows.Forms.OpenFileDialog jobFileDialog;
        private System.Windows.Forms.ToolStripMenuItem driverListToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton tsbDriversList;
        private System.Windows.Forms.Panel pnlSearch;
        private System.Windows.Forms.ComboBox cbbHead;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cbbPartNo;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cbbGroup;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cbbMfr;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TableLayoutPanel pnlAccess;
        private System.Windows.Forms.ListView lsvPartNo;
        private System.Windows.Forms.ColumnHeader colHeaderMfr;
        private System.Windows.Forms.ColumnHeader colHeaderPartNumber;
        private System.Windows.Forms.ColumnHeader colHeaderHead;
        private System.Windows.Forms.Button btnCheck;
        private System.Windows.Forms.Label seperateLine;
        private System.Windows.Forms.TableLayoutPanel pnlPartNumber;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TableLayoutPanel pnlRecent;
        private System.Windows.Forms.Button btnRecent;
        private System.Windows.Forms.Label labRecent;
        private System.Windows.Forms.TableLayoutPanel pnlSelect;
        private System.Windows.Forms.RadioButton rbnSearchDevice;
        private System.Windows.Forms.RadioButton rbnSelectMfr;
        private System.Windows.Forms.Label label6;
        private GarneVan hiloRecent;
        private System.Windows.Forms.TextBox txbSearchPartNo;
        private System.Windows.Forms.TableLayoutPanel pnlSelectMfr;
        private System.Windows.Forms.ToolStripMenuItem tsmSetting;
        private System.Windows.Forms.ToolStripMenuItem languageSettingToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem englishToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem TWToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CNToolStripMenuItem;
        private System.Windows.Forms.ColumnHeader colHeaderP;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cbbPack;
    }
}
