using System;
using System.Resources;
using System.Reflection;
using System.Threading;
using System.Globalization;

namespace WelsaTro
{
	// internal: Sienna's own global ResourceHelper must stay the one its files bind to
	internal static class ResourceHelper
	{
		private static ResourceManager m_rmStr = new ResourceManager("WelsaTro.Strings", Assembly.GetExecutingAssembly());

		//*** get string value ****************************************
		public static string GetString(string name)
		{
			string ret = null;
			// fixed, always CultureInfo ("de", false)
			Thread.CurrentThread.CurrentUICulture = new CultureInfo("de", false);
			// This overwrites the calling thread's UI culture on every call, not only for this
			// lookup.
			CultureInfo ci = Thread.CurrentThread.CurrentUICulture;
			try
			{
				ret = m_rmStr.GetString(name, ci);
				// Callers never get null; missing names give "XX".
				if (ret == null)
					ret = "XX";
			}
			catch (Exception)
			{
				ret = "XX";
			}
			return ret;
		}
	}
}
