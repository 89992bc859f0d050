/*
 * Stamps each message with the time, class and method, and writes it through one shared
 * LoggingEngine over a FileLogger, first logging a header whenever the test name changes.
 */
using System;
using System.Diagnostics;
using EasyTest;

namespace EasyTest.Logger
{
    public class EasyTestLogger
    {
        private static LoggingEngine _loggingEngine = new LoggingEngine(new FileLogger());
        /// <summary>
        /// Last test name given a header; a different name from Browser.TestContext triggers a new
        /// header.
        /// </summary>
        public static string TestName = "";

        public static void Log(string msg)
        {
            // The frame four levels up is logged as the caller, so the number of wrapper calls
            // above this method must stay fixed.
            var method = (new StackFrame(4)).GetMethod();

            Log(method.DeclaringType.Name, method.Name, msg);
        }

        public static void LogTestName()
        {
            if (Browser.TestContext != null)
            {
                if (Browser.TestContext.TestName != TestName)
                {
                    TestName = Browser.TestContext.TestName;
                    var log = string.Format(Environment.NewLine + "############# Test Class: {0}  Test Name: {1} #######################", Browser.TestContext.FullyQualifiedTestClassName, Browser.TestContext.TestName);
                    _loggingEngine.Log(log);
                }
            }
        }

        public static void Log(string className, string methodName, string msg)
        {
            LogTestName();
            _loggingEngine.Log(string.Format("{0:MM/dd/yyyy HH:mm:ss} {1}.{2}() - {3}", DateTime.Now, className, methodName, msg));
        }
    }
}
