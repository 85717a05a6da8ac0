/*
 * Runs the main window of a trace monitor that listens on a TCP address and port and shows the
 * received text in one of three layouts. On Load the saved options pick SDI, MDI or tabbed mode,
 * and the IMonitorWindow stored in _oWindow then answers every later request for the active text
 * box, the text to save, the Window menu and clean-up. On Shown the command line or the IP
 * settings dialog picks the address. connect then starts a ConnectionServer that gets this form as
 * its protocol factory, and a 500 ms timer starts refreshing status, menus and license state. Text
 * from network threads is buffered under a lock and appended on the UI thread. Closing asks for
 * confirmation if the options say so, then cleans up the view, saves the window placement and
 * shuts the server down.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.IO;

using System.Net;
using System.Net.Sockets;

using System.Threading;
using LanvoTia;

namespace BririTor.Monitor
{
    /// <summary>
    /// Main window. It hosts the trace view in SDI, MDI or tabbed (NET) mode, as chosen by
    /// Options. It owns the listening ConnectionServer and refreshes status and license
    /// state from a 500 ms timer.
    /// </summary>
    public class FormMain : System.Windows.Forms.Form, IProtocolFactory, IProtocol
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.FontDialog _fontDialog;
        private System.Windows.Forms.SaveFileDialog  _saveFileDialog;
        private System.Windows.Forms.ToolStripContainer _toolStripContainer;
        private System.Windows.Forms.StatusStrip _statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel _toolStripStatusLabelServerInfo;
        private System.Windows.Forms.Panel _panelSDI;
        private TextBoxTraceView _textBoxData;
        private TabbedMDI _tabbedMDI;
        private System.Windows.Forms.MenuStrip _menuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem _iPSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _testToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fontToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ansichtToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _statusBarToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _alwaysOnTopToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _toolbarToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _windowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _tileVerticalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _tileHorizontalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _cascadeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _clearToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem _aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStrip _toolStrip;
        private System.Windows.Forms.ToolStripButton _toolStripButtonSaveAs;
        private System.Windows.Forms.ToolStripButton _toolStripButtonAlwaysOnTop;
        private System.Windows.Forms.ToolStripButton _toolStripButtonWordWrap;
        private System.Windows.Forms.ToolStripButton _toolStripButtonOptions;
        private System.Windows.Forms.ToolStripButton _toolStripButtonClear;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripStatusLabel _toolStripStatusLabelLineCount;
        private System.Windows.Forms.ToolStripMenuItem _TabbedWindowCloserToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripStatusLabel _toolStripStatusLabelThreadInfo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem _cutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem importLicenseFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem checkForNewVersionToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem _findToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripStatusLabel _toolStripStatusSearchInfo;
        /// <summary>
        /// Static, so every FormMain instance shares one Find dialog. It is non-null only while
        /// that dialog is open: it is set when Find is chosen and cleared in its FormClosed
        /// handler.
        /// </summary>
        private static DialogFind m_oFormFind = null;
        /// <summary>
        /// Null until connect succeeds, and again after a failed connect. The timer shows "Not
        /// Connected" while it is null.
        /// </summary>
        private ConnectionServer _oConnectionServer;
        /// <summary>
        /// The view strategy chosen in FormMain_Load. It stays null until Load runs, so nothing
        /// that goes through it may be called before then.
        /// </summary>
        private IMonitorWindow    _oWindow;
        private String[]          _args;
        private CommandLineParser _oCommandLineParser;

        /// <summary>
        /// Set only once the license dialog step has run while the form had focus. From then on the
        /// timer stops checking.
        /// </summary>
        private bool m_blLicenseChecked = false;

        /// <summary>
        /// Static tick counter for OnTimer. The license check runs only on ticks divisible by 10.
        /// </summary>
        private static int CALL_COUNT = 0;
        private bool m_blLicenseValid = false;

        private Options.UIStyle m_oMonitorMode;

        /// <summary>
        /// Pending text from network threads waiting to be appended. writeDataMT fills it and write
        /// swaps it out, both under syncCall.
        /// </summary>
        private StringBuilder m_oStringBuilder = new StringBuilder();
        private System.Windows.Forms.Timer m_oTimer = new System.Windows.Forms.Timer();
        private object syncCall = new object();

        /// <summary>
        /// Starts at 100. It is later set to -1, 1 or the value from UnlicensedCopyNotification.
        /// After the trial dialog, a negative value ends the application.
        /// </summary>
        private int m_nLicenseType = 100;

        private delegate void InvokeDelegateWrite ();

        /// <summary>
        /// Only stores the arguments and builds the controls. Parsing the command line and
        /// connecting wait until the form is shown (handleLoad), and the view mode waits for
        /// FormMain_Load.
        /// </summary>
        public FormMain(String[] foArgs)
        {
            _args = foArgs;

            InitializeComponent();
            // Clears the designer's placeholder texts so nothing shows before the first timer tick
            // fills the labels.
            _toolStripStatusLabelServerInfo.Text    = "";            
            _toolStripStatusLabelLineCount.Text     = "";
            _toolStripStatusSearchInfo.Text         = "";
            _toolStripStatusLabelThreadInfo.Visible = false;
            _testToolStripMenuItem.Visible = false;

            // The Window menu is rebuilt by the current view each time it opens, so its list of
            // windows is always current.
            _windowToolStripMenuItem.DropDownOpening += new EventHandler(OnWindow_DropDownOpening);
            _editToolStripMenuItem.DropDownOpened += new EventHandler(editToolStripMenuItem_DropDownOpened);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this._fontDialog = new System.Windows.Forms.FontDialog();
            this._saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this._toolStripContainer = new System.Windows.Forms.ToolStripContainer();
            this._statusStrip = new System.Windows.Forms.StatusStrip();
            this._toolStripStatusLabelServerInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this._toolStripStatusLabelLineCount = new System.Windows.Forms.ToolStripStatusLabel();
            this._toolStripStatusLabelThreadInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this._panelSDI = new System.Windows.Forms.Panel();
            this._textBoxData = new TextBoxTraceView();
            this._tabbedMDI = new TabbedMDI();
            this._menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._iPSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._testToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fontToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this._cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this._clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this._findToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ansichtToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._statusBarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._alwaysOnTopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._toolbarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._windowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._tileVerticalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._tileHorizontalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._cascadeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.importLicenseFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkForNewVersionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this._aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._TabbedWindowCloserToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._toolStrip = new System.Windows.Forms.ToolStrip();
            this._toolStripButtonSaveAs = new System.Windows.Forms.ToolStripButton();
            this._toolStripButtonClear = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this._toolStripButtonOptions = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this._toolStripButtonAlwaysOnTop = new System.Windows.Forms.ToolStripButton();
            this._toolStripButtonWordWrap = new System.Windows.Forms.ToolStripButton();
            this._toolStripStatusSearchInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this._toolStripContainer.BottomToolStripPanel.SuspendLayout();
            this._toolStripContainer.ContentPanel.SuspendLayout();
            this._toolStripContainer.TopToolStripPanel.SuspendLayout();
            this._toolStripContainer.SuspendLayout();
            this._statusStrip.SuspendLayout();
            this._panelSDI.SuspendLayout();
            this._menuStrip.SuspendLayout();
            this._toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _toolStripContainer
            // 
            this._toolStripContainer.BottomToolStripPanel.Controls.Add(this._statusStrip);
            this._toolStripContainer.ContentPanel.Controls.Add(this._panelSDI);
            this._toolStripContainer.ContentPanel.Controls.Add(this._tabbedMDI);
            this._toolStripContainer.ContentPanel.Size = new System.Drawing.Size(712, 375);
            this._toolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this._toolStripContainer.Location = new System.Drawing.Point(0, 0);
            this._toolStripContainer.Name = "_toolStripContainer";
            this._toolStripContainer.Size = new System.Drawing.Size(712, 448);
            this._toolStripContainer.TabIndex = 5;
            this._toolStripContainer.Text = "toolStripContainer1";
            this._toolStripContainer.TopToolStripPanel.Controls.Add(this._menuStrip);
            this._toolStripContainer.TopToolStripPanel.Controls.Add(this._toolStrip);
            // 
            // _statusStrip
            // 
            this._statusStrip.Dock = System.Windows.Forms.DockStyle.None;
            this._statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this._toolStripStatusLabelServerInfo,
                this._toolStripStatusLabelLineCount,
                this._toolStripStatusLabelThreadInfo,
                this._toolStripStatusSearchInfo});
            this._statusStrip.Location = new System.Drawing.Point(0, 0);
            this._statusStrip.Name = "_statusStrip";
            this._statusStrip.Size = new System.Drawing.Size(712, 24);
            this._statusStrip.TabIndex = 2;
            this._statusStrip.Text = "statusStrip1";
            // 
            // _toolStripStatusLabelServerInfo
            // 
            this._toolStripStatusLabelServerInfo.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this._toolStripStatusLabelServerInfo.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this._toolStripStatusLabelServerInfo.Name = "_toolStripStatusLabelServerInfo";
            this._toolStripStatusLabelServerInfo.Size = new System.Drawing.Size(26, 19);
            this._toolStripStatusLabelServerInfo.Text = "xxx";
            // 
            // _toolStripStatusLabelLineCount
            // 
            this._toolStripStatusLabelLineCount.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this._toolStripStatusLabelLineCount.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this._toolStripStatusLabelLineCount.Name = "_toolStripStatusLabelLineCount";
            this._toolStripStatusLabelLineCount.Size = new System.Drawing.Size(176, 19);
            this._toolStripStatusLabelLineCount.Text = "_toolStripStatusLabelLineCount";
            // 
            // _toolStripStatusLabelThreadInfo
            // 
            this._toolStripStatusLabelThreadInfo.Name = "_toolStripStatusLabelThreadInfo";
            this._toolStripStatusLabelThreadInfo.Size = new System.Drawing.Size(175, 19);
            this._toolStripStatusLabelThreadInfo.Text = "_toolStripStatusLabelThreadInfo";
            // 
            // _panelSDI
            // 
            this._panelSDI.Controls.Add(this._textBoxData);
            this._panelSDI.Location = new System.Drawing.Point(191, 40);
            this._panelSDI.Name = "_panelSDI";
            this._panelSDI.Size = new System.Drawing.Size(413, 239);
            this._panelSDI.TabIndex = 5;
            // 
            // _textBoxData
            // 
            this._textBoxData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this._textBoxData.HideSelection = false;
            this._textBoxData.Location = new System.Drawing.Point(53, 58);
            this._textBoxData.MaxLength = 0;
            this._textBoxData.Multiline = true;
            this._textBoxData.Name = "_textBoxData";
            this._textBoxData.Size = new System.Drawing.Size(323, 99);
            this._textBoxData.TabIndex = 0;
            this._textBoxData.WordWrap = false;
            // 
            // _tabbedMDI
            // 
            this._tabbedMDI.Location = new System.Drawing.Point(122, 13);
            this._tabbedMDI.Multiline = true;
            this._tabbedMDI.Name = "_tabbedMDI";
            this._tabbedMDI.SelectedIndex = 0;
            this._tabbedMDI.Size = new System.Drawing.Size(200, 100);
            this._tabbedMDI.TabIndex = 4;
            // 
            // _menuStrip
            // 
            this._menuStrip.Dock = System.Windows.Forms.DockStyle.None;
            this._menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.fileToolStripMenuItem,
                this._editToolStripMenuItem,
                this.ansichtToolStripMenuItem,
                this._windowToolStripMenuItem,
                this.helpToolStripMenuItem,
                this._TabbedWindowCloserToolStripMenuItem});
            this._menuStrip.Location = new System.Drawing.Point(0, 0);
            this._menuStrip.Name = "menuStrip1";
            this._menuStrip.Size = new System.Drawing.Size(712, 24);
            this._menuStrip.TabIndex = 4;
            this._menuStrip.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.saveAsToolStripMenuItem,
                this.toolStripSeparator1,
                this._iPSettingsToolStripMenuItem,
                this.toolStripSeparator4,
                this.exitToolStripMenuItem,
                this._testToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("saveAsToolStripMenuItem.Image")));
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.saveAsToolStripMenuItem.Text = "Save as ...";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this._saveAsToolStripButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(161, 6);
            // 
            // _iPSettingsToolStripMenuItem
            // 
            this._iPSettingsToolStripMenuItem.Name = "_iPSettingsToolStripMenuItem";
            this._iPSettingsToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this._iPSettingsToolStripMenuItem.Text = "IP Settings ...";
            this._iPSettingsToolStripMenuItem.Click += new System.EventHandler(this.handleMenuIPSettings);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(161, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.handleExit);
            // 
            // _testToolStripMenuItem
            // 
            this._testToolStripMenuItem.Name = "_testToolStripMenuItem";
            this._testToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this._testToolStripMenuItem.Text = "&Test";
            this._testToolStripMenuItem.Click += new System.EventHandler(this.handleCollectGarbage);
            // 
            // _editToolStripMenuItem
            // 
            this._editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.fontToolStripMenuItem,
                this.toolStripSeparator5,
                this._cutToolStripMenuItem,
                this._copyToolStripMenuItem,
                this._pasteToolStripMenuItem,
                this._deleteToolStripMenuItem,
                this.toolStripSeparator6,
                this._clearToolStripMenuItem,
                this.toolStripSeparator7,
                this._findToolStripMenuItem,
                this.toolStripSeparator10,
                this.optionsToolStripMenuItem});
            this._editToolStripMenuItem.Name = "_editToolStripMenuItem";
            this._editToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
            this._editToolStripMenuItem.Text = "&Edit";
            // 
            // fontToolStripMenuItem
            // 
            this.fontToolStripMenuItem.Name = "fontToolStripMenuItem";
            this.fontToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.fontToolStripMenuItem.Text = "&Font";
            this.fontToolStripMenuItem.Click += new System.EventHandler(this.fontToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(146, 6);
            // 
            // _cutToolStripMenuItem
            // 
            this._cutToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_cutToolStripMenuItem.Image")));
            this._cutToolStripMenuItem.Name = "_cutToolStripMenuItem";
            this._cutToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this._cutToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this._cutToolStripMenuItem.Text = "Cut";
            this._cutToolStripMenuItem.Click += new System.EventHandler(this.handleCut);
            // 
            // _copyToolStripMenuItem
            // 
            this._copyToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_copyToolStripMenuItem.Image")));
            this._copyToolStripMenuItem.Name = "_copyToolStripMenuItem";
            this._copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this._copyToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this._copyToolStripMenuItem.Text = "Copy";
            this._copyToolStripMenuItem.Click += new System.EventHandler(this.handleCopy);
            // 
            // _pasteToolStripMenuItem
            // 
            this._pasteToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_pasteToolStripMenuItem.Image")));
            this._pasteToolStripMenuItem.Name = "_pasteToolStripMenuItem";
            this._pasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this._pasteToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this._pasteToolStripMenuItem.Text = "Paste";
            this._pasteToolStripMenuItem.Click += new System.EventHandler(this.handlePaste);
            // 
            // _deleteToolStripMenuItem
            // 
            this._deleteToolStripMenuItem.Name = "_deleteToolStripMenuItem";
            this._deleteToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this._deleteToolStripMenuItem.Text = "Delete";
            this._deleteToolStripMenuItem.Click += new System.EventHandler(this.handleDelete);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(146, 6);
            // 
            // _clearToolStripMenuItem
            // 
            this._clearToolStripMenuItem.Name = "_clearToolStripMenuItem";
            this._clearToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this._clearToolStripMenuItem.Text = "Clear All";
            this._clearToolStripMenuItem.Click += new System.EventHandler(this.handleClearAll);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(146, 6);
            // 
            // _findToolStripMenuItem
            // 
            this._findToolStripMenuItem.Name = "_findToolStripMenuItem";
            this._findToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this._findToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this._findToolStripMenuItem.Text = "Find ...";
            this._findToolStripMenuItem.Click += new System.EventHandler(this.handleFindToolStripMenuItem);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(146, 6);
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("optionsToolStripMenuItem.Image")));
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.optionsToolStripMenuItem.Text = "Options ...";
            this.optionsToolStripMenuItem.Click += new System.EventHandler(this.handleMenuOptions);
            // 
            // ansichtToolStripMenuItem
            // 
            this.ansichtToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this._statusBarToolStripMenuItem,
                this._alwaysOnTopToolStripMenuItem,
                this._toolbarToolStripMenuItem});
            this.ansichtToolStripMenuItem.Name = "ansichtToolStripMenuItem";
            this.ansichtToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.ansichtToolStripMenuItem.Text = "&View";
            // 
            // _statusBarToolStripMenuItem
            // 
            this._statusBarToolStripMenuItem.Name = "_statusBarToolStripMenuItem";
            this._statusBarToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this._statusBarToolStripMenuItem.Text = "Status Bar";
            this._statusBarToolStripMenuItem.Click += new System.EventHandler(this.handleStatusBar);
            // 
            // _alwaysOnTopToolStripMenuItem
            // 
            this._alwaysOnTopToolStripMenuItem.Name = "_alwaysOnTopToolStripMenuItem";
            this._alwaysOnTopToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this._alwaysOnTopToolStripMenuItem.Text = "Always on Top";
            this._alwaysOnTopToolStripMenuItem.Click += new System.EventHandler(this.handleAlwaysOnTop);
            // 
            // _toolbarToolStripMenuItem
            // 
            this._toolbarToolStripMenuItem.Name = "_toolbarToolStripMenuItem";
            this._toolbarToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this._toolbarToolStripMenuItem.Text = "Toolbar";
            this._toolbarToolStripMenuItem.Click += new System.EventHandler(this.handleToolBarToolStripMenuItem);
            // 
            // _windowToolStripMenuItem
            // 
            this._windowToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this._tileVerticalToolStripMenuItem,
                this._tileHorizontalToolStripMenuItem,
                this._cascadeToolStripMenuItem});
            this._windowToolStripMenuItem.Name = "_windowToolStripMenuItem";
            this._windowToolStripMenuItem.Size = new System.Drawing.Size(63, 20);
            this._windowToolStripMenuItem.Text = "&Window";
            // 
            // _tileVerticalToolStripMenuItem
            // 
            this._tileVerticalToolStripMenuItem.Name = "_tileVerticalToolStripMenuItem";
            this._tileVerticalToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
            this._tileVerticalToolStripMenuItem.Text = "Tile &Vertical";
            this._tileVerticalToolStripMenuItem.Click += new System.EventHandler(this.handleTileVertical);
            // 
            // _tileHorizontalToolStripMenuItem
            // 
            this._tileHorizontalToolStripMenuItem.Name = "_tileHorizontalToolStripMenuItem";
            this._tileHorizontalToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
            this._tileHorizontalToolStripMenuItem.Text = "Tile &Horizontal";
            this._tileHorizontalToolStripMenuItem.Click += new System.EventHandler(this.handleTileHorizontal);
            // 
            // _cascadeToolStripMenuItem
            // 
            this._cascadeToolStripMenuItem.Name = "_cascadeToolStripMenuItem";
            this._cascadeToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
            this._cascadeToolStripMenuItem.Text = "&Cascade";
            this._cascadeToolStripMenuItem.Click += new System.EventHandler(this.handleCascade);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.helpToolStripMenuItem1,
                this.toolStripSeparator9,
                this.importLicenseFileToolStripMenuItem,
                this.checkForNewVersionToolStripMenuItem,
                this.toolStripSeparator8,
                this._aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // helpToolStripMenuItem1
            // 
            this.helpToolStripMenuItem1.Name = "helpToolStripMenuItem1";
            this.helpToolStripMenuItem1.Size = new System.Drawing.Size(206, 22);
            this.helpToolStripMenuItem1.Text = "&Help";
            this.helpToolStripMenuItem1.Click += new System.EventHandler(this.showHelp);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(203, 6);
            // 
            // importLicenseFileToolStripMenuItem
            // 
            this.importLicenseFileToolStripMenuItem.Name = "importLicenseFileToolStripMenuItem";
            this.importLicenseFileToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.importLicenseFileToolStripMenuItem.Text = "&Import License File ...";
            this.importLicenseFileToolStripMenuItem.Click += new System.EventHandler(this.handleImportLicenseFile);
            // 
            // checkForNewVersionToolStripMenuItem
            // 
            this.checkForNewVersionToolStripMenuItem.Name = "checkForNewVersionToolStripMenuItem";
            this.checkForNewVersionToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.checkForNewVersionToolStripMenuItem.Text = "Check for New Version ...";
            this.checkForNewVersionToolStripMenuItem.Click += new System.EventHandler(this.handleCheckForNewVersion);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(203, 6);
            // 
            // _aboutToolStripMenuItem
            // 
            this._aboutToolStripMenuItem.Name = "_aboutToolStripMenuItem";
            this._aboutToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this._aboutToolStripMenuItem.Text = "&About";
            this._aboutToolStripMenuItem.Click += new System.EventHandler(this.handleAbout);
            // 
            // _TabbedWindowCloserToolStripMenuItem
            // 
            this._TabbedWindowCloserToolStripMenuItem.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this._TabbedWindowCloserToolStripMenuItem.Name = "_TabbedWindowCloserToolStripMenuItem";
            this._TabbedWindowCloserToolStripMenuItem.Size = new System.Drawing.Size(24, 20);
            this._TabbedWindowCloserToolStripMenuItem.Text = "x";
            this._TabbedWindowCloserToolStripMenuItem.Click += new System.EventHandler(this.handleTabbedWindowCloserEvent);
            // 
            // _toolStrip
            // 
            this._toolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this._toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this._toolStripButtonSaveAs,
                this._toolStripButtonClear,
                this.toolStripSeparator2,
                this._toolStripButtonOptions,
                this.toolStripSeparator3,
                this._toolStripButtonAlwaysOnTop,
                this._toolStripButtonWordWrap});
            this._toolStrip.Location = new System.Drawing.Point(3, 24);
            this._toolStrip.Name = "_toolStrip";
            this._toolStrip.Size = new System.Drawing.Size(336, 25);
            this._toolStrip.TabIndex = 3;
            this._toolStrip.Text = "toolStrip1";
            // 
            // _toolStripButtonSaveAs
            // 
            this._toolStripButtonSaveAs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._toolStripButtonSaveAs.Image = ((System.Drawing.Image)(resources.GetObject("_toolStripButtonSaveAs.Image")));
            this._toolStripButtonSaveAs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._toolStripButtonSaveAs.Name = "_toolStripButtonSaveAs";
            this._toolStripButtonSaveAs.Size = new System.Drawing.Size(23, 22);
            this._toolStripButtonSaveAs.Text = "toolStripButton1";
            this._toolStripButtonSaveAs.ToolTipText = "Save as ...";
            this._toolStripButtonSaveAs.Click += new System.EventHandler(this._saveAsToolStripButton_Click);
            // 
            // _toolStripButtonClear
            // 
            this._toolStripButtonClear.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._toolStripButtonClear.Image = ((System.Drawing.Image)(resources.GetObject("_toolStripButtonClear.Image")));
            this._toolStripButtonClear.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._toolStripButtonClear.Name = "_toolStripButtonClear";
            this._toolStripButtonClear.Size = new System.Drawing.Size(23, 22);
            this._toolStripButtonClear.Text = "toolStripButton1";
            this._toolStripButtonClear.ToolTipText = "Clear";
            this._toolStripButtonClear.Click += new System.EventHandler(this.handleToolStripButtonClear);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // _toolStripButtonOptions
            // 
            this._toolStripButtonOptions.Image = ((System.Drawing.Image)(resources.GetObject("_toolStripButtonOptions.Image")));
            this._toolStripButtonOptions.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._toolStripButtonOptions.Name = "_toolStripButtonOptions";
            this._toolStripButtonOptions.Size = new System.Drawing.Size(81, 22);
            this._toolStripButtonOptions.Text = "Options ...";
            this._toolStripButtonOptions.ToolTipText = "Options ...";
            this._toolStripButtonOptions.Click += new System.EventHandler(this.handleMenuOptions);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // _toolStripButtonAlwaysOnTop
            // 
            this._toolStripButtonAlwaysOnTop.Image = ((System.Drawing.Image)(resources.GetObject("_toolStripButtonAlwaysOnTop.Image")));
            this._toolStripButtonAlwaysOnTop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._toolStripButtonAlwaysOnTop.Name = "_toolStripButtonAlwaysOnTop";
            this._toolStripButtonAlwaysOnTop.Size = new System.Drawing.Size(107, 22);
            this._toolStripButtonAlwaysOnTop.Text = "Always On Top";
            this._toolStripButtonAlwaysOnTop.ToolTipText = "Always on Top";
            this._toolStripButtonAlwaysOnTop.Click += new System.EventHandler(this.handleMenuAlwaysOnTopHandler);
            // 
            // _toolStripButtonWordWrap
            // 
            this._toolStripButtonWordWrap.Image = ((System.Drawing.Image)(resources.GetObject("_toolStripButtonWordWrap.Image")));
            this._toolStripButtonWordWrap.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._toolStripButtonWordWrap.Name = "_toolStripButtonWordWrap";
            this._toolStripButtonWordWrap.Size = new System.Drawing.Size(87, 22);
            this._toolStripButtonWordWrap.Text = "Word Wrap";
            this._toolStripButtonWordWrap.ToolTipText = "Word wrap";
            this._toolStripButtonWordWrap.Click += new System.EventHandler(this.handleWordWrap);
            // 
            // _toolStripStatusSearchInfo
            // 
            this._toolStripStatusSearchInfo.Name = "_toolStripStatusSearchInfo";
            this._toolStripStatusSearchInfo.Size = new System.Drawing.Size(145, 19);
            this._toolStripStatusSearchInfo.Text = "_toolStripStatusSearchInfo";
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(712, 448);
            this.Controls.Add(this._toolStripContainer);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormMain";
            this.Text = "BririTor Monitor";
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.Shown += new System.EventHandler(this.handleLoad);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.handlerFormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MonitorForm_KeyDown);
            this.TextChanged += new System.EventHandler(this.handleTextChange);
            this._toolStripContainer.BottomToolStripPanel.ResumeLayout(false);
            this._toolStripContainer.BottomToolStripPanel.PerformLayout();
            this._toolStripContainer.ContentPanel.ResumeLayout(false);
            this._toolStripContainer.TopToolStripPanel.ResumeLayout(false);
            this._toolStripContainer.TopToolStripPanel.PerformLayout();
            this._toolStripContainer.ResumeLayout(false);
            this._toolStripContainer.PerformLayout();
            this._statusStrip.ResumeLayout(false);
            this._statusStrip.PerformLayout();
            this._panelSDI.ResumeLayout(false);
            this._panelSDI.PerformLayout();
            this._menuStrip.ResumeLayout(false);
            this._menuStrip.PerformLayout();
            this._toolStrip.ResumeLayout(false);
            this._toolStrip.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Recomputes the Edit menu each time it opens instead of keeping it in sync all the time.
        /// Find is off while a Find dialog is open. Cut, Copy and Delete need a selection in the
        /// active text box, and Paste needs text on the clipboard. With no active text box,
        /// everything except Find stays disabled.
        /// </summary>
        void editToolStripMenuItem_DropDownOpened(object sender, EventArgs e)
        {
            _findToolStripMenuItem.Enabled = m_oFormFind == null;
            _pasteToolStripMenuItem.Enabled = false;
            _cutToolStripMenuItem.Enabled = false;
            _copyToolStripMenuItem.Enabled = false;
            _deleteToolStripMenuItem.Enabled = false;

            TextBoxTraceView oTextBox = getActiveTextBox ();
            if(oTextBox == null) return;

            if(oTextBox.SelectionLength >0) {
                _cutToolStripMenuItem.Enabled = true;
                _copyToolStripMenuItem.Enabled = true;
                _deleteToolStripMenuItem.Enabled = true;
            }


            // Paste is enabled only when the clipboard holds text. An empty clipboard gives null
            // under Mono.
            IDataObject iData = Clipboard.GetDataObject();

            if(iData != null && iData.GetDataPresent(System.Windows.Forms.DataFormats.Text) == true) {
                _pasteToolStripMenuItem.Enabled = true;
            }

        }

        /// <summary>
        /// Runs before Shown (handleLoad), so the options, the view mode and _oWindow are ready
        /// before any connection or timer tick can use them.
        /// </summary>
        private void FormMain_Load(object sender, System.EventArgs e)
        {

            try {
                string csPlace = Locations.GetOptionsFilename();

                // Options is a process-wide singleton. Every later Get/Set in this form reads and
                // writes this loaded instance.
                Options.GetInstance().LoadSettings(csPlace);

                m_oMonitorMode = Options.GetInstance().GetUIStyle();

                // Keeps the menu strip ahead of the toolbar in tab order, and above it in every view:
                // Mono's tool strip panel orders its rows by tab index. With the designer values
                // (menu 4, toolbar 3) they swap to menu 3, toolbar 4.
                if(_toolStrip.TabIndex < _menuStrip.TabIndex) {
                    int nTabIndex = _toolStrip.TabIndex;
                    _toolStrip.TabIndex = _menuStrip.TabIndex;
                    _menuStrip.TabIndex = nTabIndex;
                }

                // Each mode method sets _oWindow. If the stored style matched no case, _oWindow
                // would stay null and the calls below would fail.
                switch(m_oMonitorMode) {
                    case Options.UIStyle.MDI: changeModeToMDI ();
                        break;
                    case Options.UIStyle.Tab: changeModeToNet ();
                        break;
                    case Options.UIStyle.SDI: changeModeToSDI ();
                        break;
                }

                // The saved window placement is restored after the mode switch, so the MDI layout
                // changes to the strips and ClientSize are already in place.
                MyWindowInfo.Restore(Locations.GetWindowFilename(), this);

                if(m_oMonitorMode == Options.UIStyle.SDI) { 
                    _windowToolStripMenuItem.Visible = false;
                }
                // In tabbed mode only Tile Horizontal stays visible. Vertical tiling and cascading
                // are hidden.
                if(m_oMonitorMode == Options.UIStyle.Tab) { 
                    _tileHorizontalToolStripMenuItem.Visible = true;
                    _tileVerticalToolStripMenuItem.Visible = false;
                    _cascadeToolStripMenuItem.Visible = false;
                }
                
                // Must come after a mode is chosen, because setViewOptions ends by calling
                // _oWindow.setViewOptions.
                setViewOptions();
            } catch (System.Security.SecurityException se) {
                new DialogNetworkError (se).ShowDialog(this);

                Application.Exit (new System.ComponentModel.CancelEventArgs(false));
            } catch (Exception) {
                throw;
            }

        }

        void OnWindow_DropDownOpening(object sender, EventArgs e)
        {
            _oWindow.setupWindowsMenu(_windowToolStripMenuItem);
        }

        /// <summary>
        /// SDI mode: one text box fills the panel. The tab control and its "x" close item are
        /// hidden, and a TcpListenerAdapter wrapping this form becomes the view.
        /// </summary>
        private void changeModeToSDI ()
        {
            _oWindow = new TcpListenerAdapter(this);
            _TabbedWindowCloserToolStripMenuItem.Visible = false;
            _tabbedMDI.Visible = false;
            _panelSDI.Dock = DockStyle.Fill;
            _textBoxData.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Tabbed mode: the tab control fills the content area and is itself the view, while the
        /// SDI panel and its text box are hidden.
        /// </summary>
        private void changeModeToNet ()
        {
            _oWindow = _tabbedMDI;
            _textBoxData.Visible = false;
            _panelSDI.Visible = false;
            _tabbedMDI.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// MDI mode: a MainController wrapping this form becomes the view. The form becomes an MDI
        /// container, and the menu, tool and status strips leave the ToolStripContainer and dock
        /// straight onto the form.
        /// </summary>
        private void changeModeToMDI ()
        {
            _oWindow = new MainController(this);
            _textBoxData.Visible = false;
            _panelSDI.Visible = false;
            _tabbedMDI.Visible = false;
            _TabbedWindowCloserToolStripMenuItem.Visible = false;

            // The strips are moved out before the container is hidden, because hiding
            // _toolStripContainer would otherwise hide them too.
            _toolStripContainer.BottomToolStripPanel.Controls.Remove(_statusStrip);
            this.Controls.Add(_statusStrip);
            _toolStripContainer.TopToolStripPanel.Controls.Remove(_toolStrip);
            _toolStripContainer.TopToolStripPanel.Controls.Remove(_menuStrip);
            this.Controls.Add(_toolStrip);
            // Adding the menu strip after the toolbar makes it dock at the very top with the
            // toolbar below it, since WinForms docks the last-added control first.
            this.Controls.Add(_menuStrip);

            _menuStrip.AutoSize = true;
            _menuStrip.Location = new Point(0, 0);
            _menuStrip.Size = new Size(284, 24);
            _toolStrip.Location = new Point(0, 24);
            _toolStrip.Size = new Size(284, 25);

            _toolStripContainer.Visible = false;
            _statusStrip.Dock = DockStyle.Bottom;
            _menuStrip.Dock = DockStyle.Top;
            _toolStrip.Dock = DockStyle.Top;

            IsMdiContainer = true;

            _menuStrip.PerformLayout();
            _toolStrip.PerformLayout();
            _toolStripContainer.PerformLayout();

            // Making _menuStrip the MainMenuStrip lets the form merge child window menus into it,
            // as WinForms does for MDI containers.
            MainMenuStrip = _menuStrip;
            // Shrinks the client area by 30 pixels after the strips have been rearranged. For
            // example, the designer's 448 becomes 418.
            ClientSize = new Size(ClientSize.Width, ClientSize.Height - 30);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region implementing the interfaces of callback from monitorServers
        /// <summary>
        /// Called through the factory interface by the ConnectionServer that connect creates with
        /// this form. The protocol handed out comes from the current view, so each mode chooses
        /// where incoming data goes.
        /// </summary>
        IProtocol IProtocolFactory.CreateProtocol()
        {
            return _oWindow.getMonitorServerCallback();
        }

        /// <summary>
        /// IProtocol entry for received data. The monitor name is ignored, and all text goes to the
        /// SDI text box through the thread-safe buffer.
        /// </summary>
        public void SendTCPData(string psData, string psMonitorName)
        {
            writeDataMT(psData);
        }

        /// <summary>
        /// Nothing needs to be set up per client socket here.
        /// </summary>
        public void Initialize(IClientSocket poClientSocket)
        {
        }

        /// <summary>
        /// Writes a boxed "Connection Lost" banner into the trace through the same path as received
        /// data, so it appears in order after the last data.
        /// </summary>
        public void ConnectionClosed()
        {
            StringBuilder sb = new StringBuilder ();
            sb.AppendLine("******************************************");
            sb.AppendLine("* This message is from BririTor Monitor");
            sb.AppendLine("* Connection Lost");
            sb.AppendLine("******************************************");

            SendTCPData(sb.ToString(), "");
        }

        /// <summary>
        /// May be called from any thread. The text is appended under the lock, then write is posted
        /// to the UI thread with BeginInvoke, which does not block the network thread. Several
        /// posts can collect before one write runs. The first write then drains everything and the
        /// rest find an empty buffer.
        /// </summary>
        internal void writeDataMT(string sStr)
        {
            lock (syncCall) {
                m_oStringBuilder.Append (sStr);
            }

            _textBoxData.BeginInvoke(new InvokeDelegateWrite(write));
        }

        /// <summary>
        /// Runs on the UI thread. It takes the whole buffer and replaces it with a new one under
        /// the lock, so text that arrives meanwhile goes into the new buffer. The text box is
        /// updated outside the lock.
        /// </summary>
        internal void write()
        {
            string  sStr; 

            lock (syncCall) {
                sStr = m_oStringBuilder.ToString();
                m_oStringBuilder = new StringBuilder();
            }   

            // The selection is read before appending, because AppendText moves the caret to the
            // end.
            int nSelectionStart  = _textBoxData.SelectionStart;
            int nSelectionLength = _textBoxData.SelectionLength;
    
            _textBoxData.AppendText (sStr);

            // Only a real selection is put back and scrolled to, so a user marking text isn't
            // pulled to the bottom by new data. With no selection, the box follows the appended
            // text.
            if(nSelectionLength>0) {
                _textBoxData.SelectionStart  = nSelectionStart;
                _textBoxData.SelectionLength = nSelectionLength;
                _textBoxData.ScrollToCaret();
            }
        }


        /// <summary>
        /// Ticks every 500 ms once handleLoad has set it up. Each tick refreshes the server label,
        /// may run the license check, and then updates menus and counters in processState.
        /// </summary>
        private void OnTimer(object sender, EventArgs e)
        {
            CALL_COUNT++;

            if(_oConnectionServer == null) {
                _toolStripStatusLabelServerInfo.Text    = string.Format("Server: Not Connected");
            } else {
                _toolStripStatusLabelServerInfo.Text    = string.Format("Server: {0} Port: {1}", _oConnectionServer.ReceiverName, _oConnectionServer.Port);
            }

            // With 500 ms ticks, every tenth tick means a check every 5 seconds. This goes on
            // until a check finds the form focused.
            if(((CALL_COUNT % 10) == 0) && !m_blLicenseChecked) { // check now and then, not on each timer recall
                LicenseInfo oLicenseInfo = null;
                try {
                    // Constructing LicenseInfo throwing is treated as no license. In that case
                    // UnlicensedCopyNotification supplies the license type.
                    oLicenseInfo = new LicenseInfo();
                    m_blLicenseValid = !oLicenseInfo.isExpired();
                    m_nLicenseType = -1;
                } catch(System.Exception ) {
                    m_blLicenseValid = false;
                    m_nLicenseType = new UnlicensedCopyNotification().getType ();
                }
                // The dialog step waits for the form to have focus. Until then the license state
                // is only refreshed.
                if(!m_blLicenseChecked && ContainsFocus) {
                    m_blLicenseChecked = true;

                    if(!m_blLicenseValid) {
                        DialogTrial oLicenseForm = new DialogTrial ();
                        // The dialog gets the current license type, and also the expiry date when
                        // a license exists but has expired.
                        oLicenseForm.SetPurchaseOrderNumber(m_nLicenseType);

                        if(oLicenseInfo!=null && oLicenseInfo.isExpired()) {
                            oLicenseForm.SetPurchaseDate(oLicenseInfo.Expires);
                        } 
                        oLicenseForm.TitleText = "Trial Version";
                        oLicenseForm.ShowDialog (this);

                        // The license is read again after the dialog, which may have changed it. A
                        // license that exists but has expired gives -1, and a valid one gives 1.
                        oLicenseInfo = null;
                        try {
                            oLicenseInfo = new LicenseInfo();
                            m_blLicenseValid = !oLicenseInfo.isExpired();
                            m_nLicenseType = oLicenseInfo.isExpired() ? -1 : 1;
                        } catch(System.Exception ) {
                            m_blLicenseValid = false;
                            m_nLicenseType = new UnlicensedCopyNotification().getType ();
                        }

                        // A negative type after the dialog ends the application. A valid license
                        // or a non-negative unlicensed type keeps it running.
                        if(m_nLicenseType < 0) {
                            Application.Exit ();                  
                        }
                    }
                }
            }

            processState();
        }

        /// <summary>
        /// Called on every tick. Save As and Clear are enabled only when the active text box has
        /// lines. The search label shows the last keyword from DialogTextFind. While a text box is
        /// active, the line count is shown and the view trims its text to the configured maximum
        /// size.
        /// </summary>
        private void processState ()
        {
            bool blEnableTool = (getActiveTextBox () != null) && getActiveTextBox().HasLines ;

            saveAsToolStripMenuItem.Enabled = blEnableTool; 
            _toolStripButtonSaveAs.Enabled = blEnableTool;
            _clearToolStripMenuItem.Enabled = blEnableTool;
            _toolStripButtonClear.Enabled = blEnableTool;

            _toolStripStatusSearchInfo.Text = "";
            if(DialogTextFind.LastSearchParams != null) {
                _toolStripStatusSearchInfo.Text =  "Search: " + DialogTextFind.LastSearchParams.Keyword;
            }

            if(getActiveTextBox ()!=null ) {
                _toolStripStatusLabelLineCount.Text     = "Lines : " + getActiveTextBox ().LinesCount.ToString();

                _oWindow.limitTextSize (Options.GetInstance().GetMaxTextSize ());
            } else {
                _toolStripStatusLabelLineCount.Text     = "        ";
            }
        }

        /// <summary>
        /// Applies the current Options to the form and then to the view. Every toggle and the font
        /// and options dialogs call it after changing Options.
        /// </summary>
        private void setViewOptions ()
        {
            _statusStrip.Visible = Options.GetInstance().GetShowStatusbar ();
            _toolStrip.Visible   = Options.GetInstance().GetShowToolbar ();
            // Mono sizes the top tool strip panel for one row only, and makes no room again for the
            // bottom one once it has collapsed; this keeps room for the menu, the toolbar and the status bar.
            _toolStripContainer.TopToolStripPanel.MinimumSize = new Size(0, _menuStrip.Height + (Options.GetInstance().GetShowToolbar() ? _toolStrip.Height : 0));
            _toolStripContainer.BottomToolStripPanel.MinimumSize = new Size(0, Options.GetInstance().GetShowStatusbar() ? _statusStrip.Height : 0);

            // The menu check marks and toolbar buttons are set from Options each time, so menu and
            // toolbar always agree with each other.
            this.TopMost = Options.GetInstance().GetTopMost();

            _alwaysOnTopToolStripMenuItem.Checked = Options.GetInstance().GetTopMost();
            _statusBarToolStripMenuItem.Checked   = _statusStrip.Visible;
            _toolbarToolStripMenuItem.Checked     = Options.GetInstance().GetShowToolbar();

            _toolStripButtonAlwaysOnTop.Checked = Options.GetInstance().GetTopMost();
            _toolStripButtonWordWrap.Checked = Options.GetInstance().GetWordWrap();

            _oWindow.setViewOptions ();
        }

        /// <summary>
        /// Any running server is shut down first, so at most one listener exists. On every failure
        /// path _oConnectionServer ends as null and the status bar shows "Not Connected".
        /// </summary>
        private void connect (string psIP, int pnPort)
        {
            if(_oConnectionServer!=null) {
                _oConnectionServer.Shutdown();
                _oConnectionServer = null;
            }

            try {
                IPAddress [] aoIPs;

                // A name that resolves to exactly one address, or a null result, is accepted. An
                // empty array or several addresses show the "Too many" message without connecting.
                aoIPs = ConnectionServer.HostToIP (psIP);
                if((aoIPs==null) || (aoIPs.Length==1))
                    _oConnectionServer = new ConnectionServer(psIP, pnPort, this);
                else {
                    MessageBox.Show(this, "Too many IP-addresses for name specified.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            } catch(SocketException soe) {
                // Error code 10013 gets a longer message that blames another application on the
                // same port and points to File, IP Settings. Other socket errors show only their
                // own message.
                if(soe.ErrorCode == 10013) {
                    _oConnectionServer = null;

                    String sMsg = soe.Message + Environment.NewLine + Environment.NewLine;
                    sMsg += "This error normally occurs if another application (maybe another instance";
                    sMsg += "of BririTor Monitor) listens to the same port." + Environment.NewLine;
                    sMsg += Environment.NewLine;
                    sMsg += "To fix this error, select menu" + Environment.NewLine;
                    sMsg += Environment.NewLine;
                    sMsg += "File --> IP Settings" + Environment.NewLine;
                    sMsg += Environment.NewLine;
                    sMsg += "and choose a different port number. Remember that SelriLin Component";
                    sMsg += "must use the same port." + Environment.NewLine;

                    MessageBox.Show (this, sMsg, "BririTor Monitor - Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                } else {
                    _oConnectionServer = null;
                    MessageBox.Show (this, soe.Message, "BririTor Monitor - Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            } catch(Exception e) {
                _oConnectionServer = null;
                MessageBox.Show (this, e.Message, "BririTor Monitor - Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Defers to the current view. This can be null, for example when no tab or child window is
        /// open, and callers check for that.
        /// </summary>
        private TextBoxTraceView getActiveTextBox ()
        {
          return _oWindow.getActiveTextBox ();
        }

        /// <summary>
        /// pblForce is true at startup and false from the menu. At startup the dialog appears only
        /// if the settings ask for it; otherwise the saved address is used straight away. From the
        /// menu the dialog is always shown. Cancel at startup quits the application, while cancel
        /// from the menu keeps the current connection.
        /// </summary>
        private void showIPSettingsDialog (bool pblForce)
        {
            // Refreshes the license fields the same way as the first step of the timer check.
            try {
                LicenseInfo oLicenseInfo = new LicenseInfo();
                m_blLicenseValid = !oLicenseInfo.isExpired();
                m_nLicenseType = -1;
            }
            catch(System.Exception ) {
                m_blLicenseValid = false;
                m_nLicenseType = new UnlicensedCopyNotification().getType () ;
            }

            IPSettings.getInstance().LoadSettings(Locations.GetSettingsFilename());

            if(IPSettings.getInstance().isShowAtStartup() || !pblForce) {

                
                DialogResult loResult = IPSettings.showDialog(this);

                // User wants no IP Data --> Exit
                if(DialogResult.OK != loResult) {
                    if(pblForce) {
                        Application.Exit ();
                    }
                    return;
                }

                // A failure to save is reported, but the code still goes on to connect with the
                // address just entered.
                try {
                    IPSettings.getInstance().SaveSettings (Locations.GetSettingsFilename());
                } catch (Exception ex){
                    MessageBox.Show (this, "Error saving IPSettings : " + ex.Message, "Error", 
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            connect (IPSettings.getInstance().getAddress(), IPSettings.getInstance().getPort());
        }


        /// <summary>
        /// The dialog is preloaded with the current font. Cancelling leaves Options unchanged, and
        /// OK stores the font and re-applies the view options.
        /// </summary>
        private void showFontDialog ()
        {
            
            _fontDialog.Font = Options.GetInstance().GetFont ();

            if(_fontDialog.ShowDialog(this) != DialogResult.OK) {
                return;
            }

            Options.GetInstance().SetFont (_fontDialog.Font);

            setViewOptions();
        }

        private void showSaveAsDialog ()
        {
            // The view decides whether saving is possible at all. When it is not, nothing is
            // shown.
            if(!_oWindow.isSaveAsFeatureEnabled ()) {
                return;
            }

            // The configured default name is suggested only when it is not blank. Otherwise the
            // dialog keeps its last name.
            if(Options.GetInstance().GetDefaultFilename().Trim().Length != 0) {
                _saveFileDialog.FileName = Options.GetInstance().GetDefaultFilename ();
            }

            if(_saveFileDialog.ShowDialog(this) != DialogResult.OK) {
                return;
            }
            
            // Overwrites any existing file (append is false) and writes the active view's text as
            // Unicode (UTF-16).
            using (StreamWriter sw = new StreamWriter(_saveFileDialog.FileName, false, System.Text.Encoding.Unicode)) {
                sw.Write (_oWindow.getActiveText ());
            }
        }

        private void showOptionsDialog ()
        {
            // Edit returns true when the user accepted changes. The new view options are applied
            // first and then written to disk. A save error is only reported, and the settings stay
            // in effect for this session.
            if(Options.GetInstance().Edit (this)) {
                setViewOptions ();

                try {
                    Options.GetInstance().SaveSettings(Locations.GetOptionsFilename());
                } catch (Exception e){
                    MessageBox.Show (this, "Error saving Options : " + e.Message, "Error", 
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
        }

        /// <summary>
        /// Each toggle below flips one Options value and re-applies the view. None of them writes
        /// the options file.
        /// </summary>
        private void showToggleStatusBar ()
        {
            Options.GetInstance().SetShowStatusbar (!Options.GetInstance().GetShowStatusbar());

            setViewOptions ();
        }

        private void showToggleAlwaysOnTop ()
        {
            Options.GetInstance().SetTopMost (!Options.GetInstance().GetTopMost());

            setViewOptions ();
        }

        private void showAboutDialog ()
        {
            new LanvoTia.Receiver.DialogNewAboutBox().ShowDialog(this);
        }

        private void showClearAll ()
        {
            _oWindow.clearAll ();
        }

        /// <summary>
        /// The layout commands act only when the form is an MDI container, that is, in MDI mode. In
        /// other modes they do nothing.
        /// </summary>
        private void showTileHorizontal ()
        {
            if(IsMdiContainer) {
                LayoutMdi(MdiLayout.TileHorizontal);
            }
        }

        private void showTileVertical ()
        {
            if(IsMdiContainer) {
                LayoutMdi(MdiLayout.TileVertical);
            }
        }

        private void showCascade ()
        {
            if(IsMdiContainer) {
                LayoutMdi(MdiLayout.Cascade);
            }
        }

        private void showToggleWordWrap ()
        {
            Options.GetInstance().SetWordWrap(!Options.GetInstance().GetWordWrap());

            setViewOptions ();
        }

        private void showToggleShowToolBar ()
        {
            Options.GetInstance().SetShowToolbar(!Options.GetInstance().GetShowToolbar());

            setViewOptions ();
        }

        private void showHelp ()
        {
            Help.ShowHelp(this, Locations.GetMyHelpFilename(), HelpNavigator.TableOfContents);
        }

        #endregion
        #region EventHandler (Event Processing)

        private void showHelp(object sender, System.EventArgs e)
        {
            this.showHelp ();
        }
        private void fontToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            showFontDialog();
        }
        private void _saveAsToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            showSaveAsDialog ();
        }

        private void _saveAsToolStripButton_Click(object sender, System.EventArgs e)
        {
            showSaveAsDialog ();          
        }
        
        private void handleFormOptions(object sender, System.EventArgs e)
        {
            this.showOptionsDialog();
        }

        private void handleMenuOptions(object sender, System.EventArgs e)
        {
            this.showOptionsDialog();
        }

        private void handleStatusBar(object sender, System.EventArgs e)
        {
            showToggleStatusBar();
        }

        private void handleMenuAlwaysOnTopHandler(object sender, System.EventArgs e)
        {
            showToggleAlwaysOnTop();
        }

        private void handleAlwaysOnTop(object sender, System.EventArgs e)
        {
            showToggleAlwaysOnTop();
        }

        private void handleAbout(object sender, System.EventArgs e)
        {
            this.showAboutDialog();
        }

        private void handleClearAll(object sender, System.EventArgs e)
        {
            this.showClearAll ();
        }

        private void handleExit(object sender, System.EventArgs e)
        {
            Close ();
        }

        /// <summary>
        /// Handler for the hidden Test item. It forces a full garbage collection, waits for it to
        /// finish through GetTotalMemory(true), and then kills the ThreadMonitor instance.
        /// </summary>
        private void handleCollectGarbage(object sender, System.EventArgs e)
        {
            System.GC.Collect();
            System.GC.GetTotalMemory(true);

            ThreadMonitor.Instance.Kill();
        }

        private void handleTileHorizontal(object sender, System.EventArgs e)
        {
            this.showTileHorizontal ();
        }

        private void handleTileVertical(object sender, System.EventArgs e)
        {
            this.showTileVertical ();
        }

        private void handleCascade(object sender, System.EventArgs e)
        {
            this.showCascade ();
        }

        private void handleWordWrap(object sender, System.EventArgs e)
        {
            this.showToggleWordWrap();
        }

        private void handleToolbar(object sender, EventArgs e)
        {
            this.showToggleShowToolBar();
        }

        private void handleToolBarToolStripMenuItem(object sender, EventArgs e)
        {
            this.showToggleShowToolBar();
        }

        private void handleToolStripButtonClear(object sender, System.EventArgs e)
        {
            this.showClearAll ();
        }

        private void handleMenuIPSettings(object sender, System.EventArgs e)
        {
            this.showIPSettingsDialog(false);
        }

        /// <summary>
        /// The right-aligned "x" menu item asks the view to close its current tab. It is hidden in
        /// SDI and MDI modes.
        /// </summary>
        private void handleTabbedWindowCloserEvent(object sender, System.EventArgs e)
        {
            _oWindow.closeTab ();
        }

        private void handleCut (object sender, EventArgs e)
        {
            TextBoxTraceView oTextBox = getActiveTextBox ();
            if(oTextBox == null) return;

            // Puts the selected text on the clipboard before Cut removes it from the box.
            Clipboard.SetDataObject(oTextBox.SelectedText);
            oTextBox.Cut ();
        }

        private void handleCopy (object sender, EventArgs e)
        {
            TextBoxTraceView oTextBox = getActiveTextBox ();
            if(oTextBox == null) return;

            oTextBox.Copy ();
        }

        private void handleDelete (object sender, EventArgs e)
        {
            TextBoxTraceView oTextBox = getActiveTextBox ();
            if(oTextBox != null) {
                // Removes the selection through the text box's own DeleteOldWay, which does not
                // use the clipboard.
                oTextBox.DeleteOldWay ();
            }
        }

        private void handlePaste (object sender, EventArgs e)
        {
            TextBoxTraceView oTextBox = getActiveTextBox ();
            if(oTextBox == null) return;

            oTextBox.Paste ();
        }

        private void handleImportLicenseFile(object sender, EventArgs e)
        {
            new DialogGetFile().ShowDialog(this);
        }

        private void handleCheckForNewVersion(object sender, EventArgs e)
        {
            String lsMsg = "Checking for a new version requires to connect to http://www.vendor-site.example" + Environment.NewLine + Environment.NewLine;
            lsMsg += "Continue with this action?";
            DialogResult loRes = MessageBox.Show(this, lsMsg, "Question", 
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button1);
            if(loRes == DialogResult.Yes) {
                new DialogCheckVersion ().ShowDialog(this);
            }
        }

        /// <summary>
        /// A "No" to the exit warning cancels the close and leaves everything running. Otherwise
        /// the view is cleaned up, the window placement is saved, and the listener is shut down.
        /// </summary>
        private void handlerFormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if(Options.GetInstance().GetWarnExit ()) {
                DialogResult res = MessageBox.Show(this, "Do you really want to exit the application?", "Question", 
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1);
                if(res != DialogResult.Yes) {
                    e.Cancel = true;
                    return;
                }
            }

            _oWindow.cleanUp ();

            // Save X and Y
            try {
                // A security exception while saving the placement is ignored. Other errors are
                // reported, and closing continues either way.
                MyWindowInfo.Save(Locations.GetWindowFilename(), this);
            } catch ( System.Security.SecurityException ) {
                
            } catch (System.Exception es){
                MessageBox.Show (this, "Error saving Windowstate : " + es.Message, "Error", 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            if(_oConnectionServer!=null) {
                _oConnectionServer.Shutdown();
            }
        }

        /// <summary>
        /// Shown handler. Command-line problems and the help switch end the application before any
        /// connection is made. Otherwise the address comes from -i/-p, from a named entry given
        /// with -n, or from the IP settings dialog, and the timer then starts.
        /// </summary>
        private void handleLoad(object sender, System.EventArgs e)
        {
            try {
                _oCommandLineParser = new CommandLineParser(_args);
            } catch(Exception oEx) { 
                System.Windows.Forms.MessageBox.Show(this, oEx.Message, "Command Line Error");
                Application.Exit ();
                return;
            }
            if(_oCommandLineParser.hasHelp()) {
                // Builds an HTML Help URL that opens the command-line topic inside the compiled
                // help file.
                String url = "mk:@MSITStore:" + Locations.GetMyHelpFilename () + "::/BririTorSite/commandline.html";
                System.Windows.Forms.Help.ShowHelp(null, url);                     
                Application.Exit ();
                return;
            }

            m_oTimer.Enabled = true;

            // -i connects directly to the given host and the port taken from -p. The port is
            // parsed with Convert.ToInt32, which throws on text that is not a number.
            if(_oCommandLineParser.hasParam('i')) { 
                connect (_oCommandLineParser.getValue('i'), System.Convert.ToInt32(_oCommandLineParser.getValue('p')));
            } else if(_oCommandLineParser.hasParam('n')) { 
                IPSettings.getInstance().LoadSettings(Locations.GetSettingsFilename());
                
                // Finds a saved IP setting by the name given with -n. If it is not found, the user
                // is told and the dialog is forced as on a plain start.
                IPSettings oNetSettings = IPSettings.getSettingsManager().FindByName (_oCommandLineParser.getValue('n'));
                if(oNetSettings == null) {
                    System.Windows.Forms.MessageBox.Show(this, "Name '" + _oCommandLineParser.getValue('n') + "' not found.", "Command Line Error");
                    showIPSettingsDialog(true);
                } else {
                    connect(oNetSettings.getAddress(), oNetSettings.getPort());
                }
            } else {
                showIPSettingsDialog(true);
            }

            // The Tick handler is attached only here, after the connection step, so the modal
            // dialogs above run before any status or license tick.
            m_oTimer.Interval = 500;
            m_oTimer.Tick += new EventHandler(OnTimer);
            m_oTimer.Enabled = true;
        }

        /// <summary>
        /// Fires when the form's Text changes. It shows the SDI text box's line count in the server
        /// label until the next tick overwrites it.
        /// </summary>
        private void handleTextChange(object sender, System.EventArgs e)
        {
            _toolStripStatusLabelServerInfo.Text   = _textBoxData.Lines.Length.ToString();
        }

        private void MonitorForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
        }

        /// <summary>
        /// Always returns the SDI text box, whatever the mode, not the active view's box.
        /// </summary>
        public TextBoxTraceView GetTextBox()
        {
            return _textBoxData;
        }

        /// <summary>
        /// Allows only one Find dialog at a time. It is seeded with the active box's last search
        /// and its selected text, and it is shown modeless so searching and reading can go on
        /// together.
        /// </summary>
        private void handleFindToolStripMenuItem(object sender, System.EventArgs e)
        {
            if(m_oFormFind != null) {
                return ;
            }

            SearchParams    loSearchCriteria = null;  
            string            lsSelectedText   = "";
            
            if(getActiveTextBox () != null) {
                loSearchCriteria = getActiveTextBox().LastSearchArguments;
                lsSelectedText   = getActiveTextBox().SelectedText;
            }

            m_oFormFind = new DialogFind(loSearchCriteria, lsSelectedText, Locations.GetSearchFilename());
            m_oFormFind.OnSearch += new EventHandler(onSearchEvent);

            m_oFormFind.FormClosed += new System.Windows.Forms.FormClosedEventHandler(m_oFormFind_OnFormClosed);
            m_oFormFind.Show (this);
        }

        /// <summary>
        /// Each search request from the dialog runs on whichever text box is active at that moment.
        /// It does nothing when none is active.
        /// </summary>
        private void onSearchEvent (Object sender, System.EventArgs e)
        {
            if(getActiveTextBox () == null) return;
            DialogFind loFormFind = sender as DialogFind;
            SearchParams loSearchCriteria = loFormFind.CurrentSearch;

            getActiveTextBox ().FindNextWord (loSearchCriteria);
        }

        private void m_oFormFind_OnFormClosed(object sender, FormClosedEventArgs e)
        {
          m_oFormFind   = null ;
        }
        #endregion
    }
}
