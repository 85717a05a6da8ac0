using System;
using System.Windows.Forms;
using System.Xml;

public class ìë : ù
{
    string server="localhost";
    int port = 12345;
    bool showAtStartup = true;
    int id = -1;
    string name = "";
    static ìë active;
    static ï settingsXml;
    static int instanceCount;

    internal bool è()
    {
        return showAtStartup ;
    }

    internal void â(bool value)
    {
        showAtStartup = value;
    }

    internal string ì()
    {
        return server;
    }

    internal void ã(string value)
    {
        server = value;
    }

    internal int ý()
    {
        return port;
    }

    internal void ò(int value)
    {
        port = value;
    }

    internal int å()
    {
        return id;
    }

    internal void æ(int value)
    {
        id = value;
    }

    public string é()
    {
        return name;
    }

    public void ë(string value)
    {
        name = value;
    }


    internal static ï í()
    {
        if (settingsXml == null)
        {
            settingsXml = new ï();
            settingsXml.è(âç.ò());
        }

        return settingsXml;
    }

    internal ìë()
    {
        instanceCount++;
    }

    internal ìë(ìë other)
    {
        instanceCount++;
        server = other.server;
        name = other.name;
        port = other.port;
        showAtStartup = other.showAtStartup;

        id = -1;
    }

    internal static ìë ê()
    {
        if (active == null)
        {
            if (settingsXml == null)
                í();
            active = new ìë();

            active.æ(settingsXml.æ());
        }
        return active;
    }

    internal static DialogResult î(Form owner)
    {
        ìâ dialog = new ìâ(ê());
        DialogResult ret = dialog.ShowDialog(owner);
        if (ret == System.Windows.Forms.DialogResult.OK)
        {
            settingsXml.ò(ê());
            try
            {
                settingsXml.âè(âç.ò());
            }
            catch (Exception ex)
            {
                MessageBox.Show(owner, "Error saving IPSettings : " + ex.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

            }
        }
        return ret;

    }

    protected override void ââ(XmlDocument xml)
    {
        foreach (XmlNode node in xml.ChildNodes)
        {
            switch (node.Name)
            {
                case "setting":
                    ä(node);
                    break;
            }
        }
    }

    internal void ä(XmlNode node)
    {
        foreach (XmlNode setting in node.ChildNodes)
        {
            switch (setting.Name)
            {

                case "server":
                    server = setting.Attributes["value"].Value;
                    break;
                case "name":
                    name = setting.Attributes["value"].Value;
                    break;
                case "port":
                    port = Convert.ToInt32(setting.Attributes["value"].Value);
                    break;
                case "id":
                    id = Convert.ToInt32(setting.Attributes["value"].Value);
                    break;
                case "showAtStartup":
                    try
                    {
                        string strValue = setting.Attributes["value"].Value;
                        if (strValue == "false")
                            showAtStartup = false;
                        else
                            showAtStartup = true;
                    }
                    catch (Exception ) 
                    {
                        showAtStartup = true;
                    }
                    break;
            }
        }

    }

    protected internal override void âì(XmlWriter writer)
    {
        writer.WriteStartElement("setting");


        writer.WriteStartElement("id");
        writer.WriteAttributeString("value", id.ToString());
        writer.WriteEndElement();

        writer.WriteStartElement("server");
        writer.WriteAttributeString("value", server);
        writer.WriteEndElement();

        writer.WriteStartElement("name");
        writer.WriteAttributeString("value", name);
        writer.WriteEndElement();

        writer.WriteStartElement("port");
        writer.WriteAttributeString("value", port.ToString());
        writer.WriteEndElement();

        writer.WriteStartElement("showAtStartup");
        writer.WriteAttributeString("value", showAtStartup ? "true" : "false");
        writer.WriteEndElement();


        writer.WriteEndElement();
    }

    public override string ToString()
    {
        return base.ToString();
    }

    [System.Diagnostics.Conditional("DEBUG")]
    internal static void ó(string text)
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();

        builder.AppendLine(" ");
        builder.AppendLine(" ");
        builder.AppendLine("******** IPSettings Start ***[" + instanceCount.ToString() + "]*** " + text + " ****** ");
        builder.AppendLine("Active Setting : " + ê().ToString());
        builder.AppendLine(settingsXml.ToString());
        builder.AppendLine("******** IPSettings End");
    }

    [System.Diagnostics.Conditional("DEBUG")]
    internal static void õ()
    {

        ï xml = new ï();

        ìë setting = new ìë();
        setting.ò(1000);
        setting.ã("server_1000");
        setting.æ(xml.æ());
        xml.ã(setting);

        setting = new ìë();
        setting.ò(1001);
        setting.ã("server_1001");
        setting.æ(xml.æ());
        xml.ã(setting);

        setting = new ìë();
        setting.ò(1002);
        setting.ã("server_1002");
        setting.æ(xml.æ());
        xml.ã(setting);

        setting = new ìë();
        setting.ò(1003);
        setting.ã("server_1003");
        setting.æ(xml.æ());
        xml.ã(setting);

        setting = new ìë();
        setting.ò(1004);
        setting.ã("server_1004");
        setting.æ(xml.æ());
        xml.ì(setting);

        setting = new ìë();
        setting.ò(1005);
        setting.ã("server_1005");
        setting.æ(xml.æ());
        xml.ã(setting);

        xml.âè(âç.ò());


        ï xml2 = new ï();
        xml2.è(âç.ò());

        string ss = xml2.ToString();

    }
}

class ìí
{
    int nextNumber = 1;



    internal int è()
    {
        return nextNumber++;
    }



    internal string â(int number)
    {
        return ì(number, "");
    }
    internal string ì(int number, string title)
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
