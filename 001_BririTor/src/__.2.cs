using System.Collections.Generic;
using System.Windows.Forms;


public class ìæ : TabControl, å
{
    public ìæ()
    {
        Multiline = true;
    }



    internal TabPage è()
    {
        if (TabPages.Count == 0)
            return null;
        else
            return SelectedTab;
    }

    public List<TabPage > â()
    {
        List<TabPage > pages = new List<TabPage>();
        foreach (TabPage page in TabPages)
        {
            pages.Add(page);
        }
        return pages;
    }

    public void æ()
    {
        foreach (TabPage page in TabPages)
        {
            ä r = page as ä;
            r.ç();
        }
    }

    public ìò é()
    {
        if (è() == null)
            return null;
        else
            return (è() as ä).ô();
    }

    public void ë()
    {
        if (è() == null)
            return;
        (è() as ä).ü(âõ.ÿ().ý());
    }

    public î å()
    {
        return global::ó.ò(this);
    }

    public void í(ToolStripMenuItem windowItem)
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
            if (winIndex != 9 || foundChecked || page == è())
            {
                text = page.Text;
                item2 = new ToolStripMenuItem("&" + winIndex.ToString() + " " + text);
                winIndex++;
                item2.Tag = new âÿ(page);
                item2.Click += new System.EventHandler(this.OnWindowItemClick);
                if (page == è())
                {
                    item2.Checked = true;
                    foundChecked = true;
                }
                windowItem.DropDownItems.Add(item2);
                if (winIndex == 10)
                    break;
            }
        }

        ToolStripMenuItem dialog = new ToolStripMenuItem("&Windows...");
        dialog.Tag = new âÿ();
        dialog.Click += new System.EventHandler(this.OnWindowItemClick);
        windowItem.DropDownItems.Add(dialog);
    }

    public string î()
    {
        if (è() == null)
            return "";
        ä r = è() as ä;
        return r.ú();
    }

    public bool ê()
    {
        return î().Length > 0;
    }

    public void ä()
    {
        foreach (object page in TabPages)
        {
            if (page is ó)
            {
                (page as ó).è();
            }
        }
    }

    public void ó()
    {
        TabPage page = è();
        CloseTab(page);
    }

    private void CloseTab(TabPage page)
    {
       if (page != null)
       {
            if (page is ó)
                (page as ó).è();

            TabPages.Remove(page);
            page.Dispose();

       }
    }

    public string õ()
    {
        string stats = "{TMDI: ";
        bool isFirst = true;
        ó w;
        foreach (object page in TabPages)
        {
            if (page is ó)
            {
                w = page as ó;
                if (!isFirst)
                    stats += " | ";
                isFirst = false;
                stats += ( w.ú().Length / 1000).ToString();
            }
        }
        stats += " }";
        return stats;
    }

    public void ñ(long maxLength)
    {
        ó window;
        foreach (object page in TabPages)
        {
            if (page is ó)
            {
                window = page as ó;
                window.ÿ(maxLength);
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

        âÿ tag = item.Tag as âÿ;
        if (tag == null)
        return;

        if (tag.â() != null)
        {
            SelectTab(tag.â());
            return;
        }

        âò dlg = new âò(this);
        dlg.å(new âò.âå(OnWindowsClosing));

        if (DialogResult.OK == dlg.ShowDialog(this))
        {
            TabPage newPage = dlg.ì();
            if (newPage != null)
            { 
                SelectTab(newPage);
            }
        }

    }

    private void OnWindowsClosing(object sender, ìö e)
    {
        foreach (ìñ p in e.è())
	    {
            CloseTab(p.â());
	    }
    }

}
