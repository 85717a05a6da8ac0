/*
 * Lets the user choose a license file, either through an open-file dialog or by typing a path, and
 * copies it over the program's license file when the dialog closes with OK. The browse button only
 * fills the text box. The copy itself happens in the FormClosing handler, which cancels the close
 * and shows the error if the copy throws. Help opens topic "3" of the program's help file.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.IO;
using BririTor.Monitor;

public class DialogGetFile : DialogBase {

	private System.ComponentModel.IContainer components;
	private OpenFileDialog _openFileDialog;
	private Label _labelLicenseFile;
	private TextBox _textBoxLicenseFile;
	private Button _buttonOpenFile;


	public DialogGetFile() {
		this.InitializeComponent();
		this.TitleText = "Import License File";
		this.ShowHelp = true;
	}

	private void ButtonOpenFile_Click(object sender, EventArgs e) {
		// Cancelling the picker leaves any path already in the text box unchanged.
		DialogResult result = _openFileDialog.ShowDialog(this);
		if (result != DialogResult.OK) {
			return;
		}
		_textBoxLicenseFile.Text = _openFileDialog.FileName;
	}

	private void DialogGetFile_DragDrop(object sender, DragEventArgs e) {
		// Check if this is the type of data you are interested in.
		if (e.Data.GetDataPresent(DataFormats.Text)) {
			e.Data.GetData(DataFormats.Text);
		}
	}

	private void DialogGetFile_DragEnter(object sender, DragEventArgs e) {
		// Check if this is the type of data you are interested in.
		if (e.Data.GetDataPresent(DataFormats.Text)) {
			e.Data.GetData(DataFormats.Text);
		}
	}

	private void DialogGetFile_DragLeave(object sender, EventArgs e) {
	}

	private void DialogGetFile_FormClosing(object sender, FormClosingEventArgs e) {
		// Closing with Cancel or the close box copies nothing; only an OK result reaches the copy.
		if (DialogResult != DialogResult.OK) {
			return;
		}
		try {
			// The third argument lets the copy overwrite an existing license file. An empty or
			// missing source path throws, which lands in the catch below.
			File.Copy(_textBoxLicenseFile.Text, Locations.GetLicenseFilename(), true);
		} catch (Exception ex) {
			MessageBox.Show(this, "Error copying file" + Environment.NewLine
							+ ex.Message, "Error",
							MessageBoxButtons.OK, MessageBoxIcon.Error);
			// Cancelling the close keeps the dialog open with the entered path, so the user can
			// correct it and press OK again.
			e.Cancel = true;
		}
	}

	private void ButtonHelp_Click(object sender, EventArgs e) {
		Help.ShowHelp(this, Locations.GetMyHelpFilename(), HelpNavigator.TopicId, "3");
	}

	protected override void Dispose(bool disposing) {
		if (disposing && components != null) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	#region Windows Form Designer generated code

	/// <summary>
	/// Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent() {
		this._openFileDialog = new OpenFileDialog();
		this._labelLicenseFile = new Label();
		this._textBoxLicenseFile = new TextBox();
		this._buttonOpenFile = new Button();
		this.SuspendLayout();
		this._labelTitle.Size = new System.Drawing.Size(419, 56);
		this._labelSeparatorTop.Size = new System.Drawing.Size(420, 2);
		this._labelSeparatorBottom.Location = new System.Drawing.Point(0, 245);
		this._labelSeparatorBottom.Size = new System.Drawing.Size(420, 2);
		this._buttonCancelBase.Location = new System.Drawing.Point(333, 257);
		this._buttonOKBase.Location = new System.Drawing.Point(252, 257);
		this._buttonHelpBase.Location = new System.Drawing.Point(156, 257);
		this._buttonHelpBase.Click += new System.EventHandler(this.ButtonHelp_Click);
		// 
		// _openFileDialog
		// 
		this._openFileDialog.Filter = "BririTor License|*.lic|All files|*.*";
		this._openFileDialog.Title = "Import License File";
		// 
		// _labelLicenseFile
		// 
		this._labelLicenseFile.AutoSize = true;
		this._labelLicenseFile.Location = new System.Drawing.Point(12, 68);
		this._labelLicenseFile.Name = "label1";
		this._labelLicenseFile.Size = new System.Drawing.Size(69, 13);
		this._labelLicenseFile.TabIndex = 6;
		this._labelLicenseFile.Text = "License file : ";
		// 
		// _textBoxLicenseFile
		// 
		this._textBoxLicenseFile.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
						| AnchorStyles.Right)));
		this._textBoxLicenseFile.Location = new System.Drawing.Point(15, 84);
		this._textBoxLicenseFile.Name = "_textBoxLicenseFile";
		this._textBoxLicenseFile.Size = new System.Drawing.Size(357, 20);
		this._textBoxLicenseFile.TabIndex = 7;
		// 
		// _buttonOpenFile
		// 
		this._buttonOpenFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this._buttonOpenFile.Location = new System.Drawing.Point(378, 84);
		this._buttonOpenFile.Name = "_buttonOpenFile";
		this._buttonOpenFile.Size = new System.Drawing.Size(30, 21);
		this._buttonOpenFile.TabIndex = 8;
		this._buttonOpenFile.Text = "...";
		this._buttonOpenFile.UseVisualStyleBackColor = true;
		this._buttonOpenFile.Click += new System.EventHandler(this.ButtonOpenFile_Click);
		// 
		// DialogGetFile
		// 
		this.AcceptButton = this._buttonOKBase;
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.CancelButton = this._buttonCancelBase;
		this.ClientSize = new System.Drawing.Size(420, 292);
		this.Controls.Add(this._labelLicenseFile);
		this.Controls.Add(this._textBoxLicenseFile);
		this.Controls.Add(this._buttonOpenFile);
		this.Name = "DialogGetFile";
		this.Text = "DialogGetFile";
		this.DragLeave += new System.EventHandler(this.DialogGetFile_DragLeave);
		this.DragDrop += new System.Windows.Forms.DragEventHandler(this.DialogGetFile_DragDrop);
		this.DragEnter += new System.Windows.Forms.DragEventHandler(this.DialogGetFile_DragEnter);
		this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DialogGetFile_FormClosing);
		this.Controls.SetChildIndex(this._buttonOpenFile, 0);
		this.Controls.SetChildIndex(this._textBoxLicenseFile, 0);
		this.Controls.SetChildIndex(this._labelLicenseFile, 0);
		this.Controls.SetChildIndex(this._labelTitle, 0);
		this.Controls.SetChildIndex(this._labelSeparatorTop, 0);
		this.Controls.SetChildIndex(this._labelSeparatorBottom, 0);
		this.Controls.SetChildIndex(this._buttonCancelBase, 0);
		this.Controls.SetChildIndex(this._buttonOKBase, 0);
		this.Controls.SetChildIndex(this._buttonHelpBase, 0);
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	#endregion
}
