using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace BririTor.Monitor
{
	/// <summary>
	/// This control wrap two panels. One to display the license info, the other to indicate the
	/// trial period.
	/// </summary>
	public class UCLicInfo : UserControl
	{
		private System.ComponentModel.IContainer components = null;
		private UCLicensed _ucLicensed;
		private UCUnlicensed _ucUnlicensed;

		#region Properties

		/// <summary>
		/// Sets whom the product is licensed to.
		/// </summary>
		internal string LicensedTo
		{
			set { _licensedTo = value; }
		}

		/// <summary>
		/// Sets the order code
		/// </summary>
		internal string OrderCode
		{
			set { _orderCode = value; }
		}

		/// <summary>
		/// Sets the product name
		/// </summary>
		new internal string ProductName
		{
			set { _productName = value; }
		}

		#endregion

		/// <summary>
		/// Releases the resources used by the panel.
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._ucLicensed = new UCLicensed();
			this._ucUnlicensed = new UCUnlicensed();
			this.SuspendLayout();
			// 
			// _ucLicensed
			// 
			this._ucLicensed.Location = new System.Drawing.Point(3, 3);
			this._ucLicensed.Name = "_ucLicensed";
			this._ucLicensed.Size = new System.Drawing.Size(214, 160);
			this._ucLicensed.TabIndex = 0;
			// 
			// _ucUnlicensed
			// 
			this._ucUnlicensed.ExpirationDate = new System.DateTime(2008, 3, 22, 17, 26, 9, 826);
			this._ucUnlicensed.Expired = false;
			this._ucUnlicensed.Location = new System.Drawing.Point(185, 26);
			this._ucUnlicensed.Name = "_ucUnlicensed";
			this._ucUnlicensed.Size = new System.Drawing.Size(108, 137);
			this._ucUnlicensed.TabIndex = 1;
			// 
			// UCLicInfo
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._ucUnlicensed);
			this.Controls.Add(this._ucLicensed);
			this.Name = "UCLicInfo";
			this.Size = new System.Drawing.Size(323, 196);
			this.Load += new System.EventHandler(this.UCLicInfo_Load);
			this.ResumeLayout(false);

		}
		#endregion


		private bool _hasSubscription;
		private bool _isLicensed;
		private DateTime _trialExpirationDate;

		private string _orderCode = "";
		private string _productName = "";
		private string _licensedTo = "";

		/// <summary>
		/// Stays -1 until NoOfUnlicensedDaysLeft is set. SetMode hands it to the trial panel as it
		/// is.
		/// </summary>
		private int _numberOfUnlicensedDaysLeft = -1;

		private string _supportHotlineNo = "";
		private string _supportEmail = "";
		private string _buyNowUrl = "";

		/// <summary>
		/// Inits this control with all sub controls
		/// </summary>
		public UCLicInfo()
		{
			InitializeComponent();
			// Buy-now clicks on the trial panel are raised again from this control, with this
			// control as the sender.
			_ucUnlicensed.ChangedHandler +=new EventHandler(OnBuyNowClicked_EH);
		}

		#region OnBuyNowClicked

		/// <summary>
		/// Event for the event 'BUY NOW' Clicked
		/// </summary>
		public event EventHandler OnBuyNowClicked;
		#endregion

		#region Event Handlers

		/// <summary>
		/// Routes the event to higher levels.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnBuyNowClicked_EH(object sender, EventArgs e)
		{
			// With no subscribers the click is dropped.
			if (OnBuyNowClicked != null)
				OnBuyNowClicked(this, EventArgs.Empty);
		}
		#endregion

		#region Methods and functions

		/// <summary>
		/// If true, the subscription dates are shown for a licensed product,
		/// otherwise the registration information is shown.
		/// </summary>
		public bool HasSubscription
		{
			set { _hasSubscription = value; }
		}

		/// <summary>
		/// Sets the mode: Licensed or trial. If true, LICENSE information will be shown, if false trial information will be displayed
		/// </summary>
		internal bool IsLicensed
		{
			set { _isLicensed = value; }
		}

		/// <summary>
		/// Also used as the subscription date when HasSubscription is true (see SetMode).
		/// </summary>
		internal DateTime TrialExpirationDate
		{
			set { _trialExpirationDate = value; }
		}

		/// <summary>
		/// Sets the number of unlicensed days left in the trial period
		/// </summary>
		public int NoOfUnlicensedDaysLeft
		{
			set { _numberOfUnlicensedDaysLeft = value; }
		}

		/// <summary>
		/// Gets or sets the support hotline number
		/// </summary>
		public string SupportHotlineNo
		{
			get { return _supportHotlineNo; }
			set { _supportHotlineNo = value; }
		}

		/// <summary>
		/// Gets or sets the support eMail
		/// </summary>
		public string SupportEmail
		{
			get { return _supportEmail; }
			set { _supportEmail = value; }
		}

		/// <summary>
		/// Gets or sets the buy now url
		/// </summary>
		public string BuyNowUrl
		{
			get { return _buyNowUrl; }
			set { _buyNowUrl = value; }
		}

		/// <summary>
		/// Changes the panels (LICENSED or TRIAL)
		/// </summary>
		internal void SetMode ()
		{
			try
			{
				if (_isLicensed)
				{
					_ucLicensed.Visible = true;
					_ucLicensed.Dock = DockStyle.Fill;

					_ucUnlicensed.Visible = false;

					// Only the licensed panel receives the support hotline, e-mail and buy-now URL
					// here. The trial panel never gets them from this control.
					_ucLicensed.SetUsers(_supportHotlineNo);
					_ucLicensed.SetLicenseNo(_buyNowUrl);
					_ucLicensed.SetCompany(_supportEmail);

					// With a subscription, the value set through TrialExpirationDate is passed to
					// the licensed panel as its subscription date.
					if (_hasSubscription)
						_ucLicensed.SetTimeLimitedLicense(_licensedTo, _orderCode, _productName, _trialExpirationDate);
					else
						_ucLicensed.SetLicense(_licensedTo, _orderCode, _productName);
				}
					//This is a trial version
				else
				{
					_ucLicensed.Visible = false;
					// Only one panel is visible and docked to fill at a time. The hidden one keeps
					// its designer location and size.
					_ucUnlicensed.Dock = DockStyle.Fill;
					_ucUnlicensed.Visible = true;

					_ucUnlicensed.SetTrialDayOf(_numberOfUnlicensedDaysLeft);
					_ucUnlicensed.Setup();
				}
			}
			catch (Exception)
			{
			}
		}
		#endregion

		private void UCLicInfo_Load(object sender, EventArgs eventArgs)
		{
		}
	}
}
