class WindowTitleProvider
{
    int nextNumber = 1;



    internal int NextNumber()
    {
        return nextNumber++;
    }



    internal string GetTitle(int number)
    {
        return GetTitle(number, "");
    }
    internal string GetTitle(int number, string title)
    {

        if (title.Length == 0)
        {
            return string.Format("Window No.-{0}-", number);
        }
        else
        {
            return string.Format("[{0}] {1}", number, title);
        }
    }


} 
