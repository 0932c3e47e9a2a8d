/*
 * Event argument types: one carries a failure's message, type and raise time, and the other
 * carries only a message.
 */
using System;

namespace Mivatix.Common
{
    public class FailureEventArgs : EventArgs
    {
        public string Message
        {
            get;
            set;
        }

        public FailureType Type
        {
            get;
            set;
        }

        /// <summary>
        /// Not filled in automatically. Left unset, it stays at DateTime.MinValue.
        /// </summary>
        public DateTime TimeRaised
        {
            get;
            set;
        }
    }

    public class MessageEventArgs : EventArgs
    {
        public string Message
        {
            get;
            set;
        }
    }

}
