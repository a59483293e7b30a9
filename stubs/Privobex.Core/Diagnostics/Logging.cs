// Stands in for the maker's support library: the logging contract (levels, the log call, the logged-message event data).
using System;

namespace Privobex.Diagnostics
{
    public enum MessageLevel
    {
        Debug = 0,
        Information = 10,
        Warning = 20,
        Error = 30
    }

    public partial interface ILogger
    {
        void Log(MessageLevel logLevel, string message);
    }

    [Serializable]
    public partial class LogMessageEventArgs : EventArgs
    {
        public LogMessageEventArgs(MessageLevel level, string message)
        {
            this.Level = level;
            this.Message = message;
        }

        public MessageLevel Level { get; }
        public string Message { get; }
    }
}
