/*
 * Loads a tracer assembly by strong name, creates its listener for localhost port 12345 and adds
 * it to Trace.Listeners. A static flag makes later calls return at once, and any failure is
 * swallowed.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace BririTor.Monitor
{
	/// <summary>
	/// Automatically registers the TCP trace listener.
	/// </summary>
	public static class TraceListenerRegistration
	{
		private static bool isInitialized;

		/// <summary>
		/// Registers the TCP trace listener.
		/// </summary>
		public static void RegisterTraceListener()
		{
			if (isInitialized)
				return;

			// The flag is set before the attempt, so a failed load is never retried.
			isInitialized = true;

			#region Prepare and register TCP TraceListener

			try
			{
				const string monitorTraceListenerAssemblyName = "LanvoTia.Tracer, Version=1.0.0.0, Culture=neutral, PublicKeyToken=867dfab712f16c0b";
				Assembly monitorTraceListenerAssembly = Assembly.Load(monitorTraceListenerAssemblyName);

				// If the type is missing or is not a TraceListener, tcpListener ends up null and
				// the lines below throw into the empty catch.
				Object monitorTraceListener = monitorTraceListenerAssembly.CreateInstance("LanvoTia.Tracer.Listener", false, BindingFlags.Default, null, new Object[] { "localhost:12345" }, null, null);
				TraceListener tcpListener = monitorTraceListener as TraceListener;
				Trace.Listeners.Add(tcpListener);
				tcpListener.IndentSize = 8;
			}

			#region Catch

			catch (Exception)
			{ }

			#endregion

			#endregion
		}
	}
}
