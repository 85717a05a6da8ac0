using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace LanvoTia.Tracer
{
	public class Listener : TraceListener
	{
		StringCollectorThread _stringCollector;
		String _initializeData = "";	// "<hostname>:<portnumber>"
		String _applicationName = "";
		
		public Listener ()
		{
			// Default tag is the process name; ApplicationName can override it before or after
			// Init.
			_applicationName = Process.GetCurrentProcess().ProcessName;
		}
		
		public Listener (String initializeData)
		{
			_applicationName = Process.GetCurrentProcess().ProcessName;
			_initializeData = initializeData; 
		}

		// Mono requires a property "InitializeData").
		public String InitializeData
		{
			get { return _initializeData; }
			set { _initializeData = value; }
		}
		
		public String ApplicationName
		{
			set 
			{
				_applicationName = value;
				if (_stringCollector != null)
					_stringCollector.ApplicationName = value;
			}
		}

		// This method must be public to be able for the application to call it...
		public void Init()
		{
			// Called lazily by Write and WriteLine on each call while no collector exists, so an
			// empty or malformed value is re-parsed every time.
			_initializeData = _initializeData.Trim();

			// In this mode the listener does nothing.
			if (_initializeData.Length == 0)
				return;

			// The initialize data must have the format: <hostname> ":" <portnumber>
			// which means: there must be AT LEAST O N E colon in the string.
			// Note: If the hostname is an IPV6 address, the string contains more than 1 colon !
			string[] str = _initializeData.Split (':');
			if (str.Length<2)
				return;
			
			String hostname = "";
			// The last colon separates the port, so "::1:9000" gives host "::1" and port 9000.
			String portStr = str[str.Length-1];
			for (int i=0; i<str.Length-1; i++)
			{
				if (i!=0)
					hostname += ":";
				hostname += str[i];
			}
			int port;
			try {
			    // A non-numeric or out-of-range port leaves the listener inactive.
			    port = Convert.ToInt32 (portStr);
			}
			catch (Exception ){ return;}
			

		    _stringCollector = new StringCollectorThread (hostname, port, _applicationName);
		}
		
		public override void Write (string message)
		{
			// Lazy init allows InitializeData to be set after construction, as configuration
			// loaders do.
			if (_stringCollector == null)
				Init();
			
			if (_stringCollector != null)
			{
				if (NeedIndent == true)		// from TraceListener
					WriteIndent();			// from TraceListener
			    _stringCollector.Add (message);
			}
		}
		
		public override void WriteLine (string message) 
		{
			if (_stringCollector == null)
				Init();
				
			// Listener could not be initialized:
			if (_stringCollector == null)
				return;

			if (NeedIndent == true)		// from TraceListener
				WriteIndent();			// from TraceListener
				
			// Write also checks NeedIndent, but WriteIndent has already cleared it, so the indent
			// is not doubled.
			Write (message + Environment.NewLine);
			NeedIndent = true;
		}
		
		public override void Flush()
		{
		}
		
		// The indent values is set and read from user.
		public void Indent ()
		{
			IndentLevel++;
		}
		public void Unindent ()
		{
			// Clamped at zero so unbalanced Unindent calls keep the level non-negative.
			if (IndentLevel > 0 )
				IndentLevel--;
		}
	}	// class.
}	// namespace.
