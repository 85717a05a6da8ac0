using System;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Runtime.CompilerServices;

// The current protocol is very simple. Just send a String to the receiver.
// The reciever listens via TCPListener and waits for strings.

namespace LanvoTia.Tracer
{
	// In this class we collect all messages we want to send.
	// And we create a Thread which actually sends the messages.
	// The reason: writing to the TCP connection has quite an overhead,
	// especially if you want to sent very many small strings...

	internal class StringCollectorThread
	    {
		/// <summary>
		/// Holds text appended since the sender thread last swapped it out; read and replaced only
		/// under _locker.
		/// </summary>
		StringBuilder _strings = new StringBuilder();
		object _locker =  new object(); 
			/// <summary>
			/// AutoResetEvent: several Set calls before one WaitOne collapse into one wakeup, and
			/// the swap then takes everything appended so far.
			/// </summary>
			EventWaitHandle _waitHandle = new AutoResetEvent (false);
		TcpSender _tcpSender;
		
		
		/// <summary>
		/// If resolving the host fails, _tcpSender stays null and Add and Run become no-ops, so
		/// tracing is silently disabled.
		/// </summary>
		internal StringCollectorThread(String server, int port, String applicationName)
		{
			try {
				_tcpSender = new TcpSender ( server, port, applicationName);
				Run();
				Logger.WriteLine ("End of constructor of StringCollectorThread");
			}
			catch (Exception x)
			{
				Logger.WriteLine ("Exception in constructor of STringCollectorThread");
				Logger.WriteLine (x.Message);
				// We could not connect to the listener (or the string was invalid)
				
			}
		}

		public String ApplicationName {
			// Throws if the sender could not be created, because _tcpSender is then null.
			set { _tcpSender.ApplicationName = value; }
		}

		public object Locker {
			get { return _locker; }
		}
		
		internal void Add (string s)
		{
			if (_tcpSender == null)
				return;	// Listener is not active.
				
			lock (_locker)	// /!\  MSDN-Help: reference types, no "this", no string
			{
				_strings.Append(s);
			}
			// Set outside the lock; if the thread is mid-send the signal stays pending and
			// triggers another swap afterwards.
			_waitHandle.Set();	// Wake up the Listener-Thread.
		}
		
		
		internal void Run()
		{
			if (_tcpSender == null)
				return;
			Thread myThread = new Thread (new ParameterizedThreadStart (ThreadRunner));
			myThread.IsBackground = true;	
			myThread.Name = "LanvoTia.Listener";
			myThread.Start(this);
		}
		
		
		/// <summary>
		/// Static worker; any exception other than a thread abort ends the loop and no further
		/// messages are sent.
		/// </summary>
		private static void ThreadRunner (Object obj)
		{
			StringCollectorThread collectorThread = (StringCollectorThread) obj;
			int ankommenZaehler = 0;
			try	{
			while (true)
			{
				collectorThread._waitHandle.WaitOne(); 	// Sleeps until new strings are there.
				ankommenZaehler++;

				StringBuilder strs; 
				lock (collectorThread.Locker)
				{	// We create a new _strings-StringBuidler for the calling thread to avoid conflicts.
					// Swapping the builder lets Add continue during the slow network write instead
					// of blocking on the lock.
					strs = collectorThread._strings;
					collectorThread._strings = new StringBuilder();
				}	// lock.
				collectorThread.SendStrings (strs);	// can be long ! 
			}
			}
			catch (ThreadAbortException) 
			{
			}
			catch (Exception )
			{
			
			}
		}
		
		private void SendStrings (StringBuilder strs)
		{
			// The returned success flag is ignored; a failed batch is dropped.
			_tcpSender.SendMessage( strs.ToString() );
		}
		
	}	// class.
	
	
}	// namespace.
