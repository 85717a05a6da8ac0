/*
 * Shows the trial or expired-license notice, with controls to view the agreement, open the
 * ordering page and import a license file. Callers set the trial day, Expired and ExpirationDate,
 * then call Setup, which fills the labels. ChangedHandler fires after the import dialog closes so
 * the host can recheck the license.
 */
using System;
using System.Windows.Forms;
using System.Security;
using System.Diagnostics;
using System.Drawing;

namespace BririTor.Monitor
{
    public class UCUnlicensed : UserControl
    {
        private bool _expired;
        /// <summary>
        /// Stays -1 until SetTrialDayOf is called, and Setup formats whatever value is present.
        /// </summary>
        private int _trialDay = -1;
        private DateTime _expirationDate = DateTime.Now;

        private System.ComponentModel.IContainer components = null;
        private Label _labelLicType;
        private Label _labelTrialDayOf30;
        private Button _buttonShowEula;
        private LinkLabel _linkLabelOder;
        private Panel panel1;
        private LinkLabel linkLabel1;
        private Label label2;

        public UCUnlicensed()
        {
            this.InitializeComponent();
        }

        public void SetTrialDayOf(int dayOf)
        {
            _trialDay = dayOf;
        }

        public bool Expired
        {
            get { return _expired; }
            set { _expired = value; }
        }

        public DateTime ExpirationDate
        {
            get { return _expirationDate; }
            set { _expirationDate = value; }
        }

        public void Setup()
        {
            if (!_expired)
            {
                // The designer text itself is the format string. Day 12 gives "You have 12 days
                // left of the 30 days trial period.", and a second call then finds no placeholders
                // left.
                _labelTrialDayOf30.Text = string.Format(_labelTrialDayOf30.Text, _trialDay, 30 );
            }
            else
            {
                _labelLicType.Text = "You license has expired.";
                // Also replaces the placeholder text, so the label no longer shows the trial
                // count.
                _labelTrialDayOf30.Text = string.Format("It expired on {0}", _expirationDate.ToLongDateString());
            }
        }

        private void OnShowEula_Click(object sender, EventArgs e)
        {

            LanvoTia.Receiver.DialogEula page = new LanvoTia.Receiver.DialogEula();
            page.ShowDialog(this);
        }

        private void OnOrder_Click(object sender, EventArgs e)
        {
            Process.Start("http://www.vendor.example/purchase.aspx");
        }

        public event EventHandler ChangedHandler;
        private void OnImportLicenseFile_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DialogGetFile form = new DialogGetFile();
            form.ShowDialog(ParentForm);
            // Raised whatever the dialog returned, so listeners must check the license themselves.
            if (ChangedHandler != null)
            {
                ChangedHandler(this, EventArgs.Empty);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated layout: all controls sit inside the coloured panel, and the click
        /// handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this._labelLicType = new Label();
            this._labelTrialDayOf30 = new Label();
            this._buttonShowEula = new Button();
            this._linkLabelOder = new LinkLabel();
            this.panel1 = new Panel();
            this.linkLabel1 = new LinkLabel();
            this.label2 = new Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _labelLicType
            // 
            this._labelLicType.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this._labelLicType.Location = new Point(0, 18);
            this._labelLicType.Name = "_labelLicType";
            this._labelLicType.Size = new Size(276, 13);
            this._labelLicType.TabIndex = 0;
            this._labelLicType.Text = "You are using the trial version of BririTor";
            this._labelLicType.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // _labelTrialDayOf30
            // 
            this._labelTrialDayOf30.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this._labelTrialDayOf30.Location = new Point(3, 31);
            this._labelTrialDayOf30.Name = "_labelTrialDayOf30";
            this._labelTrialDayOf30.Size = new Size(273, 39);
            this._labelTrialDayOf30.TabIndex = 1;
            this._labelTrialDayOf30.Text = "You have {0} days left of the {1} days trial period.";
            this._labelTrialDayOf30.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // _buttonShowEula
            // 
            this._buttonShowEula.Location = new Point(54, 73);
            this._buttonShowEula.Name = "_buttonShowEula";
            this._buttonShowEula.Size = new Size(179, 23);
            this._buttonShowEula.TabIndex = 5;
            this._buttonShowEula.Text = "Show License Agreement ...";
            this._buttonShowEula.UseVisualStyleBackColor = true;
            this._buttonShowEula.Click += new EventHandler(this.OnShowEula_Click);
            // 
            // _linkLabelOder
            // 
            this._linkLabelOder.Location = new Point(51, 99);
            this._linkLabelOder.Name = "_linkLabelOder";
            this._linkLabelOder.Size = new Size(179, 23);
            this._linkLabelOder.TabIndex = 6;
            this._linkLabelOder.TabStop = true;
            this._linkLabelOder.Text = "Order BririTor now";
            this._linkLabelOder.TextAlign = ContentAlignment.MiddleCenter;
            this._linkLabelOder.Click += new EventHandler(this.OnOrder_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.panel1.BackColor = Color.Moccasin;
            this.panel1.Controls.Add(this.linkLabel1);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this._labelTrialDayOf30);
            this.panel1.Controls.Add(this._linkLabelOder);
            this.panel1.Controls.Add(this._labelLicType);
            this.panel1.Controls.Add(this._buttonShowEula);
            this.panel1.Location = new Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(279, 219);
            this.panel1.TabIndex = 7;
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new Point(86, 154);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new Size(100, 13);
            this.linkLabel1.TabIndex = 8;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Import license file ...";
            this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OnImportLicenseFile_LinkClicked);
            // 
            // label2
            // 
            this.label2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label2.Location = new Point(3, 126);
            this.label2.Name = "label2";
            this.label2.Size = new Size(273, 22);
            this.label2.TabIndex = 7;
            this.label2.Text = "You already purchased a license? ";
            this.label2.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // UCUnlicensed
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "UCUnlicensed";
            this.Size = new Size(285, 225);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
