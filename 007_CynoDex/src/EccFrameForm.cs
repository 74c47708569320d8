/*
 * Fills a grid with one row per ECC frame, showing the frame index and the three offsets read from
 * that item, and on OK reads the rows back into new frame items of the same kind. The constructor
 * adds rows in list order, so row i always matches list entry i, and btnOK_Click relies on that
 * pairing when it walks the list by index. After an OK result the caller reads EccFrameItemList.
 * On Cancel, or while a check is failing, the field still holds the list that was passed in.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DorreVex;
using Ipe300Common;

namespace CynoDex
{
    /// <summary>
    /// Edits where the Hamming ECC builders put the three ECC bytes of each frame in the spare
    /// area. Offsets are decimal and must lie inside the spare area. OK hands back a new list;
    /// the list passed in is left as it was.
    /// </summary>
    public partial class EccFrameForm : Form
    {
        /// <summary>
        /// Holds the caller's list until an OK passes every check, then the newly built list;
        /// EccFrameItemList returns whichever it holds at that moment.
        /// </summary>
        private List<NANDEccFrameItem> _eccFrameItemList;
        /// <summary>
        /// Exclusive upper bound for every offset; with a spare size of 64 the accepted values are
        /// 0 to 63.
        /// </summary>
        private int _spareSize;

        public List<NANDEccFrameItem> EccFrameItemList
        {
            get { return _eccFrameItemList; }
        }

        public EccFrameForm(NANDEccBuilder eccBuilder, List<NANDEccFrameItem> eccFrameItemList, int spareSize, bool isLoadJobFile)
        {
            InitializeComponent();

            _eccFrameItemList = eccFrameItemList;
            _spareSize = spareSize;
            Text = Text + string.Format(" - {0}", EnumDescriptionTypeConverter<NANDEccBuilder>.GetDescription(eccBuilder));

            for (int i = 0; i < eccFrameItemList.Count; i++)
            {
                ushort[] offsets = getOffsets(eccFrameItemList[i]);
                // Column 0 holds the frame index and columns 1 to 3 the offsets, which btnOK_Click
                // reads back as Cells[k + 1].
                dgvEccFrame.Rows.Add(i, offsets[0], offsets[1], offsets[2]);
            }

            // As in NANDSetupFilesForm, a loaded job keeps its layout unless editing was released.
            if (isLoadJobFile && !RunTimeInfo.CONDITION_FLAGS.ReleaseFunction)
                dgvEccFrame.ReadOnly = true;
        }

        /// <summary>
        /// Any item kind other than the two Hamming ones shows as three zeros.
        /// </summary>
        private static ushort[] getOffsets(NANDEccFrameItem item)
        {
            if (item is HammingLinuxMdtEccFrameItem)
            {
                HammingLinuxMdtEccFrameItem linuxMdt = (HammingLinuxMdtEccFrameItem)item;
                return new ushort[] { linuxMdt.EccOffset0, linuxMdt.EccOffset1, linuxMdt.EccOffset2 };
            }
            if (item is HammingSamsungEccFrameItem)
            {
                HammingSamsungEccFrameItem samsung = (HammingSamsungEccFrameItem)item;
                return new ushort[] { samsung.EccOffset0, samsung.EccOffset1, samsung.EccOffset2 };
            }
            return new ushort[3];
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Commits a cell that is still being edited, so its typed text is what gets parsed
            // below.
            dgvEccFrame.EndEdit();

            List<NANDEccFrameItem> result = new List<NANDEccFrameItem>();
            for (int i = 0; i < _eccFrameItemList.Count; i++)
            {
                ushort[] offsets = new ushort[3];
                for (int k = 0; k < 3; k++)
                {
                    // Empty text, a non-number, a negative value or one above 65535 fails the
                    // parse, and a parsed value at or past the spare size fails the range check.
                    // The first bad cell stops the whole OK, leaving the form open and nothing
                    // changed.
                    if (!ushort.TryParse(Convert.ToString(dgvEccFrame.Rows[i].Cells[k + 1].Value), out offsets[k]) || offsets[k] >= _spareSize)
                    {
                        MessageBox.Show(string.Format("Frame {0}: ECC offset must be 0 to {1}.", i, _spareSize - 1), Ipe300Common.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }

                // Hamming items are rebuilt as new objects with the edited offsets. Any other kind
                // is added back as the same object, so its row's edits are checked but not
                // applied.
                NANDEccFrameItem item = _eccFrameItemList[i];
                if (item is HammingLinuxMdtEccFrameItem)
                {
                    HammingLinuxMdtEccFrameItem linuxMdt = new HammingLinuxMdtEccFrameItem();
                    linuxMdt.EccOffset0 = offsets[0];
                    linuxMdt.EccOffset1 = offsets[1];
                    linuxMdt.EccOffset2 = offsets[2];
                    item = linuxMdt;
                }
                else if (item is HammingSamsungEccFrameItem)
                {
                    HammingSamsungEccFrameItem samsung = new HammingSamsungEccFrameItem();
                    samsung.EccOffset0 = offsets[0];
                    samsung.EccOffset1 = offsets[1];
                    samsung.EccOffset2 = offsets[2];
                    item = samsung;
                }
                result.Add(item);
            }

            // Replaced only after every row has passed, so a rejected OK never leaves a half-built
            // list.
            _eccFrameItemList = result;
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
