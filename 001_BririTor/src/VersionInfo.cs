using System;
using System.Collections.Generic;
using System.Xml;
using System.Text;

public class VersionInfo
{
    private XmlDocument document;
    bool noVersionInfo = false;

    public bool HasNoVersionInfo()
    {
        return noVersionInfo;
    }

    public VersionInfo(string xml)
    {
        if (xml.IndexOf("<VersionInfo>") < 0 && xml.IndexOf("</Released>")<0 )
        {
            noVersionInfo = true;
            return;
        }
        document = new XmlDocument();
        document.XmlResolver = null;
        document.LoadXml(xml);
        foreach (XmlNode node in document.ChildNodes)
        {
            if (node.Name == "VersionInfo")
            {
                foreach (XmlNode sub in node.ChildNodes)
                {
                    if (sub.Name == "Version")
                    {
                        VersionEntry vi = new VersionEntry(sub);
                        versions.Add(vi);
                    }
                }
            }
        }

    }

    class VersionEntry
    {
        string versionText;
        string title;
        DateTime released;
        string description;
        int[] numbers = new int[4];


        public VersionEntry(XmlNode node)
        {
            versionText = node.Attributes["value"].Value;
            title = node["Title"].InnerText;
            released = ParseDate(node["Released"].InnerText);
            description = node["Text"].InnerXml;

            string[] v = versionText.Split('.');
            if (v.Length != 4)
            {
                throw new ArgumentException("invalid version attribute in xml");
            }
            for (int i = 0; i < 4; i++)
            {
                numbers[i] = Convert.ToInt32(v[i]);
            }
        }
        DateTime ParseDate(string date)
        {
            string[] d = date.Split('-');
            if (d.Length != 3)
            {
                throw new ArgumentException("invalid date format in xml ");
            }
            DateTime dateVal = new DateTime(Convert.ToInt32(d[0]), Convert.ToInt32(d[1]), Convert.ToInt32(d[2]), 0, 0, 0);
            return dateVal;
        }

        public bool IsNewerThan(int a, int b, int c, int d)
        {
            if (numbers[0] != a)
                return numbers[0] > a;
            if (numbers[1] != b)
                return numbers[1] > b;
            if (numbers[2] != c)
                return numbers[2] > c;
            if (numbers[3] != d)
                return numbers[3] > d;
            return false;
        }

        public override string ToString()
        {
            string text = "ATTR:" + versionText + " TITLE:" + title + " RELEASED:" + released + System.Environment.NewLine;
            text += description;
            return text;
        }

        public string ToPlainText()
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine(String.Format("Version   : {0}", title));
            builder.AppendLine(String.Format("Released : {0}", released.ToLongDateString()));
            builder.AppendLine("");
            string xmltext = "<xml>" + description + "</xml>";
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xmltext);
            XmlNode node = doc.ChildNodes[0];
            foreach (XmlNode text in node)
            {
                builder.AppendLine(text.InnerText);
            }

