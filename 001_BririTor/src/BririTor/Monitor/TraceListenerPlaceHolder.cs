/*
 * Registers a trace listener for the process at most once, creating it by reflection from a
 * strongly named assembly and adding it to Trace.Listeners. Any exception during loading or
 * registration is swallowed, so tracing simply goes on without it.
 */
using System;
using System.Diagnostics;
using System.Reflection;

namespace BririTor.Monitor
{
    static class TraceListenerPlaceHolder
    {
        public static bool ProcessAttached
        {
            get { return TraceListenerPlaceHolder.processAttached; }
            set { TraceListenerPlaceHolder.processAttached = value; }
        }

        public static void AddTraceListener() 
        {
            if (initialized) return;
            // Set before the try, so a failed load is not attempted again on later calls.
            initialized = true;
            try
            {
                String scope = "localhost:10000";

                String assemblyName = 
                    "LanvoTia.Tracer, " +
                    "Version=1.0.0.0, " +
                    "Culture=neutral, PublicKeyToken=867dfab712f16c0b";

                Assembly loader = Assembly.Load(assemblyName);
                // The scope string is passed as the listener's only constructor argument.
                Object obj = loader.CreateInstance("LanvoTia.Tracer.Listener", false,
                  BindingFlags.Default, null, new Object[1] { scope }, null, null);

                TraceListener tl = obj as TraceListener;

                Trace.Listeners.Add(tl);
                tl.IndentSize = 8;
            }
            catch (Exception) { }
        }

        static bool processAttached;
        static bool initialized = false;
    }
}
