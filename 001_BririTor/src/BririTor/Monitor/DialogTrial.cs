using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace BririTor.Monitor
{
	/// <summary>
	/// Summary description for DialogTrial.
	/// </summary>
	public class DialogTrial : DialogBase
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private UCUnlicensed _ucUnlicensed;
		/// <summary>
		/// Starts at -1 until SetPurchaseOrderNumber stores a licence type.
		/// </summary>
		int _underlineLicenseRestricted = -1;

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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this._ucUnlicensed = new BririTor.Monitor.UCUnlicensed();
            this.SuspendLayout();
            // 
            // _labelTitle
            // 
            this._labelTitle.Size = new System.Drawing.Size(312, 56);
            // 
            // _labelSeparatorTop
            // 
            this._labelSeparatorTop.Size = new System.Drawing.Size(313, 2);
            // 
            // _labelSeparatorBottom
            // 
            this._labelSeparatorBottom.Location = new System.Drawing.Point(0, 254);
            this._labelSeparatorBottom.Size = new System.Drawing.Size(313, 2);
            // 
            // _buttonOKBase
            // 
            this._buttonOKBase.Location = new System.Drawing.Point(145, 266);
            // 
            // _buttonCancelBase
            // 
            this._buttonCancelBase.Location = new System.Drawing.Point(226, 266);
            // 
            // _buttonHelpBase
            // 
            this._buttonHelpBase.Location = new System.Drawing.Point(49, 266);
            // 
            // _ucUnlicensed
            // 
            this._ucUnlicensed.Location = new System.Drawing.Point(12, 60);
            this._ucUnlicensed.Name = "_ucUnlicensed";
            this._ucUnlicensed.Size = new System.Drawing.Size(289, 182);
            this._ucUnlicensed.TabIndex = 5;
            // 
            // DialogTrial
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(313, 301);
            this.Controls.Add(this._ucUnlicensed);
            this.Name = "DialogTrial";
            this.Text = "DialogTrial";
            this.Load += new System.EventHandler(this.DialogPassword_Load);
            this.Controls.SetChildIndex(this._labelTitle, 0);
            this.Controls.SetChildIndex(this._labelSeparatorTop, 0);
            this.Controls.SetChildIndex(this._labelSeparatorBottom, 0);
            this.Controls.SetChildIndex(this._buttonCancelBase, 0);
            this.Controls.SetChildIndex(this._buttonOKBase, 0);
            this.Controls.SetChildIndex(this._buttonHelpBase, 0);
            this.Controls.SetChildIndex(this._ucUnlicensed, 0);
            this.ResumeLayout(false);

		}
		#endregion

		public DialogTrial() 
		{
			InitializeComponent();
		}

        /// <summary>
        /// set the license type to display
        /// </summary>
        /// <param name="earlierLicenseType"></param>
	    public void SetPurchaseOrderNumber(int earlierLicenseType)
	    {
            _underlineLicenseRestricted = earlierLicenseType;
            _ucUnlicensed.SetTrialDayOf(earlierLicenseType);
	    }

        /// <summary>
        /// set the purchase date and mark the license as trial
        /// </summary>
        /// <param name="date"></param>
	    public void SetPurchaseDate(System.DateTime date)
        {
            _ucUnlicensed.ExpirationDate = date;
            _ucUnlicensed.Expired = true;
	    }

        private void DialogPassword_Load(object sender, EventArgs e)
        {
            // Sets the panel up on load so that values set through the setters above are shown.
            _ucUnlicensed.Setup();
        }
	}
}
