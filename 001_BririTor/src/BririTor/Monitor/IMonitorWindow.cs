using System.Windows.Forms;
using LanvoTia;

namespace BririTor.Monitor
{
	/// <summary>
	/// The view FormMain shows traces in: TcpListenerAdapter (SDI), MainController (MDI) or
	/// TabbedMDI (tabs).
	/// </summary>
	interface IMonitorWindow
	{
		void setupWindowsMenu(ToolStripMenuItem windowMenu);
		IProtocol getMonitorServerCallback();
		/// <summary>
		/// Trims the oldest text of each view above this many kilobytes; zero turns trimming off.
		/// </summary>
		void limitTextSize(long maxTextSizeKB);
		void setViewOptions();
		TextBoxTraceView getActiveTextBox();
		bool isSaveAsFeatureEnabled();
		string getActiveText();
		void clearAll();
		void closeTab();
		void cleanUp();
	}
}
