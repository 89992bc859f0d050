/*
 * Logger that writes each message to the console as one line; opening and closing do nothing.
 */
using System;
using HtmlAgilityPack;
using EasyTest;

namespace EasyTest.Logger
{
    public class ConsoleLogger : ILogger
    {
        public void OpenLog() { }
        public void CloseLog() { }
        public void Log(string message)
        {
            Console.WriteLine(message);
        }
    }
}
