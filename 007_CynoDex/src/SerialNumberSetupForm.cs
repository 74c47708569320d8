/*
 * Edits a copy of a serial-number setting and hands it back through Setting. The constructor
 * copies the incoming setting and its file rows, builds the offered types from the project flags,
 * and fills the controls. The type combo's indexes map one-to-one onto _serialTypeList, and a type
 * change switches which panels show. File rows are edited in place in the copy's list, but the
 * other fields are written into the copy only by the OK handler, so Setting reflects the controls
 * only after OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DorreVex;
using Ipe300Common;

namespace CynoDex
{
    /// <summary>
    /// The serial-number setup of an SN item: the types the driver allows (EnableSerialNumber:
    /// Incremental SN, and Custom SN when a custom serial-number library was found;
    /// EnableSerialNumber_FileAsSN: File As SN) and the fields of the chosen type. Works on a copy
    /// of the setting; OK gives the edited copy in Setting.
    /// </summary>
    public partial class SerialNumberSetupForm : Form
    {
        /// <summary>
        /// Its order matches the combo items, so cbxSerialType.SelectedIndex indexes this list
        /// directly.
        /// </summary>
        private readonly List<SN_TYPE> _serialTypeList = new List<SN_TYPE>();
        private SerialNumberSetting _setting;

        public SerialNumberSetupForm(SerialNumberSetting setting, ProjectTable projectTable, bool customSNFound)
        {
            InitializeComponent();

            _setting = new SerialNumberSetting();
            _setting.SerialType = setting.SerialType;
            _setting.DisplayFormat = setting.DisplayFormat;
            _setting.MSBIn = setting.MSBIn;
            _setting.MoveUsedFilesToSelectedDIR = setting.MoveUsedFilesToSelectedDIR;
            // Each row is rebuilt field by field, so grid edits and Add/Remove change the copy and
            // not the caller's list.
            foreach (Data_FileAsSN row in setting.SNFilesList)
            {
                Data_FileAsSN copy = new Data_FileAsSN();
                copy.Address = row.Address;
                copy.Length = row.Length;
                copy.SNFilesDirpath = row.SNFilesDirpath;
                copy.SNUsedFilesDirpath = row.SNUsedFilesDirpath;
                _setting.SNFilesList.Add(copy);
            }

            // Incremental and Custom need EnableSerialNumber, and Custom also needs customSNFound;
            // File As SN depends only on its own flag.
            if (projectTable.EnableSerialNumber)
            {
                _serialTypeList.Add(SN_TYPE.Incremental_SN);
                if (customSNFound)
                    _serialTypeList.Add(SN_TYPE.CustomSN);
            }
            if (projectTable.EnableSerialNumber_FileAsSN)
                _serialTypeList.Add(SN_TYPE.File_As_SN);
            foreach (SN_TYPE serialType in _serialTypeList)
                cbxSerialType.Items.Add(EnumDescriptionTypeConverter<SN_TYPE>.GetDescription(serialType));

            cbxDisplayFormat.DataSource = Enum.GetValues(typeof(DISPLAY_FORMAT));
            cbxMSBIn.DataSource = Enum.GetValues(typeof(MSB_IN));
            nudAddress.Value = setting.SerialNumberAddress;
            // A stored length of 0 becomes 1, because assigning a value below Minimum makes
            // NumericUpDown throw.
            nudLength.Value = Math.Max(nudLength.Minimum, setting.SerialNumberLength_bytes);
            nudStart.Value = setting.IncrementalStart;
            nudAmount.Value = setting.IncrementalAmount;
            chbMoveUsedFiles.Checked = setting.MoveUsedFilesToSelectedDIR;
            dgvSNFiles.DataSource = _setting.SNFilesList;

            // An unoffered stored type gives IndexOf -1, so the first entry is chosen; setting the
            // index raises SelectedIndexChanged, which sets the panels.
            cbxSerialType.SelectedIndex = Math.Max(0, _serialTypeList.IndexOf(setting.SerialType));
        }

        /// <summary>
        /// The setting as edited, once the dialog closed with OK.
        /// </summary>
        public SerialNumberSetting Setting
        {
            get { return _setting; }
        }

        private void SerialNumberSetupForm_Shown(object sender, EventArgs e)
        {
            // The lists take their selection once the form is shown.
            cbxDisplayFormat.SelectedItem = _setting.DisplayFormat;
            cbxMSBIn.SelectedItem = _setting.MSBIn;
        }

        private void cbxSerialType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbxSerialType.SelectedIndex < 0)
                return;
            SN_TYPE serialType = _serialTypeList[cbxSerialType.SelectedIndex];
            // pnlNumber and pnlFileAsSN sit at the same location, so one hides the other; Custom
            // SN shows only the number panel.
            pnlNumber.Visible = serialType != SN_TYPE.File_As_SN;
            pnlIncremental.Visible = serialType == SN_TYPE.Incremental_SN;
            pnlFileAsSN.Visible = serialType == SN_TYPE.File_As_SN;
        }

        private void btnAddRow_Click(object sender, EventArgs e)
        {
            _setting.SNFilesList.Add(new Data_FileAsSN());
        }

        private void btnRemoveRow_Click(object sender, EventArgs e)
        {
            // CurrentRow is null when the grid is empty; its index is used as the position in the
            // bound list.
            if (dgvSNFiles.CurrentRow != null)
                _setting.SNFilesList.RemoveAt(dgvSNFiles.CurrentRow.Index);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // With nothing selected, the copied type is kept.
            if (cbxSerialType.SelectedIndex >= 0)
                _setting.SerialType = _serialTypeList[cbxSerialType.SelectedIndex];
            // Each control's Maximum keeps its decimal value within range of the cast type.
            _setting.SerialNumberAddress = (uint)nudAddress.Value;
            _setting.SerialNumberLength_bytes = (ushort)nudLength.Value;
            _setting.DisplayFormat = (DISPLAY_FORMAT)cbxDisplayFormat.SelectedItem;
            _setting.MSBIn = (MSB_IN)cbxMSBIn.SelectedItem;
            _setting.IncrementalStart = (ulong)nudStart.Value;
            _setting.IncrementalAmount = (int)nudAmount.Value;
            _setting.MoveUsedFilesToSelectedDIR = chbMoveUsedFiles.Checked;
            // Commits a cell still being edited into its bound row before the dialog closes.
            dgvSNFiles.EndEdit();
            DialogResult = DialogResult.OK;
        }
    }
}
