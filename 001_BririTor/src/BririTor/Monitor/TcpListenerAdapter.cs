using System.Windows.Forms;

namespace BririTor.Monitor
{
	/// <summary>
	/// Adapts a TcpListenerControl to IOutputAdapter. Display settings come from the current values
	/// in Mod.
	/// </summary>
	public class TcpListenerAdapter : IOutputAdapter
	{
		// Fields
		private TcpListenerControl _control;

		public TcpListenerAdapter(TcpListenerControl instance)
		{
			_control = instance;
		}

		public void InitializeControl()
		{
			_control.TCPListener_RichTextBox().BackColor = Mod.GetInstance().CurrentBackColor;
			_control.TCPListener_RichTextBox().ForeColor = Mod.GetInstance().CurrentForeColor;
			_control.TCPListener_RichTextBox().Font = Mod.GetInstance().CurrentFont;
			_control.TCPListener_RichTextBox().WordWrap = Mod.GetInstance().CurrentWordWrap;
		}

		// Properties
		public TraceRichTextBox _richTextBox
		{
			get { return _control.TCPListener_RichTextBox(); }
		}

		public void clearMessageBox()
		{
			// In scrolling mode the text is cleared only while auto-scroll is active for this
			// control. Otherwise the call does nothing.
			if (Mod.GetInstance().ScrollingMode)
			{
				if (! Toolbar.IsAutoScrollActive(_control))
					return;
			}
			_control.TCPListener_RichTextBox().Clear();
		}

		public IReceiverScreen getSourceControl()
		{
			return _control;
		}

		public void notifyException(ToolStripMenuItem worker)
		{ }

		// Properties
		public bool TextIncluded
		{
			get { return (_control.TCPListener_RichTextBox().Text.Length > 0); }
		}

		public string TrackingText
		{
			get { return _control.TCPListener_RichTextBox().Text; }
		}

		public void OnConfigDataChanged()
		{ }

		public void VariableBind()
		{

		}

		public string VariableLedIndicate
		{
			get
			{
				// Text length in whole thousands of characters, truncated. For example, 2500
				// characters gives "{SDI: 2 }".
				return "{SDI: " + (_richTextBox.Text.Length / 1000).ToString() + " }";
			}
		}

		public void VariableUnbind(long CpuTime)
		{
			Toolbar.SaveAutoScrollState(_control.TCPListener_RichTextBox(), CpuTime);
		}
	}
}
