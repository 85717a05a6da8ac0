namespace LanvoTia.Receiver
{
	partial class DialogNewAboutBox
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this._pictureBoxLogo = new System.Windows.Forms.PictureBox();
			this._ucLicInfo = new BririTor.Monitor.UCLicInfo();
			this._labelAssemblyTitle = new System.Windows.Forms.Label();
			this._labelAssemblyVersion = new System.Windows.Forms.Label();
			this._labelAssemblyCopyright = new System.Windows.Forms.Label();
			this._labelLegal = new System.Windows.Forms.Label();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			((System.ComponentModel.ISupportInitialize)(this._pictureBoxLogo)).BeginInit();
			this.SuspendLayout();
			// 
			// _labelTitle
			// 
			this._labelTitle.Size = new System.Drawing.Size(498, 56);
			// 
			// _labelSeparatorTop
			// 
			this._labelSeparatorTop.Size = new System.Drawing.Size(499, 2);
			// 
			// _labelSeparatorBottom
			// 
			this._labelSeparatorBottom.Location = new System.Drawing.Point(0, 377);
			this._labelSeparatorBottom.Size = new System.Drawing.Size(499, 2);
			// 
			// _buttonCancelBase
			// 
			this._buttonCancelBase.Location = new System.Drawing.Point(412, 389);
			// 
			// _buttonOKBase
			// 
			this._buttonOKBase.Location = new System.Drawing.Point(331, 389);
			// 
			// _buttonHelpBase
			// 
			this._buttonHelpBase.Location = new System.Drawing.Point(235, 389);
			// 
			// _pictureBoxLogo
			// 
			this._pictureBoxLogo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)));
			this._pictureBoxLogo.Image = global::LanvoTia.Receiver.Properties.Resources.About1;
			this._pictureBoxLogo.Location = new System.Drawing.Point(5, 58);
			this._pictureBoxLogo.Name = "_pictureBoxLogo";
			this._pictureBoxLogo.Size = new System.Drawing.Size(174, 314);
			this._pictureBoxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this._pictureBoxLogo.TabIndex = 6;
			this._pictureBoxLogo.TabStop = false;
			// 
			// _ucLicInfo
			// 
			this._ucLicInfo.SupportEmail = "";
			this._ucLicInfo.BuyNowUrl = "";
			this._ucLicInfo.Location = new System.Drawing.Point(188, 176);
			this._ucLicInfo.Name = "_ucLicInfo";
			this._ucLicInfo.SupportHotlineNo = "";
			this._ucLicInfo.Size = new System.Drawing.Size(299, 196);
			this._ucLicInfo.TabIndex = 7;
			// 
			// _labelAssemblyTitle
			// 
			this._labelAssemblyTitle.AutoSize = true;
			this._labelAssemblyTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._labelAssemblyTitle.Location = new System.Drawing.Point(199, 70);
			this._labelAssemblyTitle.Name = "_labelAssemblyTitle";
			this._labelAssemblyTitle.Size = new System.Drawing.Size(41, 13);
			this._labelAssemblyTitle.TabIndex = 8;
			this._labelAssemblyTitle.Text = "label1";
			// 
			// _labelAssemblyVersion
			// 
			this._labelAssemblyVersion.AutoSize = true;
			this._labelAssemblyVersion.Location = new System.Drawing.Point(275, 70);
			this._labelAssemblyVersion.Name = "_labelAssemblyVersion";
			this._labelAssemblyVersion.Size = new System.Drawing.Size(35, 13);
			this._labelAssemblyVersion.TabIndex = 9;
			this._labelAssemblyVersion.Text = "label1";
			// 
			// _labelAssemblyCopyright
			// 
			this._labelAssemblyCopyright.AutoSize = true;
			this._labelAssemblyCopyright.Location = new System.Drawing.Point(199, 99);
			this._labelAssemblyCopyright.Name = "_labelAssemblyCopyright";
			this._labelAssemblyCopyright.Size = new System.Drawing.Size(35, 13);
			this._labelAssemblyCopyright.TabIndex = 10;
			this._labelAssemblyCopyright.Text = "label1";
			// 
			// _labelLegal
			// 
			this._labelLegal.Location = new System.Drawing.Point(199, 133);
			this._labelLegal.Name = "_labelLegal";
			this._labelLegal.Size = new System.Drawing.Size(269, 30);
			this._labelLegal.TabIndex = 11;
			this._labelLegal.Text = "label1";
			// 
			// linkLabel1
			// 
			this.linkLabel1.AutoSize = true;
			this.linkLabel1.Location = new System.Drawing.Point(199, 113);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(133, 13);
			this.linkLabel1.TabIndex = 12;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "http://www.vendor.example";
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnLinkClicked);
			// 
			// DialogNewAboutBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(499, 424);
			this.Controls.Add(this.linkLabel1);
			this.Controls.Add(this._labelLegal);
			this.Controls.Add(this._labelAssemblyCopyright);
			this.Controls.Add(this._labelAssemblyVersion);
			this.Controls.Add(this._pictureBoxLogo);
			this.Controls.Add(this._ucLicInfo);
			this.Controls.Add(this._labelAssemblyTitle);
			this.KeyPreview = true;
			this.Name = "DialogNewAboutBox";
			this.Text = "DialogNewAboutBox";
			this.Load += new System.EventHandler(this.OnLoad);
			this.Controls.SetChildIndex(this._labelAssemblyTitle, 0);
			this.Controls.SetChildIndex(this._ucLicInfo, 0);
			this.Controls.SetChildIndex(this._pictureBoxLogo, 0);
			this.Controls.SetChildIndex(this._labelTitle, 0);
			this.Controls.SetChildIndex(this._labelSeparatorTop, 0);
			this.Controls.SetChildIndex(this._labelSeparatorBottom, 0);
			this.Controls.SetChildIndex(this._buttonCancelBase, 0);
			this.Controls.SetChildIndex(this._buttonOKBase, 0);
			this.Controls.SetChildIndex(this._buttonHelpBase, 0);
			this.Controls.SetChildIndex(this._labelAssemblyVersion, 0);
			this.Controls.SetChildIndex(this._labelAssemblyCopyright, 0);
			this.Controls.SetChildIndex(this._labelLegal, 0);
			this.Controls.SetChildIndex(this.linkLabel1, 0);
			((System.ComponentModel.ISupportInitialize)(this._pictureBoxLogo)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.PictureBox _pictureBoxLogo;
		private BririTor.Monitor.UCLicInfo _ucLicInfo;
		private System.Windows.Forms.Label _labelAssemblyTitle;
		private System.Windows.Forms.Label _labelAssemblyVersion;
		private System.Windows.Forms.Label _labelAssemblyCopyright;
		private System.Windows.Forms.Label _labelLegal;
		private System.Windows.Forms.LinkLabel linkLabel1;
	}
}
