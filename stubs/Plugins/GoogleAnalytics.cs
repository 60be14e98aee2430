// Stand-in for the Google Analytics plug-in (Google.analytics): records the page views and events in Google.Calls.
using System.Collections.Generic;

public class Google
{
	public static readonly Analytics analytics = new Analytics();
	public static readonly CallLog Calls = new CallLog("GoogleAnalytics");

	public class Analytics
	{
		public string trackingCode;

		public void logPageView(string page)
		{
			Calls.Add("logPageView " + page);
		}

		public void logEvent(string category, string action, string label)
		{
			Calls.Add("logEvent " + category + " | " + action + " | " + label);
		}
	}
}
