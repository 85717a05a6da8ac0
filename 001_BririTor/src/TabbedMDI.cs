using System.Collections.Generic;
using BririTor.Monitor;
using LanvoTia;
using System.Windows.Forms;


public class TabbedMDI : TabControl, IMonitorWindow
{
    public TabbedMDI()
    {
        Multiline = true;
    }



    internal TabPage GetActivePage()
    {
        if (TabPages.Count == 0)
            return null;
        else
            return SelectedTab;
    }

    public List<TabPage > GetPages()
    {
        List<TabPage > pages = new List<TabPage>();
        foreach (TabPage page in TabPages)
        {
            pages.Add(page);
        }
        return pages;
    }

    public void setViewOptions()
    {
        foreach (TabPage page in TabPages)
        {
            SocketWindow window = page as SocketWindow;
            window.SetupSettings();
        }
    }

    public TextBoxTraceView getActiveTextBox()
    {
        if (GetActivePage() == null)
            return null;
        else
            return (GetActivePage() as SocketWindow).MonitorTextBox;
    }

    public void clearAll()
    {
        if (GetActivePage() == null)
            return;
        (GetActivePage() as SocketWindow).Clear(Options.GetInstance().GetWarnClear());
    }

    public IProtocol getMonitorServerCallback()
    {
        return SocketWindow.ShowSocketWindow(this);
    }

    public void setupWindowsMenu(ToolStripMenuItem windowItem)
    {
        List<ToolStripMenuItem > toRemove = new List<ToolStripMenuItem>();
        ToolStripMenuItem nextWindow;
        foreach (var item in windowItem.DropDownItems)
        {
            nextWindow = item as ToolStripMenuItem;
            if (nextWindow != null)
                toRemove.Add(nextWindow);
        }
        foreach (var item in toRemove)
        {
            windowItem.DropDownItems.Remove(item);
        }
        
        string text;
        ToolStripMenuItem item2;
        int winIndex = 1;
        bool foundChecked = false;
        foreach (TabPage page in TabPages)
        {
            if (winIndex != MainController.MaxMdiWindowsInList || foundChecked || page == GetActivePage())
            {
                text = page.Text;
                item2 = new ToolStripMenuItem("&" + winIndex.ToString() + " " + text);
                winIndex++;
                item2.Tag = new TabPageInfo(page);
                item2.Click += new System.EventHandler(this.OnWindowItemClick);
                if (page == GetActivePage())
                {
                    item2.Checked = true;
                    foundChecked = true;
                }
                windowItem.DropDownItems.Add(item2);
                if (winIndex == MainController.MaxMdiWindowsInList + 1)
                    break;
            }
        }

        ToolStripMenuItem dialog = new ToolStripMenuItem("&Windows...");
        dialog.Tag = new TabPageInfo();
        dialog.Click += new System.EventHandler(this.OnWindowItemClick);
        windowItem.DropDownItems.Add(dialog);
    }

    public string getActiveText()
    {
        if (GetActivePage() == null)
            return "";
        SocketWindow window = GetActivePage() as SocketWindow;
        return window.GetAllText();
    }

    public bool isSaveAsFeatureEnabled()
    {
        return getActiveText().Length > 0;
    }

    public void cleanUp()
    {
        foreach (object page in TabPages)
        {
            if (page is SocketWindow)
            {
                (page as SocketWindow).Cancel();
            }
        }
    }

    public void closeTab()
    {
        TabPage page = GetActivePage();
        CloseTab(page);
    }

    private void CloseTab(TabPage page)
    {
       if (page != null)
       {
            if (page is SocketWindow)
                (page as SocketWindow).Cancel();

            TabPages.Remove(page);
            page.Dispose();

       }
    }

    public string TabSizeInfo()
    {
        string stats = "{TMDI: ";
        bool isFirst = true;
        SocketWindow w;
        foreach (object page in TabPages)
        {
            if (page is SocketWindow)
            {
                w = page as SocketWindow;
                if (!isFirst)
                    stats += " | ";
                isFirst = false;
                stats += ( w.GetAllText().Length / 1000).ToString();
            }
        }
        stats += " }";
        return stats;
    }

    public void limitTextSize(long maxLength)
    {
        SocketWindow window;
        foreach (object page in TabPages)
        {
            if (page is SocketWindow)
            {
                window = page as SocketWindow;
                window.LimitTextSize(maxLength);
            }
        }
    }

    private void OnWindowItemClick(object sender, System.EventArgs e)
    {
        ToolStripMenuItem item = sender as ToolStripMenuItem;
        ActivateWindowItem(item);
    }

    private void ActivateWindowItem(ToolStripMenuItem item)
    {
        if (item == null)
return;

        TabPageInfo tag = item.Tag as TabPageInfo;
        if (tag == null)
        return;

        if (tag.TabPage != null)
        {
            SelectTab(tag.TabPage);
            return;
        }

        DialogMoreWindows dlg = new DialogMoreWindows(this);
        dlg.DeleteWindows += new DialogMoreWindows.ActionWindows(OnWindowsClosing);

        if (DialogResult.OK == dlg.ShowDialog(this))
        {
            TabPage newPage = dlg.SelectedTabPage;
            if (newPage != null)
            { 
                SelectTab(newPage);
            }
        }

    }

    private void OnWindowsClosing(object sender, ReferencedFormEventArgs e)
    {
        foreach (ReferencedToForm p in e.Forms)
	    {
            CloseTab(p.ReferenceTabPage);
	    }
    }

}
