/*
 * Exercises the static Action helpers against page.html, using the Chrome session that ChromeTest
 * opens before each test. The tests cover how findBy strings become Selenium locators, and acting
 * on and reading elements. They also cover timing: how lookups behave when an element is missing,
 * when it appears late, or when waiting runs out. The Verify checks must fail with
 * AssertFailedException on a wrong value, and a failed check on a page must keep the caller's
 * message.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using EasyTest;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using OpenQA.Selenium;
using Action = EasyTest.Action;

namespace EasyTest.Tests
{
    [TestClass]
    public class ActionTests : ChromeTest
    {
        [TestMethod]
        public void GetFindByTakesTheFirstRuleThatMatches()
        {
            // Each key is a findBy string and each value is the By it should become. The cases
            // show how the shape decides the kind of locator. Angle brackets give a tag name, even
            // "<a.b>" with its dot. A tilde gives a name, // gives XPath, and a leading dot, # or
            // [ gives CSS. Anything else, such as "a..b", becomes an id.
            var rules = new Dictionary<string, By>
            {
                ["<input>"] = By.TagName("input"),
                ["<a.b>"] = By.TagName("a.b"),
                ["~who"] = By.Name("who"),
                ["//li[@class='item']"] = By.XPath("//li[@class='item']"),
                [".item"] = By.CssSelector(".item"),
                ["#out"] = By.CssSelector("#out"),
                ["[title]"] = By.CssSelector("[title]"),
                ["a..b"] = By.Id("a..b"),
                ["name"] = By.Id("name"),
            };
            // The string forms are compared, and the key is passed as the message, so a failure
            // names the findBy string that went wrong.
            foreach (var rule in rules)
                Assert.AreEqual(rule.Value.ToString(), Action.GetFindBy(rule.Key).ToString(), rule.Key);
        }

        [TestMethod]
        public void ActsOnThePage()
        {
            // The script fills the name field; clicking copy is then expected to put that value
            // into out.
            Action.ExecuteJavaScript("document.getElementById('name').value = 'script'");
            Action.Click("copy");
            Assert.AreEqual("script", Action.GetText("out"));
            Action.DoubleClick("dbl");
            Assert.AreEqual("double", Action.GetText("dbl"));
            // The expected "changed ab" comes from page.html's own handling of the typed field
            // after Set, not from Set alone.
            Action.Set("typed", "b");
            Assert.AreEqual("changed ab", Action.GetText("out"));
            Action.Clear("typed");
            Assert.AreEqual("", Action.GetValue("typed"));
        }

        [TestMethod]
        public void ReadsThePage()
        {
            Assert.AreEqual("fixed", Action.GetValue("ro"));
            // A selector that matches nothing counts zero instead of throwing.
            Assert.AreEqual(0, Action.Count(".none"));
            Assert.AreEqual(3, Action.Count(".item"));
            Assert.IsTrue(Action.IsSelected("on"));
            Assert.IsFalse(Action.IsSelected("unchecked"));
            Assert.IsTrue(Action.IsDisabled("off"));
            Assert.IsFalse(Action.IsDisabled("copy"));
            Assert.IsTrue(Action.IsEnabled(By.Id("copy")));
            Assert.IsFalse(Action.IsEnabled(By.Id("off")));
            Assert.IsTrue(Action.CheckForAttribute("styled", "title", "Tip"));
            // Attribute values are compared with case, so "tip" does not match "Tip". A missing
            // element gives false rather than an exception.
            Assert.IsFalse(Action.CheckForAttribute("styled", "title", "tip"));
            Assert.IsFalse(Action.CheckForAttribute("missing", "title", "Tip"));
            Assert.AreEqual("Tip", Action.GetAttributeValue("styled", "title"));
            Assert.AreEqual("color: red;", Action.GetStyle(By.Id("styled")));
            Assert.IsTrue(Action.Exist("styled"));
            Assert.IsTrue(Action.IsDisplayed("styled"));
            Assert.IsFalse(Action.IsDisplayed("hidden"));
        }

        [TestMethod]
        public void IsReadOnlyForAReadonlyField()
        {
            Assert.IsTrue(Action.IsReadOnly("ro"));
            Assert.IsFalse(Action.IsReadOnly("name"));
        }

        [TestMethod]
        public void LookupsWaitAgainAfterAMissingElement()
        {
            // Both lookups run against an element that does not exist and must return false within
            // Browser.MaxWait, which ChromeTest sets to three seconds.
            var missing = new Func<bool>[] { () => Action.Exist("missing"), () => Action.IsDisplayed("missing") };
            for (int i = 0; i < missing.Length; i++)
            {
                var watch = Stopwatch.StartNew();
                Assert.IsFalse(missing[i]());
                Assert.IsTrue(watch.Elapsed < Browser.MaxWait);
                // After one second a paragraph with id added0 or added1 is added. GetText must
                // still wait for it, so a failed lookup must not shorten later waits. The index
                // keeps each pass's element distinct.
                Action.ExecuteJavaScript("setTimeout(function () { document.body.insertAdjacentHTML('beforeend', '<p id=\"added" + i + "\">added</p>'); }, 1000)");
                Assert.AreEqual("added", Action.GetText("added" + i));
            }
        }

        [TestMethod]
        public void WaitForReturnsWhenTheElementShowsOrTimeRunsOut()
        {
            Action.Click("later");
            // WaitFor returns once "late" shows. On the hidden element it waits the full second
            // and returns without throwing.
            Action.WaitFor("late", 5);
            Assert.IsTrue(Action.IsDisplayed("late"));
            var watch = Stopwatch.StartNew();
            Action.WaitFor("hidden", 1);
            Assert.IsTrue(watch.Elapsed >= TimeSpan.FromSeconds(1));
        }

        [TestMethod]
        public void ChecksPassOnRightValuesAndFailOnWrongOnes()
        {
            Action.VerifyContainsText("styled", "World");
            // Both this and "HELLO WORLD" below pass, so whole-text checks ignore letter case.
            // "Hello" fails, because part of the text is not enough.
            Action.VerifyText("styled", "hello world");
            Action.VerifyValue("ro", "fixed");
            Action.VerifyAttribute("styled", "title", "Tip");
            Action.Verify.Enabled("copy");
            Action.Verify.Disabled("off");
            Action.Verify.Readonly("ro");
            Action.Verify.Text("styled", "HELLO WORLD", page);
            Action.Verify.Value("ro", "fixed", page);
            Action.Verify.Attribute("styled", page, "title", "Tip");
            Action.Verify.IsDisplayed("styled");
            Action.Verify.Exists("styled");
            Action.Verify.NotExists("missing", page);
            // Each check mirrors a passing one above with one wrong value and must throw exactly
            // AssertFailedException, not some other exception.
            var wrong = new System.Action[]
            {
                () => Action.VerifyContainsText("styled", "Moon"),
                () => Action.VerifyText("styled", "Hello"),
                () => Action.VerifyValue("ro", "other"),
                () => Action.VerifyAttribute("styled", "title", "tip"),
                () => Action.Verify.Enabled("off"),
                () => Action.Verify.Disabled("copy"),
                () => Action.Verify.Readonly("name"),
                () => Action.Verify.Text("styled", "Hello", page),
                () => Action.Verify.Value("ro", "other", page),
                () => Action.Verify.Attribute("styled", page, "title", "tip"),
                () => Action.Verify.IsDisplayed("hidden"),
                () => Action.Verify.Exists("missing"),
                () => Action.Verify.NotExists("styled", page),
            };
            foreach (var check in wrong)
                Assert.ThrowsExactly<AssertFailedException>(check);
        }

        [TestMethod]
        public void FailedCheckOnAPageKeepsTheCallersMessage()
        {
            // The name field holds no "x", so VerifyValue fails. Its second argument must appear
            // in the message, along with the focus chain naming the page.
            var failure = Assert.ThrowsExactly<AssertFailedException>(() => new TextBox("name", page).VerifyValue("x", "the name field"));
            StringAssert.Contains(failure.Message, "the name field");
            StringAssert.Contains(failure.Message, "on ParentFocus: test page");
        }
    }
}
