using System.Threading;

/// <summary>
/// Summary description for CloseWindowNotification
/// </summary>
class ìé : ì
{
    private string name;
    private long id;
    private string text;

    internal ìé(string name, long id, string text)
    {
        this.name = name;
        this.id = id;
        this.text = text;
    }

    public Thread â()
    {
        return null;
    }

    public string ì()
    {
        return "killed";
    }

    public long ò()
    {
        return id;
    }

    public string ã()
    {
        return name;
    }
    public string ý()
    {
        return text;
    }
}
