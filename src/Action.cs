/*
 * Action turns locator strings into Selenium By objects and runs every page operation through the
 * shared Browser.Driver. Each string overload calls GetFindBy and forwards to a By overload, which
 * logs the locator and acts on the first matching element. Click and DoubleClick first poll
 * WaitFor until the element is displayed and enabled. Presence and display checks drop the
 * driver's implicit wait to zero for a fast answer and then put Browser.MaxWait back. The nested
 * Verify class wraps these lookups in MSTest assertions and builds failure messages from the
 * element's Focus.
 */
using System;
using System.Threading;
using System.Linq;
using OpenQA.Selenium;
using OpenQA.Selenium.Interactions;
using OpenQA.Selenium.IE;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using EasyTest.Logger;


namespace EasyTest
{
    public class Action
    {
        /// <summary>
        /// Runs the script on the current page through the driver's JavaScript interface with no
        /// arguments, and discards any value the script returns.
        /// </summary>
        public static void ExecuteJavaScript(string javascript)
        {            
            EasyTestLogger.Log($"javascript = {javascript}");

            IJavaScriptExecutor jsExec = Browser.Driver as IJavaScriptExecutor;
            jsExec.ExecuteScript(javascript);
        }

        /// <summary>
        /// Get the findby from the string you pass in. <a>Sends a By.TagName</a> | ~Sends a By.Name | //Sends a By.XPath | .# or [ Sends a By.CssSelector | Sends By.Id
        /// </summary>
        /// <param name="findBy">String to interpret the elements located</param>
        /// <returns>By locatiors</returns>
        public static By GetFindBy(string findBy)
        {

            // The tests run in a fixed order and the first match wins, so a string holding both
            // "~" and "//" becomes a Name locator. Both "<" and ">" may appear anywhere, but Trim
            // strips them only from the ends, so "<div>" yields By.TagName("div"). A null string
            // throws at the first Contains call.
            if (findBy.Contains("<") & findBy.Contains(">")) //Finds By.TagName
            {
                return By.TagName(findBy.Trim('<').Trim('>'));
            }
            else if (findBy.Contains("~")) //Finds By.Name
            {
                // Only a leading "~" is removed, so "~email" gives By.Name("email").
                return By.Name(findBy.TrimStart('~'));
            }
            else if (findBy.Contains("//")) //Finds By.XPath
            {
                // XPath is tested before CSS, so "//input[@id='a']" stays XPath even though it
                // contains "[".
                return By.XPath(findBy);
            }
            else if ((findBy.Contains('.') || findBy.Contains('#') || findBy.Contains('[')) && !findBy.Contains("..")) //Finds By.CssSelector
            {
                // A ".", "#" or "[" marks CSS, as in ".btn" or "#main", unless the string contains
                // "..", in which case it falls to the Id branch.
                return By.CssSelector(findBy);
            }
            else
            {
                // Anything else is taken as an element id, so "submitButton" becomes
                // By.Id("submitButton").
                return By.Id(findBy);
            }
        }

        public static void Click(string findBy)
        {
            Click(GetFindBy(findBy));
        }
        /// <summary>
        /// The click waits up to 20 seconds through WaitFor. WaitFor returns even when the element
        /// never becomes ready, and the FindElement below then throws Selenium's
        /// NoSuchElementException if nothing matches.
        /// </summary>
        public static void Click(By findBy)
        {
            EasyTestLogger.Log($"findBy = {findBy}");
            WaitFor(findBy, 20);
            // For Internet Explorer the driver is asked for its active element before the click;
            // the returned element is not kept.
            if (Browser.Driver is InternetExplorerDriver)
            {
                Browser.Driver.SwitchTo().ActiveElement();
            }
            // The element is looked up again here rather than taken from WaitFor, so the click
            // acts on whatever matches at this moment.
            Browser.Driver.FindElement(findBy).Click();
        }
        public static void DoubleClick(string findBy)
        {
            DoubleClick(GetFindBy(findBy));
        }
        public static void DoubleClick(By findBy)
        {
            EasyTestLogger.Log($"findBy = {findBy}");
            WaitFor(findBy, 20);
            if (Browser.Driver is InternetExplorerDriver)
            {
                Browser.Driver.SwitchTo().ActiveElement();
            }

            // The Actions builder only records the double-click; Perform sends it to the browser.
            Actions action = new Actions(Browser.Driver);
            action.DoubleClick(Browser.Driver.FindElement(findBy));

            action.Perform();
        }

