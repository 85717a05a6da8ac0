using System.Threading;

/// <summary>
/// Summary description for CloseWindowNotification
/// </summary>
class MyThread : LanvoTia.IServerThread
{
    private string name;
    private long id;
    private string text;

    internal MyThread(string name, long id, string text)
    {
        this.name = name;
        this.id = id;
        this.text = text;
    }

    public Thread Thread
    {
        get { return null; }
    }

    public string Alive1
    {
        get { return "killed"; }
    }

    public long Bytes
    {
        get { return id; }
    }

    public string Name
    {
        get { return name; }
    }
    public string Background
    {
        get { return text; }
    }
}
