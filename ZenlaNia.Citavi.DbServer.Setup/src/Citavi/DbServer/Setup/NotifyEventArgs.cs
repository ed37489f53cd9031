/*
 * Event data carrying a notification kind and message text, built through the constructors or the
 * Error and Information factories; both values are fixed once constructed.
 */
using System;

namespace ZenlaNia.Citavi.DbServer.Setup
{
    public class NotifyEventArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        /// These defaults keep Message non-null unless a caller passes null explicitly, and start
        /// Type at None.
        /// </summary>
        private NotifyEventArgs()
        {
            Type = NotifyType.None;
            Message = string.Empty;
        }

        public NotifyEventArgs(NotifyType notifyType) : this()
        {
            Type = notifyType;
        }

        public NotifyEventArgs(NotifyType notifyType, string message) : this(notifyType)
        {
            Message = message;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Returns a new instance on every access, unlike EventArgs.Empty, which is a single shared
        /// static field.
        /// </summary>
        public static NotifyEventArgs Empty => new NotifyEventArgs();

        public string Message { get; private set; }

        public NotifyType Type { get; private set; }

        #endregion Properties

        #region Methods

        public static NotifyEventArgs Error(string message)
        {
            return new NotifyEventArgs(NotifyType.Error, message);
        }

        public static NotifyEventArgs Information(string message)
        {
            return new NotifyEventArgs(NotifyType.Information, message);
        }

        #endregion Methods
    }
}
