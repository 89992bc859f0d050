/*
 * Tests the logging back ends. One test acts on page.html and reads back the file log written for
 * it. The others check that ConsoleLogger writes to standard output and that FileLogger writes
 * only between OpenLog and CloseLog.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using EasyTest;
using EasyTest.Logger;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace EasyTest.Tests
{
    [TestClass]
    public class LoggerTests : ChromeTest
    {
        [TestMethod]
        public void LogsOneHeaderAndEachStep()
        {
            new TextBox("name", page).Set("logged");
            new Button("copy", page).Click();
            string[] lines;
            var log = string.Format(@"{0}\log\filelogger.log", Directory.GetCurrentDirectory());
            // ReadWrite sharing lets the log be read while it may still be held open for writing.
            using (var reader = new StreamReader(new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                lines = reader.ReadToEnd().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
            // The last header is taken, as earlier runs of the same test may have written to the
            // same file.
            int header = Array.FindLastIndex(lines, line => line.Contains("Test Name: LogsOneHeaderAndEachStep #"));
            Assert.IsTrue(header >= 0);
            var steps = lines.Skip(header + 1).ToList();
            // After this test's header, no further header line may appear.
            Assert.IsFalse(steps.Any(line => line.Contains("#####")));
            Assert.IsTrue(steps.Any(line => line.EndsWith("LoggerTests.LogsOneHeaderAndEachStep() - findBy = By.Id: name, text = logged")));
            Assert.IsTrue(steps.Last().EndsWith("LoggerTests.LogsOneHeaderAndEachStep() - findBy = By.Id: copy"));
            // The first 19 characters are read as a timestamp in MM/dd/yyyy HH:mm:ss form, and it
            // must lie within a minute of now.
            var logged = DateTime.ParseExact(steps.Last().Substring(0, 19), "MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
            Assert.IsTrue(Math.Abs((DateTime.Now - logged).TotalMinutes) < 1);
        }

        [TestMethod]
        public void ConsoleLoggerWritesToStandardOutput()
        {
            var output = new StringWriter();
            Console.SetOut(output);
            new ConsoleLogger().Log("to the console");
            Assert.AreEqual("to the console" + Environment.NewLine, output.ToString());
        }

        [TestMethod]
        public void FileLoggerWritesOnlyWhileOpen()
        {
            // A fresh temporary folder per run means the file can hold only what this test wrote.
            var logger = new FileLogger { OutputPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()) };
            logger.Log("before");
            logger.OpenLog();
            logger.Log("while open");
            logger.CloseLog();
            logger.Log("after");
            // Only the message between OpenLog and CloseLog may reach the file.
            Assert.AreEqual("while open" + Environment.NewLine, File.ReadAllText(string.Format(@"{0}\log\filelogger.log", logger.OutputPath)));
        }
    }
}
