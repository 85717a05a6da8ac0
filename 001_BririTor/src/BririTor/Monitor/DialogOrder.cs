/*
 * A trial-version dialog that adds an unlicensed-info control to the base dialog. It moves the
 * bottom separator and the buttons 16 pixels lower (217 to 233, 229 to 245) in a 335x280 client
 * area.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace BririTor.Monitor
{
	/// <summary>
	/// Dialog shown for the unlicensed (trial) version.
	/// </summary>
	public class DialogOrder : DialogBase
	{
		private int _daysLeft;
		private System.ComponentModel.IContainer components = null;
		private UCUnlicensed _ucUnlicensed1;

		/// <summary>
		/// Ctor of DialogOrder
		/// </summary>
		public DialogOrder()
		{
		}
		public DialogOrder(int daysLeft)
		{
			_daysLeft = daysLeft;

			// Only this constructor adds the control and the changed layout; the parameterless one
			// leaves the base dialog as it is.
			this.InitializeComponent();
		}


		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			this._ucUnlicensed1 = new UCUnlicensed();
			this.SuspendLayout();
			// 
			// _labelSeparatorBottom
			// 
			this._labelSeparatorBottom.Location = new System.Drawing.Point(0, 233);
			// 
			// _buttonCancelBase
			// 
			this._buttonCancelBase.Location = new System.Drawing.Point(246, 245);
			// 
			// _buttonOKBase
			// 
			this._buttonOKBase.Location = new System.Drawing.Point(165, 245);
			// 
			// _buttonHelpBase
			// 
			this._buttonHelpBase.Location = new System.Drawing.Point(69, 245);
			// 
			// _ucUnlicensed1
			// 
			this._ucUnlicensed1.Location = new System.Drawing.Point(33, 72);
			this._ucUnlicensed1.Name = "ucUnlicensed1";
			this._ucUnlicensed1.Size = new System.Drawing.Size(258, 143);
			this._ucUnlicensed1.TabIndex = 0;
			// 
			// DialogOrder
			// 
			this.AcceptButton = this._buttonOKBase;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._buttonCancelBase;
			this.ClientSize = new System.Drawing.Size(335, 280);
			this.Controls.Add(this._ucUnlicensed1);
			this.Name = "DialogOrder";
			this.Text = "DailogOrder";
			this.Controls.SetChildIndex(this._labelTitle, 0);
			this.Controls.SetChildIndex(this._labelSeparatorTop, 0);
			this.Controls.SetChildIndex(this._labelSeparatorBottom, 0);
			this.Controls.SetChildIndex(this._buttonCancelBase, 0);
			this.Controls.SetChildIndex(this._buttonOKBase, 0);
			this.Controls.SetChildIndex(this._buttonHelpBase, 0);
			this.Controls.SetChildIndex(this._ucUnlicensed1, 0);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
