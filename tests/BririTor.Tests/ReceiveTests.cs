using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using BririTor.Monitor;
using Xunit;

public class ReceiveTests
{
	public ReceiveTests()
	{
		Ui.Init();
	}

	static ToolStripItem Menu(FormMain form, string menu, string item)
	{
		ToolStripMenuItem top = Ui.All(form).OfType<MenuStrip>().Single().Items.OfType<ToolStripMenuItem>().Single(i => i.Text == menu);
		return top.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == item);
	}

	[Fact]
	public void SdiShowsEveryTracerInOneBoxAndTheLostConnection()
	{
		int port = Ui.FreePort();
		using (new Watch())
		using (FormMain form = Ui.Start(Options.UIStyle.SDI, "-i", "127.0.0.1", "-p", port.ToString()))
		{
			Ui.Trace(port, "SdiApp", "from the listener");
			Ui.TraceAndEnd(port, "Other", "from a socket\r\n");
			TextBoxTraceView box = form.GetTextBox();
			Assert.True(Ui.Pump(() => box.Text.Contains("from the listener") && box.Text.Contains("* Connection Lost")), box.Text);
			Assert.Contains("from a socket", box.Text);
			Assert.DoesNotContain(":::", box.Text);

			// Sent a byte at a time, every character is split between two reads and still arrives whole.
			using (TcpClient client = new TcpClient("127.0.0.1", port) { NoDelay = true })
			{
				foreach (byte b in Encoding.BigEndianUnicode.GetBytes("Gr\u00fc\u00dfe"))
				{
					client.GetStream().WriteByte(b);
					System.Threading.Thread.Sleep(40);
				}
				Assert.True(Ui.Pump(() => box.Text.Contains("Gr\u00fc\u00dfe")), box.Text);
			}
			form.Close();
		}
	}

	[Fact]
	public void TabbedOpensATabPerConnectionAndItsCloserEndsTheActiveOne()
	{
		int port = Ui.FreePort();
		using (new Watch())
		using (FormMain form = Ui.Start(Options.UIStyle.Tab, "-i", "127.0.0.1", "-p", port.ToString()))
		{
			TabbedMDI tabs = Ui.All(form).OfType<TabbedMDI>().Single();
			Ui.Trace(port, "TabApp", "first line", "second line");
			Assert.True(Ui.Pump(() => tabs.TabCount == 1 && tabs.getActiveText().Contains("second line")));
			Assert.Matches(@"^\[\d+\] TabApp$", tabs.TabPages[0].Text);
			Ui.TraceAndEnd(port, "Gone", "bye");
			Assert.True(Ui.Pump(() => tabs.TabCount == 2 && tabs.TabPages[1].Text.EndsWith("] Gone DISCONNECTED")), tabs.TabPages[tabs.TabCount - 1].Text);
			// Without the ":::name:::" identifier the tab keeps its number title and all the text.
			Ui.TraceAndEnd(port, "", "no name");
			Assert.True(Ui.Pump(() => tabs.TabCount == 3 && Regex.IsMatch(tabs.TabPages[2].Text, @"^Window No\.-\d+- DISCONNECTED$")));
			Assert.Equal("no name", tabs.getActiveText());

			tabs.SelectedIndex = 0;
			Ui.All(form).OfType<MenuStrip>().Single().Items.Cast<ToolStripItem>().Single(i => i.Text == "x").PerformClick();
			Assert.Equal(2, tabs.TabCount);
			Assert.EndsWith("] Gone DISCONNECTED", tabs.TabPages[0].Text);
			form.Close();
		}
	}

	[Fact]
	public void MdiOpensAChildPerConnectionAndViewOptionsReachIt()
	{
		int port = Ui.FreePort();
		using (new Watch())
		using (FormMain form = Ui.Start(Options.UIStyle.MDI, "-i", "127.0.0.1", "-p", port.ToString()))
		{
			Ui.Trace(port, "MdiApp", "mdi text");
			Assert.True(Ui.Pump(() => form.MdiChildren.Length == 1 && ((FormMDIChild)form.MdiChildren[0]).GetText().Contains("mdi text")));
			FormMDIChild child = (FormMDIChild)form.MdiChildren[0];
			Assert.Matches(@"^\[\d+\] MdiApp$", child.Text);
			Ui.TraceAndEnd(port, "Gone", "bye");
			Assert.True(Ui.Pump(() => form.MdiChildren.Any(c => c.Text.EndsWith("] Gone DISCONNECTED"))));

			bool wrap = child.GetTextBox().WordWrap;
			Ui.All(form).OfType<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>()).Single(i => i.Text == "Word Wrap").PerformClick();
			Assert.NotEqual(wrap, child.GetTextBox().WordWrap);
			Options.GetInstance().SetWordWrap(wrap);

			// File > IP Settings > OK ends in connect, which stops the listener while this child is connected.
			using (Ui.Deadline(60))
			{
				typeof(FormMain).GetMethod("connect", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { "127.0.0.1", Ui.FreePort() });
			}
			Assert.True(Ui.Pump(() => child.Text.EndsWith("] MdiApp DISCONNECTED")));
			form.Close();
		}
	}

	[Fact]
	public void WindowMenuAndWindowListActivateAndCloseTabs()
	{
		int port = Ui.FreePort();
		using (Watch watch = new Watch())
		using (FormMain form = Ui.Start(Options.UIStyle.Tab, "-i", "127.0.0.1", "-p", port.ToString()))
		{
			TabbedMDI tabs = Ui.All(form).OfType<TabbedMDI>().Single();
			Ui.Trace(port, "One", "1");
			Assert.True(Ui.Pump(() => tabs.TabCount == 1));
			Ui.Trace(port, "Two", "2");
			Assert.True(Ui.Pump(() => tabs.TabCount == 2 && tabs.TabPages[1].Text.EndsWith("Two")));

			ToolStripMenuItem window = new ToolStripMenuItem();
			tabs.setupWindowsMenu(window);
			ToolStripMenuItem[] items = window.DropDownItems.OfType<ToolStripMenuItem>().ToArray();
			Assert.Equal(new[] { "&1 " + tabs.TabPages[0].Text, "&2 " + tabs.TabPages[1].Text, "&Windows..." }, items.Select(i => i.Text));
			Assert.True(items[1].Checked);
			items[0].PerformClick();
			Assert.Equal(0, tabs.SelectedIndex);

			// In the list, "Close Windows" closes the chosen tab and OK activates the one left.
			watch.OnForm = f =>
			{
				DialogMoreWindows list = f as DialogMoreWindows;
				if (list == null) return;
				ListBox box = Ui.Field<ListBox>(list, "_listBoxWindows");
				if (box.Items.Count == 2)
				{
					box.ClearSelected();
					box.SelectedIndex = 0;
					Ui.Field<Button>(list, "_buttonClosedWindows").PerformClick();
				}
				else
				{
					box.SelectedIndex = 0;
					Ui.Field<Button>(list, "_buttonOKBase").PerformClick();
				}
			};
			items[2].PerformClick();
			Assert.Single(tabs.TabPages.Cast<TabPage>());
			Assert.EndsWith("Two", tabs.SelectedTab.Text);
			form.Close();
		}
	}

	[Fact]
	public void MdiWindowListClosesTheChosenChildAtOnceAndEndsItsConnection()
	{
		int port = Ui.FreePort();
		using (Watch watch = new Watch())
		using (FormMain form = Ui.Start(Options.UIStyle.MDI, "-i", "127.0.0.1", "-p", port.ToString()))
		using (TcpClient doomed = new TcpClient("127.0.0.1", port))
		{
			byte[] name = Encoding.BigEndianUnicode.GetBytes(":::Doomed:::");
			doomed.GetStream().Write(name, 0, name.Length);
			Assert.True(Ui.Pump(() => form.MdiChildren.Length == 1 && form.MdiChildren[0].Text.EndsWith("Doomed")));
			Ui.Trace(port, "Kept", "stays");
			Assert.True(Ui.Pump(() => form.MdiChildren.Length == 2));

			// "Close Windows" closes the chosen child while the list is open; the list then shows the other.
			string[] listed = null;
			watch.OnForm = f =>
			{
				DialogMoreWindows list = f as DialogMoreWindows;
				if (list == null || listed != null) return;
				ListBox box = Ui.Field<ListBox>(list, "_listBoxWindows");
				box.ClearSelected();
				box.SelectedIndex = 0;
				Ui.Field<Button>(list, "_buttonClosedWindows").PerformClick();
				listed = box.Items.Cast<object>().Select(i => i.ToString()).ToArray();
				Ui.Field<Button>(list, "_buttonCancelBase").PerformClick();
			};
			ToolStripMenuItem window = new ToolStripMenuItem();
			Ui.Field<IMonitorWindow>(form, "_oWindow").setupWindowsMenu(window);
			window.DropDownItems.Cast<ToolStripItem>().Last().PerformClick();
			Assert.EndsWith("] Kept", Assert.Single(listed));
			Assert.EndsWith("] Kept", Assert.Single(form.MdiChildren).Text);
			doomed.ReceiveTimeout = 5000;
			Assert.Equal(0, doomed.GetStream().Read(new byte[2], 0, 2));
			form.Close();
		}
	}

	[Fact]
	public void ClearSaveLinesAndTheSizeLimitWorkOnTheActiveView()
	{
		int port = Ui.FreePort();
		using (Watch watch = new Watch())
		using (FormMain form = Ui.Start(Options.UIStyle.Tab, "-i", "127.0.0.1", "-p", port.ToString()))
		{
			TabbedMDI tabs = Ui.All(form).OfType<TabbedMDI>().Single();
			Ui.Trace(port, "Big", Enumerable.Range(0, 700).Select(i => new string('x', 30) + i).ToArray());
			Assert.True(Ui.Pump(() => tabs.TabCount == 1 && tabs.getActiveText().Contains("x699")));
			Assert.True(tabs.isSaveAsFeatureEnabled());
			Assert.True(Ui.Pump(() => Ui.All(form).OfType<StatusStrip>().Single().Items[1].Text == "Lines : 701"));

			// 23 KB of text is over 10 KB by more than a tenth, so the oldest text goes and 11 KB stays.
			tabs.limitTextSize(10);
			Assert.Equal(11 * 1024, tabs.getActiveText().Length);
			Assert.EndsWith("x699" + Environment.NewLine, tabs.getActiveText());
			tabs.limitTextSize(0);
			Assert.Equal(11 * 1024, tabs.getActiveText().Length);

			// With warn-before-clearing set, No keeps the text.
			Options.GetInstance().SetWarnClear(true);
			watch.Answer = "No";
			Menu(form, "&Edit", "Clear All").PerformClick();
			Options.GetInstance().SetWarnClear(false);
			Assert.Contains(watch.Seen, s => s.Contains("Do you really want to delete all text"));
			Assert.EndsWith("x699" + Environment.NewLine, tabs.getActiveText());

			Menu(form, "&Edit", "Clear All").PerformClick();
			Assert.Equal("", tabs.getActiveText());
			Assert.False(tabs.isSaveAsFeatureEnabled());
			form.Close();
		}
	}

	[Fact]
	public void IpSettingsOkSavesTheSettingAndHistoryAndMovesTheListenerWhileTracersAreConnected()
	{
		BririTor.Monitor.AllIPSettings history = IPSettings.getSettingsManager();
		foreach (string name in new[] { "kept", "doomed" })
		{
			IPSettings setting = new IPSettings();
			setting.SetName(name);
			setting.setPort(name == "kept" ? 4711 : 4712);
			setting.SetSettingsID(history.MaxID);
			history.AddAsLast(setting);
		}
		int port = Ui.FreePort();
		int newPort = Ui.FreePort();
		using (Ui.Deadline(90))
		using (Watch watch = new Watch())
		using (FormMain form = Ui.Start(Options.UIStyle.Tab, "-i", "127.0.0.1", "-p", port.ToString()))
		{
			TabbedMDI tabs = Ui.All(form).OfType<TabbedMDI>().Single();
			Ui.Trace(port, "Live", "connected");
			Assert.True(Ui.Pump(() => tabs.TabCount == 1));

			string chosenPort = null;
			watch.OnForm = f =>
			{
				LanvoTia.Receiver.DialogIPSettings dialog = f as LanvoTia.Receiver.DialogIPSettings;
				if (dialog == null || !dialog.Visible) return;
				ListView rows = Ui.Field<ListView>(dialog, "_listViewHistory");
				TextBox portBox = Ui.Field<TextBox>(dialog, "_textBoxPortNumber");
				if (chosenPort == null)
				{
					rows.Items.Cast<ListViewItem>().Single(r => r.Text == "kept").Selected = true;
					chosenPort = portBox.Text;
					rows.SelectedItems.Clear();
					rows.Items.Cast<ListViewItem>().Single(r => r.Text == "doomed").Selected = true;
					dialog.GetType().GetMethod("_listViewHistory_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
						.Invoke(dialog, new object[] { rows, new KeyEventArgs(Keys.Delete) });
					portBox.Text = "not a port";
				}
				else
				{
					Ui.Field<TextBox>(dialog, "_textBoxName").Text = "moved";
					portBox.Text = newPort.ToString();
				}
				Ui.Field<TextBox>(dialog, "_textBoxServerName").Text = "127.0.0.1";
				Ui.Field<Button>(dialog, "_buttonOKBase").PerformClick();
			};
			Menu(form, "&File", "IP Settings ...").PerformClick();

			Assert.Equal("4711", chosenPort);
			Assert.Contains(watch.Seen, s => s.Contains("Input string was not in a correct format"));
			Assert.True(Ui.Pump(() => Ui.Status(form) == "Server: 127.0.0.1 Port: " + newPort));
			Assert.True(Ui.Pump(() => tabs.TabPages[0].Text.EndsWith(" DISCONNECTED")));

			BririTor.Monitor.AllIPSettings saved = new BririTor.Monitor.AllIPSettings();
			saved.LoadSettings(Locations.GetAllSettingsFilename());
			Assert.NotNull(saved.FindByName("kept"));
			Assert.Null(saved.FindByName("doomed"));
			Assert.Equal(newPort, saved.FindByName("moved").getPort());
			IPSettings active = new IPSettings();
			active.LoadSettings(Locations.GetSettingsFilename());
			Assert.Equal("moved", active.GetName());
			Assert.Equal(newPort, active.getPort());

			// Cancel leaves the setting as it was.
			watch.OnForm = f =>
			{
				LanvoTia.Receiver.DialogIPSettings dialog = f as LanvoTia.Receiver.DialogIPSettings;
				if (dialog == null || !dialog.Visible) return;
				Ui.Field<TextBox>(dialog, "_textBoxName").Text = "cancelled";
				Ui.Field<Button>(dialog, "_buttonCancelBase").PerformClick();
			};
			Menu(form, "&File", "IP Settings ...").PerformClick();
			Assert.Equal("moved", IPSettings.getInstance().GetName());
			form.Close();
		}
	}

	[Fact]
	public void ANamedSettingIsUsedAtStartAndAnUnknownNameAsksForOne()
	{
		IPSettings named = new IPSettings();
		named.SetName("Named");
		named.setAddress("127.0.0.1");
		named.setPort(Ui.FreePort());
		named.SetSettingsID(IPSettings.getSettingsManager().MaxID);
		IPSettings.getSettingsManager().AddAsLast(named);
		using (new Watch())
		using (FormMain form = Ui.Start(Options.UIStyle.SDI, "-n", " named "))
		{
			Assert.Equal("Server: 127.0.0.1 Port: " + named.getPort(), Ui.Status(form));
			form.Close();
		}
		int port = Ui.FreePort();
		using (Watch watch = new Watch())
		{
			watch.OnForm = f =>
			{
				LanvoTia.Receiver.DialogIPSettings dialog = f as LanvoTia.Receiver.DialogIPSettings;
				if (dialog == null || !dialog.Visible) return;
				Ui.Field<TextBox>(dialog, "_textBoxServerName").Text = "127.0.0.1";
				Ui.Field<TextBox>(dialog, "_textBoxPortNumber").Text = port.ToString();
				Ui.Field<Button>(dialog, "_buttonOKBase").PerformClick();
			};
			using (FormMain form = Ui.Start(Options.UIStyle.SDI, "-n", "nobody"))
			{
				Assert.Contains(watch.Seen, s => s.Contains("Name 'nobody' not found."));
				Assert.Equal("Server: 127.0.0.1 Port: " + port, Ui.Status(form));
				form.Close();
			}
		}
	}
}
