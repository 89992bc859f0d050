/*
 * Contract for log sinks: open, write one message, close.
 */
using EasyTest;

namespace EasyTest.Logger
{
    public interface ILogger
    {
        void OpenLog();
        void CloseLog();
        void Log(string message);
    }
}
