// Stands in for the maker's support library: messengers that receive logged messages, and the ILogger level shortcuts.
namespace Privobex.Diagnostics
{
    public interface IMessage
    {
        string Message { get; }
        MessageLevel Level { get; }
        string Category { get; }
        string Details { get; }
        object ContextData { get; }
    }

    public interface IMessenger
    {
        void Initialize();
        void Message(IMessage message);
        void Terminate();
    }

    public static partial class LoggerExtensions
    {
        public static void LogDebug(this ILogger logger, string message) => logger.Log(MessageLevel.Debug, message);
        public static void LogWarning(this ILogger logger, string message) => logger.Log(MessageLevel.Warning, message);
        public static void LogError(this ILogger logger, string message) => logger.Log(MessageLevel.Error, message);
    }
}
