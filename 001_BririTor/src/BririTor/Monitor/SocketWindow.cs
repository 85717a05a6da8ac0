using System;
using System.Text;
using System.Windows.Forms;
using LanvoTia;

namespace BririTor.Monitor
{
	public class SocketWindow : TabPage, IProtocol
	{
		private TextBoxTraceView textbox;
		private int tabNumber;
		private bool disconnected;
		private bool connected;
		private IClientSocket connection;
		private string monitorName = "";

		/// <summary>
		/// Filled by socket threads and emptied on the UI thread; every access takes
		/// socketThreadLock.
		/// </summary>
		private StringBuilder buffer = new StringBuilder();
		private object socketThreadLock = new object();

		private static WindowTitleProvider titles = new WindowTitleProvider();

		delegate void EventDelegate();

		public SocketWindow(int _tabNumber)
		{
			tabNumber = _tabNumber;
			textbox = new TextBoxTraceView();
			textbox.WordWrap = false;
			textbox.Multiline = true;
			textbox.Dock = DockStyle.Fill;
			Controls.Add(textbox);

			SetupSettings();
		}

		public void Cancel()
		{
			disconnected = true;
			if(connection != null)
			{
				connection.Shutdown();
				connection = null;
			}
		}

		public IProtocol GetSocketMessager()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void SendTCPData(string data, string monitorName)
		{
			// The name is set only the first time; the text is appended on every call.
			if(!connected)
			{
				this.monitorName = monitorName;
				connected = true;
			}
			AppendText(data);
		}

		public void Initialize(IClientSocket _connection)
		{
			this.connection = _connection;
		}

		/// <summary>
		/// The tab is marked DISCONNECTED only when Cancel has not already run.
		/// </summary>
		public void ConnectionClosed()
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
			// Posted, not sent: the UI thread may itself be waiting for this socket thread to end
			// (ConnectionServer.Shutdown joins it), so a blocking Invoke would hang both.
			if(this.InvokeRequired)
			{
				EventDelegate deleg = new EventDelegate(FinishConnection);
				this.BeginInvoke(deleg);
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
				buffer.Append(_s);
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
				s = buffer.ToString();
				// The buffer is swapped out under the lock so appends arriving during UI work land
				// in the fresh buffer.
				buffer = new StringBuilder();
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
				Text = titles.GetTitle(tabNumber, monitorName);
				// Cleared so the title is rebuilt only once per connection.
				monitorName = "";
			}
		}

		// creates SocketWindow inside TabbedMDI(parent)
		internal static SocketWindow ShowSocketWindow(TabbedMDI parent)
		{
			object[] parents = new object[1];
			parents[0] = parent;

			MakeSocketWindow s = new MakeSocketWindow(MakeNewSocketWindow);
			IAsyncResult ars = parent.BeginInvoke(s, parents);
			// Polls instead of calling EndInvoke directly; a call from the UI thread of
			// parent would never finish.
			while (!ars.IsCompleted)
			{
				System.Threading.Thread.Sleep(20);
			}

			object obj = parent.EndInvoke(ars);
			return obj as SocketWindow;
		}

		private delegate SocketWindow MakeSocketWindow(TabbedMDI parent);

		private static SocketWindow MakeNewSocketWindow(TabbedMDI parent)
		{
			int nxt = titles.NextNumber();
			string title = titles.GetTitle(nxt);

			SocketWindow window = new SocketWindow(nxt);
			parent.TabPages.Add(window);
			parent.SelectedTab = window;

			window.Text = title;
			return window;
		}

		public TextBoxTraceView MonitorTextBox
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
			if(ask && !SearchDlgUtility.DeleteWindowText(this.TopLevelControl as Form)) return;

			textbox.Clear();
		}

		public void LimitTextSize(long maxSize)
		{
			SearchDlgUtility.TrimTopFilterText(textbox, maxSize);
		}

		// change settings of host controls
		public void SetupSettings()
		{
			textbox.BackColor = Options.GetInstance().GetBackColor();
			textbox.ForeColor = Options.GetInstance().GetForeColor();
			textbox.Font = Options.GetInstance().GetFont();
			textbox.WordWrap = Options.GetInstance().GetWordWrap();
		}
	}
}
