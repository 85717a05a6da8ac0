/*
 * An MDI child window that shows text received for one client connection. SendTCPData may be
 * called off the GUI thread; it adds text to a locked StringBuilder and posts FlushBuffer to the
 * GUI thread. FlushBuffer appends the text, restores any selection the user made, and sets the
 * title once from the first title received. CreateChild builds the window on the parent's GUI
 * thread and polls until it exists. Closing the window shuts the connection down and stops
 * ConnectionClosed from adding the DISCONNECTED marker.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using LanvoTia;

public class FormMDIChild : System.Windows.Forms.Form, IProtocol {

	private System.ComponentModel.IContainer components;

	private BririTor.Monitor.TextBoxTraceView _textBoxData;



	/// <summary>
	/// Taken from the shared title provider at creation and passed back to it in FlushBuffer to
	/// build the full caption.
	/// </summary>
	private int _windowNumber;
	/// <summary>
	/// Set in FormClosing so that a ConnectionClosed call arriving after closing began leaves the
	/// title alone.
	/// </summary>
	private bool _closing = false;
	/// <summary>
	/// Makes only the first title passed to SendTCPData count; titles from later calls are ignored.
	/// </summary>
	private bool _titleSet = false;
	private IClientSocket _connection = null;


	protected override void Dispose(bool disposing) {
		if (disposing && components != null) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent() {
		this._textBoxData = new BririTor.Monitor.TextBoxTraceView();
		this.SuspendLayout();
		// 
		// _textBoxData
		// 
		this._textBoxData.Dock = System.Windows.Forms.DockStyle.Fill;
		this._textBoxData.Location = new System.Drawing.Point(0, 0);
		this._textBoxData.Multiline = true;
		this._textBoxData.Name = "_textBoxData";
		this._textBoxData.Size = new System.Drawing.Size(740, 469);
		this._textBoxData.TabIndex = 0;
		this._textBoxData.WordWrap = false;
		// 
		// FormMDIChild
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(740, 469);
		this.Controls.Add(this._textBoxData);
		this.Name = "FormMDIChild";
		Load += new System.EventHandler(this.FormMDIChild_Load);
		this.ResumeLayout(false);
		this.PerformLayout();
	}


	public FormMDIChild(int windowNumber) {
		this._windowNumber = windowNumber;
		this.InitializeComponent();
		this.FormClosing += new FormClosingEventHandler(this.FormMDIChild_FormClosing);
	}

	private void FormMDIChild_Load(object sender, EventArgs e) {
		ApplyOptions();
	}

	private void FormMDIChild_FormClosing(object sender, FormClosingEventArgs e) {
		this._closing = true;
		// The reference is cleared after Shutdown, so a second FormClosing, for example from
		// CloseWhileDialogOpen, does not shut the connection down again.
		if (_connection != null) {
			_connection.Shutdown();
			_connection = null;
		}
	}


	/// <summary>
	/// Closes the window as Close() does, also while a modal dialog is open, where Mono drops
	/// Close(): FormClosing ends the connection, Closed lets Mono's MDI client take the window out
	/// and activate the next one, and Dispose does that on Windows.
	/// </summary>
	internal void CloseWhileDialogOpen() {
		OnFormClosing(new FormClosingEventArgs(CloseReason.UserClosing, false));
		OnClosed(EventArgs.Empty);
		Dispose();
	}

	public ITraceView GetMainView() {
		throw new Exception("Must never be called for MDI child.");
	}


	public void SendTCPData(String text, string title) {
		// The title is only stored here; FlushBuffer applies it on the GUI thread.
		if (!_titleSet) {
			_pendingTitle = title;
			_titleSet = true;
		}
		this.AppendBuffered(text);
	}

	public void Initialize(IClientSocket connection) {
		this._connection = connection;
	}

	public void ConnectionClosed() {
		if (!_closing) {
			this.ShowDisconnected();
		}
	}

	/// <summary> Called when disconnected from a real remote PC. </summary>
	private void ShowDisconnected() {
		// Form.Text may only be changed on the GUI thread, so calls from other threads are
		// posted there with BeginInvoke; a blocking Invoke would hang while the GUI thread waits
		// in ConnectionServer.Shutdown for this receiver thread to end.
		if (InvokeRequired) {
			BeginInvoke(new SimpleDelegate(this.ShowDisconnected));
		} else {
			this.Text += " DISCONNECTED";
		}
	}



	internal void AppendBuffered(String text) {
		// Text from several calls can gather before a flush runs. Each call posts its own
		// FlushBuffer, and a flush that finds the buffer already emptied appends an empty string.
		lock (_lock) {
			_buffer.Append(text);
		}
		_textBoxData.BeginInvoke(new SimpleDelegate(this.FlushBuffer));
	}

	internal void FlushBuffer() {
		string text = "";
		// Swapping in a fresh StringBuilder under the lock hands the gathered text to this flush
		// while senders go on appending to the new one.
		lock (_lock) {
			text = _buffer.ToString();
			_buffer = new StringBuilder();
		}

		// AppendText moves the caret to the end. If the user had text selected, say 5 characters
		// from position 100, that selection is restored and scrolled to. With no selection the
		// view follows the new text.
		int selectionStart = _textBoxData.SelectionStart;
		int selectionLength = _textBoxData.SelectionLength;
		_textBoxData.AppendText(text);
		if (selectionLength > 0) {
			_textBoxData.SelectionStart = selectionStart;
			_textBoxData.SelectionLength = selectionLength;
			_textBoxData.ScrollToCaret();
		}
		// Runs once, because the title is reset to empty here and SendTCPData sets it only on its
		// first call.
		if (_pendingTitle.Length > 0) {
			this.Text = s_titles.GetTitle(_windowNumber, _pendingTitle);
			_pendingTitle = "";
		}
	}



	private delegate void SimpleDelegate();

	internal static FormMDIChild CreateChild(Form parent) {
		// The child must be created on the thread that owns the parent, so this must not be called
		// on that thread: the posted call could not run while this loop sleeps in 20 ms steps.
		System.IAsyncResult result = parent.BeginInvoke(new CreateChildDelegate(CreateChildOnGuiThread), new Object[] { parent });
		while (!result.IsCompleted) {
			System.Threading.Thread.Sleep(20);
		}
		Object created = parent.EndInvoke(result);
		return created as FormMDIChild;
	}

	private delegate FormMDIChild CreateChildDelegate(Form parent);


	private static FormMDIChild CreateChildOnGuiThread(Form parent) {
		int windowNumber = s_titles.NextNumber();
		string title = s_titles.GetTitle(windowNumber);

		bool maximize = false;
		// Only the first child is set to maximized explicitly.
		if (parent.MdiChildren.Length == 0) {
			maximize = true;
		} 
	 
		FormMDIChild child = new FormMDIChild(windowNumber);
		child.MdiParent = parent;
		if (maximize) {
			child.WindowState = FormWindowState.Maximized;
		}
		child.Text = title;
		child.Show();
		return child;
	}

	public BririTor.Monitor.TextBoxTraceView GetTextBox() {
		return this._textBoxData;
	}

	public string GetText() {
		return GetTextBox().Text;
	}

	public int GetLineCount() {
		return _textBoxData.Lines.Length;
	}

	public void Clear(bool warn) {
		// With warn set, DeleteWindowText decides whether to go ahead; a false result leaves the
		// text untouched.
		if (warn) {
			if (!BririTor.Monitor.SearchDlgUtility.DeleteWindowText(this)) {
				return;
			}
		}
		_textBoxData.Clear();
	}

	public void LimitTextSize(long maxSize) {
		BririTor.Monitor.SearchDlgUtility.TrimTopFilterText(_textBoxData, maxSize);
	}

	public void ApplyOptions() {
		_textBoxData.BackColor = Options.GetInstance().GetBackColor();
		_textBoxData.ForeColor = Options.GetInstance().GetForeColor();
		_textBoxData.Font = Options.GetInstance().GetFont();
		_textBoxData.WordWrap = Options.GetInstance().GetWordWrap();
	}

	/// <summary>
	/// Shared by every child, so window numbers come from one sequence across the process.
	/// </summary>
	static private WindowTitleProvider s_titles = new WindowTitleProvider();
	private StringBuilder _buffer = new StringBuilder();
	private string _pendingTitle = "";
	/// <summary>
	/// Guards _buffer, which is appended on the sending thread and swapped on the GUI thread.
	/// </summary>
	private Object _lock = new Object();
}
