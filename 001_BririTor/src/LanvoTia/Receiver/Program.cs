using System;
using System.Windows.Forms;
using System.Security;

namespace LanvoTia.Receiver
{
	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			try
			{
				AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(Application_UnhandledException);
				// Both checks return false when the program should stop, either because help
				// output was shown or another instance is already running.
				bool ok = new ApplicationInstance().CheckForHelpFlag();
				if (ok == false)
				{
					return;
				}

				//! only one instance of the application may run
				bool retVal = new ApplicationInstance().CheckSingleInstance();
				if (retVal == false)
				{
					return;
				}

				// Must run before any window is created, which is why it follows the early exits
				// and comes before the first form.
				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);

				ReceiverApplication.Instance.UpdateApplicationName(Res.AppName);

				//! The FormMain(receives the logs from the TraceListener object) is launched with the command line arguments.

				Application.Run(new BririTor.Monitor.FormMain(args));
			}
			catch (SecurityException s)
			{
				// A SecurityException from startup is shown in its own form instead of ending the
				// process without a message.
				Application.Run(new BririTor.Monitor.DialogNetworkError(s));
			}
		}


		/// <summary>
		/// This is the system clean up method for the Reciever.exe when errors occurred. 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public static void Application_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			// Shows the full exception text, then shuts down the message loop.
			MessageBox.Show(e.ExceptionObject.ToString());
			Application.Exit();
		}



	}
}