            return builder.ToString();
        }
        public string ToHtml()
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendFormat("<div class=\"versioninfo\"><p> <span class=\"version\">{0}</span>&nbsp;<span class=\"released\">Release Date : {1}</span></p>", System.Net.WebUtility.HtmlEncode(title), System.Net.WebUtility.HtmlEncode(released.ToLongDateString()));
            builder.AppendLine("");
            string xmltext = "<xml>" + description + "</xml>";
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xmltext);
            XmlNode node = doc.ChildNodes[0];
            builder.AppendLine("<ul>");
            foreach (XmlNode text in node)
            {
                builder.AppendFormat("<li class=\"vcontent\">{0}</li>{1}", System.Net.WebUtility.HtmlEncode(text.InnerText), Environment.NewLine);
            }

            builder.AppendLine("</ul></div>");
            return builder.ToString();
        }

    }

    class VersionList : List<VersionEntry>
    {
        public string ToPlainText()
        {
            string result = "";
            foreach (VersionEntry w in this)
            {
                result = result + w.ToPlainText() + System.Environment.NewLine + System.Environment.NewLine;
            }

            return result;
        }
        public string ToHtml()
        {
            if (Count == 0)
            {
                string result = "<h3>Your version is up to date.</h3>";           
                result += "</body></html>";
                return result;
            }
            StringBuilder builder = new StringBuilder();
            builder.AppendLine("<div class=\"versionhead\">");
            builder.AppendLine("<p>There is a newer version available. Please visit ");
            builder.AppendLine("<a href=\"http://www.vendor-site.example/download.aspx\" target=\"_blank\">http://www.vendor-site.example/download.aspx</a>             ");
            builder.AppendLine("to download it.</p>             ");
            builder.AppendLine("<p>Below you find a description about the changes implemented since your version was released.</p>             ");
            builder.AppendLine("<p>The complete version history can be found at");
            builder.AppendLine("<a href=\"http://www.vendor-site.example/history.aspx\" target=\"_blank\">http://www.vendor-site.example/history.aspx</a>                          ");
            builder.AppendLine("<hr />             ");
            builder.AppendLine("</div>");

            foreach (VersionEntry wv in this)
            {
                builder.AppendLine(wv.ToHtml());
            }
            return builder.ToString();
        }

    }

    VersionList versions = new VersionList();

    public string GetNewerVersionsText(int a, int b, int c, int d)
    {
        VersionList list = SelectNewer(a, b, c, d);
        string res = "";
        foreach (VersionEntry w in list)
        {
            res = res + w.ToString() + System.Environment.NewLine;
        }
        return res;
    }

    public string GetNewerVersionsText(int[] versionNumbers)
    {
        if (versionNumbers.Length != 4)
        {
            throw new ArgumentException("invalid versionNumbers");
        }
        return GetNewerVersionsText(versionNumbers[0], versionNumbers[1], versionNumbers[2], versionNumbers[3]);
    }




    VersionList SelectNewer(int a, int b, int c, int d)
    {
        VersionList arr = new VersionList();
        foreach (VersionEntry w in versions)
        {
            if (w.IsNewerThan(a, b, c, d))
                arr.Add(w);
        }
        return arr;
    }

    VersionList SelectNewer(int[] versionNumbers)
    {
        return SelectNewer(versionNumbers[0], versionNumbers[1], versionNumbers[2], versionNumbers[3]);
    }

    public bool IsNewerVersionAvailable(int[] versionNumbers)
    {
        return SelectNewer(versionNumbers).Count > 0;
    }

    public string GetNewerVersionsPlainText(int[] versionNumbers)
    {
        if (versionNumbers.Length != 4)
        {
            throw new ArgumentException("invalid versionNumbers in WinVersionInfo");
        }
        VersionList arr = SelectNewer(versionNumbers);
        return arr.ToPlainText();
    }

    string BuildHtmlBody(int[] versionNumbers)
    {
        if (versionNumbers.Length != 4)
        {
            throw new ArgumentException("invalid versionNumbers in WinVersionInfo");
        }
        VersionList arr = SelectNewer(versionNumbers);
        return arr.ToHtml();
    }

    public string GetLocalizedHTML(int[] versionNumbers)
    {
        string result = "<html><head></head><body>";
        if (versions.Count == 0)
        {
            result += "<h3>Your version is up to date.</h3>";
            result += "</body></html>";
            return result;
        }


        result = "<html><head>";
        result += "<style type=\"text/css\">";
        result += ".version{	margin: 0 0 0 10px;	font-weight:bold;}";
        result += ".released{		font-style:italic;}";
        result += ".vcontent{	}";
        result += ".versioninfo{font-size:90%;}";
        result += ".versioninfo ul{background-color:white; margin:0 ;padding: 0 0 20px 50px;}";
        result += ".versioninfo p{margin:0 0 10px 10px; background-color:white;}";
        result += ".versionhead p{margin:0 0 10px 10px; background-color:white;}";
        result += "</style>";
        result += "</head><body>";

        if (versionNumbers != null)
            result += BuildHtmlBody(versionNumbers);
        else
            result = result + BuildHtmlBody(new int[4]);

        result += "</html>";
        return result;
    }

    public void ParseApplicationVersion(int[] versionNumbers)
    {
    }
    public override string ToString()
    {
        string text = "Versions : " + versions.Count.ToString() + System.Environment.NewLine;
        foreach (VersionEntry wv in versions)
        {
            text = text + wv.ToString() + System.Environment.NewLine;
        }
        return text;
    }


}
