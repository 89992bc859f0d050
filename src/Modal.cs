/*
 * Reaches a modal by going to its parent focus, then polling until its element is displayed. Go
 * turns off the implicit wait while polling, restores Browser.MaxWait whether or not the element
 * appears, and throws with the element and parent name if it never does.
 */
using System;
using System.Threading;

namespace EasyTest
{
    public class Modal : Focus
    {
        public string FindByElement { get; set; }
        public int SecondsToWait { get; set; }

        public Modal(string name, Focus focus, string findByElement)
        {
            Name = name;
            ParentFocus = focus;
            FindByElement = findByElement;
        }

        public Modal(string name, Focus focus, string findByElement, int secondsToWait)
            : this(name, focus, findByElement)
        {
            SecondsToWait = secondsToWait;
        }

        public override void Go()
        {
            Go(false);
        }

        public override void Go(bool isCalledByChild)
        {
            // if our ParentFocus is not null, navigate to it
            if (ParentFocus != null)
                ParentFocus.Go();

            // disable implicitlywait so we don't lose SecondsToWait
            Browser.Driver.Manage().Timeouts().ImplicitWait = TimeSpan.FromSeconds(0);

            // wait for the element to be displayed
            for (int i = 0; i <= SecondsToWait * 10; i++)
            {
                // Exceptions from the display check are swallowed, so a missing element counts as
                // not yet shown.
                try
                {
                    if (Action.IsDisplayed(FindByElement))
                    {
                        // reset the driver to old ImplicitlyWait setting
                        Browser.Driver.Manage().Timeouts().ImplicitWait = Browser.MaxWait;
                        return;
                    }
                }
                catch (Exception)
                {
                }
                // With SecondsToWait 3 there are 31 checks, each failed one followed by a 100 ms
                // sleep, about 3.1 seconds in all; with zero there is still one check.
                Thread.Sleep(100);
            }

            Browser.Driver.Manage().Timeouts().ImplicitWait = Browser.MaxWait;
            throw new Exception("Modal with Element: " + FindByElement + " on ParentFocus: " + (ParentFocus != null ? ParentFocus.Name : "") + " could not be found");
        }
    }
}
