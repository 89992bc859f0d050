/*
 * Tests the page-object types on page.html: buttons, text boxes, autocomplete, scripts, frames,
 * modals and bare IElements, each reached through its Focus. Frame lookups are mixed in any order,
 * so each element must reach its own focus from wherever the browser last was. Failures must name
 * the focus chain. The page must come back without reloading when the browser is already on its
 * URL.
 */
using System;
using System.Linq;
using EasyTest;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Action = EasyTest.Action;

namespace EasyTest.Tests
{
    [TestClass]
    public class PageObjectTests : ChromeTest
    {
        [TestMethod]
        public void ButtonClicksItsParentFirst()
        {
            // The item button has the menu button as its parent, so clicking item goes through
            // menu first, and out then shows "item".
            var item = new Button("item", new Button("menu", page), page);
            item.Click();
            Assert.AreEqual("item", Action.GetText("out"));
            Assert.IsFalse(item.IsDisabled());
            Assert.IsTrue(new Button("off", page).IsDisabled());
        }

        [TestMethod]
        public void TextBoxReplacesAndReadsItsValue()
        {
            var typed = new TextBox("typed", page);
            typed.Set("new");
            Assert.AreEqual("new", typed.Value());
            typed.VerifyValue("new");
            typed.VerifyDisplayed();
            Assert.IsTrue(typed.Displayed());
            Assert.IsTrue(typed.Exist());
            typed.Clear();
            Assert.AreEqual("", typed.Value());
            // A hidden element reports not displayed, and a missing one reports not existing,
            // rather than throwing.
            Assert.IsFalse(new TextBox("hidden", page).Displayed());
            Assert.IsFalse(new TextBox("missing", page).Exist());
        }

        [TestMethod]
        public void AutoCompleteTakesTheSuggestionForWhatItTyped()
        {
            // Typing a prefix is expected to take the matching suggestion, so "Pa" gives Paris. A
            // second Set replaces the first choice.
            var city = new AutoComplete("city", "suggestions", page);
            city.Set("Pa");
            Assert.AreEqual("Paris", city.Value());
            city.Set("Lo");
            Assert.AreEqual("London", city.Value());
        }

        [TestMethod]
        public void JavaScriptRunsOnItsFocus()
        {
            var one = new Frame("frame one", "one", page);
            // The script is run inside frame one, which is why "where" is read back through that
            // frame.
            new JavaScript("document.getElementById('where').textContent = 'ran'", one).Click();
            Assert.AreEqual("ran", On("where", one).GetText());
        }

        [TestMethod]
        public void ElementActsAndChecksThroughItsFocus()
        {
            var dbl = On("dbl", page);
            dbl.DoubleClick();
            Assert.AreEqual("double", dbl.GetText());
            dbl.VerifyExist();
            On("missing", page).VerifyNotExist();
            On("copy", page).VerifyEnabled();
            On("off", page).VerifyDisabled();
            On("ro", page).VerifyReadOnly();
            Action.Click("later");
            On("late", page).WaitFor(5);
            Assert.IsTrue(Action.IsDisplayed("late"));
        }

        [TestMethod]
        public void FrameElementsAreFoundFromAnywhere()
        {
            // Reading in the order page, one, two, one, page makes each lookup leave another frame
            // or the page first.
            var one = On("where", new Frame("frame one", "one", page));
            var two = On("where", new Frame("frame two", "two", page));
            var copy = On("copy", page);
            Assert.AreEqual("Copy", copy.GetText());
            Assert.AreEqual("one", one.GetText());
            Assert.AreEqual("two", two.GetText());
            Assert.AreEqual("one", one.GetText());
            Assert.AreEqual("Copy", copy.GetText());
            var failure = Assert.ThrowsExactly<AssertFailedException>(() => two.VerifyText("one"));
            // The message lists the focus chain from the page to the frame.
            StringAssert.Contains(failure.Message, "on ParentFocus: test page on Frame: frame two");
            // No frame "three" exists, so Go throws a plain Exception, and the active focus stays
            // on the page.
            var missing = Assert.ThrowsExactly<Exception>(() => new Frame("no frame", "three", page).Go());
            StringAssert.Contains(missing.Message, "could not be found");
            Assert.AreSame(page, Browser.ActiveFocus);
        }

        [TestMethod]
        public void PageComesBackWithoutReloading()
        {
            var name = new TextBox("name", page);
            name.Set("kept");
            new TextBox("typed", page).Set("x");
            // Page.Go reloads only when the URL differs, so "kept" survives moving on to the typed
            // field.
            Assert.AreEqual("kept", name.Value());
            Browser.Driver.Navigate().GoToUrl(Url("frame.html"));
            // Here the URL differs, so the page reloads and the field comes back empty.
            Assert.AreEqual("", name.Value());
            Assert.AreEqual(Url("page.html"), Browser.Driver.Url);
        }

        [TestMethod]
        public void ModalWaitsForItsElementToShow()
        {
            Action.Click("later");
            // Modal waits up to the given seconds for its element. On the hidden one it throws
            // once one second runs out.
            new Modal("late box", page, "late", 5).Go();
            Assert.IsTrue(Action.IsDisplayed("late"));
            var failure = Assert.ThrowsExactly<Exception>(() => new Modal("never", page, "hidden", 1).Go());
            StringAssert.Contains(failure.Message, "could not be found");
        }

        [TestMethod]
        public void DriverInfoKeepsSnapshots()
        {
            // Clearing the list first makes the count start at zero. One snapshot comes from
            // LogDriverInfo, and going to a frame is expected to add a second.
            Browser.DriverInfoList.Clear();
            Browser.LogDriverInfo();
            var info = Browser.DriverInfoList.Single();
            Assert.AreEqual("EasyTest", info.Title);
            Assert.AreEqual(Url("page.html"), info.Url);
            StringAssert.Contains(info.PageSource, "id=\"copy\"");
            new Frame("frame one", "one", page).Go();
            Assert.AreEqual(2, Browser.DriverInfoList.Count);
        }
    }
}
