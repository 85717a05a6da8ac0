using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.IO;

namespace LanvoTia.Receiver
{
	public partial class DialogEula : BririTor.Monitor.DialogBase
	{
		public DialogEula()
		{
			InitializeComponent();

			this.TitleText = "End-User License Agreement";

			// the license agreement is only shown, so OK and Cancel are hidden
			this._buttonOKBase.Visible = false;
			this.ShowCancel = false;

		}

		private void OnLoad(object sender, EventArgs e)
		{
			// The resource name includes the default namespace; renaming the namespace or the file
			// makes s null and the reader throws.
			Assembly asm = Assembly.GetExecutingAssembly();
			Stream s = asm.GetManifestResourceStream("LanvoTia.Receiver.EULA.rtf");

			// The stream is disposed along with the reader at the end of the using block.
			string text = "";
			using (StreamReader sr = new StreamReader(s))
			{
				text = sr.ReadToEnd();
			}

			// convert the rtf to the richTextBox content
			_richTextBoxEULA.Rtf = text;
		}

	}
}
