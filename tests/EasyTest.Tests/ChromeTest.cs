/*
 * Shared base for the tests that run against page.html. Before each test it sets up Browser, caps
 * its wait at three seconds, starts Chrome on the page and builds the matching Page focus. The
 * session is closed after every test.
 */
using System;
using System.IO;
using EasyTest;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace EasyTest.Tests
{
    /// <summary>
    /// Base of the tests that run on page.html: each starts Chrome on it and ends the session.
    /// </summary>
    public abstract class ChromeTest
    {
        public TestContext TestContext { get; set; }
        protected Page page;

        /// <summary>
        /// Builds a file URI under the output directory, for example a URI ending in /page.html.
        /// </summary>
        public static string Url(string file)
        {
            return new Uri(Path.Combine(AppContext.BaseDirectory, file)).AbsoluteUri;
        }

        protected IElement On(string findBy, Focus focus)
        {
            return new IElement { FindBy = findBy, Focus = focus };
        }

        [TestInitialize]
        public void Start()
        {
            Browser.TestContext = TestContext;
            Browser.DriversDirectory = "/usr/bin/";
            // A short MaxWait keeps tests that look for missing elements from stalling long.
            Browser.MaxWait = TimeSpan.FromSeconds(3);
            Browser.SetToChrome(Url("page.html"));
            // The Page uses the same URL Chrome was started on, so Page.Go finds the browser
            // already there and does not reload.
            page = new Page("test page", Url("page.html"));
        }

        [TestCleanup]
        public void End()
        {
            Browser.Close();
        }
    }
}
