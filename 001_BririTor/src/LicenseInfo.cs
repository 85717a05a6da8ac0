/*
 * Defines the license type constants. ReadEmbeddedData opens the embedded resource "s1.dat" from
 * the running assembly and throws ArgumentException if it is absent.
 */
using System;
using System.Reflection;
using System.IO;

public partial class LicenseInfo {

	public const int LicenseTypeStandard = 1;
	public const int LicenseTypeExtended = 2;

	static void ReadEmbeddedData() {
		Assembly executingAssembly = Assembly.GetExecutingAssembly();
		Stream manifestResourceStream = executingAssembly.GetManifestResourceStream("s1.dat");
		if (manifestResourceStream == null) {
			throw new ArgumentException("embedded resource \'s1.dat\' not found");
		} 
			
		using (StreamReader streamReader = new StreamReader(manifestResourceStream)) {
			streamReader.ReadToEnd();                
		}


	}





	/// <summary>
	/// Returns "1" for every license type; the argument is not read.
	/// </summary>
	static public string GetUserCount(int licenseType) {
		return (1).ToString();
	}

}
