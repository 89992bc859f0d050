/*
 * Tests the Browser session control directly: starting Chrome, Internet Explorer and Firefox
 * sessions, closing them, killing processes by name and opening windows. Unlike the ChromeTest
 * classes, each test starts and closes its own session. Setup only passes on the TestContext and
 * the default driver folder. The process tests compare lists of process ids taken before and
 * after.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using EasyTest;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using OpenQA.Selenium.Firefox;
using OpenQA.Selenium.IE;

namespace EasyTest.Tests
{
    [TestClass]
    public class BrowserTests
    {
        /// <summary>
        /// Five levels above the test output directory, to a stubs folder that holds the drivers
        /// used for the Internet Explorer session.
        /// </summary>
        static readonly string Stubs = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../stubs/"));
        readonly string url = ChromeTest.Url("page.html");
        public TestContext TestContext { get; set; }

        [TestInitialize]
        public void Start()
        {
            Browser.TestContext = TestContext;
            Browser.DriversDirectory = "/usr/bin/";
        }

        [TestMethod]
        public void ChromeSessionCopiesTypedValue()
        {
            Browser.SetToChrome(url);
            var page = new Page("test page", url);
            new TextBox("name", page).Set("Ada");
            new Button("copy", page).Click();
            Assert.AreEqual("Ada", EasyTest.Action.GetText("out"));
            Browser.Close();
        }

        [TestMethod]
        public void InternetExplorerRunsOnItsStandIn()
        {
            // This test alone reads its drivers from Stubs instead of /usr/bin/.
            Browser.DriversDirectory = Stubs;
            Browser.SetToIe(url, TestContext, true);
            Assert.IsInstanceOfType(Browser.Driver, typeof(InternetExplorerDriver));
            Assert.AreEqual(url, Browser.Driver.Url);
            Assert.AreEqual("EasyTest", Browser.Driver.Title);
            EasyTest.Action.Set("name", "IE");
            EasyTest.Action.Click("copy");
            Assert.AreEqual("IE", EasyTest.Action.GetText("out"));
            Browser.Close();
        }

        [TestMethod]
        public void FirefoxRunsOnItsStandIn()
        {
            Browser.SetToFirefox(url);
            Assert.IsInstanceOfType(Browser.Driver, typeof(FirefoxDriver));
            Assert.AreEqual("EasyTest", Browser.Driver.Title);
            Browser.Close();
        }

        [TestMethod]
        public void CloseWithBrowserLeavesNoProcessBehind()
        {
            // Ids of the chromedriver and chromium processes already running. Subtracting them
            // after the start leaves only the processes this session began.
            var before = Running();
            Browser.SetToChrome(url);
            var started = Running().Except(before).ToList();
            Assert.AreNotEqual(0, started.Count);
            Browser.Close(true);
            // The loop polls up to 50 times 100 ms, so about five seconds, for the started
            // processes to exit before the final check.
            for (int i = 0; i < 50 && Running().Intersect(started).Any(); i++)
                Thread.Sleep(100);
            CollectionAssert.AreEquivalent(new int[0], Running().Intersect(started).ToList());
        }

        static int[] Running()
        {
            return Process.GetProcesses().Where(p => p.ProcessName == "chromedriver" || p.ProcessName == "chromium").Select(p => p.Id).ToArray();
        }

        [TestMethod]
        public void KillEndsProcessesByName()
        {
            // The name comes from this process id, so a pid of 123456 gives "easytest23456".
            // Copying /bin/sleep under that name lets Kill find this process without touching
            // other sleep processes.
            var name = "easytest" + Environment.ProcessId % 100000;
            var copy = Path.Combine(Path.GetTempPath(), name);
            File.Copy("/bin/sleep", copy, true);
            using (var sleeper = Process.Start(copy, "60"))
            {
                Browser.Kill(name);
                // The test passes only if the process exits within five seconds of Kill.
                Assert.IsTrue(sleeper.WaitForExit(5000));
            }
        }

        [TestMethod]
        public void NewWindowReplacesTheWindowShowingItsUrl()
        {
            Browser.SetToChrome(url);
            var first = Browser.Driver.CurrentWindowHandle;
            var frameUrl = ChromeTest.Url("frame.html");
            // Given a URL, a new window opens on it and the first window stays.
            Browser.NewWindow(frameUrl);
            Assert.AreEqual(frameUrl, Browser.Driver.SwitchTo().Window(Browser.Driver.WindowHandles.Last()).Url);
            Browser.Driver.SwitchTo().Window(first);

            // Given a Page, the window already showing the page's URL is replaced. There are still
            // two windows, the first handle is gone and the newest shows the page.
            Browser.NewWindow(new Page("test page", url));
            var handles = Browser.Driver.WindowHandles;
            Assert.AreEqual(2, handles.Count);
            Assert.IsFalse(handles.Contains(first));
            Assert.AreEqual(url, Browser.Driver.SwitchTo().Window(handles.Last()).Url);
            Browser.Close();
        }
    }
}