        public static int Count(string findBy)
        {            
            // FindElements returns an empty collection when nothing matches, so this gives 0
            // rather than throwing.
            return Browser.Driver.FindElements(GetFindBy(findBy)).Count;
        }

        public static void Set(string findBy, string text)
        {
            Set(GetFindBy(findBy), text);
        }
        /// <summary>
        /// No wait comes before the typing, unlike Click and Clear. The text is added to whatever
        /// the field already holds. The element is then found again and sent Tab, which moves focus
        /// off the field after every call.
        /// </summary>
        public static void Set(By findBy, string text)
        {            
            EasyTestLogger.Log($"findBy = {findBy}, text = {text}");
            Browser.Driver.FindElement(findBy).SendKeys(text);
            Browser.Driver.FindElement(findBy).SendKeys(Keys.Tab);           
        }

        public static void Clear(string findBy)
        {
            Clear(GetFindBy(findBy));
        }
        static void Clear(By findBy)
        {
            // Uses the 20-second default of WaitFor before clearing.
            WaitFor(findBy);            
            EasyTestLogger.Log($"findBy = {findBy}");
            Browser.Driver.FindElement(findBy).Clear();
        }
        public static string GetText(string findByText)
        {
            return GetText(GetFindBy(findByText));
        }
        static string GetText(By findBy)
        {
            EasyTestLogger.Log($"findBy = {findBy}");
            // Text is the element's rendered visible text, not its markup.
            return Browser.Driver.FindElement(findBy).Text;
        }
        public static string GetValue(string findBy)
        {
            return GetValue(GetFindBy(findBy));
        }
        static string GetValue(By findBy)
        {
            EasyTestLogger.Log($"findBy = {findBy}");
            // Selenium answers "value" from the element's current value, so the result reflects
            // input typed into a text box.
            return Browser.Driver.FindElement(findBy).GetAttribute("value");
        }

        public static bool IsSelected(string findBy)
        {
            return IsSelected(GetFindBy(findBy));
        }
        public static bool IsSelected(By findBy)
        {
            EasyTestLogger.Log($"findBy = {findBy}");
            // Selected applies to checkboxes, radio buttons and select options.
            return Browser.Driver.FindElement(findBy).Selected;
        }

        /// <summary>
        /// <para>Find out if an element is disabled</para>        
        /// </summary>
        public static bool IsDisabled(string findBy)
        {
            return IsDisabled(GetFindBy(findBy));
        }
        public static bool IsDisabled(By findBy)
        {            
            EasyTestLogger.Log($"findBy = {findBy}");
            // Goes through CheckForAttribute, so a missing element yields false instead of an
            // exception.
            return CheckForAttribute(findBy, "disabled", "true");
        }

        public static bool IsReadOnly(string findBy)
        {            
            EasyTestLogger.Log($"findBy = {findBy}");
            // Drivers report the property as "true", as for IsDisabled.
            return CheckForAttribute(GetFindBy(findBy), "readOnly", "true");
        }


