using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace LanvoTia.Receiver
{
	public partial class DialogNewAboutBox : BririTor.Monitor.DialogBase
	{
		public DialogNewAboutBox()
		{
			InitializeComponent();

			this.TitleText = "About BririTor";

			// BririTorAboutBox dialog only has the Help button
			this._buttonOKBase.Visible = false;
			this.ShowCancel = false;

			// The labels are filled in the constructor, so they are set even before Load runs.
			_labelAssemblyTitle.Text = AssemblyTitle;
			_labelAssemblyVersion.Text = "Version : " + AssemblyVersion;
			_labelAssemblyCopyright.Text = AssemblyCopyright;
			_labelLegal.Text = "This computer program is protected by copyright law and international treaties.";

			// bug: when first using the UCLicInfo control
			// the control uses the title text (we do not want it to use the title text)
			_ucLicInfo.OnBuyNowClicked += new EventHandler(this.OnMakeControlIndependant);

		}

		/// <summary>
		/// Called back by the licence control so its labels get refilled from this dialog's own
		/// licence data.
		/// </summary>
		private void OnMakeControlIndependant(object sender, EventArgs e)
		{
			this.SetupHowYouReActivated();

		}

		#region Assembly Attribute Accessors

		/// <summary>
		/// Uses the first non-empty AssemblyTitle. If there is none, it uses the assembly file name
		/// without its extension, for example "Receiver" from ".../Receiver.exe".
		/// </summary>
		public string AssemblyTitle
		{
			get
			{
				// Get all Title attributes on this assembly
				object[] attributes =
					Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);

				// If there is at least one Title attribute
				if (attributes.Length > 0)
				{
					// Select the first one
					AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];

					// If it is not an empty string
					if (titleAttribute.Title != "")
					{
						// Return it
						return titleAttribute.Title;
					}
				}

				// Fall back on the CodeBase
				string codeBase = Assembly.GetExecutingAssembly().CodeBase;

				// Return just the filesystem component
				return Path.GetFileNameWithoutExtension(codeBase);
			}
		}

		public string AssemblyVersion
		{
			get
			{
				return Assembly.GetExecutingAssembly().GetName().Version.ToString();
			}
		}

		/// <summary>
		/// This and the other attribute getters return the first attribute found, or "" when the
		/// assembly has none.
		/// </summary>
		public string AssemblyDescription
		{
			get
			{
				// Get all Description attributes on this assembly
				object[] attributes =
					Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);

				// If there aren't any Description attributes, return an empty string
				if (attributes.Length == 0)
				{
					return "";
				}

				// If there is at least one Description attribute, return the first one
				return ((AssemblyDescriptionAttribute)attributes[0]).Description;
			}
		}

		public string AssemblyProduct
		{
			get
			{
				// Get all Product attributes on this assembly
				object[] attributes =
					Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);

				// If there aren't any Product attributes, return an empty string
				if (attributes.Length == 0)
				{
					return "";
				}

				// If there is at least one Product attribute, return the first one
				return ((AssemblyProductAttribute)attributes[0]).Product;
			}
		}

		public string AssemblyCopyright
		{
			get
			{
				// Get all Copyright attributes on this assembly
				object[] attributes =
					Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);

				// If there aren't any Copyright attributes, return an empty string
				if (attributes.Length == 0)
				{
					return "";
				}

				// If there is at least one Copyright attribute, return the first one
				return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
			}
		}

		public string AssemblyCompany
		{
			get
			{
				// Get all Company attributes on this assembly
				object[] attributes =
					Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);

				// If there aren't any Company attributes, return an empty string
				if (attributes.Length == 0)
				{
					return "";
				}

				// If there is at least one Company attribute, return the first one.
				return ((AssemblyCompanyAttribute)attributes[0]).Company;
			}
		}
		#endregion

		private void OnLoad(object sender, EventArgs e)
		{
			// Skips licence lookup in the designer, where the licence classes would run inside the
			// design host.
			if (this.DesignMode)
			{
				return;
			}

			this.SetupHowYouReActivated();
		}

		/// <summary>
		/// Any exception from reading the licence is treated as no licence or an expired one; the
		/// control is switched to its expired display and UpdateLabels runs in both cases.
		/// </summary>
		void SetupHowYouReActivated()
		{
			try
			{
				LicenseInfo license = new LicenseInfo();

				_ucLicInfo.IsLicensed = true;

				// fill in the labels with the correct info
				_ucLicInfo.LicensedTo = license.Licensee;
				_ucLicInfo.ProductName = license.Info;
				_ucLicInfo.HasSubscription = license.HasExpiry;
				_ucLicInfo.OrderCode = license.Email;
				_ucLicInfo.TrialExpirationDate = license.Expires;
				_ucLicInfo.SupportHotlineNo = license.NumberOfLicenses;
				_ucLicInfo.SupportEmail = license.Company;
				_ucLicInfo.BuyNowUrl = license.Id;
			}
			catch (Exception)
			{
				// either no license or expired license
				_ucLicInfo.IsLicensed = false;

				UnlicensedCopyNotification info = new UnlicensedCopyNotification();
				_ucLicInfo.NoOfUnlicensedDaysLeft = info.getType();
			}

			_ucLicInfo.SetMode();


		}

		//  escape will close dialog
		protected override void OnKeyDown(KeyEventArgs e)
		{
			// KeyPreview is set, so Escape reaches the form even when a child control has focus;
			// this matters because the Cancel button is hidden.
			if (e.KeyCode == Keys.Escape)
			{
				this.Close();
				e.Handled = true;
				return;
			}

			base.OnKeyDown(e);
		}

		private void OnLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Process.Start("http://www.vendor.example");
		}
	}
}
