/*
 * Shows who a copy is licensed to. Labels show the licensee, email, expiry and info, and a
 * read-only text box lists licensee, user count, license number and company, each line only when
 * its value is non-empty. SetLicense and SetTimeLimitedLicense fill the labels and rebuild the
 * text box. The user count, license number and company setters only store their values and do not
 * refresh the display, so they must run before SetLicense for the text box to show them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public class UCLicensed : System.Windows.Forms.UserControl {

	private System.ComponentModel.IContainer components;

	private System.Windows.Forms.Label _label1;

	private System.Windows.Forms.Label _labelLicensee;

	private System.Windows.Forms.Label _labelEmail;

	private System.Windows.Forms.Label _labelTimeLimited;

	private System.Windows.Forms.Button _buttonShowEula;

	private System.Windows.Forms.Label _labelLicenseInfo;

	private System.Windows.Forms.TextBox _textBoxLicInfos;


	private string _licensee = "";
	private string _users = "";
	private string _licenseNo = "";
	private string _company = "";

	public UCLicensed()
	{
		this.InitializeComponent();
	}

	/// <summary>
	/// The expiry line is appended after UpdateLicenseInfo rebuilds the box, so it always comes
	/// last.
	/// </summary>
	internal void SetTimeLimitedLicense(string licensee, string email, string info, DateTime validUntil) {
		_licensee = licensee;
		_labelLicensee.Text = this.EscapeAmpersand(licensee);
		_labelEmail.Text = this.EscapeAmpersand(email);
		_labelTimeLimited.Text = this.EscapeAmpersand("License valid until : " + validUntil.ToLongDateString());
		_labelLicenseInfo.Text = this.EscapeAmpersand(info);
		this.UpdateLicenseInfo();
		// The text box shows ampersands literally, so this line is not escaped.
		_textBoxLicInfos.AppendText("License valid until \t:  " + validUntil.ToLongDateString());
	}

	internal void SetLicense(string licensee, string email, string info) {
		_licensee = licensee;
		_labelLicensee.Text = this.EscapeAmpersand(licensee);
		_labelEmail.Text = this.EscapeAmpersand(email);
		// Cleared so that an expiry from an earlier SetTimeLimitedLicense call does not stay
		// visible.
		_labelTimeLimited.Text = "";
		_labelLicenseInfo.Text = this.EscapeAmpersand(info);
		this.UpdateLicenseInfo();
	}

	/// <summary>
	/// Each non-empty field adds one tab-aligned line. For example, with licensee "X" and users "5"
	/// the box shows a Licensee line and then "License valid for" with "5 users.", while an empty
	/// license number or company adds nothing.
	/// </summary>
	private void UpdateLicenseInfo() {
		string text = "";
		if (_licensee.Length > 0) {
			text += "Licensee \t\t:  " + _licensee + Environment.NewLine;
		}
		if (_users.Length > 0) {
			text = string.Concat(new string[] { text, "License valid for \t:  ", _users, " users.", Environment.NewLine });
		}
		if (_licenseNo.Length > 0) {
			text += "License No. \t:  " + _licenseNo + Environment.NewLine;
		}
		if (_company.Length > 0) {
			text += "Company \t\t:  " + _company + Environment.NewLine;
		}
		// Assigning Text replaces the whole content, dropping any expiry line appended earlier.
		_textBoxLicInfos.Text = text;
	}

	public string GetLicensee() {
		return _licensee;
	}

	public void SetLicensee(string value) {
		_licensee = value;
	}

	public string GetUsers() {
		return _users;
	}

	public void SetUsers(string value) {
		_users = value;
	}

	public string GetLicenseNo() {
		return _licenseNo;
	}

	public void SetLicenseNo(string value) {
		_licenseNo = value;
	}

	public string GetCompany() {
		return _company;
	}

	public void SetCompany(string value) {
		_company = value;
	}

	/// <summary>
	/// Labels treat a single &amp; as a mnemonic prefix, so "R&amp;D" would show as "RD" with D
	/// underlined; doubling the ampersand makes it display.
	/// </summary>
	private string EscapeAmpersand(string text) {
		return text.Replace("&", "&&");
	}

	private void ButtonShowEula_Click(object sender, EventArgs e) {
		new LanvoTia.Receiver.DialogEula().ShowDialog(this);
	}

	private void LabelLicensee_Click(object sender, EventArgs e) {
	}

	protected override void Dispose(bool disposing) {
		if (disposing && components != null) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent() {
		_label1 = new System.Windows.Forms.Label();
		_labelLicensee = new System.Windows.Forms.Label();
		_labelEmail = new System.Windows.Forms.Label();
		_labelTimeLimited = new System.Windows.Forms.Label();
		_buttonShowEula = new System.Windows.Forms.Button();
		_labelLicenseInfo = new System.Windows.Forms.Label();
		_textBoxLicInfos = new System.Windows.Forms.TextBox();
		SuspendLayout();
		_label1.AutoSize = true;
		_label1.Location = new System.Drawing.Point(12, 19);
		_label1.Name = "label1";
		_label1.Size = new System.Drawing.Size(186, 13);
		_label1.TabIndex = 0;
		_label1.Text = "This copy of BririTor is licensed to:";
		_labelLicensee.AutoSize = true;
		_labelLicensee.Location = new System.Drawing.Point(16, 27);
		_labelLicensee.Name = "_labelLicensee";
		_labelLicensee.Size = new System.Drawing.Size(78, 13);
		_labelLicensee.TabIndex = 1;
		_labelLicensee.Text = "_labelLicensee";
		_labelLicensee.Visible = false;
		_labelLicensee.Click += new System.EventHandler(LabelLicensee_Click);
		_labelEmail.AutoSize = true;
		_labelEmail.Location = new System.Drawing.Point(36, 58);
		_labelEmail.Name = "_labelEmail";
		_labelEmail.Size = new System.Drawing.Size(60, 13);
		_labelEmail.TabIndex = 2;
		_labelEmail.Text = "_labelEmail";
		_labelTimeLimited.AutoSize = true;
		_labelTimeLimited.Location = new System.Drawing.Point(36, 81);
		_labelTimeLimited.Name = "_labelTimeLimited";
		_labelTimeLimited.Size = new System.Drawing.Size(91, 13);
		_labelTimeLimited.TabIndex = 3;
		_labelTimeLimited.Text = "_labelTimeLimited";
		_buttonShowEula.Location = new System.Drawing.Point(39, 142);
		_buttonShowEula.Name = "_buttonShowEula";
		_buttonShowEula.Size = new System.Drawing.Size(216, 23);
		_buttonShowEula.TabIndex = 4;
		_buttonShowEula.Text = "Show License Agreement ...";
		_buttonShowEula.UseVisualStyleBackColor = true;
		_buttonShowEula.Click += new System.EventHandler(ButtonShowEula_Click);
		_labelLicenseInfo.AutoSize = true;
		_labelLicenseInfo.Location = new System.Drawing.Point(36, 103);
		_labelLicenseInfo.Name = "_labelLicenseInfo";
		_labelLicenseInfo.Size = new System.Drawing.Size(35, 13);
		_labelLicenseInfo.TabIndex = 5;
		_labelLicenseInfo.Text = "label2";
		_textBoxLicInfos.Location = new System.Drawing.Point(15, 47);
		_textBoxLicInfos.Multiline = true;
		_textBoxLicInfos.Name = "_textBoxLicInfos";
		_textBoxLicInfos.ReadOnly = true;
		_textBoxLicInfos.Size = new System.Drawing.Size(270, 86);
		_textBoxLicInfos.TabIndex = 6;
		_textBoxLicInfos.WordWrap = false;
		AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		Controls.Add(_textBoxLicInfos);
		Controls.Add(_labelLicenseInfo);
		Controls.Add(_buttonShowEula);
		Controls.Add(_labelTimeLimited);
		Controls.Add(_labelEmail);
		Controls.Add(_labelLicensee);
		Controls.Add(_label1);
		Name = "UCLicensed";
		Size = new System.Drawing.Size(306, 173);
		ResumeLayout(false);
		PerformLayout();
	}
}
