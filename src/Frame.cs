using System;
using OpenQA.Selenium;
using System.Threading;

namespace EasyTest
{
    /// <summary>
    /// A focus reached by switching the driver into a frame found under the parent focus.
    /// </summary>
    public class Frame : Focus
    {
        public string FrameFindBy { get; set; }
        public int SecondsToWait { get; set; }
        public string FrameFindByElement { get; set; }

        /// <summary>
        /// SecondsToWait stays 0 here, so Go makes a single attempt to find the frame.
        /// </summary>
        public Frame(string name, string frameFindBy, Focus page)
        {
            Name = name;
            ParentFocus = page;
            FrameFindBy = frameFindBy; 

        }

        public Frame(string name, string frameFindBy, Focus page, int secondsToWait)
            : this(name, frameFindBy, page)
        {
            SecondsToWait = secondsToWait;
        }

        public override void Go() {
            Go(false);
        }

        /// <summary>
        /// Returns early when this frame is already active, so repeated calls do not switch again.
        /// </summary>
        public override void Go(bool isCalledByChild)
        {
            // if we are on the right page, then we don't have to do anything here.
            if (Browser.ActiveFocus == this)
            {
                return;
            }

            if (ParentFocus != null)
                ParentFocus.Go(true);

            // With no parent, the frame is looked up from the top-level document.
            if (ParentFocus == null)
                    Browser.Driver.SwitchTo().DefaultContent();

            // disable implicitlywait so we don't lose SecondsToWait
            Browser.Driver.Manage().Timeouts().ImplicitWait = TimeSpan.FromSeconds(0);

            // load page and wait for element
            bool found = false;
            for (int i = 0; i <= SecondsToWait * 10; i++)
            {
                try
                {
                    // keep an eye on value before change
                    var oldUrl = Browser.Driver.Url;

                    Browser.LogDriverInfo();
                    // change page
                    Browser.Driver.SwitchTo().Frame(Browser.Driver.FindElement(Action.GetFindBy(FrameFindBy)));
                    found = true;

                    // keep an eye on value after change
                    var newUrl = Browser.Driver.Url;

                    //fast check for URL change on new page. if the URL is different, we assume the page is loaded
                    if (oldUrl != newUrl)
                    {
                        break;
                    }
                }
                catch (Exception)
                {
                    Thread.Sleep(100);
                }
            }

            // reset the driver to old ImplicitlyWait setting
            Browser.Driver.Manage().Timeouts().ImplicitWait = Browser.MaxWait;

            if (!found)
                throw new Exception("Frame: " + Name + " with Find By: " + FrameFindBy + " on ParentFocus: " + (ParentFocus != null ? ParentFocus.Name : "") + " could not be found");

            Browser.ActiveFocus = this;

        }

        /// <summary>
        /// Concatenates the outer HTML of all iframe elements and then all frame elements; returns
        /// an empty string when there are none.
        /// </summary>
        private string GetFrames(string pageSource)
        {
            var returnValue = "";

            var doc = new HtmlAgilityPack.HtmlDocument();
            doc.OptionFixNestedTags = true;
            doc.OptionOutputAsXml = true;
            doc.LoadHtml(pageSource);
            var iframes = doc.DocumentNode.SelectNodes("//iframe");
            var frames = doc.DocumentNode.SelectNodes("//frame");

            if (iframes != null)
                foreach (var frame in iframes)
                    returnValue += frame.OuterHtml;

            if (frames != null)
                foreach (var frame in frames)
                    returnValue += frame.OuterHtml;
            return returnValue;
        }
    }
}
