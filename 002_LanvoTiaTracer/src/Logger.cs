using System;

namespace LanvoTia.Tracer
{
	internal class Logger
	{
		private static String _filename = "c:\\machine.log";
		private static Object _locker = new Object();
		
		public Logger()
		{
		}

		/// <summary>
		/// Empty body: every log call is a no-op and the fields are unread.
		/// </summary>
		internal static void WriteLine (String text)
		{
		}
	}
}
