using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BririTor.Monitor;
using Xunit;

public class StartupTests
{
	public StartupTests()
	{
		Ui.Init();
	}

	static Process Receiver(string arguments)
	{
		ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + typeof(FormMain).Assembly.Location + "\" " + arguments);
		start.UseShellExecute = false;
		start.RedirectStandardOutput = true;
		return Process.Start(start);
	}

	[Fact]
	public void HelpPrintsTheUsageAndASecondInstanceExitsBeforeAnyWindow()
	{
		using (Process help = Receiver("-h"))
		{
			string output = help.StandardOutput.ReadToEnd();
			Assert.True(help.WaitForExit(20000));
			Assert.Contains("-i ADDRESS -p PORT", output);
		}
		// This process holds the instance lock, so the program is the second instance.
		Assert.True(new LanvoTia.Receiver.ApplicationInstance().CheckSingleInstance());
		using (Process second = Receiver("-i 127.0.0.1 -p " + Ui.FreePort()))
		{
			bool ended = second.WaitForExit(20000);
			if (!ended) second.Kill();
			Assert.True(ended);
		}
	}

	[Fact]
	public void CommandLineRules()
	{
		CommandLineParser parser = new CommandLineParser(new[] { "-i", "127.0.0.1", "/p12345" });
		Assert.Equal("127.0.0.1", parser.getValue('i'));
		Assert.Equal("12345", parser.getValue('p'));
		Assert.False(parser.hasHelp());
		Assert.True(new CommandLineParser(new[] { "/h" }).hasHelp());
		Assert.Equal("my server", new CommandLineParser(new[] { "-n", "my server" }).getValue('n'));
		Assert.False(new CommandLineParser(new string[0]).hasParam('n'));

		string[][] wrong = {
			new[] { "-i", "127.0.0.1" }, new[] { "-p", "1" }, new[] { "-i", "a", "-p", "port" },
			new[] { "-h", "-n", "x" }, new[] { "-n", "x", "-p", "1", "-i", "a" },
			new[] { "i" }, new[] { "-" }, new[] { "-p" }, new[] { "-p1", "-p2" } };
		foreach (string[] args in wrong)
		{
			Assert.Throws<ArgumentException>(() => new CommandLineParser(args));
		}
	}

	[Fact]
	public void OptionsAreEditedCheckedAndSavedForTheNextStart()
	{
		Options options = Options.GetInstance();
		using (Watch watch = new Watch())
		using (DialogOptions dialog = new DialogOptions())
		{
			dialog.Options = options;
			dialog.Show();
			TextBox size = Ui.Field<TextBox>(dialog, "_textBoxMaxTextSize");
			Assert.Equal(options.GetMaxTextSize().ToString(), size.Text);

			size.Text = "-5";
			dialog.DialogResult = DialogResult.OK;
			dialog.Close();
			Assert.True(dialog.Visible, string.Join("|", watch.Seen));
			Assert.Contains(watch.Seen, s => s.Contains("must be greater than or equal to 0"));

			size.Text = "7";
			Ui.Field<CheckBox>(dialog, "_checkBoxWordWrap").Checked = !options.GetWordWrap();
			Ui.Field<RadioButton>(dialog, "_radioButtonSDI").Checked = true;
			bool wordWrap = !options.GetWordWrap();
			Options.UIStyle style = options.GetUIStyle();
			dialog.DialogResult = DialogResult.OK;
			dialog.Close();
			Assert.False(dialog.Visible);
			Assert.Equal(7, options.GetMaxTextSize());
			Assert.Equal(wordWrap, options.GetWordWrap());
			Assert.Equal(style != Options.UIStyle.SDI, watch.Seen.Any(s => s.Contains("You must restart the application")));

			options.SaveSettings(Locations.GetOptionsFilename());
			options.SetMaxTextSize(100);
			options.SetUIStyle(Options.UIStyle.Tab);
			options.LoadSettings(Locations.GetOptionsFilename());
			Assert.Equal(7, options.GetMaxTextSize());
			Assert.Equal(Options.UIStyle.SDI, options.GetUIStyle());
			Assert.Equal(wordWrap, options.GetWordWrap());
			File.Delete(Locations.GetOptionsFilename());
			options.SetMaxTextSize(100);
		}
	}

	[Fact]
	public void WindowPlaceAndSizeAreSavedOnExitAndRestoredAtTheNextStart()
	{
		FieldInfo boundWindow = typeof(MyWindowInfo).GetField("_myWindowInfo", BindingFlags.NonPublic | BindingFlags.Static);
		// Each start is a new process, where the window information is not yet bound to a window.
		boundWindow.SetValue(null, null);
		File.Delete(Locations.GetWindowFilename());
		string[] args = { "-i", "127.0.0.1", "-p", Ui.FreePort().ToString() };
		Rectangle saved;
		using (new Watch())
		using (FormMain form = Ui.Start(Options.UIStyle.Tab, args))
		{
			form.Bounds = new Rectangle(40, 50, 600, 400);
			Ui.Pump(() => false, 300);
			saved = form.Bounds;
			form.Close();
		}
		boundWindow.SetValue(null, null);
		using (new Watch())
		using (FormMain form = Ui.Start(Options.UIStyle.Tab, args))
		{
			Assert.Equal(saved, form.Bounds);
			form.Close();
		}
	}

	[Fact]
	public void TheMenuStaysAboveTheToolbarAfterAResizeAndTheStatusBarShowsWhenChecked()
	{
		using (new Watch())
		using (FormMain form = Ui.Start(Options.UIStyle.Tab, "-i", "127.0.0.1", "-p", Ui.FreePort().ToString()))
		{
			MenuStrip menu = Ui.All(form).OfType<MenuStrip>().Single();
			ToolStrip toolbar = Ui.Field<ToolStrip>(form, "_toolStrip");
			StatusStrip status = Ui.All(form).OfType<StatusStrip>().Single();
			form.Size = new Size(900, 600);
			Ui.Pump(() => false, 300);
			Assert.True(menu.Bottom <= toolbar.Top, menu.Bounds + " " + toolbar.Bounds);

			// The status bar hidden, the toolbar hidden and shown, then the status bar shown again.
			ToolStripMenuItem view = menu.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == "&View");
			foreach (string item in new[] { "Status Bar", "Toolbar", "Toolbar", "Status Bar" })
			{
				view.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == item).PerformClick();
				Ui.Pump(() => false, 200);
			}
			Rectangle shown = form.RectangleToClient(status.RectangleToScreen(status.ClientRectangle));
			Assert.True(status.Visible && form.ClientRectangle.Contains(shown), shown.ToString());
			form.Close();
		}
	}
}
