/*
 * Binds a check box to the buffer setting's CheckedSkipEmptyPage flag: it starts from the stored
 * value and writes every change back, and when no job file is loaded, INI flags can disable it or
 * force it off.
 */
using DorreVex;
using Ipe300Common;
using System;
using System.Windows.Forms;

namespace CynoDex
{
    public partial class NANDSkipEmptyPageControl : UserControl
    {
        private NANDBufferSetting _bufferSetting;

        public NANDSkipEmptyPageControl(NANDBufferSetting bufferSetting)
        {
            InitializeComponent();
            _bufferSetting = bufferSetting;
            // If the stored value is true this raises CheckedChanged, which writes the same value
            // back.
            ckbSkipEmptyPage.Checked = _bufferSetting.CheckedSkipEmptyPage;

            // INI flags are skipped when a job file is loaded, so the job's stored value stays.
            if (!RunTimeInfo.CONDITION_FLAGS.IsLoadJobFile)
                checkINISetting();

            if (RunTimeInfo.CONDITION_FLAGS.LockUI)
                RunTimeInfo.setControlLock(this, null, null, null);
        }

        private void ckbSkipEmptyPage_CheckedChanged(object sender, EventArgs e)
        {
            _bufferSetting.CheckedSkipEmptyPage = ckbSkipEmptyPage.Checked;
        }

        private void checkINISetting()
        {
            if (GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_ON_OFF[15])  // lock skip empty page in programmer
                ckbSkipEmptyPage.Enabled = false;
            // Forcing it unchecked fires CheckedChanged, so the setting itself becomes false too.
            if (GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_ON_OFF[16])  // default skip empty page off in programmer
                ckbSkipEmptyPage.Checked = false;
        }

    }
}
