/*
 * Checks configuration values and the database log against the live database, using db7 names so
 * that its rows are told apart from others. The first test also checks that
 * OtterConfig.IntegrationUrl is stored as the IntegrationUrl configuration row, and restores the
 * old value afterwards. The second test writes messages through DatabaseMessenger and deletes them
 * in finally.
 */
using System.Linq;
using System.Text;
using Privobex.Diagnostics;
using Privobex.Otter;
using Privobex.Otter.Data;
using Privobex.Otter.Diagnostics;
using Xunit;

namespace Privobex.Tests.Data
{
    public class ConfigurationTests
    {
        [Fact]
        public void ConfigurationValuesAreWrittenAndReadBack()
        {
            // Setting the same key twice must leave one row holding the last value; Single would
            // throw on a duplicate row.
            DB.Configuration_SetValue("db7.Key", "one");
            DB.Configuration_SetValue("db7.Key", "two");
            Assert.Equal("two", DB.Configuration_GetValues().Single(v => v.Key_Name == "db7.Key").Value_Text);

            // The old value is saved and put back in finally because the setting lives in the
            // shared database.
            var old = OtterConfig.IntegrationUrl;
            try
            {
                OtterConfig.IntegrationUrl = "http://127.0.0.1/db7";
                Assert.Equal("http://127.0.0.1/db7", OtterConfig.IntegrationUrl);
                Assert.Equal("http://127.0.0.1/db7", DB.Configuration_GetValues().Single(v => v.Key_Name == "IntegrationUrl").Value_Text);
            }
            finally
            {
                OtterConfig.IntegrationUrl = old;
            }
        }

        [Fact]
        public void TheDatabaseMessengerLogsMessagesThatAreFilteredByLevelAndCategory()
        {
            // The messenger is built with Information as its minimum level, so the Debug message
            // below is dropped and two of the three messages are stored.
            IMessenger messenger = new DatabaseMessenger(MessageLevel.Information);
            messenger.Message(new Message("db7 debug", MessageLevel.Debug, "db7cat", null));
            messenger.Message(new Message("db7 info", MessageLevel.Information, "db7cat", null));
            messenger.Message(new Message("db7 error", MessageLevel.Error, "db7cat", "details"));

            var messages = DB.LogMessages_GetMessages(null, Category_Name: "db7cat");
            try
            {
                // The error, logged last, comes back first.
                Assert.Equal(new[] { "db7 error", "db7 info" }, messages.Select(m => m.Message_Text));
                // The level filter is passed as an int; with Warning, only the Error message
                // passes, and the Information message does not.
                Assert.Equal("db7 error", DB.LogMessages_GetMessages(null, (int)MessageLevel.Warning, "db7cat").Single().Message_Text);
                // messages[0] is the error, so its Details come back as the UTF-8 bytes of
                // "details".
                var error = DB.LogMessages_GetMessage(messages[0].LogMessage_Id);
                Assert.Equal("details", Encoding.UTF8.GetString(error.Details_Bytes));
                Assert.False(error.ShowNotification_Indicator);
                Assert.Contains(DB.LogMessages_GetCategories(), c => c.Category_Name == "db7cat");
            }
            finally
            {
                // Deleting each message by id in finally removes the rows even when an assertion
                // fails; the check after it confirms that none remain.
                foreach (var m in messages)
                    DB.LogMessages_DeleteMessages(m.LogMessage_Id);
            }
            Assert.Empty(DB.LogMessages_GetMessages(null, Category_Name: "db7cat"));
        }

        /// <summary>
        /// A minimal IMessage. Message is implemented explicitly because C# does not allow a member
        /// with the same name as its enclosing class.
        /// </summary>
        private sealed class Message : IMessage
        {
            public Message(string message, MessageLevel level, string category, string details)
            {
                this.Text = message;
                this.Level = level;
                this.Category = category;
                this.Details = details;
            }

            private string Text { get; }
            string IMessage.Message => this.Text;
            public MessageLevel Level { get; }
            public string Category { get; }
            public string Details { get; }
            public object ContextData => null;
        }
    }
}
