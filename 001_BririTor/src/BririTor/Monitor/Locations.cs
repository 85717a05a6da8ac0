using System;
using System.Windows.Forms;
using System.IO;
using System.Reflection;

namespace BririTor.Monitor
{
	/// <summary>
	/// Summary description for Locations.
	/// </summary>
	public static class Locations
	{
        /// <summary>
        /// get the common path used by BririTor
        /// </summary>
        private static string GetBasePath()
        {
            // The vendor folder must exist before the product subfolder can be created inside it.
            string path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\LanvoTia";
            if (Directory.Exists(path) == false)
            {
                Directory.CreateDirectory(path);
            }

            path += @"\BririTor";
            if (Directory.Exists(path) == false)
            {
                Directory.CreateDirectory(path);
            }
            return path;
        }

        /// <summary>
        /// returns the path and filename for the Options file
        /// </summary>
        internal static string GetOptionsFilename()
        {
            return GetBasePath() + @"\options.dat";
        }

		/// <summary>
		/// returns the path and filename for the Search file
		/// </summary>
		internal static string GetSearchFilename()
		{
            return GetBasePath() + @"\SearchInfo.dat";
		}

		internal static string GetLicenseFilename()
		{
			return GetBasePath() + @"\briritor.lic";
		}

		/// <summary>
		/// get the path and filename of the settings file
		/// </summary>
		internal static string GetSettingsFilename()
		{
			return GetBasePath() + @"\settings.dat";
		}

		/// <summary>
		/// get the path and filename of the file containing all settings
		/// </summary>
		internal static string GetAllSettingsFilename()
		{
			return GetBasePath() + @"\Allsettings.dat";
		}

		/// <summary>
		/// get the path and filename of the settings file containing the window coordinates
		/// </summary>
		internal static string GetWindowFilename()
		{
            return GetBasePath() + @"\window.dat";
		}

        /// <summary>
        /// get the common path
        /// </summary>
        internal static string GetCommonPath()
        {
            String commonPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

            if (Directory.Exists(commonPath) == false)
            {
                Directory.CreateDirectory(commonPath);
            }

            return commonPath + @"\AF0D3E9D-3F9C-480e-B53E-9E750B38816C";
        }

        /// <summary>
        /// get the path and filename of the help document
        /// </summary>
        internal static string GetMyHelpFilename()
        {
            string path = Assembly.GetExecutingAssembly().Location;

            // Scans backward to the last backslash and cuts the path there, leaving the directory.
            // For example, C:\a\b\x.exe becomes C:\a\b.
            for (int pos = path.Length - 1; pos >= 0; pos--)
            {
                if (path[pos] == '\\')
                {
                    path = path.Substring(0, pos);
                    break;
                }
            }

            return path + @"\briritor.chm";
        }
    }
}
