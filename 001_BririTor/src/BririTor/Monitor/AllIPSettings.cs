/*
 * Keeps an ordered in-memory list of IPSettings entries and saves or loads it as a "settings" XML
 * element through the BaseSettings file methods. Lookup and update match entries by trimmed,
 * case-insensitive name, while deletion matches by settings ID.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Xml;

namespace BririTor.Monitor
{
	internal class AllIPSettings : BaseSettings
	{
		private List<IPSettings> set = new List<IPSettings>();

		internal AllIPSettings() : base()
		{
		}

		#region Interface

		internal int Count
		{
			get { return set.Count; }
		}

		internal IPSettings GetIP(int pos)
		{
			return set[pos];
		}

		internal void InsertAsFirst(IPSettings _cur)
		{
			set.Insert(0, _cur);
		}

		internal void AddAsLast(IPSettings _cur)
		{
			set.Add(_cur);
		}

		/// <summary>
		/// Both names are trimmed and upper-cased, so " Home " matches "HOME". The first match in
		/// list order wins, and null is returned when none matches; _name must not be null.
		/// </summary>
		internal IPSettings FindByName(string _name)
		{
			foreach (IPSettings ips in set)
			{
				if(ips.GetName().Trim().ToUpper() == _name.Trim().ToUpper())
				{
					return ips;
				}
			}
			return null;
		}

		internal void FindAndModify(IPSettings _cur)
		{
			foreach (IPSettings ips in set)
			{
				// An existing match keeps its ID and name and only takes the port and address.
				if(ips.GetName().Trim().ToUpper() == _cur.GetName().Trim().ToUpper())
				{
					ips.setPort(_cur.getPort());
					ips.setAddress(_cur.getAddress());
					return;
				}
			}
			// No name matched, so a copy of _cur gets the next free ID and goes to the front of
			// the list.
			IPSettings item = new IPSettings(_cur);
			item.SetSettingsID(MaxID);
			this.InsertAsFirst(item);
		}

		internal bool DeleteSetting(IPSettings setting)
		{
			// Only the first entry with the same ID is removed, and the result tells whether one
			// was found.
			int pos = -1;
			for (int i = 0; i < set.Count; i++)
			{
				if(setting.GetSettingsID() == set[i].GetSettingsID())
				{
					pos = i;
					break;
				}
			}
			if(pos != -1)
			{
				set.RemoveAt(pos);
			}
			return (pos != -1);
		}

		internal int MaxID
		{
			get
			{
				// Starting from 0 gives an empty list ID 1; with IDs 3 and 7 present it gives 8.
				int max = 0;
				foreach (IPSettings pair in set)
				{
					if(pair.GetSettingsID() > max) max = pair.GetSettingsID();
				}
				return max + 1;
			}
		}

		#endregion

		protected internal override void MakeXml(XmlWriter writer)
		{
			writer.WriteStartElement("settings");
			foreach (IPSettings ips in set)
			{
				ips.MakeXml(writer);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Read entries are appended after any already in the list, and only "setting" children of
		/// a top-level "settings" element are used.
		/// </summary>
		protected override void ReadDocument(XmlDocument doc)
		{
			foreach (XmlNode upper in doc.ChildNodes)
			{
				switch (upper.Name)
				{
					case "settings":
						foreach (XmlNode child in upper.ChildNodes)
						{
							if(child.Name == "setting")
							{
								IPSettings ips = new IPSettings();
								ips.ReadXml(child);
								set.Add(ips);
							}
						}
						break;
				}
			}
		}

		public override string ToString()
		{
			StringBuilder stb = new StringBuilder();
			stb.AppendLine("----------AllIPSettings start");
			foreach (IPSettings item in set)
			{
				stb.AppendLine(item.ToString());
			}
			stb.AppendLine("----------AllIPSettings end");
			return stb.ToString();
		}
	}
}
