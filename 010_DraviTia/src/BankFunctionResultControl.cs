/*
 * Shows one bank's programming results as a single row: a bank-number button, a status label, up
 * to 16 per-DUT pass/fail marks, and pass and fail totals. The constructor stores the bank number,
 * DUT count and starting totals, and the Load handler fills the DUT label table that the result
 * methods need. OnFunctionStart clears the row, OnProgressChanged updates the status text, and
 * OnFunctionEnd writes each DUT's mark and refreshes the totals. Each of these moves itself onto
 * the UI thread through Invoke when called from another thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ipe300ProgrammerSystem;
using DorreVex;
using Ipe300Common;

namespace DraviTia
{
    public class BankFunctionResultControl : UserControl
    {
        /// <summary>
        /// Pass marks use the blue of the pass count and status labels, and fail marks use the red
        /// of the fail count label.
        /// </summary>
        private readonly Color _passColor = Color.FromArgb(3, 110, 183);
        private readonly Color _failColor = Color.FromArgb(173, 3, 17);
        private readonly string _passSign = "O";
        private readonly string _failSign = "X";

        private int _bankNumber = 0;
        /// <summary>
        /// DUT numbers above this are ignored by changeDutResult, so labels beyond it stay blank.
        /// </summary>
        private int _dutCount = 0;
        /// <summary>
        /// Keyed by DUT number 1 to 16 and filled once in the Load handler.
        /// </summary>
        private Dictionary<int, Label> _dutControlsTable = new Dictionary<int, Label>();

        /// <summary>
        /// Holds the last status text written, so OnProgressChanged can skip repeats.
        /// </summary>
        private string _progress_previous = " ";
        
        private System.Windows.Forms.ToolTip ToolTipFilePath;
        private Label labFailCount;
        private Label labPassCount;
        private Label labBankStatus;
        public Button btnBankNumber;
        private Label labDUT1;
        private Label labDUT2;
        private Label labDUT3;
        private Label labDUT4;
        private Label labDUT5;
        private Label labDUT6;
        private Label labDUT7;
        private Label labDUT8;
        private Label labDUT9;
        private Label labDUT10;
        private Label labDUT11;
        private Label labDUT12;
        private Label labDUT13;
        private Label labDUT14;
        private Label labDUT15;
        private Label labDUT16;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Raised with this control's bank number when the bank button is clicked.
        /// </summary>
        internal event Action<int> OnProgramResultFormClick;
        
        public BankFunctionResultControl(int bankNumber, int dutCount, ResultCount resultCount)
        {
            InitializeComponent();

            _bankNumber = bankNumber;
            _dutCount = dutCount;
            changeCount(resultCount);
        }
        
        private void BankStatusControl_Load(object sender, EventArgs e)
        {
            btnBankNumber.Text = _bankNumber.ToString();

            for (int i = 1; i <= 16; i++)
            {
                // The lookup searches child controls and takes the first match, so the labels must
                // keep the names labDUT1 to labDUT16.
                var control = (Label)this.Controls.Find("labDUT" + i, true)[0];
                _dutControlsTable.Add(i, control);
            }
        }

        public void OnFunctionStart()
        {
            if (this.InvokeRequired)
            { this.Invoke(new Action(this.OnFunctionStart)); }
            else
            {
                labBankStatus.Text = string.Empty;
                // Clears all 16 labels, not only the first _dutCount.
                foreach (Label resultControl in _dutControlsTable.Values)
                {
                    resultControl.Text = string.Empty;
                }
            }
        }

        public void OnProgressChanged(string progress)
        {
            // The check runs before marshalling, so a repeated string costs no Invoke.
            if (progress == this._progress_previous) return;

            if (this.InvokeRequired)
            { this.Invoke(new Action<string>(this.OnProgressChanged), progress); }
            else
            {
                this.labBankStatus.Text = progress;
                this._progress_previous = progress;
            }
        }
        
        public void OnFunctionEnd(BankObserver bankObserver, ResultCount resultCount)
        {
            if (this.InvokeRequired)
            { this.Invoke(new Action<BankObserver, ResultCount>(this.OnFunctionEnd), bankObserver, resultCount); }
            else
            {
                labBankStatus.Text = bankObserver.CurrentItemName;

                foreach (KeyValuePair<int, ProgramResult> result in bankObserver.BankResultTable)
                {
                    ProgramResult programResult = result.Value;
                    changeDutResult(programResult.Dut, programResult.Result);
                }

                // SWBin로 표시가되는 항목에 대해서 처리를 해준다.
                foreach (KeyValuePair<int, int> swBin in bankObserver.SWBinTable)
                {
                    // SWBin entries are applied after the program results and override them. For
                    // example, DUT 3 passes in BankResultTable, but if it maps to a bin not in
                    // ManualDontCountBin it shows X. Bins in that list keep the earlier mark.
                    if (!RunTimeInfo.ManualDontCountBin.Contains(swBin.Value))
                        changeDutResult(swBin.Key, false);
                }

                // The totals come from the caller's ResultCount and are not counted from the
                // marks.
                changeCount(resultCount);
            }
        }
        
        private void changeDutResult(int dutNumber, bool result)
        {
            // For example, with _dutCount 8, a result for DUT 12 changes nothing.
            if (dutNumber <= _dutCount)
            {
                _dutControlsTable[dutNumber].Text = result ? _passSign : _failSign;
                _dutControlsTable[dutNumber].ForeColor = result ? _passColor : _failColor;
            }
        }
        
        /// <summary>
        /// Does not marshal itself, so it relies on the constructor or OnFunctionEnd's UI-thread
        /// branch.
        /// </summary>
        private void changeCount(ResultCount resultCount)
        {
            labPassCount.Text = resultCount.PassCount.ToString();
            labFailCount.Text = resultCount.FailCount.ToString();
        }
        
        public void OnResetCount()
        {
            if (this.InvokeRequired)
                this.Invoke(new Action(this.OnResetCount));
            else
            {
                // Resets only the displayed text and does not touch any ResultCount.
                labPassCount.Text = "0";
                labFailCount.Text = "0";
            }
        }

        private void btnBankNumber_Click(object sender, EventArgs e)
        {
            // The null check skips raising the event when no handler is attached.
            if (OnProgramResultFormClick != null)
                OnProgramResultFormClick(_bankNumber);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // The container owns the tooltip, so disposing it releases that too.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ToolTipFilePath = new System.Windows.Forms.ToolTip(this.components);
            this.labFailCount = new System.Windows.Forms.Label();
            this.labPassCount = new System.Windows.Forms.Label();
            this.labBankStatus = new System.Windows.Forms.Label();
            this.btnBankNumber = new System.Windows.Forms.Button();
            this.labDUT1 = new System.Windows.Forms.Label();
            this.labDUT2 = new System.Windows.Forms.Label();
            this.labDUT3 = new System.Windows.Forms.Label();
            this.labDUT4 = new System.Windows.Forms.Label();
            this.labDUT5 = new System.Windows.Forms.Label();
            this.labDUT6 = new System.Windows.Forms.Label();
            this.labDUT7 = new System.Windows.Forms.Label();
            this.labDUT8 = new System.Windows.Forms.Label();
            this.labDUT9 = new System.Windows.Forms.Label();
            this.labDUT10 = new System.Windows.Forms.Label();
            this.labDUT11 = new System.Windows.Forms.Label();
            this.labDUT12 = new System.Windows.Forms.Label();
            this.labDUT13 = new System.Windows.Forms.Label();
            this.labDUT14 = new System.Windows.Forms.Label();
            this.labDUT15 = new System.Windows.Forms.Label();
            this.labDUT16 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labFailCount
            // 
            this.labFailCount.BackColor = System.Drawing.Color.Transparent;
            this.labFailCount.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labFailCount.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labFailCount.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(173)))), ((int)(((byte)(3)))), ((int)(((byte)(17)))));
            this.labFailCount.Location = new System.Drawing.Point(703, 3);
            this.labFailCount.Name = "labFailCount";
            this.labFailCount.Size = new System.Drawing.Size(60, 25);
            this.labFailCount.TabIndex = 1279;
            this.labFailCount.Text = "0";
            this.labFailCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labPassCount
            // 
            this.labPassCount.BackColor = System.Drawing.Color.Transparent;
            this.labPassCount.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labPassCount.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labPassCount.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(110)))), ((int)(((byte)(183)))));
            this.labPassCount.Location = new System.Drawing.Point(638, 3);
            this.labPassCount.Name = "labPassCount";
            this.labPassCount.Size = new System.Drawing.Size(60, 25);
            this.labPassCount.TabIndex = 1278;
            this.labPassCount.Text = "0";
            this.labPassCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labBankStatus
            // 
            this.labBankStatus.BackColor = System.Drawing.Color.Transparent;
            this.labBankStatus.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labBankStatus.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labBankStatus.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(110)))), ((int)(((byte)(183)))));
            this.labBankStatus.Location = new System.Drawing.Point(41, 3);
            this.labBankStatus.Name = "labBankStatus";
            this.labBankStatus.Size = new System.Drawing.Size(150, 25);
            this.labBankStatus.TabIndex = 1277;
            this.labBankStatus.Tag = "0";
            this.labBankStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnBankNumber
            // 
            this.btnBankNumber.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(110)))), ((int)(((byte)(183)))));
            this.btnBankNumber.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBankNumber.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBankNumber.ForeColor = System.Drawing.Color.White;
            this.btnBankNumber.ImageKey = "no00.jpg";
            this.btnBankNumber.Location = new System.Drawing.Point(3, 0);
            this.btnBankNumber.Name = "btnBankNumber";
            this.btnBankNumber.Size = new System.Drawing.Size(30, 30);
            this.btnBankNumber.TabIndex = 1276;
            this.btnBankNumber.TabStop = false;
            this.btnBankNumber.Tag = "0";
            this.btnBankNumber.Text = "0";
            this.btnBankNumber.UseVisualStyleBackColor = false;
            this.btnBankNumber.Click += new System.EventHandler(this.btnBankNumber_Click);
            // 
            // labDUT1
            // 
            this.labDUT1.BackColor = System.Drawing.Color.Transparent;
            this.labDUT1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labDUT1.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labDUT1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(110)))), ((int)(((byte)(183)))));
            this.labDUT1.Location = new System.Drawing.Point(197, 3);
            this.labDUT1.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.labDUT1.Name = "labDUT1";
            this.labDUT1.Size = new System.Drawing.Size(25, 25);
            this.labDUT1.TabIndex = 1280;
            this.labDUT1.Tag = "0";
            this.labDUT1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labDUT2
            // 
            this.labDUT2.BackColor = System.Drawing.Color.Transparent;
            this.labDUT2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labDUT2.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labDUT2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(110)))), ((int)(((byte)(183)))));
            this.labDUT2.Location = new System.Drawing.Point(226, 3);
            this.labDUT2.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.labDUT2.Name = "labDUT2";
            this.labDUT2.Size = new System.Drawing.Size(25, 25);
            this.labDUT2.TabIndex = 1281;
            this.labDUT2.Tag = "0";
            this.labDUT2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labDUT3
            // 
            this.labDUT3.BackColor = System.Drawing.Color.Transparent;
            this.labDUT3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labDUT3.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labDUT3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(110)))), ((int)(((byte)(183)))));
            this.labDUT3.Location = new System.Drawing.Point(255, 3);
            this.labDUT3.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.labDUT3.Name = "labDUT3";
            this.labDUT3.Size = new System.Drawing.Size(25, 25);
            this.labDUT3.TabIndex = 1282;
            this.labDUT3.Tag = "0";
            this.labDUT3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labDUT4
            // 
            this.labDUT4.BackColor = System.Drawing.Color.Transparent;
            this.labDUT4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labDUT4.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labDUT4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(110)))), ((int)(((byte)(183)))));
            this.labDUT4.Location = new System.Drawing.Point(282, 3);
            this.labDUT4.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.labDUT4.Name = "labDUT4";
            this.labDUT4.Size = new System.Drawing.Size(25, 25);
            this.labDUT4.TabIndex = 1283;
            this.labDUT4.Tag = "0";
            this.labDUT4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labDUT5
            // 
            this.labDUT5.BackColor = System.Drawing.Color.Transparent;
            this.labDUT5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labDUT5.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labDUT5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(110)))), ((int)(((byte)(183)))));
            this.labDUT5.Location = new System.Drawing.Point(309, 3);
            this.labDUT5.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.labDUT5.Name = "labDUT5";
            this.labDUT5.Size = new System.Drawing.Size(25, 25);
            this.labDUT5.TabIndex = 1284;
            this.labDUT5.Tag = "0";
            this.labDUT5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labDUT6
            // 
            this.labDUT6.BackColor = System.Drawing.Color.Transparent;
            this.labDUT6.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labDUT6.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labDUT6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(110)))), ((int)(((byte)(183)))));
            this.labDUT6.Location = new System.Drawing.Point(336, 3);
            this.labDUT6.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.labDUT6.Name = "labDUT6";
            this.labDUT6.Size = new System.Drawing.Size(25, 25);
            this.labDUT6.TabIndex = 1285;
            this.labDUT6.Tag = "0";
            this.labDUT6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labDUT7
            // 
            this.labDUT7.BackColor = System.Drawing.Color.Transparent;
            this.labDUT7.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labDUT7.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labDUT7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(110)))), ((int)(((byte)(183)))));
            this.labDUT7.Location = new System.Drawing.Point(363, 3);
            this.labDUT7.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.labDUT7.Name = "labDUT7";
            this.labDUT7.Size = new System.Drawing.Size(25, 25);
            this.labDUT7.TabIndex = 1286;
            this.labDUT7.Tag = "0";
            this.labDUT7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labDUT8
            // 
            this.labDUT8.BackColor = System.Drawing.Color.Transparent;
            this.labDUT8.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labDUT8.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labDUT8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(110)))), ((int)(((byte)(183)))));
            this.labDUT8.Location = new System.Drawing.Point(390, 3);
            this.labDUT8.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.labDUT8.Name = "labDUT8";
            this.labDUT8.Size = new System.Drawing.Size(25, 25);
            this.labDUT8.TabIndex = 1287;
            this.labDUT8.Tag = "0";
            this.labDUT8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labDUT9
            // 
            this.labDUT9.BackColor = System.Drawing.Color.Transparent;
            this.labDUT9.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labDUT9.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labDUT9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(110)))), ((int)(((byte)(183)))));
            this.labDUT9.Location = new System.Drawing.Point(417, 3);
            this.labDUT9.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.labDUT9.Name = "labDUT9";
            this.labDUT9.Size = new System.Drawing.Size(25, 25);
            this.labDUT9.TabIndex = 1288;
            this.labDUT9.Tag = "0";
            this.labDUT9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labDUT10
            // 
            this.labDUT10.BackColor = System.Drawing.Color.Transparent;
            this.labDUT10.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labDUT10.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labDUT10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(110)))), ((int)(((byte)(183)))));
            this.labDUT10.Location = new System.Drawing.Point(444, 3);
            this.labDUT10.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.labDUT10.Name = "labDUT10";
            this.labDUT10.Size = new System.Drawing.Size(25, 25);
            this.labDUT10.TabIndex = 1289;
            this.labDUT10.Tag = "0";
            this.labDUT10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labDUT11
            // 
            this.labDUT11.BackColor = System.Drawing.Color.Transparent;
            this.labDUT11.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labDUT11.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labDUT11.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(110)))), ((int)(((byte)(183)))));
            this.labDUT11.Location = new System.Drawing.Point(471, 3);
            this.labDUT11.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.labDUT11.Name = "labDUT11";
            this.labDUT11.Size = new System.Drawing.Size(25, 25);
            this.labDUT11.TabIndex = 1290;
            this.labDUT11.Tag = "0";
            this.labDUT11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labDUT12
            // 
            this.labDUT12.BackColor = System.Drawing.Color.Transparent;
            this.labDUT12.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labDUT12.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labDUT12.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(110)))), ((int)(((byte)(183)))));
            this.labDUT12.Location = new System.Drawing.Point(498, 3);
            this.labDUT12.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.labDUT12.Name = "labDUT12";
            this.labDUT12.Size = new System.Drawing.Size(25, 25);
            this.labDUT12.TabIndex = 1291;
            this.labDUT12.Tag = "0";
            this.labDUT12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labDUT13
            // 
            this.labDUT13.BackColor = System.Drawing.Color.Transparent;
            this.labDUT13.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labDUT13.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labDUT13.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(110)))), ((int)(((byte)(183)))));
            this.labDUT13.Location = new System.Drawing.Point(525, 3);
            this.labDUT13.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.labDUT13.Name = "labDUT13";
            this.labDUT13.Size = new System.Drawing.Size(25, 25);
            this.labDUT13.TabIndex = 1292;
            this.labDUT13.Tag = "0";
            this.labDUT13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labDUT14
            // 
            this.labDUT14.BackColor = System.Drawing.Color.Transparent;
            this.labDUT14.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labDUT14.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labDUT14.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(110)))), ((int)(((byte)(183)))));
            this.labDUT14.Location = new System.Drawing.Point(552, 3);
            this.labDUT14.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.labDUT14.Name = "labDUT14";
            this.labDUT14.Size = new System.Drawing.Size(25, 25);
            this.labDUT14.TabIndex = 1293;
            this.labDUT14.Tag = "0";
            this.labDUT14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labDUT15
            // 
            this.labDUT15.BackColor = System.Drawing.Color.Transparent;
            this.labDUT15.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labDUT15.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labDUT15.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(110)))), ((int)(((byte)(183)))));
            this.labDUT15.Location = new System.Drawing.Point(579, 3);
            this.labDUT15.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.labDUT15.Name = "labDUT15";
            this.labDUT15.Size = new System.Drawing.Size(25, 25);
            this.labDUT15.TabIndex = 1294;
            this.labDUT15.Tag = "0";
            this.labDUT15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labDUT16
            // 
            this.labDUT16.BackColor = System.Drawing.Color.Transparent;
            this.labDUT16.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labDUT16.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labDUT16.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(110)))), ((int)(((byte)(183)))));
            this.labDUT16.Location = new System.Drawing.Point(606, 3);
            this.labDUT16.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.labDUT16.Name = "labDUT16";
            this.labDUT16.Size = new System.Drawing.Size(25, 25);
            this.labDUT16.TabIndex = 1295;
            this.labDUT16.Tag = "0";
            this.labDUT16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BankFunctionResultControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.labDUT16);
            this.Controls.Add(this.labDUT15);
            this.Controls.Add(this.labDUT14);
            this.Controls.Add(this.labDUT13);
            this.Controls.Add(this.labDUT12);
            this.Controls.Add(this.labDUT11);
            this.Controls.Add(this.labDUT10);
            this.Controls.Add(this.labDUT9);
            this.Controls.Add(this.labDUT8);
            this.Controls.Add(this.labDUT7);
            this.Controls.Add(this.labDUT6);
            this.Controls.Add(this.labDUT5);
            this.Controls.Add(this.labDUT4);
            this.Controls.Add(this.labDUT3);
            this.Controls.Add(this.labDUT2);
            this.Controls.Add(this.labDUT1);
            this.Controls.Add(this.labFailCount);
            this.Controls.Add(this.labPassCount);
            this.Controls.Add(this.labBankStatus);
            this.Controls.Add(this.btnBankNumber);
            this.Font = new System.Drawing.Font("Arial", 11.25F);
            this.Margin = new System.Windows.Forms.Padding(1);
            this.Name = "BankFunctionResultControl";
            this.Size = new System.Drawing.Size(770, 30);
            this.Load += new System.EventHandler(this.BankStatusControl_Load);
            this.ResumeLayout(false);

        }
    }
}
