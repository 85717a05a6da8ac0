/*
 * An error dialog with only an OK button over a read-only rich text box. The constructor sets the
 * base flags and title before building its own controls. At load the box is filled from an
 * embedded RTF resource, after the base Load handler has hidden the other buttons, because that
 * handler is subscribed first.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.IO;

namespace BririTor.Monitor
{
	/// <summary>
	/// Dialog to be shown when a security error occurs.
	/// </summary>
	public class DialogNetworkError : DialogBase
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.RichTextBox _richTextBox;

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._richTextBox = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();
			// 
			// _buttonOKBase
			// 
			this._buttonOKBase.Click += new System.EventHandler(this.DialogNetworkError_OKButtonBase_Click);
			// 
			// _richTextBox
			// 
			this._richTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._richTextBox.Location = new System.Drawing.Point(12, 70);
			this._richTextBox.Name = "_richTextBox";
			this._richTextBox.ReadOnly = true;
			this._richTextBox.Size = new System.Drawing.Size(360, 133);
			this._richTextBox.TabIndex = 6;
			this._richTextBox.Text = "";
			// 
			// DialogNetworkError
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(384, 264);
			this.Controls.Add(this._richTextBox);
			this.Name = "DialogNetworkError";
			this.Text = "DialogNetworkError";
			this.Load += new System.EventHandler(this.DialogNetworkError_Load);
			this.Controls.SetChildIndex(this._richTextBox, 0);
			this.Controls.SetChildIndex(this._labelTitle, 0);
			this.Controls.SetChildIndex(this._labelSeparatorTop, 0);
			this.Controls.SetChildIndex(this._labelSeparatorBottom, 0);
			this.Controls.SetChildIndex(this._buttonCancelBase, 0);
			this.Controls.SetChildIndex(this._buttonOKBase, 0);
			this.Controls.SetChildIndex(this._buttonHelpBase, 0);
			this.ResumeLayout(false);

		}
		#endregion

		Exception _exception;
		public DialogNetworkError (Exception ex)
		{
			// These only set fields that the base Load handler reads later, so calling them before
			// InitializeComponent still takes effect.
			ShowCancel = false;
			ShowHelp = false;
			TitleText = "Security Error";
			_exception = ex;

			InitializeComponent();
		}

		#region Event Handling

		/// <summary>
		/// Sets the RTF content on form load.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DialogNetworkError_Load(object sender, EventArgs e)
		{
			Assembly assembly = Assembly.GetExecutingAssembly();
			// The name must match the full manifest name of the embedded resource;
			// GetManifestResourceStream returns null otherwise, and the StreamReader constructor
			// then throws during Load.
			Stream stream = assembly.GetManifestResourceStream("LanvoTia.Receiver.sec.rtf");
			string rtf = "";
			// Disposing the reader also closes the resource stream.
			using (StreamReader sr = new StreamReader(stream))
			{
				rtf = sr.ReadToEnd();
			}

			// The Rtf setter parses the text and throws ArgumentException if it is not valid RTF.
			_richTextBox.Rtf = rtf;
		}

		/// <summary>
		/// Closes the dialog.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DialogNetworkError_OKButtonBase_Click(object sender, EventArgs e)
		{
			Close();
		}

		#endregion

		private static string _rtf = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1031{\\fonttbl{\\f0\\fswiss\\fcharset0 Arial;}}{\\*\\generator Msftedit 5.41.21.2507;}\\viewkind4\\uc1\\pard\\ul\\b\\f0\\fs20 Security Error\\ulnone\\b0\\par\\parThis error normally happens if a .NET is not started from the local hard drive, but form a network. \\par.NET restricts permissions for applications not started locally. Therefore please install the application locally.\\par\\parAfter closing this dialog, the application will terminate.\\par\\par}";
	}
}
