using System;
using System.Text;
using System.Windows.Forms;

namespace BririTor.Monitor
{
	public class SocketWindow : TabPage, IMessager, IMonitorWindow
	{
		private TextBoxMonitor textbox;
		private int tabNumber;
		private bool disconnected;
		private bool connected;
		private Monitor monitor;
		private string monitorName = "";

		/// <summary>
		/// Filled by socket threads and emptied on the UI thread; every access takes
		/// socketThreadLock.
		/// </summary>
		private StringBuilder staticBuffer = new StringBuilder();
		private object socketThreadLock = new object();

		private static SocketWindowResources resources = new SocketWindowResources();

		delegate void EventDelegate();

		public SocketWindow(int _tabNumber)
		{
			tabNumber = _tabNumber;
			textbox = new TextBoxMonitor();
			textbox.WordWrap = false;
			textbox.Multiline = true;
			textbox.Dock = DockStyle.Fill;
			Controls.Add(textbox);

			SetupSettings();
		}

		public void Cancel()
		{
			disconnected = true;
			if(monitor != null)
			{
				monitor.Cancel();
				monitor = null;
			}
		}

		public IMessager GetSocketMessager()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void SetMonitorName(string monitorAddress, string monitorName)
		{
			// The name is set only the first time; the address text is appended on every call.
			if(!connected)
			{
				this.monitorName = monitorName;
				connected = true;
			}
			AppendText(monitorAddress);
		}

		public void SetMonitor(Monitor _monitor)
		{
			this.monitor = _monitor;
		}

		/// <summary>
		/// The tab is marked DISCONNECTED only when Cancel has not already run.
		/// </summary>
		public void VerifyConnected()
		{
			// after excution of socket job this method is called to verify if connection still alive
			if(!disconnected)
			{
				// after socket connection goes down
				FinishConnection();
			}
		}

		private void FinishConnection()
		{
			// Invoke blocks the calling socket thread until the title has been changed on the UI
			// thread.
			if(this.InvokeRequired)
			{
				EventDelegate deleg = new EventDelegate(FinishConnection);
				this.Invoke(deleg);
			}
			else
			{
				Text = Text + " DISCONNECTED";
			}
		}

		internal void AppendText(string _s)
		{
			lock (socketThreadLock)
			{
				staticBuffer.Append(_s);
			}
			// invoke InvokeAppendText using AppendTextDelegate
			textbox.BeginInvoke(new AppendTextDelegate(InvokeAppendText));
		}

		private delegate void AppendTextDelegate();
		internal void InvokeAppendText()
		{
			// this is used form control (this and textbox) thread
			string s = "";
			lock (socketThreadLock)
			{
				s = staticBuffer.ToString();
				// The buffer is swapped out under the lock so appends arriving during UI work land
				// in the fresh buffer.
				staticBuffer = new StringBuilder();
			}

			int start = textbox.SelectionStart;
			int len = textbox.SelectionLength;
			textbox.AppendText(s);
			// Restores a user selection that AppendText would otherwise move to the end.
			if(len > 0)
			{
				// if selected text in textbox - return start and start + len
				textbox.SelectionStart = start;
				textbox.SelectionLength = len;
				textbox.ScrollToCaret();
			}

			if(monitorName.Length > 0)
			{
				Text = resources.GetTitleFromIPAndName(tabNumber, monitorName);
				// Cleared so the title is rebuilt only once per connection.
				monitorName = "";
			}
		}

		// creates SocketWindow inside SocketBar(_dockContent)
		internal static SocketWindow ShowSocketWindow(SocketBar _dockContent)
		{
			object[] parents = new object[1];
			parents[0] = _dockContent;

			MakeSocketWindow s = new MakeSocketWindow(MakeNewSocketWindow);
			IAsyncResult ars = _dockContent.BeginInvoke(s, parents);
			// Polls instead of calling EndInvoke directly; a call from the UI thread of
			// _dockContent would never finish.
			while (!ars.IsCompleted)
			{
				System.Threading.Thread.Sleep(20);
			}

			object obj = _dockContent.EndInvoke(ars);
			SocketWindow sock = obj as SocketWindow;

			return sock;
		}

		private delegate SocketWindow MakeSocketWindow(SocketBar parent);

		private static SocketWindow MakeNewSocketWindow(SocketBar parent)
		{
			int nxt = resources.GetNextTabNumber();
			string title = resources.GetCompleteTitle(nxt);

			SocketWindow window = new SocketWindow(nxt);
			parent.TabPages.Add((TabPage)window);
			parent.SelectedTab = (TabPage)window;

			window.Text = title;
			return window;
		}

		public TextBoxMonitor MonitorTextBox
		{
			get { return textbox; }
		}

		public string GetAllText()
		{
			return textbox.Text;
		}

		public int LineCount
		{
			get { return textbox.Lines.Length; }
		}

		public void Clear(bool ask)
		{
			if(ask && !SearchUtils.IsForm(this.TopLevelControl as Form)) return;

			textbox.Clear();
		}

		public void SelectText(long selectionLength)
		{
			SearchUtils.DoSelectText(textbox, selectionLength);
		}

		// change settings of host controls
		public void SetupSettings()
		{
			textbox.BackColor = Settings.GetSettings().MonitorBackColor;
			textbox.ForeColor = Settings.GetSettings().MonitorForeColor;
			textbox.Font = Settings.GetSettings().MonitorFont;
			textbox.WordWrap = Settings.GetSettings().MonitorWordWrap;
		}
	}
}
