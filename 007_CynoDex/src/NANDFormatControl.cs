/*
 * Lists every NANDFormat value in enum order in a drop-down and raises OnFormatChanged with the
 * selected index on each selection change.
 */
using DorreVex;
using Ipe300Common;
using System;
using System.Windows.Forms;

namespace CynoDex
{
    internal partial class NANDFormatControl : UserControl
    {
        /// <summary>
        /// Carries the zero-based combo index, not the enum value; subscribers map it back.
        /// </summary>
        internal event Action<int> OnFormatChanged;

        private ToolTip ToolTipFilePath;
        private TableLayoutPanel pnlFormat;
        private Label label1;
        internal ComboBox cbbNANDFormat;

        internal NANDFormatControl()
        {
            InitializeComponent();
            foreach (NANDFormat _nandformat in Enum.GetValues(typeof(NANDFormat)))
                cbbNANDFormat.Items.Add(_nandformat);

            // When LockUI is set, RunTimeInfo locks this control.
            if (RunTimeInfo.CONDITION_FLAGS.LockUI)
                RunTimeInfo.setControlLock(this, null, null, null);
        }

        private void cbbNANDFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Nothing is raised while no handler is attached.
            if (OnFormatChanged != null)
                OnFormatChanged(cbbNANDFormat.SelectedIndex);
        }
    }

}
