using System;
using System.Collections.Generic;
using System.Text;

class CommandLineParser
{
    Dictionary<char, string> options = new Dictionary<char, string>();

    internal CommandLineParser(string[] args)
    {
        parseArgs(args);
        string error;
        bool ok = validate(out error);
        if (!ok)
        {
            throw new ArgumentException("Error with command line parameter(s) : " + error);
        }
    }
    internal bool hasHelp()
    {
        return hasParam('h');
    }
    internal bool hasParam(char key)
    {
        return options.ContainsKey(key);
    }
    internal string getValue(char key)
    {
        return options[key];
    }

    protected virtual bool validate(out string message)
    {
        message = "";
        if (options.Count == 0)
            return true;
        if (options.Count == 1 && hasParam('n'))
            return true;
        if (options.Count == 1 && hasParam('h'))
            return true;
        if (options.Count >= 1 && hasParam('h'))
        {
            message = "If the option 'h' (help) is specified, no other option must be specified";
            return false;
        }
        if (options.Count >= 1 && hasParam('n'))
        {
            message = "If the option 'n' (name) is specified, no other option must be specified";
            return false;
        }
        if (hasParam('i') && !hasParam('p'))
        {
            message = "If the option 'i' (ip-address) is specified, option 'p' (port) must be specified as well";
            return false;
        }
        if (hasParam('p') && !hasParam('i'))
        {
            message = "If the option 'p' (port) is specified, option 'i' (ip-address) must be specified as well";
            return false;
        }

        if (hasParam('p') && hasParam('i'))
        {
            int port;
            try
            {
                port = Convert.ToInt32(getValue('p'));
            }
            catch (Exception)
            {
                message = "Invalid port number specified for option 'p'";
                return false;
            }

        }
        return true;
    }
    private void parseArgs(string[] args)
    {
        for (int i = 0; i < args.Length; i++)
        {

            if (args[i][0] != '-' && args[i][0] != '/' || args[i].Length < 2)
            {
                throw new ArgumentException("1 invalid commandline argument '" + args[i] + "'");
            }

            string st = args[i].Substring(1);

            if (st.Length > 1)
            {
                options.Add(st[0], st.Substring(1));
            }
            else if (st[0] == 'h')
            {
                options.Add('h', " ");
            }
            else
            {
                if (i + 1 > args.Length - 1)
                {
                    throw new ArgumentException("2 invalid commandline argument '" + args[i] + "'");
                }
                options.Add(st[0], args[i + 1]);
                i++;
            }
        }
    }
    public override string ToString()
    {
        StringBuilder builder = new StringBuilder();
        builder.AppendLine("Command Line Arguments");

        foreach (KeyValuePair<char, string> pair in options)
        {
            Console.WriteLine("Key = {0}, Value = {1}", pair.Key, pair.Value);
            builder.AppendLine(string.Format("Key: <{0}>  Value : <{1}>", pair.Key, pair.Value));
        }
        return builder.ToString();
    }

}
