/*
 * Binds two check boxes to an eMMCBufferSetting: smart skip, and an option to use all userdata as
 * Enhanced memory that is shown only when the setting enables it. Each box writes its state back
 * to the setting and raises its event. The Enhanced handler first asks the user to confirm, then
 * lets the subscriber's returned bool override the box before storing it.
 */
using System;
using System.Windows.Forms;
using DorreVex;
using Ipe300Common;

namespace CynoDex
{
    public partial class eMMCSmartSkipControl : UserControl
    {
        eMMCBufferSetting _bufferSetting;
        bool _isLoadJobFile;
        internal event System.Action<bool> OnCheckedSmartSkipChanged;
        internal event System.Func<bool, bool> OnCheckedEnhancedChanged;
        public eMMCSmartSkipControl(eMMCBufferSetting bufferSetting, bool isLoadJobFile)
        {
            InitializeComponent();
            _bufferSetting = bufferSetting;
            _isLoadJobFile = isLoadJobFile;
            ckbSmartSkip.Checked = _bufferSetting.CheckedSmartSkip;
            // When Enhanced mode is not enabled, the box is hidden and the stored CheckedEnhanced
            // value is left unchanged.
            if(bufferSetting.EnableEnhancedMode)
                ckbEnhance.Checked = _bufferSetting.CheckedEnhanced;
            else
                ckbEnhance.Visible = false;
            if (RunTimeInfo.CONDITION_FLAGS.LockUI)
                RunTimeInfo.setControlLock(this, null, null, null);
        }

        private void ckbSmartSkip_CheckedChanged(object sender, EventArgs e)
        {
            _bufferSetting.CheckedSmartSkip = ckbSmartSkip.Checked;
            if (OnCheckedSmartSkipChanged != null)
                OnCheckedSmartSkipChanged(_bufferSetting.CheckedSmartSkip);
        }

        private void ckbEnhance_CheckedChanged(object sender, EventArgs e)
        {
            if (ckbEnhance.Checked)
            {
                DialogResult result = MessageBox.Show("We will convert all userdata area as Enhanced area\r\n" +
                                                      "(The remaining area of Partition 1, 2, 3 and 4). \r\n " +
                                                      "This setting will also reset the Partition setting !\r\n" + 
                                                      "Do you really want to apply this setting ? ",
                                                      "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                if (result == DialogResult.Cancel)
                {
                    // Unchecking re-enters this handler with Checked false, which skips the
                    // prompt, notifies the subscriber and stores false; the return then ends the
                    // outer call.
                    ckbEnhance.Checked = false;
                    return;
                }
            }
            if (OnCheckedEnhancedChanged != null)
                ckbEnhance.Checked = OnCheckedEnhancedChanged(ckbEnhance.Checked);
            _bufferSetting.CheckedEnhanced = ckbEnhance.Checked;
        }

        public bool getCheckEnhanced()
        {
            return _bufferSetting.CheckedEnhanced;
        }
    }
}
