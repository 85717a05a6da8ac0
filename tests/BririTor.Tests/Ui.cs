using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The windows of a test live on its own thread; tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the tests share: the program's files in a folder of their own, a message pump, free
/// ports, and a tracer's two ways of talking to the receiver.
/// </summary>
static class Ui
{
	static Ui()
	{
		// Locations keeps the program's files under the user's data folder; tests use their own.
		Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "BririTor.Tests." + Process.GetCurrentProcess().Id));
	}

	internal static void Init() { }

	/// <summary>Starts the main window in the given style, listening where the arguments say.</summary>
	internal static BririTor.Monitor.FormMain Start(Options.UIStyle style, params string[] args)
	{
		File.Delete(BririTor.Monitor.Locations.GetOptionsFilename());
		Options.GetInstance().SetUIStyle(style);
		BririTor.Monitor.FormMain form = new BririTor.Monitor.FormMain(args);
		form.Show();
		Assert.True(Pump(() => Status(form).StartsWith("Server: ") && !Status(form).Contains("Not Connected")));
		return form;
	}

	internal static string Status(Form form)
	{
		return All(form).OfType<StatusStrip>().Single().Items[0].Text;
	}

	internal static bool Pump(Func<bool> done, int milliseconds = 8000)
	{
		Stopwatch watch = Stopwatch.StartNew();
		while (!done() && watch.ElapsedMilliseconds < milliseconds)
		{
			Application.DoEvents();
			Thread.Sleep(10);
		}
		return done();
	}

	internal static int FreePort()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	internal static IEnumerable<Control> All(Control parent)
	{
		return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
	}

	internal static T Field<T>(object owner, string name)
	{
		return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
	}

	/// <summary>A tracer that keeps its connection open, as a running program does.</summary>
	internal static void Trace(int port, string appName, params string[] lines)
	{
		LanvoTia.Tracer.Listener listener = new LanvoTia.Tracer.Listener("127.0.0.1:" + port);
		listener.ApplicationName = appName;
		foreach (string line in lines)
		{
			listener.WriteLine(line);
		}
	}

	/// <summary>A tracer that sends its identifier (none for an empty name) and text, then ends.</summary>
	internal static void TraceAndEnd(int port, string appName, string text)
	{
		using (TcpClient client = new TcpClient("127.0.0.1", port))
		{
			byte[] data = Encoding.BigEndianUnicode.GetBytes((appName.Length > 0 ? ":::" + appName + ":::" : "") + text);
			client.GetStream().Write(data, 0, data.Length);
			Thread.Sleep(300);
		}
	}

	/// <summary>Ends the test run when a test hangs, instead of leaving CI waiting.</summary>
	internal static IDisposable Deadline(int seconds)
	{
		return new System.Threading.Timer(_ => Environment.FailFast("a test did not finish within " + seconds + " s"), null, seconds * 1000, Timeout.Infinite);
	}
}

/// <summary>
/// Answers the modal windows a test opens, as a user would: message boxes with the given button
/// (their caption and text are kept in Seen), the trial notice with its close box, and every
/// open form through OnForm.
/// </summary>
sealed class Watch : IDisposable
{
	// Two timers: a timer does not fire again inside its own handler, where OnForm may open a box.
	readonly System.Windows.Forms.Timer _boxes = new System.Windows.Forms.Timer();
	readonly System.Windows.Forms.Timer _forms = new System.Windows.Forms.Timer();
	internal readonly List<string> Seen = new List<string>();
	internal string Answer = "OK";
	internal Action<Form> OnForm = f => { };

	internal Watch()
	{
		_boxes.Interval = _forms.Interval = 100;
		_boxes.Tick += delegate { foreach (Form form in Application.OpenForms.Cast<Form>().ToArray()) Handle(form); };
		_forms.Tick += delegate { foreach (Form form in Application.OpenForms.Cast<Form>().ToArray()) OnForm(form); };
		_boxes.Start();
		_forms.Start();
	}

	void Handle(Form form)
	{
		if (form is BririTor.Monitor.DialogTrial)
		{
			Seen.Add("Trial");
			form.Close();
		}
		else if (form.GetType().Name == "MessageBoxForm")
		{
			Seen.Add(form.Text + ": " + string.Join(" ", form.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
				.Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(form))));
			List<Button> buttons = form.Controls.OfType<Button>().ToList();
			(buttons.FirstOrDefault(b => b.Text.Replace("&", "") == Answer) ?? buttons[0]).PerformClick();
		}
	}

	public void Dispose()
	{
		_boxes.Dispose();
		_forms.Dispose();
	}
}
