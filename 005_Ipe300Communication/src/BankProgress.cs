/*
 * A plain serializable record of bank number, item name and progress with get/set properties. It
 * is the element type of AckTaskProgress.ProgressList and has no log() of its own.
 */
using System;

namespace Ipe300Communication
{
    [Serializable]
    public class BankProgress
    {
        private int _bankNumber;
        private string _itemName;
        private int _progress;

        public int BankNumber
        {
            get { return _bankNumber; }
            set { _bankNumber = value; }
        }

        public string ItemName
        {
            get { return _itemName; }
            set { _itemName = value; }
        }

        public int Progress
        {
            get { return _progress; }
            set { _progress = value; }
        }

        public BankProgress()
        {
        }

        /// <summary>
        /// Takes its arguments in the same order as the fields: bank, item name, progress.
        /// </summary>
        public BankProgress(int bankNumber, string itemName, int progress)
        {
            _bankNumber = bankNumber;
            _itemName = itemName;
            _progress = progress;
        }
    }
}
