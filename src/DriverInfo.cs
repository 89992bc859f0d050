/*
 * Captures the current page's title, URL and source along with a Focus value. Instances come only
 * from GetInfo, which reads Browser.Driver when it is called.
 */
namespace EasyTest
{
	public class DriverInfo
	{
		private DriverInfo(string title, string url, string pageSource, Focus focus)
		{
			Title = title;
			Url = url;
			PageSource = pageSource;
			Focus = focus;
		}

		public string Title { get; set; }
		public string Url { get; set; }
		public string PageSource { get; set; }
		public Focus Focus { get; set; }


		public static DriverInfo GetInfo(Focus focus)
		{
			return new DriverInfo(Browser.Driver.Title, Browser.Driver.Url, Browser.Driver.PageSource, focus);
		}
	}
}
