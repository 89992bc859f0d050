using EasyTest;

namespace EasyTest.Logger
{
    /// <summary>
    /// Opens the logger it is given and hands each message on to it.
    /// </summary>
    public class LoggingEngine
    {
        private ILogger _logger;

        public LoggingEngine(ILogger logger)
        {
            _logger = logger;
            _logger.OpenLog();
        }

        public void Log(string message)
        {
            _logger.Log(message);
        }
    }
}
