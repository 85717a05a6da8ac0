/*
 * Checks for a newer program version and shows the result in an embedded browser. Load shows the
 * running assembly version and a waiting page, then starts a BackgroundWorker that fetches the
 * version-info page. The worker writes the fetched text to _httpDocument, any exception message to
 * _error, and may build _versionInfo. RunWorkerCompleted then runs on the UI thread: it stops the
 * progress animation, re-enables OK and chooses a network-error page, the version info or a
 * fallback page. StartDownload must reset these shared fields before every run.
 */
using System;
using System.Net;

public class DialogCheckVersion : BririTor.Monitor.DialogBase 
{
	private const string VERSION_INFO_URL = "http://www.vendor.example/VersionInfo.aspx";

	private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.ProgressBar _progressBar;
    private System.Windows.Forms.WebBrowser _webBrowser;
    private System.Windows.Forms.Timer _timer;
    private System.Windows.Forms.Label _labelVersion;
    private System.Windows.Forms.Panel panel1;
	private System.ComponentModel.BackgroundWorker backgroundWorker1;
	private bool _cancelDownload = false ;
	/// <summary>
	/// Written on the worker thread and read in RunWorkerCompleted; empty means nothing was
	/// received, because the run was cancelled or failed.
	/// </summary>
	private string _httpDocument = "" ;
	/// <summary>
	/// Non-empty only when GetHTTPDocument caught an exception; RunWorkerCompleted checks it before
	/// anything else.
	/// </summary>
	private string _error = "" ;
	/// <summary>
	/// Built on the worker thread, or in RunWorkerCompleted if the worker did not build it; while
	/// it is null, ShowVersionInfo does nothing.
	/// </summary>
	private VersionInfo _versionInfo = null ;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
		this.components = new System.ComponentModel.Container();
		this._progressBar = new System.Windows.Forms.ProgressBar();
		this._webBrowser = new System.Windows.Forms.WebBrowser();
		this._timer = new System.Windows.Forms.Timer(this.components);
		this._labelVersion = new System.Windows.Forms.Label();
		this.panel1 = new System.Windows.Forms.Panel();
		this.panel1.SuspendLayout();
		this.SuspendLayout();
		// 
		// _labelTitle
		// 
		this._labelTitle.Size = new System.Drawing.Size(593, 56);
		// 
		// _labelSeparatorTop
		// 
		this._labelSeparatorTop.Size = new System.Drawing.Size(594, 2);
		// 
		// _labelSeparatorBottom
		// 
		this._labelSeparatorBottom.Location = new System.Drawing.Point(0, 327);
		this._labelSeparatorBottom.Size = new System.Drawing.Size(594, 2);
		// 
		// _buttonCancelBase
		// 
		this._buttonCancelBase.Location = new System.Drawing.Point(507, 339);
		// 
		// _buttonOKBase
		// 
		this._buttonOKBase.Location = new System.Drawing.Point(426, 339);
		// 
		// _buttonHelpBase
		// 
		this._buttonHelpBase.Location = new System.Drawing.Point(330, 339);
		// 
		// _progressBar
		// 
		this._progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
		this._progressBar.Location = new System.Drawing.Point(14, 339);
		this._progressBar.Name = "_progressBar";
		this._progressBar.Size = new System.Drawing.Size(260, 23);
		this._progressBar.TabIndex = 6;
		// 
		// _webBrowser
		// 
		this._webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
		this._webBrowser.IsWebBrowserContextMenuEnabled = false;
		this._webBrowser.Location = new System.Drawing.Point(0, 0);
		this._webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
		this._webBrowser.Name = "_webBrowser";
		this._webBrowser.Size = new System.Drawing.Size(566, 229);
		this._webBrowser.TabIndex = 7;
		// 
		// _timer
		// 
		this._timer.Interval = 300;
		// 
		// _labelVersion
		// 
		this._labelVersion.AutoSize = true;
		this._labelVersion.Location = new System.Drawing.Point(9, 64);
		this._labelVersion.Name = "_labelVersion";
		this._labelVersion.Size = new System.Drawing.Size(35, 13);
		this._labelVersion.TabIndex = 8;
		this._labelVersion.Text = "label1";
		// 
		// panel1
		// 
		this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
		this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
		this.panel1.Controls.Add(this._webBrowser);
		this.panel1.Location = new System.Drawing.Point(12, 80);
		this.panel1.Name = "panel1";
		this.panel1.Size = new System.Drawing.Size(570, 233);
		this.panel1.TabIndex = 9;
		// 
		// DialogCheckVersion
		// 
		this.AcceptButton = this._buttonOKBase;
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(594, 374);
		this.Controls.Add(this.panel1);
		this.Controls.Add(this._labelVersion);
		this.Controls.Add(this._progressBar);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
		this.MinimumSize = new System.Drawing.Size(500, 300);
		this.Name = "DialogCheckVersion";
		this.Text = "DialogCheckVersion";
		this.Load += new System.EventHandler(this.DialogCheckVersion_Load);
		this.Controls.SetChildIndex(this._labelTitle, 0);
		this.Controls.SetChildIndex(this._labelSeparatorTop, 0);
		this.Controls.SetChildIndex(this._labelSeparatorBottom, 0);
		this.Controls.SetChildIndex(this._buttonCancelBase, 0);
		this.Controls.SetChildIndex(this._buttonOKBase, 0);
		this.Controls.SetChildIndex(this._buttonHelpBase, 0);
		this.Controls.SetChildIndex(this._progressBar, 0);
		this.Controls.SetChildIndex(this._labelVersion, 0);
		this.Controls.SetChildIndex(this.panel1, 0);
		this.panel1.ResumeLayout(false);
		this.ResumeLayout(false);
		this.PerformLayout();

    }
    #endregion

	public DialogCheckVersion() : base()
	{
		this.InitializeComponent();

		this.ShowHelp = false;

		this.TitleText = "Check for Newer Version" ;
	}

	private void DialogCheckVersion_Load(object sender, EventArgs e)
	{
		// The worker is created here rather than in InitializeComponent, so StartDownload must not
		// run before Load.
		backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
		backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler( this.backgroundWorker1_DoWork );
		backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
		backgroundWorker1.WorkerSupportsCancellation = true;
		_buttonCancelBase.Click += new EventHandler(this._buttonCancel_Click);

		// timer
        _timer.Enabled = false;
		// Ticks every 300 ms (the interval set in InitializeComponent) while a download runs, to
		// animate the progress bar.
		_timer.Tick += new EventHandler(this.timer_OnTimer) ;

		// progress bar
        _progressBar.Visible = false;

		// software version
		_labelVersion.Text = string.Format("You are using version {0} of BririTor.", this.AssemblyVersion ) ;

		// web browser content
		_webBrowser.DocumentText = string.Format( "<html><head></head><body>{0}</body></html>", 
			"<p> Contacting <b>http://www.vendor.example</b> to check for newer version.</p>" + 
			"<p>This can take some time (up to 20 seconds).</p>" ) ;

		// start
		this.StartDownload() ;
	}

	//
	// download version info
	//
	private void StartDownload()
	{
		// Clears everything left by a previous run, so RunWorkerCompleted only sees this run's
		// results.
		_cancelDownload = false ;
		_timer.Enabled = true ;
		_progressBar.Visible = true ;
		_progressBar.Value = 0 ;
		_httpDocument = "" ;
		_error = "" ;
		_versionInfo = null ;

		// OK stays disabled until RunWorkerCompleted; RunWorkerAsync throws if the worker is still
		// busy.
		_buttonOKBase.Enabled = false ;

		backgroundWorker1.RunWorkerAsync( VERSION_INFO_URL ) ;
	}

	private void CancelDownload()
	{
		_cancelDownload = true ;
		// Only requests cancellation; the worker notices it at the next checkpoint in
		// GetHTTPDocument, and a blocking GetResponse or ReadToEnd is not interrupted.
		// RunWorkerCompleted still fires.
		backgroundWorker1.CancelAsync() ;
	}

	private void timer_OnTimer(object sender, EventArgs e)
	{
		// Steps of 10 make the bar cycle 0, 10, …, 100; the next tick computes 110, which wraps to
		// 0.
		int pos = _progressBar.Value + 10 ;
		if( pos > 100)
		{
			pos = 0 ;
		}

		_progressBar.Value = pos ;
	}

	//
	// event handlers
	//
	private void _buttonOk_Click(object sender, EventArgs e)
	{
		StartDownload() ;
	}


	private void _buttonCancel_Click(object sender, EventArgs e)
	{
		CancelDownload() ;
	}

	private void _buttonHelp_Click(object sender, EventArgs e)
	{
		ShowVersionInfo() ;
	}

	private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
	{
		// Runs on the UI thread after DoWork returns, whether it succeeded, failed or was
		// cancelled.
		_buttonOKBase.Enabled = true ;
		_timer.Enabled = false;
		_progressBar.Visible = false;

		// A network failure wins over any partial document and shows the error page.
		if( _error.Length > 0 )
		{
			string html = "Network error : cannot connect to <a href=\"http://www.vendor.example\" target=\"_blank\" >http://www.vendor.example</a>" +
				" to check for new version." ;

			_webBrowser.DocumentText = string.Format( "<html><head></head><body><p>{0}</p></body></html>", html ) ;
			return ;
		}

		// try to recognize text from received HTML
		if( _httpDocument.Length > 0)
		{
			string html = "Some error occured at <b>http://www.vendor.example</b>. Please visit " ;
			html += "<a href=\"http://www.vendor.example/download.aspx\" target=\"_blank\">" ;
			html += "http://www.vendor.example/download.aspx</a> to check manually for a newer version." ;

			try
			{
				// If the worker's VersionInfo constructor threw, the text is parsed again here, so
				// that exception reaches the catch below and the fallback page is shown.
				if( _versionInfo == null)
				{
					_versionInfo = new VersionInfo( _httpDocument ) ;
				}

				// ApplicationVersion may throw for a malformed assembly version; that exception is
				// also caught below.
				_versionInfo.ParseApplicationVersion( this.ApplicationVersion ) ;

				if( _versionInfo.HasNoVersionInfo() )
				{
					_webBrowser.DocumentText = html ;
				}
				else
				{
					ShowVersionInfo() ;
				}
			}
			catch(Exception )
			{
				_webBrowser.DocumentText = html ;
			}
		}
	}

	// background thread
	private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
	{
		try
		{
			// The URL passed to RunWorkerAsync by StartDownload.
			string url = e.Argument as string ;
			string html = this.GetHTTPDocument( url) ;

			_httpDocument = html ;
			if( _httpDocument.Length > 0)
			{
				_versionInfo = new VersionInfo(_httpDocument) ;
			}
		}
		catch(Exception)
		{
			// The document is kept, so the completed handler parses it again and shows the error page.
		}
	}

	// background thread
	private string GetHTTPDocument( string url)
	{
		System.Net.HttpWebResponse webResponse = null;
		System.IO.Stream stream = null;
		System.IO.StreamReader reader = null ;

		// Pause in milliseconds before each cancellation check below.
		int timeout = 10 ; // ms

		try
		{
			WebRequest request = WebRequest.Create( url) ;
			// 20000 ms, which matches the waiting page's promise of up to 20 seconds.
			request.Timeout = 20000 ; // ms = 20 seconds 

 			System.Threading.Thread.Sleep( timeout ) ;
			// A cancelled run returns an empty string, so _httpDocument stays empty and _error
			// stays unset.
			if( backgroundWorker1.CancellationPending)
			{
				return "" ;
			}

			// Sends the current user's default credentials with the request.
			request.Credentials = CredentialCache.DefaultCredentials ;

			System.Threading.Thread.Sleep( timeout ) ;
			if( backgroundWorker1.CancellationPending)
			{
				return "" ;
			}

			// GetResponse throws WebException on timeouts, connection failures and HTTP error
			// statuses; the catch below records them.
			webResponse = (HttpWebResponse)request.GetResponse();

			System.Threading.Thread.Sleep( timeout ) ;
			if( backgroundWorker1.CancellationPending)
			{
				return "" ;
			}

			stream = webResponse.GetResponseStream();

			System.Threading.Thread.Sleep( timeout ) ;
			if( backgroundWorker1.CancellationPending)
			{
				return "" ;
			}

			reader = new System.IO.StreamReader(stream);

			System.Threading.Thread.Sleep( timeout ) ;
			if( backgroundWorker1.CancellationPending)
			{
				return "" ;
			}

			string toReturn = reader.ReadToEnd() ;

			return toReturn ;
		}
		catch( Exception ex)
		{
			// The message only marks failure; RunWorkerCompleted shows a fixed error page and
			// never shows this text.
			_error = ex.Message ;
			return "" ;
		}
		finally
		{
			// Each object is still null if the step that creates it was not reached, and they are
			// closed in the reverse order of opening.
			if( reader != null)
			{
				reader.Close() ;
			}

			if( stream != null)
			{
				stream.Close() ;
			}

			if( webResponse != null)
			{
				webResponse.Close() ;
			}
		}
	}

	public string AssemblyVersion
	{
		get
		{
			return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString() ;
		}
	}

	public int [] ApplicationVersion
	{
		get
		{
			string ver =  AssemblyVersion ;

			string[] values = ver.Split( '.' );
			if( values.Length != 4 )
			{
				throw new ArgumentException("invalid Assembly version") ;
			}

			int [] toReturn = new int[4] ;
			toReturn[0] = Convert.ToInt32(values[0]) ;
			toReturn[1] = Convert.ToInt32(values[1]) ;
			toReturn[2] = Convert.ToInt32(values[2]) ;
			toReturn[3] = Convert.ToInt32(values[3]);

			return toReturn ;
		}
	}

	private void ShowVersionInfo()
	{
		// Returns silently when no version info was parsed.
		if( _versionInfo == null)
		{
			return ;
		}

		string html = _versionInfo.GetLocalizedHTML( ApplicationVersion ) ;
		_webBrowser.DocumentText = html ;
	}
}
