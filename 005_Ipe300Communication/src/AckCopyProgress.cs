/*
 * Reports an item name, an integer progress value and a finished flag.
 */
using System;

namespace Ipe300Communication
{
    [Serializable]
    public class AckCopyProgress : SocketCommand
    {
        private string _itemName;

        public string ItemName
        {
            get { return _itemName; }
            set { _itemName = value; }
        }

        public bool Finished
        {
            get { return _finished; }
        }

        public int Progress
        {
            get { return _progress; }
        }

        private bool _finished = false;
        private int _progress = 0;

        /// <summary>
        /// Finished and Progress have no setters, so this constructor is the only way to give them
        /// values. Mind the argument order: finished comes first, then itemName, then progress.
        /// </summary>
        public AckCopyProgress(bool finished, string itemName, int progress)
        {
            _finished = finished;
            _itemName = itemName;
            _progress = progress;
        }

        public override string log()
        {
            // For example, ("img", 40, false) logs as "AckCopyProgress : ItemName = img, Progress
            // = 40, Finished = False".
            return string.Format("{0} : ItemName = {1}, Progress = {2}, Finished = {3}",
                ToString(), _itemName, _progress, _finished);
        }

        public override string ToString()
        {
            return "AckCopyProgress";
        }
    }
}
