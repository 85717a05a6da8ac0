using System;
using System.IO;

namespace LanvoTia.Receiver
{
	/// <summary>
	/// The checks Program.Main runs before any window is created. Neither opens a window.
	/// </summary>
	class ApplicationInstance
	{
		// Held open and locked for the life of the process; the lock is freed when it ends.
		private static FileStream s_lock;

		/// <summary>
		/// Prints the command-line usage and returns false when -h is given. Arguments that do not
		/// parse return true, so FormMain reports them in its "Command Line Error" box.
		/// </summary>
		internal bool CheckForHelpFlag()
		{
			string[] args = Environment.GetCommandLineArgs();
			string[] rest = new string[args.Length - 1];
			Array.Copy(args, 1, rest, 0, rest.Length);
			try
			{
				if (!new CommandLineParser(rest).hasHelp())
				{
					return true;
				}
			}
			catch (Exception)
			{
				return true;
			}
			Console.WriteLine("Usage: Receiver.exe [-h | -n NAME | -i ADDRESS -p PORT]");
			Console.WriteLine("  -h                  show this help and exit");
			Console.WriteLine("  -n NAME             listen on the saved IP setting NAME");
			Console.WriteLine("  -i ADDRESS -p PORT  listen on ADDRESS and PORT");
			Console.WriteLine("A value may follow its letter directly (-p12345), and '/' may stand for '-'.");
			return false;
		}

		/// <summary>
		/// A lock on a file in the user's application data folder, which a second process on this
		/// machine cannot take while the first runs.
		/// </summary>
		internal bool CheckSingleInstance()
		{
			string folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
			try
			{
				Directory.CreateDirectory(folder);
				s_lock = new FileStream(Path.Combine(folder, "BririTor.lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
				s_lock.Lock(0, 1);
				return true;
			}
			catch (IOException)
			{
				return false;
			}
		}
	}

	/// <summary>
	/// The running application; holds the name it runs under.
	/// </summary>
	class ReceiverApplication
	{
		private static readonly ReceiverApplication s_instance = new ReceiverApplication();
		private string _applicationName;

		internal static ReceiverApplication Instance
		{
			get { return s_instance; }
		}

		internal void UpdateApplicationName(string name)
		{
			_applicationName = name;
		}
	}

	static class Res
	{
		internal const string AppName = "BririTor Monitor";
	}
}