        public static bool CheckForAttribute(string findBy, string attribute, string attributeExpectedValue)
        {
            return CheckForAttribute(GetFindBy(findBy), attribute, attributeExpectedValue);
        }
        /// <summary>
        /// The comparison is exact and case-sensitive, and a null attribute value matches no
        /// non-null expected string. Any exception from the lookup or the read, such as a missing
        /// element, is caught and reported as false. As a result, false does not tell an absent
        /// element apart from one with a different value.
        /// </summary>
        public static bool CheckForAttribute(By findBy, string attribute, string attributeExpectedValue)
        {
            EasyTestLogger.Log($"findBy = {findBy} attribute = {attribute} attributeExpectedValue {attributeExpectedValue}");
            try
            {
                string attributeValue = GetAttributeValue(findBy, attribute);
                if (attributeValue == attributeExpectedValue)
                {
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }

            return false;
        }
        public static string GetAttributeValue(string findBy, string attribute)
        {
            return GetAttributeValue(GetFindBy(findBy), attribute);
        }
        /// <summary>
        /// Unlike CheckForAttribute, a lookup failure here reaches the caller.
        /// </summary>
        public static string GetAttributeValue(By findBy, string attribute)
        {
            EasyTestLogger.Log($"findBy = {findBy} attribute = {attribute}");
            return Browser.Driver.FindElement(findBy).GetAttribute(attribute);
        }
        public static string GetStyle(By findBy)
        {
            EasyTestLogger.Log($"findBy = {findBy}");
            // Returns only the element's inline style attribute text.
            return Browser.Driver.FindElement(findBy).GetAttribute("style");
        }

        public static void VerifyContainsText(string findBy, string textToVerify)
        {
            VerifyContainsText(findBy, textToVerify, "");
        }
        /// <summary>
        /// No wait comes before the lookup. The check is an ordinal, case-sensitive substring test:
        /// "Order 42 saved" passes for "42 saved" but not for "Saved".
        /// </summary>
        public static void VerifyContainsText(string findBy, string textToVerify, string errorMessage)
        {
            string foundText = Browser.Driver.FindElement(GetFindBy(findBy)).Text;
            Assert.IsTrue(foundText.Contains(textToVerify), errorMessage);
        }

        public static void VerifyText(string findBy, string textToVerify)
        {
            VerifyText(GetFindBy(findBy), textToVerify, "");
        }
        public static void VerifyText(string findBy, string textToVerify, string errorMessage)
        {            
            VerifyText(GetFindBy(findBy), textToVerify, errorMessage);
        }
        /// <summary>
        /// ignoreCase is true, so "SAVE" and "Save" count as equal.
        /// </summary>
        public static void VerifyText(By findBy, string textToVerify, string errorMessage)
        {
            string foundText = Browser.Driver.FindElement(findBy).Text;
            Assert.AreEqual(foundText, textToVerify, true, errorMessage);
        }

        public static void VerifyValue(string findBy, string textToVerify)
        {            
            VerifyAttribute(findBy, "value", textToVerify);
        }
        public static void VerifyValue(string findBy, string textToVerify, string errorMessage)
        {
            VerifyAttribute(findBy, "value", textToVerify, errorMessage);
        }

        public static void VerifyAttribute(string findBy, string attribute, string textToCheck)
        {
            VerifyAttribute(GetFindBy(findBy), attribute, textToCheck, "");
        }
        public static void VerifyAttribute(string findBy, string attribute, string textToCheck, string errorMessage)
        {
            VerifyAttribute(GetFindBy(findBy), attribute, textToCheck, errorMessage);
        }
        /// <summary>
        /// This attribute comparison is case-sensitive, unlike VerifyText.
        /// </summary>
        public static void VerifyAttribute(By findBy, string attribute, string textToCheck, string errorMessage)
        {
            string foundText = Browser.Driver.FindElement(findBy).GetAttribute(attribute);
            Assert.AreEqual(foundText, textToCheck, errorMessage);
        }

        /// <summary>
        /// Find out if an element is located on the page.
        /// </summary>        
        public static bool Exist(string findBy)
        {
            return Exist(GetFindBy(findBy), false);            
        }
        public static bool Exist(string findBy, bool wait)
        {
            return Exist(GetFindBy(findBy), wait);
        }
        /// <summary>
        /// With wait false the implicit wait is zero, so a missing element fails at once. With wait
        /// true the lookup uses whatever implicit wait is currently set. In both cases the catch
        /// turns a lookup failure into false, and both paths restore Browser.MaxWait so that later
        /// lookups wait again.
        /// </summary>
        public static bool Exist(By findBy, bool wait)
        {
            try
            {                
                if (!wait)
                    Browser.Driver.Manage().Timeouts().ImplicitWait = TimeSpan.FromMilliseconds(0);
                
                Browser.Driver.FindElement(findBy);

                if (!wait)
                    Browser.Driver.Manage().Timeouts().ImplicitWait = TimeSpan.FromMilliseconds(0);

                Browser.Driver.Manage().Timeouts().ImplicitWait = Browser.MaxWait;
                return true;
            }
            catch (Exception)
            {                
                Browser.Driver.Manage().Timeouts().ImplicitWait = Browser.MaxWait;
                return false;
            }
        }

        /// <summary>
        /// <para>Find out if an element is displayed on the current page.</para>        
        /// </summary>        
        public static bool IsDisplayed(string findBy)
        {
            return IsDisplayed(GetFindBy(findBy));
        }
        /// <summary>
        /// Although private, this is called from Verify.IsDisplayed, because a nested class can
        /// reach its enclosing class's private members. An element that is found but hidden returns
        /// false, the same as one that is not found.
        /// </summary>
        static bool IsDisplayed(By findBy)
        {
            try
            {
                // A zero implicit wait makes a missing element fail fast, and the catch turns that
                // into false; both paths put Browser.MaxWait back.
                Browser.Driver.Manage().Timeouts().ImplicitWait = TimeSpan.FromMilliseconds(0);
                bool isDisplayed = Browser.Driver.FindElement(findBy).Displayed;
                Browser.Driver.Manage().Timeouts().ImplicitWait = Browser.MaxWait;
                return isDisplayed;
            }
            catch (Exception)
            {                
                Browser.Driver.Manage().Timeouts().ImplicitWait = Browser.MaxWait;
                return false;
            }            
        }

        // WAIT FOR //
        /// <summary>
        /// <para>Wait for an element to become displayed and enabled</para>        
        /// </summary>
        static public void WaitFor(string findBy, int seconds)
        {
            WaitFor(GetFindBy(findBy), seconds);
        }
        static public void WaitFor(string findBy)
        {
            WaitFor(findBy, 20);
        }
        static public void WaitFor(By findBy)
        {
            WaitFor(findBy, 20);
        }
        /// <summary>
        /// Polls every 100 ms for seconds*10+1 passes, so 20 seconds gives 201 checks and about 20
        /// seconds of sleep. After the last pass the method returns without error, and callers find
        /// out on their next lookup.
        /// </summary>
        static public void WaitFor(By findBy, int seconds)
        {
            for (int i = 0; i <= (seconds * 10); i++)
            {
                // The single & evaluates IsEnabled even when IsDisplayed is false. IsEnabled's
                // lookup runs under the Browser.MaxWait implicit wait that IsDisplayed restores.
                if (IsDisplayed(findBy) & IsEnabled(findBy))
                {
                    break;
                }
                Thread.Sleep(100);
            }
        }

        static public bool IsEnabled(By findBy)
        {
            try
            {          
                // Any exception, including no matching element, gives false.
                return Browser.Driver.FindElement(findBy).Enabled;
            }
            catch(Exception)
            {
                return false;
            }            
        }


        /// <summary>
        /// Every check throws MSTest's assertion exception on failure instead of returning a
        /// result. The Focus arguments only feed the failure text built by ErrorMessage.
        /// </summary>
        public static class Verify
        {
            /// <summary>
            /// Checks to ensure that an element is enabled
            /// </summary>
            /// <param name="findBy">Find the element</param>            
            public static void Enabled(string findBy)
            {
                // No wait comes before these lookups, so a missing element throws Selenium's
                // lookup exception instead of failing the assertion.
                Assert.IsTrue(Browser.Driver.FindElement(GetFindBy(findBy)).Enabled);
            }

            /// <summary>
            /// Checks to ensure that an element is disabled.            
            /// </summary>
            /// <param name="findBy">Find the element</param>
            public static void Disabled(string findBy)
            {
                Assert.IsFalse(Browser.Driver.FindElement(Action.GetFindBy(findBy)).Enabled);
            }

            /// <summary>
            /// Checks to ensure that an element is set to readonly
            /// </summary>
            /// <param name="findBy">Find the element</param>
            public static void Readonly(string findBy)
            {
                bool isReadOnly = false;
                try
                {
                    // Convert.ToBoolean returns false for a null attribute and accepts "true" or
                    // "false" in any case. Any other text throws FormatException, which the empty
                    // catch swallows just as it does a missing element, leaving false and failing
                    // the assertion.
                    isReadOnly = Convert.ToBoolean(Browser.Driver.FindElement(GetFindBy(findBy)).GetAttribute("readOnly"));
                }
                catch
                {
                }
                Assert.IsTrue(isReadOnly);
            }

            /// <summary>
            /// Checks to ensure that the text of an element matches what you exptect.            
            /// </summary>
            /// <param name="findBy">Find the element</param>
            /// <param name="textToVerify">The text value you expect</param>
            public static void Text(string findBy, string textToVerify, Focus focus)
            {                
                Text(findBy, textToVerify, focus, "");
            }
            public static void Text(string findBy, string textToVerify, Focus focus, string errorMessage)
            {
                Text(Action.GetFindBy(findBy), textToVerify, focus, errorMessage);
            }
            public static void Text(By findBy, string textToVerify, Focus focus, string errorMessage)
            {
                EasyTestLogger.Log($"findBy = {findBy} textToVeriy = {textToVerify} focus = {focus} errorMessage = {errorMessage}");
                string foundText = Browser.Driver.FindElement(findBy).Text;
                // Case-insensitive, as in Action.VerifyText; ErrorMessage appends the location
                // text to the caller's message.
                Assert.AreEqual(foundText, textToVerify, true, ErrorMessage(findBy, focus, errorMessage));
            }

            /// <summary>
            /// Checks to ensure that a textbox has the value you expect
            /// </summary>            
            /// <param name="findBy">Find the element</param>
            /// <param name="expectedValue">The value as a string</param>
            public static void Value(string findBy, string expectedValue, Focus focus)
            {
                Value(findBy, expectedValue, focus, "");
            }
            public static void Value(string findBy, string expectedValue, Focus focus, string errorMessage)
            {
                Value(Action.GetFindBy(findBy), expectedValue, focus, errorMessage);
            }
            public static void Value(By findBy, string expectedValue, Focus focus, string errorMessage)
            {
                EasyTestLogger.Log($"findBy = {findBy} expectedValue = {expectedValue} focus = {focus} errorMessage = {errorMessage}");
                Attribute(findBy, focus, "value", expectedValue, errorMessage);                
            }

            /// <summary>
            /// Checks to ensure that an attribute has the value you expect
            /// </summary>            
            /// <param name="findBy">Find the element</param>
            /// <param name="attribute">The name of the attribute as a string</param>
            /// <param name="expectedAttributeValue">The value of the attrbiute word for word</param>
            public static void Attribute(string findBy, Focus focus, string attribute, string expectedAttributeValue)
            {
                Attribute(findBy, focus, attribute, expectedAttributeValue, "");
            }
            public static void Attribute(string findBy, Focus focus, string attribute, string expectedAttributeValue, string errorMessage)
            {
                Attribute(Action.GetFindBy(findBy), focus, attribute, expectedAttributeValue, errorMessage);
            }
            public static void Attribute(By findBy, Focus focus, string attribute, string expectedAttributeValue, string errorMessage)
            {
                EasyTestLogger.Log($"findBy = {findBy} focus = {focus} attribute = {attribute} expectedAttributeValue = {expectedAttributeValue} errorMessage = {errorMessage}");
                string actualAttributeValue = Browser.Driver.FindElement(findBy).GetAttribute(attribute);
                // Exact, case-sensitive match.
                Assert.AreEqual(expectedAttributeValue, actualAttributeValue, ErrorMessage(findBy, focus, errorMessage));
            }

            /// <summary>
            /// Checks that an element is displayed on the current page
            /// </summary>
            /// <param name="findBy">Find the element</param>
            public static void IsDisplayed(string findBy)
            {
                // A null focus passes neither type test in ErrorMessage, so the message is just
                // the caller's text plus a newline.
                IsDisplayed(findBy, null, "");
            }            
            public static void IsDisplayed(string findBy, Focus focus, string errorMessage)
            {
                IsDisplayed(Action.GetFindBy(findBy), focus, errorMessage);
            }
            public static void IsDisplayed(By findBy, Focus focus, string errorMessage)
            {
                Assert.IsTrue(Action.IsDisplayed(findBy), ErrorMessage(findBy, focus, errorMessage));
            }

            /// <summary>
            /// Checks to see if an element is located on the page or not.
            /// </summary>
            /// <param name="findBy">Find the element</param>
            public static void Exists(string findBy)
            {
                Exists(findBy, null, "");
            }
            public static void Exists(string findBy, Focus focus, string errorMessage)
            {
                Exists(Action.GetFindBy(findBy), focus, errorMessage);
            }
            public static void Exists(By findBy, Focus focus, string errorMessage)
            {                
                // Exists passes wait true, so an element that appears within the current implicit
                // wait still passes.
                Assert.IsTrue(Action.Exist(findBy, true), ErrorMessage(findBy, focus, errorMessage));
            }

            /// <summary>
            /// Checks to ensure that an element is NOT located on the page.
            /// </summary>
            /// <param name="findBy">Find the element</param>
            public static void NotExists(string findBy, Focus focus)
            {
                NotExists(findBy, focus, "");
            }
            public static void NotExists(string findBy, Focus focus, string errorMessage)
            {
                // NotExists uses the no-wait Exist, so the answer reflects the page at this
                // instant; an element that appears moments later is not seen.
                Assert.IsFalse(Action.Exist(findBy), ErrorMessage(Action.GetFindBy(findBy), focus, errorMessage));
            }


            static string ErrorMessage(By findBy, Focus focus, string errorMessage)
            {

                // For a Frame or a Page, the location text follows the caller's message and this
                // newline.
                errorMessage += Environment.NewLine;

                // Frame is tested before Page, and each match appends one phrase. For example, a
                // Page named "Home" adds "on ParentFocus: Home with Find By:" followed by the
                // locator's ToString text.
                if(focus is Frame frame)
                {
                    errorMessage += "on ParentFocus: " + frame.ParentFocus.Name + " on Frame: " + frame.Name + " with Find By:" + findBy.ToString();
                }

                if(focus is Page page)
                {
                    errorMessage += "on ParentFocus: " + page.Name +  " with Find By:" + findBy.ToString();
                }
                return errorMessage;
            }
        }        
    }
}
