namespace EasyTest
{
    /// <summary>
    /// A focus for one page of the site under test, found at Url.
    /// </summary>
    public class Page : Focus
    {
        public string Url { get; set; }

        public Page(string name, string url)
        {
            Name = name;
            Url = url;
        }

        /// <summary>
        /// Leaves any frame; the page is loaded only when the browser is not already on it, so
        /// what was typed there survives.
        /// </summary>
        public override void Go(bool isCalledByChild)
        {
            Browser.Driver.SwitchTo().DefaultContent();
            if (Browser.Driver.Url != Url)
                Browser.Driver.Navigate().GoToUrl(Url);

            Browser.ActiveFocus = this;
        }
    }
}
