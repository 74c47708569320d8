/*
 * Compares the drivers a DriverManager currently knows with those found in an update folder, and
 * lets the user tick which ones to update. On load, the form reads the folder's driver list and
 * asks the manager to compare it with BindingDriverList. The grid is bound only when
 * OnDetectFinished supplies a list, which also re-enables Update and clears the wait cursor.
 * Update passes the list to the manager; OnUpdateFinished then recolours the rows and calls
 * initialize on the manager. Both event subscriptions are dropped when the form closes.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Ipe300Common;

namespace ALL300G
{
    public class DriverUpdateForm : Form
    {
        private DriverManager _driverManager;
        private BindingList<DriverInfo> _updateDriverList = new BindingList<DriverInfo>();
        /// <summary>
        /// Set once in the constructor and read on load by getDriverInfoList.
        /// </summary>
        private readonly string _updateFolderPath;

        private IContainer components = null;
        private Button btnUpdate;
        private Button btnCancel;
        private DataGridView dgvDriver;
        private BindingSource ProgramDriverUpdateSource;
        private CheckBox ckbSetClearAll;
        private DataGridViewCheckBoxColumn isSelectedDataGridViewCheckBoxColumn;
        private DataGridViewTextBoxColumn fullPathDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn columnFileName;
        private DataGridViewTextBoxColumn manufacturerDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn deviceDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn columnMfrPartNumber;
        private DataGridViewTextBoxColumn packageDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn hEADDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn columnCurrentVersion;
        private DataGridViewTextBoxColumn columnNewVersion;
        private DataGridViewTextBoxColumn columnDescription;
        private DataGridViewCheckBoxColumn resultDataGridViewCheckBoxColumn;

        public DriverUpdateForm(DriverManager driverManager, string updateFolderPath)
        {
            InitializeComponent();

            _driverManager = driverManager;
            _updateFolderPath = updateFolderPath;
            _driverManager.OnDetectFinished += DriverUpdateManager_OnDetectFinished;
            // Both handlers are removed in FormClosing, so the manager keeps no delegates pointing
            // at a closed form.
            _driverManager.OnUpdateFinished += DriverUpdateManager_OnUpdateFinished;
        }

        private void DriverUpdateManagerForm_Load(object sender, System.EventArgs e)
        {
            Cursor = System.Windows.Forms.Cursors.WaitCursor;
            Refresh();

            BindingList<DriverInfo> detectDriverList = _driverManager.BindingDriverList;
            
            // The wait cursor set above is not cleared here; it stays until OnDetectFinished runs.
            _updateDriverList = _driverManager.getDriverInfoList(_updateFolderPath);
            _driverManager.compareDriverInfoList(detectDriverList, _updateDriverList);
        }

        void DriverUpdateManager_OnDetectFinished(BindingList<DriverInfo> updateDriverList)
        {
            _updateDriverList = updateDriverList;

            // Binding here replaces the designer BindingSource, so grid rows now follow
            // _updateDriverList index for index, which the colour pass relies on.
            dgvDriver.DataSource = _updateDriverList;
            OnDataGridViewForeColorChange();
            btnUpdate.Enabled = true;

            Cursor = System.Windows.Forms.Cursors.Default;
        }

        void DriverUpdateManager_OnUpdateFinished(BindingList<DriverInfo> updateDriverList)
        {
            _updateDriverList = updateDriverList;

            OnDataGridViewForeColorChange();
            // The colour pass runs before initialize, so it reads the Result values of the list
            // that was just delivered.
            _driverManager.initialize();

            btnUpdate.Enabled = true;
            Cursor = System.Windows.Forms.Cursors.Default;
        }

        void btnCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        void btnUpdate_Click(object sender, System.EventArgs e)
        {
            // Stays disabled until OnUpdateFinished re-enables it, so this button cannot start a
            // second update in the meantime.
            btnUpdate.Enabled = false;
            Cursor = System.Windows.Forms.Cursors.WaitCursor;
            Refresh();
            _driverManager.update(_updateDriverList);

            OnDataGridViewForeColorChange();
        }

        void DriverUpdateManagerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            _driverManager.OnDetectFinished -= DriverUpdateManager_OnDetectFinished;
            _driverManager.OnUpdateFinished -= DriverUpdateManager_OnUpdateFinished;
        }

        void OnDataGridViewForeColorChange()
        {
            for (int index = 0; index < _updateDriverList.Count; index++)
            {
                // Only the file name is upper-cased, so the match ignores case only when the
                // ProgramDriverExtension setting is itself upper-case. Rows that do not match keep
                // whatever colours they already had.
                if (_updateDriverList[index].FileName.ToUpper().EndsWith(Ipe300Common.Properties.Settings.Default.ProgramDriverExtension) == false)
                    continue;

                dgvDriver.Rows[index].DefaultCellStyle.ForeColor = System.Drawing.Color.Black;

                // The version check takes priority over Result. With CurrentVersion 3 and
                // NewVersion 2, only the two version cells turn red, whatever Result holds. With
                // CurrentVersion 2, NewVersion 3 and Result false, the whole row turns red.
                if (_updateDriverList[index].CurrentVersion > _updateDriverList[index].NewVersion)
                {
                    dgvDriver.Rows[index].Cells[columnNewVersion.Index].Style.ForeColor = System.Drawing.Color.Red;
                    dgvDriver.Rows[index].Cells[columnCurrentVersion.Index].Style.ForeColor = System.Drawing.Color.Red;
                }
                else if (_updateDriverList[index].Result == false)
                {
                    dgvDriver.Rows[index].DefaultCellStyle.ForeColor = System.Drawing.Color.Red;
                }
            }

            dgvDriver.Refresh();
        }

        private void ckbSetClearAll_CheckedChanged(object sender, System.EventArgs e)
        {
            bool flag = ckbSetClearAll.Checked;

            for (int index = 0; index < _updateDriverList.Count; index++)
                _updateDriverList[index].IsSelected = flag;

            dgvDriver.Refresh();
        }

        private void DriverUpdateForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Columns are declared by hand with AutoGenerateColumns off and are bound to DriverInfo
        /// properties through DataPropertyName. KeyPreview lets the form's KeyDown handler see
        /// Escape before the focused control does.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DriverUpdateForm));
            DataGridViewCellStyle alternatingRowsStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle columnHeadersStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle partNumberStyle = new DataGridViewCellStyle();
            this.btnUpdate = new Button();
            this.btnCancel = new Button();
            this.dgvDriver = new DataGridView();
            this.isSelectedDataGridViewCheckBoxColumn = new DataGridViewCheckBoxColumn();
            this.fullPathDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.columnFileName = new DataGridViewTextBoxColumn();
            this.manufacturerDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.deviceDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.columnMfrPartNumber = new DataGridViewTextBoxColumn();
            this.packageDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.hEADDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.columnCurrentVersion = new DataGridViewTextBoxColumn();
            this.columnNewVersion = new DataGridViewTextBoxColumn();
            this.columnDescription = new DataGridViewTextBoxColumn();
            this.resultDataGridViewCheckBoxColumn = new DataGridViewCheckBoxColumn();
            this.ProgramDriverUpdateSource = new BindingSource(this.components);
            this.ckbSetClearAll = new CheckBox();
            ((ISupportInitialize)(this.dgvDriver)).BeginInit();
            ((ISupportInitialize)(this.ProgramDriverUpdateSource)).BeginInit();
            this.SuspendLayout();
            // 
            // btnUpdate
            // 
            resources.ApplyResources(this.btnUpdate, "btnUpdate");
            this.btnUpdate.BackgroundImage = global::ALL300G.Properties.Resources.BlueButton;
            this.btnUpdate.ForeColor = Color.FromArgb(113, 112, 113);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.BackgroundImage = global::ALL300G.Properties.Resources.BlueButton;
            this.btnCancel.ForeColor = Color.FromArgb(113, 112, 113);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // dgvDriver
            // 
            resources.ApplyResources(this.dgvDriver, "dgvDriver");
            this.dgvDriver.AllowUserToAddRows = false;
            this.dgvDriver.AllowUserToDeleteRows = false;
            this.dgvDriver.AllowUserToResizeRows = false;
            alternatingRowsStyle.BackColor = Color.WhiteSmoke;
            this.dgvDriver.AlternatingRowsDefaultCellStyle = alternatingRowsStyle;
            this.dgvDriver.AutoGenerateColumns = false;
            this.dgvDriver.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvDriver.BackgroundColor = SystemColors.Control;
            this.dgvDriver.BorderStyle = BorderStyle.Fixed3D;
            columnHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            columnHeadersStyle.BackColor = SystemColors.Control;
            columnHeadersStyle.Font = new Font("Arial", 9.75F);
            columnHeadersStyle.ForeColor = SystemColors.WindowText;
            columnHeadersStyle.SelectionBackColor = SystemColors.Highlight;
            columnHeadersStyle.SelectionForeColor = SystemColors.HighlightText;
            columnHeadersStyle.WrapMode = DataGridViewTriState.False;
            this.dgvDriver.ColumnHeadersDefaultCellStyle = columnHeadersStyle;
            this.dgvDriver.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvDriver.Columns.AddRange(new DataGridViewColumn[] {
                this.isSelectedDataGridViewCheckBoxColumn,
                this.fullPathDataGridViewTextBoxColumn,
                this.columnFileName,
                this.manufacturerDataGridViewTextBoxColumn,
                this.deviceDataGridViewTextBoxColumn,
                this.columnMfrPartNumber,
                this.packageDataGridViewTextBoxColumn,
                this.hEADDataGridViewTextBoxColumn,
                this.columnCurrentVersion,
                this.columnNewVersion,
                this.columnDescription,
                this.resultDataGridViewCheckBoxColumn});
            this.dgvDriver.DataSource = this.ProgramDriverUpdateSource;
            this.dgvDriver.GridColor = Color.Gainsboro;
            this.dgvDriver.Name = "dgvDriver";
            this.dgvDriver.RowHeadersVisible = false;
            this.dgvDriver.RowTemplate.Height = 24;
            this.dgvDriver.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // 
            // isSelectedDataGridViewCheckBoxColumn
            // 
            this.isSelectedDataGridViewCheckBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.isSelectedDataGridViewCheckBoxColumn.DataPropertyName = "IsSelected";
            resources.ApplyResources(this.isSelectedDataGridViewCheckBoxColumn, "isSelectedDataGridViewCheckBoxColumn");
            this.isSelectedDataGridViewCheckBoxColumn.Name = "isSelectedDataGridViewCheckBoxColumn";
            // 
            // fullPathDataGridViewTextBoxColumn
            // 
            this.fullPathDataGridViewTextBoxColumn.DataPropertyName = "FullPath";
            resources.ApplyResources(this.fullPathDataGridViewTextBoxColumn, "fullPathDataGridViewTextBoxColumn");
            this.fullPathDataGridViewTextBoxColumn.Name = "fullPathDataGridViewTextBoxColumn";
            // 
            // columnFileName
            // 
            this.columnFileName.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.columnFileName.DataPropertyName = "FileName";
            resources.ApplyResources(this.columnFileName, "columnFileName");
            this.columnFileName.Name = "columnFileName";
            this.columnFileName.ReadOnly = true;
            this.columnFileName.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // manufacturerDataGridViewTextBoxColumn
            // 
            this.manufacturerDataGridViewTextBoxColumn.DataPropertyName = "Manufacturer";
            resources.ApplyResources(this.manufacturerDataGridViewTextBoxColumn, "manufacturerDataGridViewTextBoxColumn");
            this.manufacturerDataGridViewTextBoxColumn.Name = "manufacturerDataGridViewTextBoxColumn";
            // 
            // deviceDataGridViewTextBoxColumn
            // 
            this.deviceDataGridViewTextBoxColumn.DataPropertyName = "Device";
            resources.ApplyResources(this.deviceDataGridViewTextBoxColumn, "deviceDataGridViewTextBoxColumn");
            this.deviceDataGridViewTextBoxColumn.Name = "deviceDataGridViewTextBoxColumn";
            // 
            // columnMfrPartNumber
            // 
            this.columnMfrPartNumber.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.columnMfrPartNumber.DataPropertyName = "MfrPartNumber";
            partNumberStyle.WrapMode = DataGridViewTriState.True;
            this.columnMfrPartNumber.DefaultCellStyle = partNumberStyle;
            resources.ApplyResources(this.columnMfrPartNumber, "columnMfrPartNumber");
            this.columnMfrPartNumber.Name = "columnMfrPartNumber";
            this.columnMfrPartNumber.ReadOnly = true;
            this.columnMfrPartNumber.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // packageDataGridViewTextBoxColumn
            // 
            this.packageDataGridViewTextBoxColumn.DataPropertyName = "Package";
            resources.ApplyResources(this.packageDataGridViewTextBoxColumn, "packageDataGridViewTextBoxColumn");
            this.packageDataGridViewTextBoxColumn.Name = "packageDataGridViewTextBoxColumn";
            // 
            // hEADDataGridViewTextBoxColumn
            // 
            this.hEADDataGridViewTextBoxColumn.DataPropertyName = "HEAD";
            resources.ApplyResources(this.hEADDataGridViewTextBoxColumn, "hEADDataGridViewTextBoxColumn");
            this.hEADDataGridViewTextBoxColumn.Name = "hEADDataGridViewTextBoxColumn";
            // 
            // columnCurrentVersion
            // 
            this.columnCurrentVersion.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.columnCurrentVersion.DataPropertyName = "CurrentVersion";
            resources.ApplyResources(this.columnCurrentVersion, "columnCurrentVersion");
            this.columnCurrentVersion.Name = "columnCurrentVersion";
            this.columnCurrentVersion.ReadOnly = true;
            this.columnCurrentVersion.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // columnNewVersion
            // 
            this.columnNewVersion.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.columnNewVersion.DataPropertyName = "NewVersion";
            resources.ApplyResources(this.columnNewVersion, "columnNewVersion");
            this.columnNewVersion.Name = "columnNewVersion";
            this.columnNewVersion.ReadOnly = true;
            this.columnNewVersion.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // columnDescription
            // 
            this.columnDescription.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.columnDescription.DataPropertyName = "Description";
            resources.ApplyResources(this.columnDescription, "columnDescription");
            this.columnDescription.Name = "columnDescription";
            this.columnDescription.ReadOnly = true;
            this.columnDescription.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // resultDataGridViewCheckBoxColumn
            // 
            this.resultDataGridViewCheckBoxColumn.DataPropertyName = "Result";
            resources.ApplyResources(this.resultDataGridViewCheckBoxColumn, "resultDataGridViewCheckBoxColumn");
            this.resultDataGridViewCheckBoxColumn.Name = "resultDataGridViewCheckBoxColumn";
            // 
            // ProgramDriverUpdateSource
            // 
            this.ProgramDriverUpdateSource.DataSource = typeof(DriverInfo);
            // 
            // ckbSetClearAll
            // 
            resources.ApplyResources(this.ckbSetClearAll, "ckbSetClearAll");
            this.ckbSetClearAll.ForeColor = Color.FromArgb(113, 112, 113);
            this.ckbSetClearAll.Name = "ckbSetClearAll";
            this.ckbSetClearAll.UseVisualStyleBackColor = true;
            this.ckbSetClearAll.CheckedChanged += new System.EventHandler(this.ckbSetClearAll_CheckedChanged);
            // 
            // DriverUpdateForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.ckbSetClearAll);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.dgvDriver);
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "DriverUpdateForm";
            this.ShowIcon = false;
            this.FormClosing += new FormClosingEventHandler(this.DriverUpdateManagerForm_FormClosing);
            this.Load += new System.EventHandler(this.DriverUpdateManagerForm_Load);
            this.KeyDown += new KeyEventHandler(this.DriverUpdateForm_KeyDown);
            ((ISupportInitialize)(this.dgvDriver)).EndInit();
            ((ISupportInitialize)(this.ProgramDriverUpdateSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
