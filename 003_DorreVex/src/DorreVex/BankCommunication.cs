using System;

namespace DorreVex
{
    /// <summary>
    /// Link to one programmer bank. BankNumber is the bank's site number; QueueLock is held by a
    /// caller for a command frame and its reply, so frames of two threads on one bank never mix.
    /// </summary>
    public abstract class BankCommunication
    {
        private int _bankNumber;
        private BankType _bankType = BankType.Normal;
        private readonly object _queueLock = new object();

        public int BankNumber
        {
            get { return _bankNumber; }
            set { _bankNumber = value; }
        }

        public BankType BankType
        {
            get { return _bankType; }
            set { _bankType = value; }
        }

        public object QueueLock
        {
            get { return _queueLock; }
        }

        public abstract Boolean IsConnected();
    }
}
