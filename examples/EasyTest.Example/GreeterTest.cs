/*
 * Runs a greeting example on example.html, which is loaded from the test output directory. Before
 * each test, a Chrome session is set up on the page. The test then types a name into a text box
 * inside a frame, clicks a button in that frame and checks the greeting text. The session is
 * closed after every test.
 */
using System;
using System.IO;
using EasyTest;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace EasyTest.Example
{
    [TestClass]
    public class GreeterTest
    {
        public TestContext TestContext { get; set; }

        /// <summary>
        /// This is a file URI built from the output directory, so the page is read from disk.
        /// </summary>
        static readonly string Url = new Uri(Path.Combine(AppContext.BaseDirectory, "example.html")).AbsoluteUri;

        [TestInitialize]
        public void Start()
        {
            Browser.TestContext = TestContext;
            Browser.DriversDirectory = "/usr/bin/";
            Browser.SetToChrome(Url);
        }

        [TestMethod]
        public void GreetsByName()
        {
            // Where things are...
            var page = new Page("example page", Url);
            // The frame is named "greeter", and the second "greeter" is what locates it within the
            // page.
            var greeter = new Frame("greeter", "greeter", page);

            // ...and what is done with what is there.
            new TextBox("name", greeter).Set("Ada");
            new Button("greet", greeter).Click();
            // A bare IElement is enough for a one-off lookup: FindBy says what to find and Focus
            // says where.
            new IElement { FindBy = "greeting", Focus = greeter }.VerifyText("Hello, Ada!");
        }

        [TestCleanup]
        public void End()
        {
            Browser.Close();
        }
    }
}
