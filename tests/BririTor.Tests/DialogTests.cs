using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Windows.Forms;
using BririTor.Monitor;
using LanvoTia.Receiver;
using Xunit;

public class DialogTests
{
	public DialogTests()
	{
		Ui.Init();
	}

	static string Title(Form dialog)
	{
		return Ui.Field<Label>(dialog, "_labelTitle").Text;
	}

	static T Shown<T>(T dialog) where T : Form
	{
		dialog.Show();
		Ui.Pump(() => false, 200);
		return dialog;
	}

	[Fact]
	public void EveryDialogOpensWithDialogBasesTitleBandAndItsOwnControls()
	{
		DialogSelectIP select = new DialogSelectIP();
		select.IPs = new System.Collections.Generic.List<string> { "10.0.0.1", "10.0.0.2" };
		DialogOptions options = new DialogOptions();
		options.Options = Options.GetInstance();
		DialogTrial trial = new DialogTrial();
		trial.TitleText = "Trial Version";
		var dialogs = new Tuple<Form, string>[] {
			Tuple.Create<Form, string>(new DialogIPSettings(IPSettings.getInstance()), "IP Settings"),
			Tuple.Create<Form, string>(select, "Select IP-Address"),
			Tuple.Create<Form, string>(options, "Options"),
			Tuple.Create<Form, string>(new DialogFind(null, "", Locations.GetSearchFilename()), "Find"),
			Tuple.Create<Form, string>(new DialogMoreWindows(new TabControl()), "Select Window"),
			Tuple.Create<Form, string>(trial, "Trial Version"),
			Tuple.Create<Form, string>(new DialogGetFile(), "Import License File"),
			Tuple.Create<Form, string>(new DialogNewAboutBox(), "About BririTor"),
			Tuple.Create<Form, string>(new DialogEula(), "End-User License Agreement"),
			Tuple.Create<Form, string>(new DialogCheckVersion(), "Check for Newer Version"),
			Tuple.Create<Form, string>(new DialogNetworkError(new SecurityException()), "Security Error") };
		string securityText = null;
		IWebProxy before = WebRequest.DefaultWebProxy;
		// Check for New Version asks a closed port on this machine, not the vendor.
		WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + Ui.FreePort());
		foreach (var entry in dialogs)
		{
			using (Form dialog = Shown(entry.Item1))
			{
				Assert.Equal(entry.Item2, Title(dialog));
				Assert.Equal("BririTor Monitor", dialog.Text);
				Button help = Ui.Field<Button>(dialog, "_buttonHelpBase");
				Assert.True(!help.Visible || help.Bounds.Bottom <= dialog.ClientSize.Height, entry.Item2);
				Assert.Contains(Ui.All(dialog), c => c.Visible && !(c is Label) && !(c is Button));
				Finished(dialog as DialogCheckVersion);
				if (dialog is DialogNetworkError) securityText = Ui.Field<RichTextBox>(dialog, "_richTextBox").Text;
				dialog.Close();
			}
		}
		WebRequest.DefaultWebProxy = before;
		Assert.Equal(2, Ui.Field<ListBox>(select, "_listBoxIPs").Items.Count);
		Assert.StartsWith("Security Error", securityText);
		Assert.Contains("After closing this dialog, the application will terminate.", securityText);
	}

	[Fact]
	public void TheTrialFileIsWrittenOnceAndItsDaysAreReadBack()
	{
		UnlicensedCopyNotification first = new UnlicensedCopyNotification();
		Assert.True(File.Exists(Locations.GetCommonPath()));
		Assert.InRange(first.getType(), 1, 30);
		Assert.Equal(first.getType(), new UnlicensedCopyNotification().getType());
		using (DialogTrial trial = new DialogTrial())
		{
			trial.SetPurchaseOrderNumber(first.getType());
			Shown(trial);
			Assert.Equal("You have " + first.getType() + " days left of the 30 days trial period.",
				Ui.Field<Label>(Ui.Field<UCUnlicensed>(trial, "_ucUnlicensed"), "_labelTrialDayOf30").Text);
			trial.Close();
		}
	}

	[Fact]
	public void ImportCopiesTheLicenceFileWhichIsRefusedWithoutTheVendorsKey()
	{
		string licence = Path.Combine(Path.GetTempPath(), "imported.lic");
		File.WriteAllText(licence, "<license><licensee>Somebody</licensee><Signature /></license>");
		File.Delete(Locations.GetLicenseFilename());
		using (Watch watch = new Watch())
		using (DialogGetFile dialog = Shown(new DialogGetFile()))
		{
			TextBox path = Ui.Field<TextBox>(dialog, "_textBoxLicenseFile");
			path.Text = licence + ".missing";
			dialog.DialogResult = DialogResult.OK;
			dialog.Close();
			Assert.True(dialog.Visible);
			Assert.Contains(watch.Seen, s => s.StartsWith("Error: Error copying file"));

			path.Text = licence;
			dialog.DialogResult = DialogResult.OK;
			dialog.Close();
			Assert.False(dialog.Visible);
		}
		Assert.Equal(File.ReadAllText(licence), File.ReadAllText(Locations.GetLicenseFilename()));
		ArgumentException refused = Assert.Throws<ArgumentException>(() => new LicenseInfo());
		Assert.Equal("this is an unlicensed copy", refused.Message);
	}

	[Fact]
	public void AboutShowsTitleVersionCopyrightAndTheTrialPanelWhoseButtonShowsTheEula()
	{
		string eula = null;
		using (Watch watch = new Watch())
		using (DialogNewAboutBox about = Shown(new DialogNewAboutBox()))
		{
			Assert.Equal("BririTor Monitor", Ui.Field<Label>(about, "_labelAssemblyTitle").Text);
			Assert.Equal("Version : 1.0.0.0", Ui.Field<Label>(about, "_labelAssemblyVersion").Text);
			Assert.Contains("LanvoTia", Ui.Field<Label>(about, "_labelAssemblyCopyright").Text);
			UCUnlicensed trial = Ui.Field<UCUnlicensed>(Ui.Field<UCLicInfo>(about, "_ucLicInfo"), "_ucUnlicensed");
			Assert.True(trial.Visible);
			int days = new UnlicensedCopyNotification().getType();
			Assert.Equal("You have " + days + " days left of the 30 days trial period.", Ui.Field<Label>(trial, "_labelTrialDayOf30").Text);

			watch.OnForm = f =>
			{
				if (f is DialogEula && f.Visible)
				{
					eula = Ui.Field<RichTextBox>(f, "_richTextBoxEULA").Text;
					f.Close();
				}
			};
			Ui.Field<Button>(trial, "_buttonShowEula").PerformClick();
			about.Close();
		}
		Assert.StartsWith("End-User License Agreement for BririTor Monitor", eula);
	}

	[Fact]
	public void TheVersionHistoryListsOnlyVersionsNewerThanTheRunningOne()
	{
		string history = "<?xml version=\"1.0\"?><VersionInfo>"
			+ "<Version value=\"1.0.0.5\"><Title>Patch 5</Title><Released>2026-1-2</Released><Text><p>Fixed A</p><p>Fixed B</p></Text></Version>"
			+ "<Version value=\"0.9.0.0\"><Title>Old one</Title><Released>2025-1-2</Released><Text><p>Old</p></Text></Version></VersionInfo>";
		VersionInfo info = new VersionInfo(history);
		Assert.False(info.HasNoVersionInfo());
		string html = info.GetLocalizedHTML(new[] { 1, 0, 0, 0 });
		Assert.Contains("There is a newer version available", html);
		Assert.Contains("Patch 5", html);
		Assert.Contains("Fixed B", html);
		Assert.DoesNotContain("Old one", html);
		Assert.Contains("Your version is up to date.", info.GetLocalizedHTML(new[] { 1, 0, 0, 5 }));
		Assert.True(new VersionInfo("<html><body>Service unavailable</body></html>").HasNoVersionInfo());
		Assert.Throws<FormatException>(() => new VersionInfo("<VersionInfo><Version value=\"1.x.0.0\"><Title>t</Title><Released>2026-1-1</Released><Text /></Version></VersionInfo>"));
	}

	/// <summary>Waits for the download to end, as the dialog's OK button does.</summary>
	static void Finished(DialogCheckVersion dialog)
	{
		if (dialog != null) Assert.True(Ui.Pump(() => Ui.Field<Button>(dialog, "_buttonOKBase").Enabled, 25000));
	}

	[Fact]
	public void CheckForNewVersionFetchesTheHistoryOrReportsTheNetworkErrorAndCancelStopsIt()
	{
		int port = Ui.FreePort();
		string stub = Path.Combine(Path.GetDirectoryName(new Uri(typeof(DialogTests).Assembly.CodeBase).LocalPath), "..", "..", "..", "..", "..", "stubs", "version_server.py");
		IWebProxy before = WebRequest.DefaultWebProxy;
		using (Process server = Process.Start(new ProcessStartInfo("python3", "\"" + stub + "\" " + port) { UseShellExecute = false, RedirectStandardError = true }))
		using (DialogCheckVersion found = new DialogCheckVersion())
		using (DialogCheckVersion failed = new DialogCheckVersion())
		using (DialogCheckVersion cancelled = new DialogCheckVersion())
		using (DialogCheckVersion unreadable = new DialogCheckVersion())
		{
			try
			{
				WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
				Assert.True(Ui.Pump(() => { try { new TcpClient("127.0.0.1", port).Close(); return true; } catch (SocketException) { return false; } }, 10000), server.HasExited ? server.StandardError.ReadToEnd() : "running");
				Finished(Shown(found));
				Assert.Equal("", Ui.Field<string>(found, "_error"));
				string page = Ui.Field<VersionInfo>(found, "_versionInfo").GetLocalizedHTML(found.ApplicationVersion);
				Assert.Contains("BririTor Monitor 1.2", page);
				Assert.DoesNotContain("BririTor Monitor 1.0<", page);

				server.Kill();
				server.WaitForExit();
				Finished(Shown(failed));
				Assert.NotEqual("", Ui.Field<string>(failed, "_error"));
				Assert.Null(Ui.Field<VersionInfo>(failed, "_versionInfo"));

				// A history that cannot be read is kept, so the completed handler shows its error page.
				TcpListener broken = new TcpListener(IPAddress.Loopback, port);
				broken.Start();
				System.Threading.Tasks.Task.Run(() =>
				{
					using (TcpClient client = broken.AcceptTcpClient())
					{
						client.GetStream().Read(new byte[4096], 0, 4096);
						byte[] answer = System.Text.Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\n\r\n<VersionInfo><Version value=\"1.x.0.0\" /></VersionInfo>");
						client.GetStream().Write(answer, 0, answer.Length);
					}
				});
				Finished(Shown(unreadable));
				Assert.NotEqual("", Ui.Field<string>(unreadable, "_httpDocument"));
				Assert.Null(Ui.Field<VersionInfo>(unreadable, "_versionInfo"));
				broken.Stop();

				TcpListener silent = new TcpListener(IPAddress.Loopback, port);
				silent.Start();
				Shown(cancelled);
				Ui.Field<Button>(cancelled, "_buttonCancelBase").PerformClick();
				Assert.True(Ui.Field<System.ComponentModel.BackgroundWorker>(cancelled, "backgroundWorker1").CancellationPending);
				silent.Stop();
				Finished(cancelled);
			}
			finally
			{
				WebRequest.DefaultWebProxy = before;
			}
		}
	}
}
