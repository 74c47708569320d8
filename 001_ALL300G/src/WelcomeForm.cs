/*
 * Hosts the main window's device-selection logic and passes every choice to MainController. A
 * device can come from a job file (menu, toolbar or first command-line argument), from the search
 * list, from the manufacturer/group/part/head combo chain, from the recent-device list, or from a
 * ProgData ini once the form is shown. Before starting a device, each entry point refuses if the
 * controller's ProgrammerSystemProcess is still running. The two selection modes take turns inside
 * pnlSearch through reparenting. Driver updates or removals re-initialize DriverManager and
 * rebuild the lists, and every started selection refreshes the recent list.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Ipe300Common;
using DorreVex;
using Ipe300Utility;


namespace ALL300G
{
    internal partial class WelcomeForm : Form
    {
        /// <summary>
        /// Shared controller that owns DriverManager and the programmer process, and receives every
        /// device or job choice made on this form.
        /// </summary>
        private MainController _controller;

        /// <summary>
        /// Command-line arguments; the constructor replaces this array with args, so only args'
        /// length and first element matter in WelcomeForm_Load.
        /// </summary>
        string[] _relation=new string[20];

        /// <summary>
        /// Requires a controller; args may be empty, and when not empty its first element is taken
        /// as a job file path on Load.
        /// </summary>
        public WelcomeForm( MainController controller, string[] args )
        {
            this.InitializeComponent();

            this._controller = controller;
            // Reading Handle forces the window handle to be created here, so the controller gets a
            // valid handle before the form is shown.
            this._controller.MainFormHandle = this.Handle;
            _relation = args;

            this.Text = "ALL-300G2";
            // The designer sets rbnSearchDevice.Checked before hooking CheckedChanged, so no event
            // fires for it; calling the handler directly applies the search-mode layout at
            // startup.
            this.rbnSearchDevice_CheckedChanged( null, null );
            IniFile.ReadINI();

            // Overrides the designer's DefaultExt and adds a filter so the open dialog lists only
            // .job2 files.
            this.jobFileDialog.DefaultExt = @"*.job2";
            this.jobFileDialog.Filter = @"Job2 files(*.job2)|*.job2";


            // Element 13 of the general-settings flags; when true both job-file entry points (menu
            // item and toolbar button) are disabled.
            if (GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_ON_OFF[13] == true)   //Disable Job file import
            {
                this.tsmiOpenJobFile.Enabled = false;
                this.tsbOpenFile.Enabled = false;
            }

            //檢查 ProgData.ini
            
            RunTimeInfo.checkProgDataINIFile();
            
        }

        #region Enter

        /// <summary>
        /// Runs before Shown: fills the recent list, the full part-number list (empty filter) and
        /// the manufacturer combo, then opens the command-line job file if one was given.
        /// </summary>
        private void WelcomeForm_Load( object sender, EventArgs e )    //first enter程式時的行為
        {
            this.updateRecentPartNumberList();
            this.udpatePartNoListView( this._controller.getPartNumberList( string.Empty ) );
            this.updateMfrComboBox( this._controller.getMfrList() );
            if (_relation.Length != 0)
            {
                // The busy check comes before the file check, so a running programmer blocks the
                // argument job file with only a warning.
                if (_controller.ProgrammerSystemProcess != null && !_controller.ProgrammerSystemProcess.HasExited) { MessageBox.Show( Ipe300Common.Properties.Resources.AnotherDeviceRunning, "", MessageBoxButtons.OK, MessageBoxIcon.Warning ); return; }
                // A missing path shows a not-found error with the path formatted in; the form
                // still opens normally.
                if (File.Exists( _relation[0] ) ==true)  Enter300G2_Job2_determine_Rmode_Nmode(_relation[0]);
                else MessageBox.Show(string.Format(Ipe300Common.Properties.Resources.NotFound, _relation[0]), Ipe300Common.Properties.Resources.JobFile, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }



        /// <summary>
        /// Picks the loader from extension and zip content: "a.job2" that is a zip goes to
        /// enterJobFile, a non-zip "a.job2" or any other extension goes to enter200GJobFile. The
        /// extension test is case-sensitive, so ".JOB2" takes the second path. Returns false only
        /// when the programmer process is still running.
        /// </summary>
        private bool Enter300G2_Job2_determine_Rmode_Nmode(string path)
        {
            // Checked for every path, before the extension test, since both results feed the
            // branch choice.
            bool is_Rmode= IonicZip.CheckIfFileIsZip(path);
            if (Path.GetExtension(path) == ".job2" & is_Rmode == true)
            {
                if (_controller.ProgrammerSystemProcess != null && !_controller.ProgrammerSystemProcess.HasExited) { MessageBox.Show( Ipe300Common.Properties.Resources.AnotherDeviceRunning, "", MessageBoxButtons.OK, MessageBoxIcon.Warning ); return false; }
                this._controller.enterJobFile(path);
            }
            else
            {
                if (_controller.ProgrammerSystemProcess != null && !_controller.ProgrammerSystemProcess.HasExited) { MessageBox.Show( Ipe300Common.Properties.Resources.AnotherDeviceRunning, "", MessageBoxButtons.OK, MessageBoxIcon.Warning ); return false; }
                this._controller.enter200GJobFile(path);
            }
            return true;
        }

        /// <summary>
        /// Cancelling the dialog does nothing; the bool result of the loader is not used here.
        /// </summary>
        private void openJobFile_Click( object sender, EventArgs e )
        {
            if (this.jobFileDialog.ShowDialog() == DialogResult.OK)
            {
                this.Enter300G2_Job2_determine_Rmode_Nmode(jobFileDialog.FileName);
            }
        }

        private void tsmiExit_Click( object sender, EventArgs e )
        {
            this.Close();
        }

        #endregion
        #region Program Drivers

        /// <summary>
        /// The dialog only shows DriverManager's drivers; nothing is refreshed afterwards.
        /// </summary>
        private void listDrivers_Click( object sender, EventArgs e )
        {
            DriverListForm driverListForm = new DriverListForm( this._controller.DriverManager );
            driverListForm.ShowDialog();
        }

        /// <summary>
        /// Only a confirmed folder opens the update form; cancelling the folder browser leaves
        /// drivers and lists untouched.
        /// </summary>
        private void updateDrivers_Click( object sender, EventArgs e )
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.Description = Ipe300Common.Properties.Resources.SelectFolderContainsProgramDrivers;
            folderBrowserDialog.ShowNewFolderButton = false;
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                DriverUpdateForm driverUpdateForm = new DriverUpdateForm( this._controller.DriverManager, folderBrowserDialog.SelectedPath );
                driverUpdateForm.ShowDialog();
                // Re-initializing after the modal form closes picks up any added drivers; the list
                // view and manufacturer combo are then rebuilt from the fresh data.
                this._controller.DriverManager.initialize();
                this.udpatePartNoListView( this._controller.getPartNumberList( string.Empty ) );
                this.updateMfrComboBox( this._controller.getMfrList() );
                
            }
        }

        /// <summary>
        /// Unlike update, this always re-initializes and rebuilds afterwards, whatever happened in
        /// the removal dialog.
        /// </summary>
        private void removeDrivers_Click( object sender, EventArgs e )
        {
            DriverRemoveForm driverRemoveForm = new DriverRemoveForm( this._controller.DriverManager );
            driverRemoveForm.ShowDialog();
            this._controller.DriverManager.initialize();
            this.udpatePartNoListView( this._controller.getPartNumberList( string.Empty ) );
            this.updateMfrComboBox( this._controller.getMfrList() );
        }

        #endregion
        #region Programmer

        private void programStatus_Click( object sender, EventArgs e )
        {
            
        }

        private void diagnosticTest_Click( object sender, EventArgs e )
        {
            // The test program is looked up only in the application's startup folder; if missing,
            // a FileNotFound warning is shown.
            string testPath = Path.Combine(Application.StartupPath, "UHD_300G2_TEST_QC.exe");

            if (File.Exists(testPath))
                Process.Start(testPath);
            else
                MessageBox.Show( Ipe300Common.Properties.Resources.FileNotFound,
                    Ipe300Common.Properties.Resources.Warning,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning );
        }

        #endregion
        #region Utility

        /// <summary>
        /// Each utility handler opens its own form modally and passes no state from this form.
        /// </summary>
        private void tsmiHexFileConverter_Click( object sender, EventArgs e )
        {
            HexToBinaryForm hexToBinaryForm = new HexToBinaryForm();
            hexToBinaryForm.ShowDialog();
        }

        private void tsmi2waySplitter_Click( object sender, EventArgs e )
        {
            Splitter2WayForm split2Way = new Splitter2WayForm();
            split2Way.ShowDialog();
        }

        private void tsmi4waySplitter_Click( object sender, EventArgs e )
        {
            Splitter4WayForm split4Way = new Splitter4WayForm();
            split4Way.ShowDialog();
        }

        private void tsmi2wayShuffler_Click( object sender, EventArgs e )
        {
            Shuffler2WayForm shuffle2Way = new Shuffler2WayForm();
            shuffle2Way.ShowDialog();
        }

        private void tsmi4wayShuffler_Click( object sender, EventArgs e )
        {
            Shuffler4WayForm shuffle4Way = new Shuffler4WayForm();
            shuffle4Way.ShowDialog();
        }
        #endregion
        #region Help

        private void tsmiProgramDriverList_Click( object sender, EventArgs e )
        {
        }

        private void tsmlUsersManual_Click( object sender, EventArgs e )
        {        
            // The manual is expected under IpeInfo.ExeResourcesFolderPath with this exact file
            // name; the name is also formatted into the not-found warning.
            string fileName = "ALL-300G2 User Manual ENG.pdf";
            string manualPath = string.Format("{0}\\{1}", IpeInfo.ExeResourcesFolderPath, fileName);

            if (File.Exists(manualPath))
                Process.Start(manualPath);
            else
                MessageBox.Show( string.Format(Ipe300Common.Properties.Resources.FileNotFound,fileName),
                    Ipe300Common.Properties.Resources.Warning,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning );
        }

        private void about_Click( object sender, EventArgs e )
        {
            AboutForm aboutForm = new AboutForm();
            aboutForm.ShowDialog();
        }

        #endregion
        #region Device Selection

        /// <summary>
        /// Switching radio buttons raises CheckedChanged on both, so each handler acts only when
        /// its own button is now checked. Search mode moves pnlSelectMfr back onto the form, shows
        /// the text box, and docks the list view into pnlSearch.
        /// </summary>
        private void rbnSearchDevice_CheckedChanged( object sender, EventArgs e )
        {
            if (this.rbnSearchDevice.Checked == true)
            {
                this.pnlSelectMfr.Parent = this;
                this.pnlPartNumber.Visible = true;

                this.lsvPartNo.Parent = this.pnlSearch;
                this.lsvPartNo.Dock = DockStyle.Fill;

                // Active choice gets the blue (3,110,180), the inactive one the grey (113,112,113)
                // used by the designer's labels.
                rbnSearchDevice.ForeColor = Color.FromArgb( 3, 110, 180 );
                rbnSelectMfr.ForeColor = Color.FromArgb( 113, 112, 113 );
            }
        }

        /// <summary>
        /// Mirror of search mode: the list view leaves pnlSearch, the search text box is hidden,
        /// and the combo panel fills pnlSearch.
        /// </summary>
        private void rbnSelectMfr_CheckedChanged( object sender, EventArgs e )
        {
            if (this.rbnSelectMfr.Checked == true)
            {
                this.lsvPartNo.Parent = this;

                this.pnlPartNumber.Visible = false;

                this.pnlSelectMfr.Parent = this.pnlSearch;
                this.pnlSelectMfr.Dock = DockStyle.Fill;

                rbnSearchDevice.ForeColor = Color.FromArgb( 113, 112, 113 );
                rbnSelectMfr.ForeColor = Color.FromArgb( 3, 110, 180 );
            }
        }

        /// <summary>
        /// Handles the check button for both modes; the recent list is refreshed only when a lookup
        /// branch finishes, not on the early returns.
        /// </summary>
        private void btnSelectPartNo_Click( object sender, EventArgs e )
        {
            if (_controller.ProgrammerSystemProcess != null && !_controller.ProgrammerSystemProcess.HasExited) { MessageBox.Show( Ipe300Common.Properties.Resources.AnotherDeviceRunning, "", MessageBoxButtons.OK, MessageBoxIcon.Warning ); return; }
            if (this.rbnSelectMfr.Checked == true)
            {
                // In manufacturer mode, the part-number combo is the one checked for a selection;
                // the manufacturer, head and pack combos are read without their own checks.
                if (this.cbbPartNo.SelectedIndex == -1)
                {
                    MessageBox.Show( Ipe300Common.Properties.Resources.PleaseSelectDevice, Ipe300Common.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error );
                    return;
                }
                else
                {
                    // The pack combo decides the source: the _300G2 label goes through
                    // getPartNumberInfo with head, any other label through the exe database by
                    // manufacturer and part number.
                    if (this.cbbPack.SelectedItem.ToString() == Pack._300G2.ToString())
                    {
                        PartNumberInfo pi = this._controller.DriverManager.getPartNumberInfo( this.cbbMfr.SelectedItem.ToString(), this.cbbPartNo.SelectedItem.ToString(), this.cbbHead.SelectedItem.ToString() );
                        this._controller.enterDriverDeviceName( pi );
                    }
                    else
                    {
                        Exe exe; PartNumberInfoFor200 partNumberInfoFor200;
                        if (this._controller.DriverManager.getPartNumberInfoFromExeDatabase(this.cbbMfr.SelectedItem.ToString(), this.cbbPartNo.SelectedItem.ToString(), out exe, out partNumberInfoFor200))
                        {
                            this._controller.enterExe( partNumberInfoFor200, exe );
                        }
                        else
                        {
                            MessageBox.Show("Cannot Find this PartNumber / driver Exe", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
            else if (this.rbnSearchDevice.Checked == true)
            {
                // In search mode the first selected row supplies columns 0 to 2 (manufacturer,
                // part number, head).
                if (this.lsvPartNo.SelectedItems.Count == 0)
                {
                    MessageBox.Show( Ipe300Common.Properties.Resources.PleaseSelectDevice, Ipe300Common.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error );
                    return;
                }
                else
                {
                    Exe exe; PartNumberInfoFor200 partNumberInfoFor200;
                    bool found = false;
                    // Unlike double-click and Enter, this path ignores the pack column: it tries
                    // the exe database first and falls back to getPartNumberInfo with the head.
                    if (this._controller.DriverManager.getPartNumberInfoFromExeDatabase(this.lsvPartNo.SelectedItems[0].SubItems[0].Text, this.lsvPartNo.SelectedItems[0].SubItems[1].Text, out exe, out partNumberInfoFor200))
                    {
                        found = true;
                        this._controller.enterExe( partNumberInfoFor200, exe );
                    }
                    else
                    {
                        PartNumberInfo pi = this._controller.DriverManager.getPartNumberInfo( this.lsvPartNo.SelectedItems[0].SubItems[0].Text, this.lsvPartNo.SelectedItems[0].SubItems[1].Text, this.lsvPartNo.SelectedItems[0].SubItems[2].Text );
                        found = true;
                        this._controller.enterDriverDeviceName( pi );
                    }
                    if (!found)
                    {
                        MessageBox.Show("Cannot Find this PartNumber / driver Exe", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            else
            {
                // Reached only if neither radio button is checked.
                throw new Exception( Ipe300Common.Properties.Resources.Error );
            }

            this.updateRecentPartNumberList();
        }
        #endregion
        #region Device Selection - Search Device
            #region Modify PartNumber ListView
        /// <summary>
        /// Rebuilds every row from scratch: item text is the manufacturer, then part number, head
        /// and a pack label in four subitems. Only three columns are added in the designer, so the
        /// pack label is not displayed but is still read back at SubItems[3] by the double-click
        /// and Enter handlers.
        /// </summary>
        private void udpatePartNoListView( List<PartNumberInfo> matchFullNameList )
        {
            this.lsvPartNo.SuspendLayout();

            this.lsvPartNo.Items.Clear();

            foreach (PartNumberInfo pi in matchFullNameList)
            {
                ListViewItem lvi = new ListViewItem(pi.Manufacturer);
                lvi.SubItems.Add( pi.PartNumber );
                lvi.SubItems.Add( pi.Head );
                // Entries of the 200 type get the _300G1 label and a teal colour; all others get
                // _300G2.
                if (pi is PartNumberInfoFor200)  //For 200G
                {
                    lvi.SubItems.Add( Pack._300G1.ToString() );
                    lvi.ForeColor = Color.FromArgb(3, 100, 100);
                }
                else lvi.SubItems.Add( Pack._300G2.ToString() );
                this.lsvPartNo.Items.Add( lvi );
            }
            // Sorting by item text orders the rows by manufacturer, re-applied after each rebuild.
            this.lsvPartNo.Sorting = SortOrder.Ascending;

            this.lsvPartNo.ResumeLayout();
        }
        #endregion
        /// <summary>
        /// Runs on every keystroke: the controller filters by the current text and the list is
        /// rebuilt; an empty box yields the same full list as Load.
        /// </summary>
        private void txbSearchPartNo_TextChanged( object sender, EventArgs e )
        {
            List<PartNumberInfo> matchFullNameList = new List<PartNumberInfo>();
            matchFullNameList.AddRange(this._controller.getPartNumberList(this.txbSearchPartNo.Text));
            this.udpatePartNoListView( matchFullNameList );
        }

        /// <summary>
        /// Assumes a row is selected, since a double-click lands on an item; the hidden pack column
        /// picks getPartNumberInfo (for _300G2) or the exe database.
        /// </summary>
        private void lsvPartNo_MouseDoubleClick( object sender, MouseEventArgs e )
        {
            if (_controller.ProgrammerSystemProcess != null && !_controller.ProgrammerSystemProcess.HasExited) { MessageBox.Show( Ipe300Common.Properties.Resources.AnotherDeviceRunning, "", MessageBoxButtons.OK, MessageBoxIcon.Warning ); return; }
            if (this.lsvPartNo.SelectedItems[0].SubItems[3].Text == Pack._300G2.ToString())
            {
                PartNumberInfo pi = this._controller.DriverManager.getPartNumberInfo( this.lsvPartNo.SelectedItems[0].SubItems[0].Text, this.lsvPartNo.SelectedItems[0].SubItems[1].Text, this.lsvPartNo.SelectedItems[0].SubItems[2].Text );
                this._controller.enterDriverDeviceName( pi );
            }
            else
            {
                Exe exe; PartNumberInfoFor200 partNumberInfoFor200;
                if (this._controller.DriverManager.getPartNumberInfoFromExeDatabase(this.lsvPartNo.SelectedItems[0].SubItems[0].Text, this.lsvPartNo.SelectedItems[0].SubItems[1].Text, out exe, out partNumberInfoFor200))
                    this._controller.enterExe( partNumberInfoFor200, exe );
                else{
                    MessageBox.Show("Cannot Find this PartNumber / driver Exe", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            this.updateRecentPartNumberList();
        }

        /// <summary>
        /// Only Enter is handled; with no selection it returns silently after the busy check.
        /// </summary>
        private void lsvPartNo_KeyDown( object sender, KeyEventArgs e )
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (_controller.ProgrammerSystemProcess != null && !_controller.ProgrammerSystemProcess.HasExited) { MessageBox.Show( Ipe300Common.Properties.Resources.AnotherDeviceRunning, "", MessageBoxButtons.OK, MessageBoxIcon.Warning ); return; }
                if (this.lsvPartNo.SelectedItems.Count == 0) return;
                if (this.lsvPartNo.SelectedItems[0].SubItems[3].Text == Pack._300G2.ToString())
                {
                    PartNumberInfo pi = this._controller.DriverManager.getPartNumberInfo( this.lsvPartNo.SelectedItems[0].SubItems[0].Text, this.lsvPartNo.SelectedItems[0].SubItems[1].Text, this.lsvPartNo.SelectedItems[0].SubItems[2].Text );
                    this._controller.enterDriverDeviceName( pi );
                }
                else
                {
                    Exe exe; PartNumberInfoFor200 partNumberInfoFor200;
                    if (this._controller.DriverManager.getPartNumberInfoFromExeDatabase(this.lsvPartNo.SelectedItems[0].SubItems[0].Text, this.lsvPartNo.SelectedItems[0].SubItems[1].Text, out exe, out partNumberInfoFor200))
                        this._controller.enterExe( partNumberInfoFor200, exe );
                    else
                    {
                        MessageBox.Show("Cannot Find this PartNumber / driver Exe", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                this.updateRecentPartNumberList();
            }
        }
        #endregion
        #region Device Selection - By Manufacturer
        /// <summary>
        /// Starts a cascade: choosing index 0 in the group combo raises its handler, which selects
        /// the first part number, which fills and selects head and pack. Each step sets index 0, so
        /// it expects a non-empty list; ComboBox throws ArgumentOutOfRangeException for index 0 on
        /// an empty list.
        /// </summary>
        private void cbbMfr_SelectedIndexChanged( object sender, EventArgs e )
        {
            string manufacturer = this.cbbMfr.SelectedItem.ToString();
            List<DeviceGroup> deviceGroupList = this._controller.getDeviceGroupList( manufacturer );
            this.updateDeviceGroupComboBox( deviceGroupList );
            this.cbbGroup.SelectedIndex = 0;
        }

        private void cbbGroup_SelectedIndexChanged( object sender, EventArgs e )
        {
            string manufacturer = this.cbbMfr.SelectedItem.ToString();
            // Group items are DeviceGroup objects, so SelectedItem is cast back rather than read
            // as text.
            DeviceGroup deviceGroup = (DeviceGroup)this.cbbGroup.SelectedItem;
            List<PartNumberInfo> partNumberInfoList = this._controller.getDriverList( manufacturer, deviceGroup );
            this.updatePartNumberComboBox( partNumberInfoList );
            this.cbbPartNo.SelectedIndex = 0;
        }

        private void cbbPartNo_SelectedIndexChanged( object sender, EventArgs e )
        {
            string manufacturer = this.cbbMfr.SelectedItem.ToString();
            DeviceGroup deviceGroup = (DeviceGroup)this.cbbGroup.SelectedItem;
            // The driver list is fetched again for the current manufacturer and group rather than
            // kept from the group handler.
            List<PartNumberInfo> partNumberInfoList = this._controller.getDriverList( manufacturer, deviceGroup );
            this.updateHeadPackComboBox( partNumberInfoList, this.cbbPartNo.SelectedItem.ToString() );
            // Head and pack are filled in parallel from the same entries, but both combos are
            // Sorted, so their first items are each chosen from their own sorted order.
            this.cbbHead.SelectedIndex = 0;
            this.cbbPack.SelectedIndex = 0;
        }

        #region Search Mfr ComboBox
        /// <summary>
        /// Replacing the manufacturers invalidates every dependent choice, so group, head and
        /// part-number items are cleared too.
        /// </summary>
        private void updateMfrComboBox( List<string> mfrList )
        {
            this.cbbMfr.SuspendLayout();
            this.cbbMfr.Items.Clear();
            this.cbbMfr.Items.AddRange( mfrList.ToArray() );
            this.cbbMfr.ResumeLayout(); 

            this.cbbGroup.Items.Clear();
            this.cbbHead.Items.Clear();
            this.cbbPartNo.Items.Clear();
        }
        #endregion
        #region Search Device Group ComboBox
        /// <summary>
        /// No DisplayMember is set, so each DeviceGroup is shown through its ToString; this combo
        /// is not Sorted and keeps the controller's order.
        /// </summary>
        private void updateDeviceGroupComboBox( List<DeviceGroup> deviceGroupList )
        {
            this.cbbGroup.SuspendLayout();
            this.cbbGroup.Items.Clear();
            foreach (DeviceGroup dg in deviceGroupList)
                this.cbbGroup.Items.Add( dg );
            
            this.cbbGroup.ResumeLayout();

        }
        #endregion
        #region Search PartNo ComboBox
        /// <summary>
        /// Several entries can share a part number with different heads or packs, so duplicates are
        /// dropped. Example: (X,H1),(X,H2),(Y,H1) gives items X and Y; the heads come later in
        /// updateHeadPackComboBox.
        /// </summary>
        private void updatePartNumberComboBox( List<PartNumberInfo> partNumberInfoList )
        {
            this.cbbPartNo.SuspendLayout();
            this.cbbPartNo.Items.Clear();

            List<string> partNoList = new List<string>();

            foreach (PartNumberInfo pi in partNumberInfoList)
            {
                if (partNoList.Contains( pi.PartNumber ) == false)
                {
                    partNoList.Add( pi.PartNumber );
                }
            }
            
            foreach (string partNumber in partNoList)
            {
                this.cbbPartNo.Items.Add(partNumber);
            }
            this.cbbPartNo.ResumeLayout();
        }
        #endregion
        #region Search Head ComboBox
        /// <summary>
        /// Adds one head and one pack label for each entry whose part number equals the chosen one;
        /// with the example above, choosing X yields heads H1 and H2.
        /// </summary>
        private void updateHeadPackComboBox( List<PartNumberInfo> partNumberInfoList, string partNumberNameTmp )
        {
            this.cbbHead.SuspendLayout();
            this.cbbPack.SuspendLayout();
            this.cbbHead.Items.Clear();
            this.cbbPack.Items.Clear();
            List<string> list = new List<string>();
            foreach (PartNumberInfo pi in partNumberInfoList)
            {
                if (pi.PartNumber == partNumberNameTmp)
                {
                    this.cbbHead.Items.Add( pi.Head );
                    if (pi is PartNumberInfoFor200)  //For 200G
                        this.cbbPack.Items.Add( Pack._300G1.ToString() );
                    else
                        this.cbbPack.Items.Add( Pack._300G2.ToString() );
                }
            }
            this.cbbHead.ResumeLayout();
            this.cbbPack.ResumeLayout();
        }
        #endregion
        #endregion
        #region Device Selection - Recent Used
        #region Recent Used ComboBox
        /// <summary>
        /// Rebuilds the recent combo in the order returned by getRecentDeviceList; btnRecent_Click
        /// depends on that order, because it indexes a freshly fetched list with the combo's
        /// SelectedIndex.
        /// </summary>
        private void updateRecentPartNumberList()
        {
            this.hiloRecent.SuspendLayout();
            this.hiloRecent.Items.Clear();
            List<PartNumberInfo> recentPartNumberInfoList = this._controller.DriverManager.getRecentDeviceList();
            foreach (PartNumberInfo pi in recentPartNumberInfoList)
            {
                GarneVanItem hcbi;
                // The fourth column holds _300G1 for entries of the 200 type and an empty string
                // otherwise; btnRecent_Click branches on that empty string. Only three columns are
                // configured in the designer, so it is not shown.
                if (pi is PartNumberInfoFor200) hcbi = new GarneVanItem( pi.Manufacturer, pi.PartNumber, pi.Head, Pack._300G1.ToString() );
                else hcbi = new GarneVanItem( pi.Manufacturer, pi.PartNumber, pi.Head, "" );
                this.hiloRecent.Items.Add( hcbi );
            }
            // The first recent device is preselected when the list is not empty.
            if (this.hiloRecent.Items.Count != 0) this.hiloRecent.SelectedIndex = 0;
            this.hiloRecent.ResumeLayout();
        }

        /// <summary>
        /// Branches on the fourth column; the controller's current recent list supplies the entry
        /// at the same index as the combo selection.
        /// </summary>
        private void btnRecent_Click( object sender, EventArgs e )
        {
            if (_controller.ProgrammerSystemProcess != null && !_controller.ProgrammerSystemProcess.HasExited) { MessageBox.Show( Ipe300Common.Properties.Resources.AnotherDeviceRunning, "", MessageBoxButtons.OK, MessageBoxIcon.Warning ); return; }
            if (this.hiloRecent.SelectedIndex >= 0)
            {
                GarneVanItem hcbi = this.hiloRecent.Items[this.hiloRecent.SelectedIndex] as GarneVanItem;
                string manufacturer = hcbi.Col1;
                string partNumber = hcbi.Col2;
                string head = hcbi.Col3;
                string pack = hcbi.Col4;
                if (pack == "")
                {
                    // If DriverManager no longer knows the part number, the user is offered
                    // removal instead of starting it.
                    if (this._controller.DriverManager.getPartNumberList( partNumber ).Count == 0) removeRecentPartNumber( partNumber);
                    else
                    {
                        List<PartNumberInfo> recentDeviceList = this._controller.DriverManager.getRecentDeviceList();
                        PartNumberInfo pi = recentDeviceList[this.hiloRecent.SelectedIndex];
                        // A successful start refreshes the list, since starting may reorder the
                        // recent entries; a failed start also offers removal.
                        if (this._controller.enterDriverDeviceName( pi )) this.updateRecentPartNumberList();
                        else removeRecentPartNumber(partNumber);
                    }
                }
                else//最近使用 200G pn
                {
                    List<PartNumberInfo> recentDeviceList = this._controller.DriverManager.getRecentDeviceList();
                    PartNumberInfoFor200 pi = recentDeviceList[this.hiloRecent.SelectedIndex] as PartNumberInfoFor200;
                    // 200-type entries use the single-argument enterExe and are never checked or
                    // offered for removal here.
                    this._controller.enterExe( pi );
                    this.updateRecentPartNumberList();
                }
            }
        }

        /// <summary>
        /// Asks Yes/No before deleting; on Yes the controller drops the entry at the selected
        /// index, then the same item leaves the combo and its text is cleared. The index is read
        /// before Items.Remove, which changes the selection.
        /// </summary>
        private void removeRecentPartNumber(string partNumber)
        {
            GarneVanItem hcbi = this.hiloRecent.Items[this.hiloRecent.SelectedIndex] as GarneVanItem;
            string cantFindDelete = string.Format(Ipe300Common.Properties.Resources.CantFindDeleteItem, partNumber);
            DialogResult drTmp = MessageBox.Show(cantFindDelete, Ipe300Common.Properties.Resources.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Error );
            if (drTmp == DialogResult.Yes)
            {
                if (drTmp == DialogResult.Yes)
                {
                    this._controller.removeRecentProject( this.hiloRecent.SelectedIndex );
                    this.hiloRecent.Items.Remove( hcbi );
                    this.hiloRecent.Text = "";
                }
            }
        }

        #endregion
        #endregion

        /// <summary>
        /// Exports every known part number to CSV, sorted by manufacturer; FileMode.Create
        /// overwrites an existing file.
        /// </summary>
        private void saveDeviceList_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveDL = new SaveFileDialog();
            saveDL.FileName = "ALL-300G2-devlist";
            saveDL.Title = "Save Device List";
            saveDL.Filter = "CSV File|*.csv";  //檔案類型
            StreamWriter sw = null;
            try
            {
                if (saveDL.ShowDialog() == DialogResult.OK)
                {
                    sw = new StreamWriter(new FileStream(saveDL.FileName, FileMode.Create));  //Create the file

                    List<PartNumberInfo> partNumberInfoList = _controller.getPartNumberList(string.Empty);
                    //HeaderLine
                    string str = "Mfr,Group,type,HEAD,Driver Name";
                    sw.WriteLine(str);
                    //sort by manufacturer
                    partNumberInfoList = partNumberInfoList.OrderBy(PartNumberInfo => PartNumberInfo.Manufacturer).ToList();

                    foreach (PartNumberInfo pi in partNumberInfoList)
                    {
                        if (pi is PartNumberInfoFor200)
                        {
                            // The group for a 200-type row comes from the exe returned by the
                            // database lookup.
                            if (_controller.DriverManager.getPartNumberInfoFromExeDatabase(pi.Manufacturer, pi.PartNumber, out Exe exe, out PartNumberInfoFor200 pifor200))
                            { 
                            
                            }
                            str = pi.Manufacturer
                                + "," + exe.DeviceGroup
                                + "," + pi.PartNumber
                                + "," + pi.Head;
                            
                        }
                        else if (pi is PartNumberInfo)
                        {
                            // Other rows get group and driver file name (extension stripped) from
                            // getDevice by part number and head. Example: driver file "abc.drv"
                            // writes "abc".
                            Driver driver = _controller.DriverManager.getDevice(pi.PartNumber, pi.Head);
                            str = pi.Manufacturer
                                + "," + driver.DeviceGroup
                                + "," + pi.PartNumber
                                + "," + pi.Head
                                + "," + Path.GetFileNameWithoutExtension(driver.FileName);
                        }
                        sw.WriteLine(str);
                    }
                    MessageBox.Show( "Save device list success", "Save Success", MessageBoxButtons.OK, MessageBoxIcon.Information );
                }
            }
            catch (Exception ex)
            {
                // Any exception during writing ends the export with this message; rows already
                // written stay in the file.
                MessageBox.Show( "Save device list fail :"+ex.Message , "Save Fail", MessageBoxButtons.OK, MessageBoxIcon.Error );
            }
            finally
            {
                // Runs on success and failure, so the writer is flushed and closed whenever it was
                // created.
                if(sw!=null)
                {
                    sw.Flush();
                    sw.Close();
                }
            }
        }

        /// <summary>
        /// Writes the culture name to a LocalMachine registry value named Language under the key
        /// from the Language setting; nothing changes until the next start, as the message says.
        /// </summary>
        private void englishToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RegistryManager.setLocalMachineValue(Ipe300Common.Properties.Settings.Default.Language, "Language", "en-US");
            MessageBox.Show("The language will be changed at the next startup", "LanguageSetting", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void TWToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RegistryManager.setLocalMachineValue(Ipe300Common.Properties.Settings.Default.Language, "Language", "zh-TW");
            MessageBox.Show("將在下一次啟動時更新語系", "語言設定", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void CNToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RegistryManager.setLocalMachineValue(Ipe300Common.Properties.Settings.Default.Language, "Language", "zh-CN");
            MessageBox.Show("将在下一次启动时更新语系", "语言设定", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Shown fires after Load, so lists are already filled when a device named in the ProgData
        /// ini is started. A busy programmer returns early and leaves IsLoadProgDataINI set.
        /// </summary>
        private void WelcomeForm_OnShown(object sender, EventArgs e)
        {
            if (RunTimeInfo.CONDITION_FLAGS.IsLoadProgDataINI == true)
            {
                try
                {
                    if (_controller.ProgrammerSystemProcess != null && !_controller.ProgrammerSystemProcess.HasExited) { MessageBox.Show(Ipe300Common.Properties.Resources.AnotherDeviceRunning, "", MessageBoxButtons.OK, MessageBoxIcon.Warning); return; }
                    // All four keys come from the Basic section; the driver name narrows
                    // getPartNumberInfo beyond manufacturer, part number and head.
                    string _MANUFACTURER = IniFileHandler.read("Basic", "MfrName", GConstants.INI_ProgDataSettingPath);
                    string _DEVICE_NAME = IniFileHandler.read("Basic", "PartNumber", GConstants.INI_ProgDataSettingPath);
                    string _HEAD_NAME = IniFileHandler.read("Basic", "HeadName", GConstants.INI_ProgDataSettingPath);
                    string _DriverName = IniFileHandler.read("Basic", "DriverName", GConstants.INI_ProgDataSettingPath);
                    PartNumberInfo pi = this._controller.DriverManager.getPartNumberInfo(_MANUFACTURER, _DEVICE_NAME, _HEAD_NAME, _DriverName);
                    this._controller.enterDriverDeviceName(pi);
                    this.updateRecentPartNumberList();
                }
                catch (Exception ex)
                {
                    // Any failure clears the flag, logs the exception through ErrorManager and
                    // shows PartNumberError.
                    RunTimeInfo.CONDITION_FLAGS.IsLoadProgDataINI = false;
                    ErrorManager.write(ex);
                    MessageBox.Show(Ipe300Common.Properties.Resources.PartNumberError, Ipe300Common.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
    }
}
