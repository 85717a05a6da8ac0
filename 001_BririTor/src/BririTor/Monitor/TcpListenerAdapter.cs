using System.Windows.Forms;
using LanvoTia;
namespace BririTor.Monitor
{
	/// <summary>
	/// Adapts FormMain's single text box (SDI) to IMonitorWindow. Display settings come from the
	/// current values in Options.
	/// </summary>
	public class TcpListenerAdapter : IMonitorWindow
	{
		// Fields
		private FormMain _control;

		public TcpListenerAdapter(FormMain instance)
		{
			_control = instance;
		}

		public void setViewOptions()
		{
			_control.GetTextBox().BackColor = Options.GetInstance().GetBackColor();
			_control.GetTextBox().ForeColor = Options.GetInstance().GetForeColor();
			_control.GetTextBox().Font = Options.GetInstance().GetFont();
			_control.GetTextBox().WordWrap = Options.GetInstance().GetWordWrap();
		}

		public TextBoxTraceView getActiveTextBox()
		{
			return _control.GetTextBox();
		}

		public void clearAll()
		{
			// With warn-before-clearing set, the text is cleared only once the user confirms.
			// Otherwise it is cleared at once.
			if (Options.GetInstance().GetWarnClear())
			{
				if (! SearchDlgUtility.DeleteWindowText(_control))
					return;
			}
			_control.GetTextBox().Clear();
		}

		public IProtocol getMonitorServerCallback()
		{
			return _control;
		}

		public void setupWindowsMenu(ToolStripMenuItem windowMenu)
		{ }

		public bool isSaveAsFeatureEnabled()
		{
			return (_control.GetTextBox().Text.Length > 0);
		}

		public string getActiveText()
		{
			return _control.GetTextBox().Text;
		}

		public void cleanUp()
		{ }

		public void closeTab()
		{

		}

		public string SdiSizeInfo
		{
			get
			{
				// Text length in whole thousands of characters, truncated. For example, 2500
				// characters gives "{SDI: 2 }".
				return "{SDI: " + (getActiveTextBox().Text.Length / 1000).ToString() + " }";
			}
		}

		public void limitTextSize(long maxTextSizeKB)
		{
			SearchDlgUtility.TrimTopFilterText(_control.GetTextBox(), maxTextSizeKB);
		}
	}
}
