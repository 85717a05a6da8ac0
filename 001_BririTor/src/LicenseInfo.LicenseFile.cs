/*
 * Reads license details from an XML file whose path comes from BririTor.Monitor.Locations, then
 * checks an XML signature in that same file against an RSA key held as an embedded assembly
 * resource. The constructor does both steps and throws ArgumentException if either fails.
 * ReadLicense fills the private fields that the read-only properties expose. VerifySignature is a
 * separate check: it rebuilds part of the license as XML from those fields and verifies the base64
 * value from the "s" element against the same key.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;

public partial class LicenseInfo {
  private string licensee;
  private string email;
  private bool hasExpiry;
  private string info;
  private string numberOfLicenses = "";
  private string licenseId = "";
  private string company = "";
  private string signature = "";
  private DateTime expires;
  public string Licensee {
    get {
      return licensee;
    }
  }
  public string Email {
    get {
      return email;
    }
  }
  public bool HasExpiry {
    get {
      return hasExpiry;
    }
  }
  /// <summary>
  /// Compares against today at midnight, so a license whose expiry equals today's date still counts
  /// as valid and becomes expired only on the following day; without an expiry element this is
  /// always false.
  /// </summary>
  public bool isExpired() {
    {
      DateTime date = System.DateTime.Now;
      date = new System.DateTime(date.Year, date.Month, date.Day, 0, 0, 0);
      return hasExpiry && expires < date;
    }
  }
  public string Info {
    get {
      return info;
    }
  }
  public DateTime Expires {
    get {
      return expires;
    }
  }
  public string NumberOfLicenses {
    get {
      return numberOfLicenses;
    }
  }
  public string Id {
    get {
      return licenseId;
    }
  }
  public string Company {
    get {
      return company;
    }
  }
  /// <summary>
  /// The file is loaded twice, once to read fields and once to verify. Every failure, whether a
  /// missing file, a missing element or a bad signature, ends up as the same ArgumentException.
  /// </summary>
  internal LicenseInfo() {
    try {
      this.ReadLicense(BririTor.Monitor.Locations.GetLicenseFilename());
      bool is_valid = VerifyLicenseFile(BririTor.Monitor.Locations.GetLicenseFilename());
      if (!is_valid) {
        throw new System.ArgumentException("this is an unlicensed copy");
      }
    } catch (Exception) {
      throw new System.ArgumentException("this is an unlicensed copy");
    }
  }
  private void ReadLicense(string path) {
    XmlDocument doc = new System.Xml.XmlDocument();
    // With no resolver, external resources referenced by the file, such as DTDs, are not fetched.
    doc.XmlResolver = null;
    doc.Load(path); 
    // Only top-level elements named BririTor are read. The licensee, email and info elements are
    // required, because the indexer returns null for a missing child. Optional elements that are
    // absent leave their field at its initial value.
    foreach (System.Xml.XmlNode node in doc.ChildNodes) {
      if (node.Name == "BririTor") {
        licensee = node["licensee"].InnerText;
        email = node["email"].InnerText;
        info = node["info"].InnerText;
        if (node["expires"] != null) {
          hasExpiry = true;
          expires = ParseDate(node["expires"].InnerText);
        }
        else {
          hasExpiry = false;
        }
        if (node["s"] != null) {
          signature = node["s"].InnerText;
        }
        if (node["company"] != null) {
          company = node["company"].InnerText;
        }
        if (node["id"] != null) {
          licenseId = node["id"].InnerText;
        }
        if (node["noOfLicenses"] != null) {
          numberOfLicenses = node["noOfLicenses"].InnerText;
        }
      }
    }
  }
  /// <summary>
  /// Builds the exact text whose bytes VerifySignature checks, so changing the writer settings
  /// changes which signatures verify.
  /// </summary>
  private string LicenseXml {
    get {
      System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
      settings.Encoding = System.Text.Encoding.UTF8;
      settings.Indent = true;
      settings.OmitXmlDeclaration = false;
      StringBuilder stringBuilder = new System.Text.StringBuilder();
      using (System.Xml.XmlWriter writer = XmlWriter.Create(stringBuilder, settings)) {
        this.WriteLicense(writer);
      }    
      return stringBuilder.ToString();
    }
  }      
  /// <summary>
  /// Only licensee, email, info and the optional expiry are written, each trimmed; company, id,
  /// number of licenses and the "s" value are not covered by this signature.
  /// </summary>
  private void WriteLicense(System.Xml.XmlWriter writer) {
    writer.WriteStartElement("BririTor");
    writer.WriteElementString("licensee", licensee.Trim());
    writer.WriteElementString("email", email.Trim());
    writer.WriteElementString("info", info.Trim());
    if (hasExpiry) {
      writer.WriteElementString("expires", this.FormatDate(expires));
    }
    writer.WriteEndElement();
  }
  /// <summary>
  /// Month and day are not zero-padded, so month 5 is written as 5, not 05; ParseDate reads this
  /// form back.
  /// </summary>
  private string FormatDate(DateTime date) {
    return string.Format("{0}-{1}-{2}", date.Year, date.Month, date.Day);
  }
  private DateTime ParseDate(string text) {
    string[] split = text.Split('-');
    // Text without exactly three dash-separated parts yields a date 100 days before now, so the
    // license counts as expired. Non-numeric parts or an impossible day throw instead.
    if (split.Length != 3) {
      return System.DateTime.Now - new System.TimeSpan(100, 0, 0, 0);
    }
    return new System.DateTime(System.Convert.ToInt32(split[0]), 
      System.Convert.ToInt32(split[1]), 
      System.Convert.ToInt32(split[2]), 0, 0, 0);
  }
  public bool VerifySignature() {  
    try {  
      System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();  
      Stream info = assembly.GetManifestResourceStream("LanvoTia.Receiver.Info.dat");  
      if (info == null) {  
        throw new ArgumentException("embedded resource 'Info.dat' not found");  
      }  
      string xmlKey = "";  
      using (StreamReader sr = new StreamReader(info)) {  
        xmlKey = sr.ReadToEnd();        
      }
      // UnicodeEncoding produces UTF-16 bytes, and the hash is SHA-1, so a signature only verifies
      // if it was made over those same bytes with the same hash. Any exception, including bad
      // base64, yields false.
      System.Text.UnicodeEncoding encoding = new UnicodeEncoding();  
      byte[] data = encoding.GetBytes(this.LicenseXml);  
      byte[] sig = Convert.FromBase64String(signature);  
      RSACryptoServiceProvider key = new RSACryptoServiceProvider();  
      key.FromXmlString(xmlKey);  
      bool verified = key.VerifyData(data, new System.Security.Cryptography.SHA1CryptoServiceProvider(), sig);  
      return verified;  
    } catch (Exception) {  
      return false;  
    }  
  } 
  public bool VerifyLicenseFile(string path) {
    XmlDocument doc = new XmlDocument();
    // Keeping whitespace matters because the signature digests cover the document text, and
    // reformatting would make a valid file fail.
    doc.PreserveWhitespace = true;
    doc.XmlResolver = null;
    doc.Load(path);  
    RSACryptoServiceProvider key = LoadPublicKey();  
    bool verified = VerifyXml(doc, key);  
    return verified;
  }
  /// <summary>
  /// Expects the resource to hold an RSA key in the XML form that FromXmlString accepts.
  /// </summary>
  private RSACryptoServiceProvider LoadPublicKey() {  
    System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();  
    Stream info = assembly.GetManifestResourceStream("LanvoTia.Receiver.Info.dat");  
    if (info == null) {  
      throw new ArgumentException("embedded resource 'PubKey.dat' not found");  
    }  
    string xmlKey = "";  
    using (StreamReader sr = new StreamReader(info)) {  
      xmlKey = sr.ReadToEnd();        
    }
    RSACryptoServiceProvider key = new RSACryptoServiceProvider();  
    key.FromXmlString(xmlKey);  
    return key;  
  }  
  private bool VerifyXml(XmlDocument doc, RSA key) {  
    if (doc == null){
      throw new ArgumentException("Doc");  
    } 
    if (key == null){
      throw new ArgumentException("Key");  
    }  
    SignedXml sig = new SignedXml(doc);  
    // The match is by qualified name, and exactly one Signature element anywhere in the document
    // is accepted.
    XmlNodeList nodeList = doc.GetElementsByTagName("Signature");  
    if (nodeList.Count <= 0){
      throw new CryptographicException("Verification failed: No Signature was found in the document.");  
    } 
    if (nodeList.Count >= 2){
      throw new CryptographicException("Verification failed: More that one signature was found for the document.");  
    } 
    sig.LoadXml((XmlElement)nodeList[0]);  
    return sig.CheckSignature(key);  
  } 
}
