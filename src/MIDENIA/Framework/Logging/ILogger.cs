/*
 * Logging contract with three levels: debug, informational and error messages.
 */
namespace MIDENIA.Framework.Logging
{
    public interface ILogger
    {
        void Debug(string message);

        void Info(string message);

        void Error(string message);
    }
}
