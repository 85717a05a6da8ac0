using System.Threading;

/// <summary>
/// What ThreadMonitor keeps of a thread once it has finished
/// </summary>
class MyThread : LanvoTia.IServerThread
{
    private string name;
    private long bytes;
    private string background;

    internal MyThread(string name, long bytes, string background)
    {
        this.name = name;
        this.bytes = bytes;
        this.background = background;
    }

    public Thread Thread
    {
        get { return null; }
    }

    public string AliveText
    {
        get { return "killed"; }
    }

    public long Bytes
    {
        get { return bytes; }
    }

    public string Name
    {
        get { return name; }
    }
    public string Background
    {
        get { return background; }
    }
}
