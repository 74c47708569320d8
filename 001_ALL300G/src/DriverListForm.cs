using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Ipe300Common;

namespace ALL300G
{
    /// <summary>
    /// Lists the installed program drivers: file, maker, device, the parts with their packages
    /// and heads, and the version.
    /// </summary>
    public class DriverListForm : Form
    {
        private DriverManager _driverManager;

        private IContainer components = null;
        private Button btnClose;
        private DataGridView dgvDriver;
        private BindingSource ProgramDriverListSource;
        private DataGridViewTextBoxColumn columnFileName;
        private DataGridViewTextBoxColumn columnManufacturer;
        private DataGridViewTextBoxColumn columnDevice;
        private DataGridViewTextBoxColumn columnMfrPartNumber;
        private DataGridViewTextBoxColumn columnPackage;
        private DataGridViewTextBoxColumn columnHead;
        private DataGridViewTextBoxColumn columnVersion;

        public DriverListForm(DriverManager driverManager)
        {
            InitializeComponent();

            _driverManager = driverManager;
        }

        private void DriverListForm_Load(object sender, System.EventArgs e)
        {
            dgvDriver.DataSource = _driverManager.BindingDriverList;
        }

        void btnClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void DriverListForm_KeyDown(object sender, KeyEventArgs e)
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DriverListForm));
            DataGridViewCellStyle alternatingRowsStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle columnHeadersStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle multiLineStyle = new DataGridViewCellStyle();
            this.btnClose = new Button();
            this.dgvDriver = new DataGridView();
            this.ProgramDriverListSource = new BindingSource(this.components);
            this.columnFileName = new DataGridViewTextBoxColumn();
            this.columnManufacturer = new DataGridViewTextBoxColumn();
            this.columnDevice = new DataGridViewTextBoxColumn();
            this.columnMfrPartNumber = new DataGridViewTextBoxColumn();
            this.columnPackage = new DataGridViewTextBoxColumn();
            this.columnHead = new DataGridViewTextBoxColumn();
            this.columnVersion = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)(this.dgvDriver)).BeginInit();
            ((ISupportInitialize)(this.ProgramDriverListSource)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.BackgroundImage = global::ALL300G.Properties.Resources.BlueButton;
            this.btnClose.ForeColor = Color.FromArgb(113, 112, 113);
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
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
                this.columnFileName,
                this.columnManufacturer,
                this.columnDevice,
                this.columnMfrPartNumber,
                this.columnPackage,
                this.columnHead,
                this.columnVersion});
            this.dgvDriver.DataSource = this.ProgramDriverListSource;
            this.dgvDriver.GridColor = Color.Gainsboro;
            this.dgvDriver.Name = "dgvDriver";
            this.dgvDriver.ReadOnly = true;
            this.dgvDriver.RowHeadersVisible = false;
            this.dgvDriver.RowTemplate.Height = 24;
            this.dgvDriver.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // 
            // ProgramDriverListSource
            // 
            this.ProgramDriverListSource.DataSource = typeof(DriverInfo);
            // 
            // columnFileName
            // 
            this.columnFileName.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.columnFileName.DataPropertyName = "FileName";
            resources.ApplyResources(this.columnFileName, "columnFileName");
            this.columnFileName.Name = "columnFileName";
            // 
            // columnManufacturer
            // 
            this.columnManufacturer.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.columnManufacturer.DataPropertyName = "Manufacturer";
            resources.ApplyResources(this.columnManufacturer, "columnManufacturer");
            this.columnManufacturer.Name = "columnManufacturer";
            // 
            // columnDevice
            // 
            this.columnDevice.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.columnDevice.DataPropertyName = "Device";
            resources.ApplyResources(this.columnDevice, "columnDevice");
            this.columnDevice.Name = "columnDevice";
            // 
            // columnMfrPartNumber
            // 
            this.columnMfrPartNumber.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.columnMfrPartNumber.DataPropertyName = "MfrPartNumber";
            multiLineStyle.WrapMode = DataGridViewTriState.True;
            this.columnMfrPartNumber.DefaultCellStyle = multiLineStyle;
            resources.ApplyResources(this.columnMfrPartNumber, "columnMfrPartNumber");
            this.columnMfrPartNumber.Name = "columnMfrPartNumber";
            // 
            // columnPackage
            // 
            this.columnPackage.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.columnPackage.DataPropertyName = "Package";
            this.columnPackage.DefaultCellStyle = multiLineStyle;
            resources.ApplyResources(this.columnPackage, "columnPackage");
            this.columnPackage.Name = "columnPackage";
            // 
            // columnHead
            // 
            this.columnHead.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.columnHead.DataPropertyName = "HEAD";
            this.columnHead.DefaultCellStyle = multiLineStyle;
            resources.ApplyResources(this.columnHead, "columnHead");
            this.columnHead.Name = "columnHead";
            // 
            // columnVersion
            // 
            this.columnVersion.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.columnVersion.DataPropertyName = "CurrentVersion";
            resources.ApplyResources(this.columnVersion, "columnVersion");
            this.columnVersion.Name = "columnVersion";
            // 
            // DriverListForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.dgvDriver);
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "DriverListForm";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.DriverListForm_Load);
            this.KeyDown += new KeyEventHandler(this.DriverListForm_KeyDown);
            ((ISupportInitialize)(this.dgvDriver)).EndInit();
            ((ISupportInitialize)(this.ProgramDriverListSource)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
