/*
 * Base for settings classes that save themselves to an XML file and load back from one.
 * SaveSettings opens a UTF-8, indented writer and hands it to the subclass's MakeXml, and
 * LoadSettings parses the file and hands the document to ReadDocument; both must be overridden or
 * they throw. The protected Read and Write helpers store colors, longs, booleans and fonts as
 * attributes on one element each. Most Read helpers fall back to a caller-given default on bad
 * data.
 */
using System;
using System.Text;
using System.Drawing;
using System.Xml;

namespace BririTor.Monitor
{
	public class BaseSettings
	{
		protected BaseSettings() { }


		public virtual void SaveSettings(string file)
		{
			System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
			settings.Encoding = System.Text.Encoding.UTF8;
			settings.Indent = true;
			settings.OmitXmlDeclaration = false;
			using (System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(file, settings))
			{
				MakeXml(writer);
			}
		}

		public void LoadSettings(string file)
		{
			// Any failure, such as a missing file, malformed XML or an exception thrown while
			// reading, is swallowed. The object then keeps whatever state it had or was partly
			// given.
			try
			{
				System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
				doc.Load(file);
				ReadDocument(doc);
			}
			catch (Exception)
			{
				//ignore
			}
		}

		protected virtual void ReadDocument(XmlDocument doc)
		{
			throw new InvalidOperationException("Settings.ReadDocument must never be called directly");
		}

		protected internal virtual void MakeXml(XmlWriter writer)
		{
			throw new InvalidOperationException("Settings.MakeXml must never be called directly");
		}

		protected Color ReadColor(XmlNode n, Color dfl)
		{
			// A missing attribute or a value outside 0–255 (for example "300" overflows a byte)
			// throws and returns dfl. The color comes back opaque because no alpha is stored.
			try
			{
				return Color.FromArgb(
					Convert.ToByte(n.Attributes["R"].Value),
					Convert.ToByte(n.Attributes["G"].Value),
					Convert.ToByte(n.Attributes["B"].Value)
					);
			}
			catch (Exception)
			{
				return dfl;
			}
		}

		protected long ReadLong(XmlNode n, long dfl)
		{
			try
			{
				return System.Convert.ToInt64(n.Attributes["value"].Value);
			}
			catch (Exception)
			{
				return dfl;
			}
		}

		protected bool ReadBool(XmlNode n, bool dfl)
		{
			// Only exact "true" or "false" after trimming count, so "True" or "1" give dfl.
			string data = n.Attributes["value"].Value.Trim();
			if(data == "true") return true;
			if(data == "false") return false;
			return dfl;
		}

		protected Font ReadFont(XmlNode n, Font dfl)
		{
			try
			{
				string family = n.Attributes["family"].Value.Trim();

				// A fixed "." decimal separator lets "10.5" parse as 10.5 whatever the machine's
				// culture, which matches the en-us text that WriteFont writes.
				System.Globalization.NumberFormatInfo nff = new System.Globalization.NumberFormatInfo();
				nff.NumberDecimalSeparator = ".";
				nff.NumberGroupSeparator = ",";
				nff.NumberGroupSizes = new int[] { 3 };
				float sizeInPoints = System.Convert.ToSingle(n.Attributes["sizeInPoints"].Value, nff);
				// A missing style attribute makes ReadBoolAttribute throw, and the catch below
				// turns that into dfl.
				bool italic = ReadBoolAttribute(n.Attributes["italic"]);
				bool bold = ReadBoolAttribute(n.Attributes["bold"]);
				bool underline = ReadBoolAttribute(n.Attributes["underline"]);
				bool strikeout = ReadBoolAttribute(n.Attributes["strikeout"]);
				FontStyle st = FontStyle.Regular;
				if(bold) st = st | FontStyle.Bold;
				if(italic) st = st | FontStyle.Italic;
				if(underline) st = st | FontStyle.Underline;
				if(strikeout) st = st | FontStyle.Strikeout;
				Font ret = new Font(family, sizeInPoints, st, GraphicsUnit.Point);
				return ret;
			}
			catch (Exception)
			{
				return dfl;
			}
		}

		protected bool ReadBoolAttribute(XmlAttribute xmlAttribute)
		{
			// Anything other than exactly "true" after trimming, including "True", reads as false.
			string data = xmlAttribute.Value.Trim();
			if(data == "true") return true;
			return false;
		}

		protected void WriteFont(XmlWriter writer, string elem, Font f)
		{
			System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("en-us");

			writer.WriteStartElement(elem);
			writer.WriteAttributeString("family", f.Name);
			writer.WriteAttributeString("sizeInPoints", f.SizeInPoints.ToString(culture));
			// The "style" attribute is written but never read; ReadFont rebuilds the style from the
			// four booleans.
			writer.WriteAttributeString("style", f.Style.ToString());
			writer.WriteAttributeString("italic", (f.Italic ? "true" : "false"));
			writer.WriteAttributeString("bold", (f.Bold ? "true" : "false"));
			writer.WriteAttributeString("underline", (f.Underline ? "true" : "false"));
			writer.WriteAttributeString("strikeout", (f.Strikeout ? "true" : "false"));
			writer.WriteEndElement();
		}

		protected void WriteLong(XmlWriter writer, string elem, long value)
		{
			writer.WriteStartElement(elem);
			writer.WriteAttributeString("value", value.ToString());
			writer.WriteEndElement();
		}

		protected void WriteBool(XmlWriter writer, string elem, bool value)
		{
			writer.WriteStartElement(elem);
			writer.WriteAttributeString("value", value ? "true" : "false");
			writer.WriteEndElement();
		}

		/// <summary>
		/// Only R, G and B are written, so alpha is lost on a round trip.
		/// </summary>
		protected void WriteColor(XmlWriter writer, string elem, Color c)
		{
			writer.WriteStartElement(elem);
			writer.WriteAttributeString("R", c.R.ToString());
			writer.WriteAttributeString("G", c.G.ToString());
			writer.WriteAttributeString("B", c.B.ToString());
			writer.WriteEndElement();
		}
	}
}
