using System;
using System.Windows.Forms;
using System.Xml;

public class IPSettings : BririTor.Monitor.BaseSettings
{
    string server="localhost";
    int port = 12345;
    bool showAtStartup = true;
    int id = -1;
    string name = "";
    static IPSettings active;
    static BririTor.Monitor.AllIPSettings settingsXml;
    static int instanceCount;

    internal bool isShowAtStartup()
    {
        return showAtStartup ;
    }

    internal void setShowAtStartup(bool value)
    {
        showAtStartup = value;
    }

    internal string getAddress()
    {
        return server;
    }

    internal void setAddress(string value)
    {
        server = value;
    }

    internal int getPort()
    {
        return port;
    }

    internal void setPort(int value)
    {
        port = value;
    }

    internal int GetSettingsID()
    {
        return id;
    }

    internal void SetSettingsID(int value)
    {
        id = value;
    }

    public string GetName()
    {
        return name;
    }

    public void SetName(string value)
    {
        name = value;
    }


    internal static BririTor.Monitor.AllIPSettings getSettingsManager()
    {
        if (settingsXml == null)
        {
            settingsXml = new BririTor.Monitor.AllIPSettings();
            settingsXml.LoadSettings(BririTor.Monitor.Locations.GetAllSettingsFilename());
        }

        return settingsXml;
    }

    internal IPSettings()
    {
        instanceCount++;
    }

    internal IPSettings(IPSettings other)
    {
        instanceCount++;
        server = other.server;
        name = other.name;
        port = other.port;
        showAtStartup = other.showAtStartup;

        id = -1;
    }

    internal static IPSettings getInstance()
    {
        if (active == null)
        {
            if (settingsXml == null)
                getSettingsManager();
            active = new IPSettings();

            active.SetSettingsID(settingsXml.MaxID);
        }
        return active;
    }

    internal static DialogResult showDialog(Form owner)
    {
        LanvoTia.Receiver.DialogIPSettings dialog = new LanvoTia.Receiver.DialogIPSettings(getInstance());
        DialogResult ret = dialog.ShowDialog(owner);
        if (ret == System.Windows.Forms.DialogResult.OK)
        {
            settingsXml.FindAndModify(getInstance());
            try
            {
                settingsXml.SaveSettings(BririTor.Monitor.Locations.GetAllSettingsFilename());
            }
            catch (Exception ex)
            {
                MessageBox.Show(owner, "Error saving IPSettings : " + ex.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

            }
        }
        return ret;

    }

    protected override void ReadDocument(XmlDocument xml)
    {
        foreach (XmlNode node in xml.ChildNodes)
        {
            switch (node.Name)
            {
                case "setting":
                    ReadXml(node);
                    break;
            }
        }
    }

    internal void ReadXml(XmlNode node)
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

    protected internal override void MakeXml(XmlWriter writer)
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
    internal static void DebugDump(string text)
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();

        builder.AppendLine(" ");
        builder.AppendLine(" ");
        builder.AppendLine("******** IPSettings Start ***[" + instanceCount.ToString() + "]*** " + text + " ****** ");
        builder.AppendLine("Active Setting : " + getInstance().ToString());
        builder.AppendLine(settingsXml.ToString());
        builder.AppendLine("******** IPSettings End");
    }

    [System.Diagnostics.Conditional("DEBUG")]
    internal static void DebugSelfTest()
    {

        BririTor.Monitor.AllIPSettings xml = new BririTor.Monitor.AllIPSettings();

        IPSettings setting = new IPSettings();
        setting.setPort(1000);
        setting.setAddress("server_1000");
        setting.SetSettingsID(xml.MaxID);
        xml.AddAsLast(setting);

        setting = new IPSettings();
        setting.setPort(1001);
        setting.setAddress("server_1001");
        setting.SetSettingsID(xml.MaxID);
        xml.AddAsLast(setting);

        setting = new IPSettings();
        setting.setPort(1002);
        setting.setAddress("server_1002");
        setting.SetSettingsID(xml.MaxID);
        xml.AddAsLast(setting);

        setting = new IPSettings();
        setting.setPort(1003);
        setting.setAddress("server_1003");
        setting.SetSettingsID(xml.MaxID);
        xml.AddAsLast(setting);

        setting = new IPSettings();
        setting.setPort(1004);
        setting.setAddress("server_1004");
        setting.SetSettingsID(xml.MaxID);
        xml.InsertAsFirst(setting);

        setting = new IPSettings();
        setting.setPort(1005);
        setting.setAddress("server_1005");
        setting.SetSettingsID(xml.MaxID);
        xml.AddAsLast(setting);

        xml.SaveSettings(BririTor.Monitor.Locations.GetAllSettingsFilename());


        BririTor.Monitor.AllIPSettings xml2 = new BririTor.Monitor.AllIPSettings();
        xml2.LoadSettings(BririTor.Monitor.Locations.GetAllSettingsFilename());

        string ss = xml2.ToString();

    }
}
