/*
 * Carries two flags, Receiving and ReceiveComplete, set through the properties or the two-argument
 * constructor.
 */
using System;

namespace Ipe300Communication
{
    [Serializable]
    public class AckTargetFileEnd : SocketCommand
    {
        /// <summary>
        /// With the parameterless constructor the flags start as Receiving = false and
        /// ReceiveComplete = true.
        /// </summary>
        private bool _receiving = false;
        private bool _receiveComplete = true;

        public bool Receiving
        {
            get { return _receiving; }
            set { _receiving = value; }
        }

        public bool ReceiveComplete
        {
            get { return _receiveComplete; }
            set { _receiveComplete = value; }
        }

        public AckTargetFileEnd()
        {

        }

        public AckTargetFileEnd(bool receiving, bool receiveComplete)
        {
            _receiving = receiving;
            _receiveComplete = receiveComplete;
        }

        public override string log()
        {
            // The defaults log as "AckTargetFileEnd : Receiving = False, ReceiveComplete = True".
            return string.Format("{0} : Receiving = {1}, ReceiveComplete = {2}", ToString(),
                _receiving, _receiveComplete);
        }

        public override string ToString()
        {
            return "AckTargetFileEnd";
        }
    }
}
