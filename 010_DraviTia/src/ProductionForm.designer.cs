namespace DraviTia
{
    partial class ProductionForm
    {
        /// <summary>
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 設計工具產生的程式碼

        /// <summary>
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProductionForm));
            this.saveJobFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.openJobFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.openUserDataDialog = new System.Windows.Forms.OpenFileDialog();
            this.toolStripSave = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripJobFile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripProduction = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveJobFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsJobliteFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.switchJobliteFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editJobToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.finishEditJobToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.functionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.programmerStatusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.autoRemoveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.functionsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contactToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.programmerStatusMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ProductionToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.label350 = new System.Windows.Forms.Label();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.pnlProgrammerSystem = new System.Windows.Forms.TableLayoutPanel();
            this.pnlProgramData = new System.Windows.Forms.Panel();
            this.pnlBufferControl = new System.Windows.Forms.Panel();
            this.label61 = new System.Windows.Forms.Label();
            this.pnlProjectInfo = new System.Windows.Forms.Panel();
            this.pnlHeadDescrption = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.labHeadDescriptoin = new System.Windows.Forms.Label();
            this.pnlDriverInfor = new System.Windows.Forms.Panel();
            this.pnlDriver = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.labVersion4 = new System.Windows.Forms.Label();
            this.label108 = new System.Windows.Forms.Label();
            this.labVersion3 = new System.Windows.Forms.Label();
            this.labVersion1 = new System.Windows.Forms.Label();
            this.label106 = new System.Windows.Forms.Label();
            this.labVersion2 = new System.Windows.Forms.Label();
            this.label107 = new System.Windows.Forms.Label();
            this.label71 = new System.Windows.Forms.Label();
            this.labDeviceName = new System.Windows.Forms.Label();
            this.labHead = new System.Windows.Forms.Label();
            this.label103 = new System.Windows.Forms.Label();
            this.label102 = new System.Windows.Forms.Label();
            this.label75 = new System.Windows.Forms.Label();
            this.labManufacturer = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.pnlDeviceDescription = new System.Windows.Forms.Panel();
            this.labDeviceDescription = new System.Windows.Forms.Label();
            this.label72 = new System.Windows.Forms.Label();
            this.functionsToolStrip = new System.Windows.Forms.ToolStrip();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.btnContact = new System.Windows.Forms.ToolStripButton();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.menuStripProduction.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.pnlProgrammerSystem.SuspendLayout();
            this.pnlProgramData.SuspendLayout();
            this.pnlProjectInfo.SuspendLayout();
            this.pnlHeadDescrption.SuspendLayout();
            this.pnlDriverInfor.SuspendLayout();
            this.pnlDriver.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.pnlDeviceDescription.SuspendLayout();
            this.SuspendLayout();
            // 
            // saveJobFileDialog
            // 
            this.saveJobFileDialog.DefaultExt = "*.job2";
            this.saveJobFileDialog.Filter = "Job2 files(*.job2)|*.job2";
            resources.ApplyResources(this.saveJobFileDialog, "saveJobFileDialog");
            this.saveJobFileDialog.RestoreDirectory = true;
            // 
            // openJobFileDialog
            // 
            this.openJobFileDialog.InitialDirectory = "C:\\\\";
            this.openJobFileDialog.RestoreDirectory = true;
            // 
            // openUserDataDialog
            // 
            this.openUserDataDialog.DefaultExt = "\"*.bin\"";
            resources.ApplyResources(this.openUserDataDialog, "openUserDataDialog");
            this.openUserDataDialog.InitialDirectory = "C:\\\\";
            this.openUserDataDialog.RestoreDirectory = true;
            // 
            // toolStripSave
            // 
            this.toolStripSave.Name = "toolStripSave";
            resources.ApplyResources(this.toolStripSave, "toolStripSave");
            // 
            // toolStripJobFile
            // 
            this.toolStripJobFile.Name = "toolStripJobFile";
            resources.ApplyResources(this.toolStripJobFile, "toolStripJobFile");
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // exitMenuItem
            // 
            this.exitMenuItem.Name = "exitMenuItem";
            resources.ApplyResources(this.exitMenuItem, "exitMenuItem");
            this.exitMenuItem.Click += new System.EventHandler(this.exitMenuItem_Click);
            // 
            // menuStripProduction
            // 
            resources.ApplyResources(this.menuStripProduction, "menuStripProduction");
            this.menuStripProduction.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.functionsToolStripMenuItem,
            this.programmerStatusToolStripMenuItem,
            this.optionToolStripMenuItem});
            this.menuStripProduction.Name = "menuStripProduction";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveJobFileToolStripMenuItem,
            this.saveAsJobliteFileToolStripMenuItem,
            this.switchJobliteFileToolStripMenuItem,
            this.editJobToolStripMenuItem,
            this.finishEditJobToolStripMenuItem,
            this.toolStripSeparator2,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            // 
            // saveJobFileToolStripMenuItem
            // 
            this.saveJobFileToolStripMenuItem.Name = "saveJobFileToolStripMenuItem";
            resources.ApplyResources(this.saveJobFileToolStripMenuItem, "saveJobFileToolStripMenuItem");
            this.saveJobFileToolStripMenuItem.Click += new System.EventHandler(this.saveJobFileToolStripMenuItem_Click);
            // 
            // saveAsJobliteFileToolStripMenuItem
            // 
            this.saveAsJobliteFileToolStripMenuItem.Name = "saveAsJobliteFileToolStripMenuItem";
            resources.ApplyResources(this.saveAsJobliteFileToolStripMenuItem, "saveAsJobliteFileToolStripMenuItem");
            this.saveAsJobliteFileToolStripMenuItem.Click += new System.EventHandler(this.saveAsJobliteFileToolStripMenuItem_Click);
            // 
            // switchJobliteFileToolStripMenuItem
            // 
            this.switchJobliteFileToolStripMenuItem.Name = "switchJobliteFileToolStripMenuItem";
            resources.ApplyResources(this.switchJobliteFileToolStripMenuItem, "switchJobliteFileToolStripMenuItem");
            this.switchJobliteFileToolStripMenuItem.Click += new System.EventHandler(this.switchJobliteFileToolStripMenuItem_Click);
            // 
            // editJobToolStripMenuItem
            // 
            this.editJobToolStripMenuItem.Name = "editJobToolStripMenuItem";
            resources.ApplyResources(this.editJobToolStripMenuItem, "editJobToolStripMenuItem");
            this.editJobToolStripMenuItem.Click += new System.EventHandler(this.editJobToolStripMenuItem_Click);
            // 
            // finishEditJobToolStripMenuItem
            // 
            this.finishEditJobToolStripMenuItem.Name = "finishEditJobToolStripMenuItem";
            resources.ApplyResources(this.finishEditJobToolStripMenuItem, "finishEditJobToolStripMenuItem");
            this.finishEditJobToolStripMenuItem.Click += new System.EventHandler(this.finishEditJobToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitMenuItem_Click);
            // 
            // functionsToolStripMenuItem
            // 
            this.functionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator4});
            this.functionsToolStripMenuItem.Name = "functionsToolStripMenuItem";
            resources.ApplyResources(this.functionsToolStripMenuItem, "functionsToolStripMenuItem");
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // programmerStatusToolStripMenuItem
            // 
            this.programmerStatusToolStripMenuItem.Name = "programmerStatusToolStripMenuItem";
            resources.ApplyResources(this.programmerStatusToolStripMenuItem, "programmerStatusToolStripMenuItem");
            this.programmerStatusToolStripMenuItem.Click += new System.EventHandler(this.programmerStatusMenuItem_Click);
            // 
            // optionToolStripMenuItem
            // 
            this.optionToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.autoRemoveToolStripMenuItem});
            this.optionToolStripMenuItem.Name = "optionToolStripMenuItem";
            resources.ApplyResources(this.optionToolStripMenuItem, "optionToolStripMenuItem");
            // 
            // autoRemoveToolStripMenuItem
            // 
            this.autoRemoveToolStripMenuItem.Name = "autoRemoveToolStripMenuItem";
            resources.ApplyResources(this.autoRemoveToolStripMenuItem, "autoRemoveToolStripMenuItem");
            this.autoRemoveToolStripMenuItem.Click += new System.EventHandler(this.autoRemoveToolStripMenuItem_Click);
            // 
            // functionsMenuItem
            // 
            this.functionsMenuItem.Name = "functionsMenuItem";
            resources.ApplyResources(this.functionsMenuItem, "functionsMenuItem");
            // 
            // contactToolStripMenuItem
            // 
            this.contactToolStripMenuItem.Name = "contactToolStripMenuItem";
            resources.ApplyResources(this.contactToolStripMenuItem, "contactToolStripMenuItem");
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // programmerStatusMenuItem
            // 
            this.programmerStatusMenuItem.Name = "programmerStatusMenuItem";
            resources.ApplyResources(this.programmerStatusMenuItem, "programmerStatusMenuItem");
            this.programmerStatusMenuItem.Click += new System.EventHandler(this.programmerStatusMenuItem_Click);
            // 
            // label350
            // 
            this.label350.BackColor = System.Drawing.Color.DimGray;
            this.label350.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label350, "label350");
            this.label350.Name = "label350";
            // 
            // pnlMain
            // 
            this.pnlMain.BackColor = System.Drawing.Color.Transparent;
            this.pnlMain.Controls.Add(this.pnlProgrammerSystem);
            this.pnlMain.Controls.Add(this.functionsToolStrip);
            resources.ApplyResources(this.pnlMain, "pnlMain");
            this.pnlMain.Name = "pnlMain";
            // 
            // pnlProgrammerSystem
            // 
            resources.ApplyResources(this.pnlProgrammerSystem, "pnlProgrammerSystem");
            this.pnlProgrammerSystem.Controls.Add(this.pnlProgramData, 1, 0);
            this.pnlProgrammerSystem.Controls.Add(this.pnlProjectInfo, 0, 0);
            this.pnlProgrammerSystem.Name = "pnlProgrammerSystem";
            // 
            // pnlProgramData
            // 
            this.pnlProgramData.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlProgramData.Controls.Add(this.pnlBufferControl);
            this.pnlProgramData.Controls.Add(this.label61);
            resources.ApplyResources(this.pnlProgramData, "pnlProgramData");
            this.pnlProgramData.Name = "pnlProgramData";
            // 
            // pnlBufferControl
            // 
            resources.ApplyResources(this.pnlBufferControl, "pnlBufferControl");
            this.pnlBufferControl.Name = "pnlBufferControl";
            // 
            // label61
            // 
            this.label61.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(71)))), ((int)(((byte)(165)))), ((int)(((byte)(160)))));
            this.label61.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label61, "label61");
            this.label61.ForeColor = System.Drawing.Color.White;
            this.label61.Name = "label61";
            // 
            // pnlProjectInfo
            // 
            this.pnlProjectInfo.Controls.Add(this.pnlDeviceDescription);
            this.pnlProjectInfo.Controls.Add(this.pnlHeadDescrption);
            this.pnlProjectInfo.Controls.Add(this.pnlDriverInfor);
            resources.ApplyResources(this.pnlProjectInfo, "pnlProjectInfo");
            this.pnlProjectInfo.Name = "pnlProjectInfo";
            // 
            // pnlHeadDescrption
            // 
            this.pnlHeadDescrption.Controls.Add(this.label3);
            this.pnlHeadDescrption.Controls.Add(this.labHeadDescriptoin);
            resources.ApplyResources(this.pnlHeadDescrption, "pnlHeadDescrption");
            this.pnlHeadDescrption.Name = "pnlHeadDescrption";
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(71)))), ((int)(((byte)(165)))), ((int)(((byte)(160)))));
            this.label3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Name = "label3";
            // 
            // labHeadDescriptoin
            // 
            this.labHeadDescriptoin.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.labHeadDescriptoin, "labHeadDescriptoin");
            this.labHeadDescriptoin.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.labHeadDescriptoin.Name = "labHeadDescriptoin";
            // 
            // pnlDriverInfor
            // 
            this.pnlDriverInfor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlDriverInfor.Controls.Add(this.pnlDriver);
            this.pnlDriverInfor.Controls.Add(this.label2);
            resources.ApplyResources(this.pnlDriverInfor, "pnlDriverInfor");
            this.pnlDriverInfor.Name = "pnlDriverInfor";
            // 
            // pnlDriver
            // 
            resources.ApplyResources(this.pnlDriver, "pnlDriver");
            this.pnlDriver.Controls.Add(this.tableLayoutPanel2, 1, 2);
            this.pnlDriver.Controls.Add(this.label71, 0, 0);
            this.pnlDriver.Controls.Add(this.labDeviceName, 1, 1);
            this.pnlDriver.Controls.Add(this.labHead, 1, 3);
            this.pnlDriver.Controls.Add(this.label103, 0, 3);
            this.pnlDriver.Controls.Add(this.label102, 0, 2);
            this.pnlDriver.Controls.Add(this.label75, 0, 1);
            this.pnlDriver.Controls.Add(this.labManufacturer, 1, 0);
            this.pnlDriver.Name = "pnlDriver";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.labVersion4, 6, 0);
            this.tableLayoutPanel2.Controls.Add(this.label108, 5, 0);
            this.tableLayoutPanel2.Controls.Add(this.labVersion3, 4, 0);
            this.tableLayoutPanel2.Controls.Add(this.labVersion1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.label106, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.labVersion2, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.label107, 3, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // labVersion4
            // 
            resources.ApplyResources(this.labVersion4, "labVersion4");
            this.labVersion4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labVersion4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.labVersion4.Name = "labVersion4";
            // 
            // label108
            // 
            resources.ApplyResources(this.label108, "label108");
            this.label108.BackColor = System.Drawing.Color.Transparent;
            this.label108.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.label108.Name = "label108";
            // 
            // labVersion3
            // 
            resources.ApplyResources(this.labVersion3, "labVersion3");
            this.labVersion3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labVersion3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.labVersion3.Name = "labVersion3";
            // 
            // labVersion1
            // 
            resources.ApplyResources(this.labVersion1, "labVersion1");
            this.labVersion1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labVersion1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.labVersion1.Name = "labVersion1";
            // 
            // label106
            // 
            resources.ApplyResources(this.label106, "label106");
            this.label106.BackColor = System.Drawing.Color.Transparent;
            this.label106.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.label106.Name = "label106";
            // 
            // labVersion2
            // 
            resources.ApplyResources(this.labVersion2, "labVersion2");
            this.labVersion2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labVersion2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.labVersion2.Name = "labVersion2";
            // 
            // label107
            // 
            resources.ApplyResources(this.label107, "label107");
            this.label107.BackColor = System.Drawing.Color.Transparent;
            this.label107.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.label107.Name = "label107";
            // 
            // label71
            // 
            resources.ApplyResources(this.label71, "label71");
            this.label71.BackColor = System.Drawing.Color.Transparent;
            this.label71.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.label71.Name = "label71";
            // 
            // labDeviceName
            // 
            resources.ApplyResources(this.labDeviceName, "labDeviceName");
            this.labDeviceName.BackColor = System.Drawing.Color.Transparent;
            this.labDeviceName.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labDeviceName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.labDeviceName.Name = "labDeviceName";
            // 
            // labHead
            // 
            resources.ApplyResources(this.labHead, "labHead");
            this.labHead.BackColor = System.Drawing.Color.Transparent;
            this.labHead.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labHead.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.labHead.Name = "labHead";
            // 
            // label103
            // 
            resources.ApplyResources(this.label103, "label103");
            this.label103.BackColor = System.Drawing.Color.Transparent;
            this.label103.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.label103.Name = "label103";
            // 
            // label102
            // 
            resources.ApplyResources(this.label102, "label102");
            this.label102.BackColor = System.Drawing.Color.Transparent;
            this.label102.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.label102.Name = "label102";
            // 
            // label75
            // 
            resources.ApplyResources(this.label75, "label75");
            this.label75.BackColor = System.Drawing.Color.Transparent;
            this.label75.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.label75.Name = "label75";
            // 
            // labManufacturer
            // 
            resources.ApplyResources(this.labManufacturer, "labManufacturer");
            this.labManufacturer.BackColor = System.Drawing.Color.Transparent;
            this.labManufacturer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labManufacturer.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.labManufacturer.Name = "labManufacturer";
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(71)))), ((int)(((byte)(165)))), ((int)(((byte)(160)))));
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Name = "label2";
            // 
            // pnlDeviceDescription
            // 
            this.pnlDeviceDescription.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlDeviceDescription.Controls.Add(this.labDeviceDescription);
            this.pnlDeviceDescription.Controls.Add(this.label72);
            resources.ApplyResources(this.pnlDeviceDescription, "pnlDeviceDescription");
            this.pnlDeviceDescription.Name = "pnlDeviceDescription";
            // 
            // labDeviceDescription
            // 
            resources.ApplyResources(this.labDeviceDescription, "labDeviceDescription");
            this.labDeviceDescription.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.labDeviceDescription.Name = "labDeviceDescription";
            // 
            // label72
            // 
            this.label72.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(71)))), ((int)(((byte)(165)))), ((int)(((byte)(160)))));
            this.label72.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label72, "label72");
            this.label72.ForeColor = System.Drawing.Color.White;
            this.label72.Name = "label72";
            // 
            // functionsToolStrip
            // 
            this.functionsToolStrip.BackColor = System.Drawing.Color.Silver;
            resources.ApplyResources(this.functionsToolStrip, "functionsToolStrip");
            this.functionsToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.functionsToolStrip.ImageScalingSize = new System.Drawing.Size(45, 45);
            this.functionsToolStrip.Name = "functionsToolStrip";
            // 
            // statusStrip1
            // 
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.SizingGrip = false;
            // 
            // btnContact
            // 
            this.btnContact.BackgroundImage = global::DraviTia.Properties.Resources.Button_Green;
            resources.ApplyResources(this.btnContact, "btnContact");
            this.btnContact.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(113)))), ((int)(((byte)(112)))), ((int)(((byte)(113)))));
            this.btnContact.Image = global::DraviTia.Properties.Resources.Button_Function;
            this.btnContact.Margin = new System.Windows.Forms.Padding(3);
            this.btnContact.Name = "btnContact";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
            // 
            // ProductionForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImage = global::DraviTia.Properties.Resources.Background_Production;
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.menuStripProduction);
            this.Controls.Add(this.label350);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Name = "ProductionForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProductionForm_FormClosing);
            this.Load += new System.EventHandler(this.ProductionForm_Load);
            this.Shown += new System.EventHandler(this.ProductionForm_OnShown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ProductionForm_KeyDown);
            this.menuStripProduction.ResumeLayout(false);
            this.menuStripProduction.PerformLayout();
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.pnlProgrammerSystem.ResumeLayout(false);
            this.pnlProgramData.ResumeLayout(false);
            this.pnlProjectInfo.ResumeLayout(false);
            this.pnlHeadDescrption.ResumeLayout(false);
            this.pnlDriverInfor.ResumeLayout(false);
            this.pnlDriver.ResumeLayout(false);
            this.pnlDriver.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.pnlDeviceDescription.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.SaveFileDialog saveJobFileDialog;
        private System.Windows.Forms.OpenFileDialog openJobFileDialog;
        private System.Windows.Forms.OpenFileDialog openUserDataDialog;
        private System.Windows.Forms.ToolStripMenuItem toolStripSave;
        private System.Windows.Forms.ToolStripMenuItem toolStripJobFile;
        private System.Windows.Forms.MenuStrip menuStripProduction;
        private System.Windows.Forms.ToolTip ProductionToolTip;
        private System.Windows.Forms.Label label350;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Panel pnlDriverInfor;
        private System.Windows.Forms.Label labVersion3;
        private System.Windows.Forms.Label labVersion2;
        private System.Windows.Forms.Label labVersion1;
        private System.Windows.Forms.Label labVersion4;
        private System.Windows.Forms.Label label102;
        private System.Windows.Forms.Label label106;
        private System.Windows.Forms.Label label103;
        private System.Windows.Forms.Label label107;
        private System.Windows.Forms.Label label108;
        private System.Windows.Forms.Label label71;
        private System.Windows.Forms.Label labManufacturer;
        private System.Windows.Forms.Label labDeviceName;
        private System.Windows.Forms.Label label75;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStrip functionsToolStrip;
        private System.Windows.Forms.ToolStripButton btnContact;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labHead;
        private System.Windows.Forms.Panel pnlProgramData;
        private System.Windows.Forms.Label label61;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem exitMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripMenuItem programmerStatusMenuItem;
        private System.Windows.Forms.ToolStripMenuItem functionsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem contactToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.Panel pnlDeviceDescription;
        private System.Windows.Forms.Label labDeviceDescription;
        private System.Windows.Forms.Label label72;
        private System.Windows.Forms.Panel pnlBufferControl;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveJobFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem functionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem programmerStatusToolStripMenuItem;
        private System.Windows.Forms.TableLayoutPanel pnlDriver;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel pnlProgrammerSystem;
        private System.Windows.Forms.Panel pnlProjectInfo;
        private System.Windows.Forms.ToolStripMenuItem optionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem autoRemoveToolStripMenuItem;
        private System.Windows.Forms.Label labHeadDescriptoin;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel pnlHeadDescrption;
        private System.Windows.Forms.ToolStripMenuItem saveAsJobliteFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editJobToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem finishEditJobToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem switchJobliteFileToolStripMenuItem;
    }
}
