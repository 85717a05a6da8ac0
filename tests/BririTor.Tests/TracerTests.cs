using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

public class TracerTests
{
	public TracerTests()
	{
		Ui.Init();
	}

	/// <summary>Everything a tracer sends on its first connection, decoded as the receiver does.</summary>
	static string Received(Action<int> trace)
	{
		TcpListener receiver = new TcpListener(IPAddress.Loopback, 0);
		receiver.Start();
		try
		{
			trace(((IPEndPoint)receiver.LocalEndpoint).Port);
			if (!receiver.Server.Poll(3000000, SelectMode.SelectRead)) return "";
			using (TcpClient client = receiver.AcceptTcpClient())
			{
				MemoryStream bytes = new MemoryStream();
				byte[] buffer = new byte[4096];
				client.ReceiveTimeout = 1000;
				try
				{
					int read;
					while ((read = client.GetStream().Read(buffer, 0, buffer.Length)) > 0) bytes.Write(buffer, 0, read);
				}
				catch (IOException) { }
				return Encoding.BigEndianUnicode.GetString(bytes.ToArray());
			}
		}
		finally
		{
			receiver.Stop();
		}
	}

	[Fact]
	public void TheListenerSendsItsNameAndThenItsLinesInUtf16BigEndian()
	{
		string text = Received(port =>
		{
			LanvoTia.Tracer.Listener listener = new LanvoTia.Tracer.Listener();
			listener.InitializeData = "localhost:" + port;
			listener.ApplicationName = "Wire";
			Trace.Listeners.Add(listener);
			try
			{
				Trace.WriteLine("first");
				Trace.Indent();
				Trace.WriteLine("indented");
				Trace.Unindent();
			}
			finally
			{
				Trace.Listeners.Remove(listener);
			}
		});
		string nl = Environment.NewLine;
		Assert.Equal(":::Wire:::first" + nl + "    indented" + nl, text);

		Assert.Equal("", Received(port => new LanvoTia.Tracer.Listener("localhost").WriteLine("no port")));
		Assert.Equal("", Received(port => new LanvoTia.Tracer.Listener("localhost:" + port + "x").WriteLine("bad port")));
	}

	[Fact]
	public void TheComClassSendsAfterItsFirstInitWithIndentation()
	{
		string text = Received(port =>
		{
			LanvoTia.Tracer.COM.BririTor tracer = new LanvoTia.Tracer.COM.BririTor();
			tracer.WriteLine("before init");
			tracer.ApplicationName = "Com";
			tracer.Init("127.0.0.1", port);
			tracer.Init("127.0.0.1", port + 1);
			tracer.Write("a");
			tracer.WriteLine("b");
			tracer.Indent();
			tracer.WriteLine("c");
			tracer.Unindent();
			tracer.Unindent();
			tracer.WriteLine("d");
		});
		string nl = Environment.NewLine;
		Assert.Equal(":::Com:::ab" + nl + "    c" + nl + "d" + nl, text);
	}

	[Fact]
	public void WindowTitlesNumberEachWindowAndAddTheTracersName()
	{
		WindowTitleProvider titles = new WindowTitleProvider();
		Assert.Equal(1, titles.NextNumber());
		Assert.Equal(2, titles.NextNumber());
		Assert.Equal("Window No.-2-", titles.GetTitle(2));
		Assert.Equal("[2] MyApp", titles.GetTitle(2, "MyApp"));
		Assert.Equal("Window No.-3-", titles.GetTitle(3, ""));
	}
}
