/*
 * Shows one partition as a row of its number, start block, end block, used blocks and good blocks,
 * with the values copied into the labels and text boxes once at construction.
 */
using DorreVex;
using Ipe300Common;
using System;
using System.Windows.Forms;

namespace CynoDex
{
    internal partial class NANDPartitionControl : UserControl
    {
        internal event Action<int> OnFormatChanged;
        private PartitionSetting _partitionSetting;

        internal NANDPartitionControl(PartitionSetting partitionSetting)
        {
            InitializeComponent();
            _partitionSetting = partitionSetting;
            // Each value is shown through ToString.
            labNubmer.Text = partitionSetting.Number.ToString();
            txbStartBlock.Text = partitionSetting.StartBlock.ToString();
            txbEndBlock.Text = partitionSetting.EndBlock.ToString();
            txbUseBlock.Text = partitionSetting.UsedBlock.ToString();
            txbGoodBlock.Text = partitionSetting.GoodBlock.ToString();
        }
    }
}
