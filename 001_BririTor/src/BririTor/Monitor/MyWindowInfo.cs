/*
 * Saves a form's position, size and window state to an XML file and restores them later. Save and
 * Restore are the entry points, and both use one shared instance whose window is fixed by the
 * first call, so later calls with another form still act on that first form. Save records the
 * geometry, taking RestoreBounds when the form is maximized or minimized, and writes it together
 * with a text description of the connected screens. Restore reads the file back and applies the
 * geometry only when the current screen description matches the saved one exactly; any exception
 * while reading or applying is swallowed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Text;

namespace BririTor.Monitor
{
	/// <summary>
	/// store the current location of a window
	/// </summary>
	public class MyWindowInfo
	{
		/// <summary>
		/// Geometry of the window in its normal state, filled by Record or read from the file by
		/// Restore.
		/// </summary>
		private int _left;
		private int _top;
		private int _width;
		private int _height;
		/// <summary>
		/// Window state to reapply; reading from the file yields only Normal or Maximized.
		/// </summary>
		private FormWindowState _state; 
		/// <summary>
		/// Starts empty, so a file without a screen element never passes the layout check while a
		/// screen is reported.
		/// </summary>
		private string _displayInfo = "";
		/// <summary>
		/// Static and shared across calls; it is assigned only by the private constructor, which
		/// runs once.
		/// </summary>
		private static Form _window;
        private static MyWindowInfo _myWindowInfo = null;

        // to avoid creating a new object for every window we make this singleton
		private MyWindowInfo(Form window)
		{
			_window = window;
		}

        /// <summary>
        /// Creates the instance on the first call only; the window passed on later calls is
        /// ignored.
        /// </summary>
        static MyWindowInfo GetInstance(Form window)
        {
            if (_myWindowInfo == null)
            {
                _myWindowInfo = new MyWindowInfo(window);
            }
            return _myWindowInfo;
        }

        /// <summary>
        /// create window info object if neccessary and save window geometry
        /// </summary>
        public static void Save(string filename, Form window)
        {
            MyWindowInfo win = MyWindowInfo.GetInstance(window);
            win.Record();
            win.SaveTo(filename);
        }

        /// <summary>
        /// store window layout
        /// </summary>
        private void Record()
        {
            // In Normal state the live bounds are current. When maximized or minimized,
            // RestoreBounds gives the size the form returns to, so that is what gets saved.
            if (_window.WindowState == FormWindowState.Normal)
            {
                _left = _window.Location.X;
                _top = _window.Location.Y;
                _height = _window.Size.Height;
                _width = _window.Size.Width;
            }
            else
            {
                _left = _window.RestoreBounds.Left;
                _top = _window.RestoreBounds.Top;
                _height = _window.RestoreBounds.Height;
                _width = _window.RestoreBounds.Width;
            }
            _state = _window.WindowState;
        }

        /// <summary>
        /// restore window layout
        /// </summary>
        private void RestoreWindow()
        {
            // Geometry is applied only on an identical screen setup, so bounds saved for a monitor
            // that has since been removed or changed are not applied.
            string screens = GetScreenLayout();
            if (_displayInfo != screens)
            {
                return;
            }

            _window.Location = new System.Drawing.Point(_left, _top);
            _window.Size = new Size(_width, _height);
            _window.WindowState = _state;
        }

        /// <summary>
        /// the devices that are currently connected to the computer
        /// </summary>
        private string GetScreenLayout()
        {
            // Builds one string from each screen's name, bounds, type, working area and primary
            // flag, so a change in any of these changes the string.
            Screen[] screens = Screen.AllScreens;
            int max = screens.GetUpperBound(0);

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i <= max; i++)
            {
                string s = screens[i].DeviceName;
                string ns = "";
                foreach(var c in s)
                {
                    // Characters above space and below 256 are kept and all others become spaces;
                    // a tab in a device name, for example, becomes a space.
                    if (c <= ' ' || c >= 256)
                    {
                        ns += " ";
                    }
                    else
                    {
                        ns += c;
                    }
                }
                sb.Append("Device Name: " + ns);

                sb.Append("Bounds: " + screens[i].Bounds.ToString());
                sb.Append("Type: " + screens[i].GetType().ToString());
                sb.Append("Working Area: " + screens[i].WorkingArea.ToString());
                sb.Append("Primary Screen: " + screens[i].Primary.ToString());
            }
            return sb.ToString();
        }

        /// <summary>
        /// restore window geometry
        /// </summary>
        public static void Restore(string filename, Form window)
        {
            MyWindowInfo win = MyWindowInfo.GetInstance(window);
            try
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, the document loads without fetching external entities or DTDs.
                doc.XmlResolver = null;
                doc.Load(filename);

                // Only top-level nodes named "window" are read; the XML declaration and any other
                // node are skipped.
                foreach (XmlNode node in doc.ChildNodes)
                {
                    switch (node.Name)
                    {
                        case "window": // outermost element
                            foreach (XmlNode child in node.ChildNodes)
                            {
                                // A missing left, top, width or height attribute makes the access
                                // throw, so RestoreWindow is never reached and the window is left
                                // unchanged. A missing state attribute reads as Normal instead.
                                if(child.Name == "size")
                                {
                                    win._left = Convert.ToInt32(child.Attributes["left"].Value);
                                    win._top = Convert.ToInt32(child.Attributes["top"].Value);
                                    win._width = Convert.ToInt32(child.Attributes["width"].Value);
                                    win._height = Convert.ToInt32(child.Attributes["height"].Value); 
                                    win._state = win.ReadStateString(child.Attributes["state"]);
                                }
                                
                                if (child.Name == "screen")
                                {
                                    win._displayInfo = child.InnerText;
                                }
                            }
                            break;
                    }
                }
                // Called once after the whole file has been read, so the screen check sees the
                // saved description whatever the element order.
                win.RestoreWindow();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Save current geometry in a file
        /// </summary>
        /// <param name="filename"></param>
        private void SaveTo(string filename)
        {
            // Writes indented UTF-8 XML with a declaration, creating or overwriting the file at
            // filename.
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = System.Text.Encoding.UTF8;
            settings.Indent = true;
            settings.OmitXmlDeclaration = false;
            using (XmlWriter writer = XmlWriter.Create(filename, settings))
            {
                SerializeTo(writer);
            }
        }

        /// <summary>
        /// write to the XML writer object
        /// </summary>
        /// <param name="writer"></param>
        private void SerializeTo(XmlWriter writer)
        {
            // Writes a window element holding a size element with left, top, width, height and
            // state attributes, then a screen element with the layout text; these are the names
            // Restore reads.
            writer.WriteStartElement("window");
            writer.WriteStartElement("size");
            writer.WriteAttributeString("left", _left.ToString());
            writer.WriteAttributeString("top", _top.ToString());
            writer.WriteAttributeString("width", _width.ToString());
            writer.WriteAttributeString("height", _height.ToString());
            writer.WriteAttributeString("state", WriteState());
            writer.WriteEndElement();

            writer.WriteElementString("screen", GetScreenLayout());
            writer.WriteEndElement();
        }

        /// <summary>
        /// convert a string into the windows state
        /// </summary>
        /// <param name="sw"></param>
        /// <returns></returns>
        private FormWindowState ReadStateString(XmlAttribute sw)
        {
            // A file without a state attribute restores as Normal.
            if (sw == null)
            {
                return FormWindowState.Normal;
            }

            string state = sw.Value;

            if (state == "maximized")
            {
                return FormWindowState.Maximized;
            }
            // A saved "minimized" state reads back as Normal, so a window is never restored
            // minimized.
            if (state == "minimized")
            {
                return FormWindowState.Normal;
            }

            return FormWindowState.Normal;
        }

        /// <summary>
        /// convert the windows state into a string
        /// </summary>
        /// <returns></returns>
        private string WriteState()
        {
            // Any state other than Maximized or Minimized is written as "normal".
            if (_state == FormWindowState.Maximized)
            {
                return "maximized";
            }
            if (_state == FormWindowState.Minimized)
            {
                return "minimized";
            }
            return "normal";
        }
    }
}
