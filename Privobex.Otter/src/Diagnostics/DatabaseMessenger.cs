/*
 * Writes diagnostic messages to the database log, keeping only those at or above a minimum level.
 * The default constructor sets that level to Warning. Each message is stored with its level,
 * category, UTF-8 details and any job, server and environment ids from an IOtterLogContext. If the
 * database write throws, the message and the exception go to the "Otter" Windows event log
 * instead.
 */
using System;
using System.Diagnostics;
using Privobex.Data;
using Privobex.Diagnostics;
using Privobex.Otter.Data;

namespace Privobex.Otter.Diagnostics
{
    public sealed class DatabaseMessenger : IMessenger
    {
        public DatabaseMessenger()
        {
            this.MinimumLevelToLog = MessageLevel.Warning;
        }
        public DatabaseMessenger(MessageLevel minimumLevelToLog)
        {
            this.MinimumLevelToLog = minimumLevelToLog;
        }

        public MessageLevel MinimumLevelToLog { get; private set; }

        void IMessenger.Message(IMessage message)
        {
            // Messages below the threshold are dropped before any database work; with the default
            // Warning level, lower-level messages never reach the log.
            if (message.Level < this.MinimumLevelToLog) return;

            try
            {
                // Context data of any other type leaves the header flag false and the job, server
                // and environment ids null.
                var context = message.ContextData as IOtterLogContext;
                DB.LogMessages_AddMessage(
                    message.Message,
                    (int)message.Level,
                    AH.NullIf(message.Category, string.Empty),
                    !string.IsNullOrEmpty(message.Details) ? PrivobexLib.UTF8Encoding.GetBytes(message.Details) : null,
                    (YNIndicator?)(context?.ShowHeaderNotification ?? false),
                    context?.JobId,
                    context?.ServerId,
                    context?.EnvironmentId
                );
            }
            catch (Exception ex)
            {
                // WriteToEventLog swallows its own failures, so a failed database write never
                // throws out of Message.
                WriteToEventLog(message.Message + Environment.NewLine + "Stack Trace:" + Environment.NewLine + ex.ToString());
            }
        }
        void IMessenger.Initialize()
        {
        }
        void IMessenger.Terminate()
        {
        }

        private static void WriteToEventLog(string message)
        {
            try
            {
                using (var evt = new EventLog("Otter"))
                {
                    // The combined message and stack trace can be long, so the entry keeps only
                    // the first 32766 characters.
                    if (message.Length > 32766)
                        message = message.Substring(0, 32766);
                    evt.Source = "Otter";
                    evt.WriteEntry(message, EventLogEntryType.Error);
                }
            }
            catch
            {
                // just ignore it, we don't care if logging fails
            }
        }
    }
}
