/*
 * Holds a reference to either a form or a tab page, chosen by the constructor; the other reference
 * stays null, and the parameterless constructor leaves both null.
 */
using System.Windows.Forms;

namespace BririTor.Monitor
{
	/// <summary>
	/// Summary description for TabPageInfo.
	/// </summary>
	public class TabPageInfo
	{
		private Form _window;
		private TabPage _tabPage;

		public TabPageInfo()
		{
			_window = null;
			_tabPage = null;
		}

		public TabPageInfo(Form window)
		{
			_window = window;
			_tabPage = null;
		}

		public TabPageInfo(TabPage tabPage)
		{
			_window = null;
			_tabPage = tabPage;
		}

		public Form Window 
		{
			get { return _window; }
		}

		public TabPage TabPage
		{
			get { return _tabPage; }
		}
	}
}
