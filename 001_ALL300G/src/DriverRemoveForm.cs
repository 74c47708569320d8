/*
 * Lists the drivers held by a DriverManager in a grid so the user can tick some and remove them.
 * On load, the grid is bound to the manager's BindingDriverList. The Remove button passes that
 * list to the manager and then waits for its OnRemoveFinished event to re-enable the button and
 * restore the cursor. Rows whose Result is false are drawn in red. The event subscription made in
 * the constructor is dropped when the form closes.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Ipe300Common;

namespace ALL300G
{
    public class DriverRemoveForm : Form
    {
        private DriverManager _driverManager;
        /// <summary>
        /// Rows ticked in the grid set IsSelected on this list's items, because on load the grid is
        /// bound to this same list.
        /// </summary>
        private BindingList<DriverInfo> _removeDriverList = new BindingList<DriverInfo>();

        private IContainer components = null;
        private Button btnRemove;
        private Button btnCancel;
        private DataGridView dgvDriver;
        private BindingSource ProgramDriversRemoveSource;
        private CheckBox ckbSetClearAll;
        private DataGridViewCheckBoxColumn columnIsSelect;
        private DataGridViewTextBoxColumn columnfileName;
        private DataGridViewTextBoxColumn columnmfrPartNumber;
        private DataGridViewTextBoxColumn columnVersion;
        private DataGridViewTextBoxColumn columnDescription;

        public DriverRemoveForm(DriverManager driverManager)
        {
            InitializeComponent();

            _driverManager = driverManager;
            // Unsubscribed in the FormClosing handler so the manager keeps no delegate pointing at
            // a closed form.
            _driverManager.OnRemoveFinished += DriverManager_OnRemoveFinished;
        }

        private void DriverUpdateManagerForm_Load(object sender, System.EventArgs e)
        {
            Cursor = System.Windows.Forms.Cursors.WaitCursor;
            Refresh();

            // Replaces the grid's DataSource, so the BindingSource set up in InitializeComponent
            // is no longer what the grid shows.
            _removeDriverList = _driverManager.BindingDriverList;
            dgvDriver.DataSource = _removeDriverList;
            dgvDriver.Refresh();
            btnRemove.Enabled = true;

            Cursor = System.Windows.Forms.Cursors.Default;
        }

        private void DriverUpdateManagerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            _driverManager.OnRemoveFinished -= DriverManager_OnRemoveFinished;
        }

        void btnRemove_Click(object sender, System.EventArgs e)
        {
            // The button stays disabled and the wait cursor stays until OnRemoveFinished runs and
            // restores both.
            btnRemove.Enabled = false;
            Cursor = System.Windows.Forms.Cursors.WaitCursor;
            Refresh();

            _driverManager.remove(_removeDriverList);

            OnDataGridViewForeColorChange();

            dgvDriver.Refresh();
        }

        void btnCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        void DriverManager_OnRemoveFinished(BindingList<DriverInfo> driverList)
        {
            _removeDriverList = driverList;
            dgvDriver.Refresh();
            btnRemove.Enabled = true;

            Cursor = System.Windows.Forms.Cursors.Default;
        }

        void OnDataGridViewForeColorChange()
        {
            // Rows are matched to list items by index, so this assumes the grid holds one row per
            // item in the same order. Each row is reset to black first, so a row that failed
            // earlier but has since succeeded loses its red.
            for (int index = 0; index < _removeDriverList.Count; index++)
            {
                dgvDriver.Rows[index].DefaultCellStyle.ForeColor = System.Drawing.Color.Black;

                if (_removeDriverList[index].Result == false)
                {
                    dgvDriver.Rows[index].DefaultCellStyle.ForeColor = System.Drawing.Color.Red;
                }
            }
            dgvDriver.Refresh();
        }

        private void ckbSetClearAll_CheckedChanged(object sender, System.EventArgs e)
        {
            bool flag = ckbSetClearAll.Checked;

            // Ticking the box selects every item and clearing it deselects every item; Refresh
            // then redraws the check boxes.
            for (int index = 0; index < _removeDriverList.Count; index++)
                _removeDriverList[index].IsSelected = flag;
                
            dgvDriver.Refresh();
        }

        private void DriverRemoveForm_KeyDown(object sender, KeyEventArgs e)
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

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DriverRemoveForm));
            DataGridViewCellStyle alternatingRowsStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle columnHeadersStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle partNumberStyle = new DataGridViewCellStyle();
            this.btnRemove = new Button();
            this.btnCancel = new Button();
            this.dgvDriver = new DataGridView();
            this.ProgramDriversRemoveSource = new BindingSource(this.components);
            this.ckbSetClearAll = new CheckBox();
            this.columnIsSelect = new DataGridViewCheckBoxColumn();
            this.columnfileName = new DataGridViewTextBoxColumn();
            this.columnmfrPartNumber = new DataGridViewTextBoxColumn();
            this.columnVersion = new DataGridViewTextBoxColumn();
            this.columnDescription = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)(this.dgvDriver)).BeginInit();
            ((ISupportInitialize)(this.ProgramDriversRemoveSource)).BeginInit();
            this.SuspendLayout();
            // 
            // btnRemove
            // 
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.BackgroundImage = global::ALL300G.Properties.Resources.BlueButton;
            this.btnRemove.ForeColor = Color.FromArgb(113, 112, 113);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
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
            this.dgvDriver.AllowUserToResizeColumns = false;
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
                this.columnIsSelect,
                this.columnfileName,
                this.columnmfrPartNumber,
                this.columnVersion,
                this.columnDescription});
            this.dgvDriver.DataSource = this.ProgramDriversRemoveSource;
            this.dgvDriver.GridColor = Color.Gainsboro;
            this.dgvDriver.Name = "dgvDriver";
            this.dgvDriver.RowHeadersVisible = false;
            this.dgvDriver.RowTemplate.Height = 24;
            this.dgvDriver.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // 
            // ProgramDriversRemoveSource
            // 
            this.ProgramDriversRemoveSource.DataSource = typeof(DriverInfo);
            // 
            // ckbSetClearAll
            // 
            resources.ApplyResources(this.ckbSetClearAll, "ckbSetClearAll");
            this.ckbSetClearAll.ForeColor = Color.FromArgb(113, 112, 113);
            this.ckbSetClearAll.Name = "ckbSetClearAll";
            this.ckbSetClearAll.UseVisualStyleBackColor = true;
            this.ckbSetClearAll.CheckedChanged += new System.EventHandler(this.ckbSetClearAll_CheckedChanged);
            // 
            // columnIsSelect
            // 
            this.columnIsSelect.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.columnIsSelect.DataPropertyName = "IsSelected";
            resources.ApplyResources(this.columnIsSelect, "columnIsSelect");
            this.columnIsSelect.Name = "columnIsSelect";
            // 
            // columnfileName
            // 
            this.columnfileName.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.columnfileName.DataPropertyName = "FileName";
            resources.ApplyResources(this.columnfileName, "columnfileName");
            this.columnfileName.Name = "columnfileName";
            this.columnfileName.ReadOnly = true;
            // 
            // columnmfrPartNumber
            // 
            this.columnmfrPartNumber.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.columnmfrPartNumber.DataPropertyName = "MfrPartNumber";
            partNumberStyle.WrapMode = DataGridViewTriState.True;
            this.columnmfrPartNumber.DefaultCellStyle = partNumberStyle;
            resources.ApplyResources(this.columnmfrPartNumber, "columnmfrPartNumber");
            this.columnmfrPartNumber.Name = "columnmfrPartNumber";
            this.columnmfrPartNumber.ReadOnly = true;
            // 
            // columnVersion
            // 
            this.columnVersion.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.columnVersion.DataPropertyName = "CurrentVersion";
            resources.ApplyResources(this.columnVersion, "columnVersion");
            this.columnVersion.Name = "columnVersion";
            this.columnVersion.ReadOnly = true;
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
            // DriverRemoveForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.ckbSetClearAll);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.dgvDriver);
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "DriverRemoveForm";
            this.ShowIcon = false;
            this.FormClosing += new FormClosingEventHandler(this.DriverUpdateManagerForm_FormClosing);
            this.Load += new System.EventHandler(this.DriverUpdateManagerForm_Load);
            this.KeyDown += new KeyEventHandler(this.DriverRemoveForm_KeyDown);
            ((ISupportInitialize)(this.dgvDriver)).EndInit();
            ((ISupportInitialize)(this.ProgramDriversRemoveSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
