/*
 * Holds one shared WebDriver session as static state. A SetTo method creates an Internet Explorer,
 * Firefox or Chrome driver, opens the starting URL and applies the MaxWait timeouts. Close quits
 * the driver and then ends leftover driver-server processes. The other members read Driver, so a
 * SetTo method must run first.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.Collections.Generic;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using OpenQA.Selenium;
using OpenQA.Selenium.IE;
using OpenQA.Selenium.Firefox;
using OpenQA.Selenium.Chrome;

namespace EasyTest
{
	public class Browser
	{
		static Browser()
		{
			DriversDirectory = @"C:\WebDrivers\";
		}

		public static TestContext TestContext { get; set; }
		public string Name { get; set; }
		public static IWebDriver Driver { get; set; }
		public static Focus ActiveFocus { get; set; }
		public static string DriversDirectory { get; set; }


		public static TimeSpan MaxWait = new TimeSpan(0,0,0,30);
		public static bool DebugMode = true;
		public static List<DriverInfo> DriverInfoList = new List<DriverInfo>();


		public static void SetToIe(string startingUrl)
		{
			Driver = new InternetExplorerDriver(DriversDirectory);
			SetDefault(startingUrl);
		}


		public static void SetToIe(string startingUrl, TestContext testContext, bool killOpenBrowser)
		{
			TestContext = testContext;
			// Any open Internet Explorer processes are ended before the new driver starts.
			if(killOpenBrowser) Kill("iexplore");
			SetToIe(startingUrl);
		}


		public static void SetToFirefox(string startingUrl)
		{
			Driver = new FirefoxDriver();
			SetDefault(startingUrl);
			SetTimeOut();
		}


		public static void SetToChrome(string startingUrl)
		{
			Driver = new ChromeDriver(DriversDirectory);
			SetDefault(startingUrl);
			SetTimeOut();
		}


		public static void SetDefault(string startingUrl)
		{
			Driver.Navigate().GoToUrl(startingUrl);
			SetTimeOut();
		}


		public static void Close()
		{
			Close(false);
		}


		public static void Close(bool killBrowser)
		{
			Driver.Quit();
			KillProcesses(killBrowser);
		}


		public static void KillProcesses()
		{
			KillProcesses(false);
		}

		public static void KillProcesses(bool killBrowser)
		{
			Kill(new[] {"IEDriverServer", "chromedriver"});
			if (killBrowser)
			{
				// Checks the exact type of Driver, which is still assigned after Quit, to decide
				// which browser processes to end.
				if (Driver.GetType() == typeof(InternetExplorerDriver))
					Kill("iexplore");

				if (Driver.GetType() == typeof(FirefoxDriver))
					Kill("firefox");

				if (Driver.GetType() == typeof(ChromeDriver))
					Kill("chrome");
			}
		}


		public static void Kill(string process)
		{
			Kill(new[] {process});
		}


		/// <summary>
		/// Matches ProcessName exactly, which is the name without ".exe", and kills every process
		/// with that name, not only those this session started.
		/// </summary>
		static void Kill(string[] processes)
		{
			Process[] processlist = Process.GetProcesses();
			foreach (Process theprocess in processlist)
			{
				if (processes.Contains(theprocess.ProcessName))
					theprocess.Kill();
			}
		}


		public static void NewWindow(Page page)
		{
			page.Go();
			NewWindow(Driver.Url);
		}


		public static void NewWindow(string url)
		{
			try
			{
				foreach (string handle in Browser.Driver.WindowHandles)
				{
					Browser.Driver.SwitchTo().Window(handle);
					if (Driver.Url == url)
					{
						Driver.Close();
						break;
					}
				}

				// Closing a window leaves the driver pointed at it, so focus moves to the first
				// remaining handle before the script runs.
				Driver.SwitchTo().Window(Driver.WindowHandles[0]);
				var javaScriptExecutor = Driver as IJavaScriptExecutor;
				javaScriptExecutor.ExecuteScript("window.open(arguments[0])", url);
			}
			catch (Exception)
			{
				// Any failure, including a null result when Driver is not an IJavaScriptExecutor,
				// is rethrown as a plain Exception carrying the URL.
				throw new Exception("Unable to create new window:" + url);
			}
		}


		public static void SetTimeOut()
		{
			// With the default MaxWait, element lookups, page loads and asynchronous scripts each
			// wait up to 30 seconds.
			Driver.Manage().Timeouts().ImplicitWait = MaxWait;
			Driver.Manage().Timeouts().PageLoad = MaxWait;
			Driver.Manage().Timeouts().AsynchronousJavaScript = MaxWait;
		}


		public static void LogDriverInfo()
		{
			if (DebugMode)
				DriverInfoList.Add(DriverInfo.GetInfo(null));
		}
	}
}
