/*
 * A fixed-border dialog with a white title label, two separator lines and OK, Cancel and Help
 * buttons, which the other dialogs derive from. Derived classes set TitleText, ShowCancel and
 * ShowHelp. The Load handler then applies the two flags and replaces the window caption.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;


namespace BririTor.Monitor
{
	/// <summary>
	/// This dialog serves as a base for other dialogs with a title panel and OK, Cancel and Help buttons.
	/// </summary>
	public class DialogBase : Form
	{
		private System.ComponentModel.IContainer components = null;
		protected System.Windows.Forms.Label _labelTitle;
		protected System.Windows.Forms.Label _labelSeparatorTop;
		protected System.Windows.Forms.Label _labelSeparatorBottom;
		protected System.Windows.Forms.Button _buttonCancelBase;
		protected System.Windows.Forms.Button _buttonOKBase;
		protected System.Windows.Forms.Button _buttonHelpBase;

		/// <summary>
		/// Both flags default to true and are read only in the Load handler, so setting them after
		/// the form has loaded neither hides nor moves a button.
		/// </summary>
		private bool _showCancel = true;
		private bool _showHelp = true;

		public DialogBase()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.FormBorderStyle = FormBorderStyle.FixedDialog;
		}


		#region Set-Methods

		/// <summary>
		/// Sets the title text in the white panel on top.
		/// </summary>
		internal string TitleText
		{
			// The label is written at once, which works from a derived constructor because the
			// base constructor has already created the controls.
			set { this._labelTitle.Text = value; }
		}

		/// <summary>
		/// If true the user can process the dialog. If false just hitting OK will close the dialog.
		/// Used for Info or Error dialogs.
		/// </summary>
		internal bool ShowCancel
		{
			set { _showCancel = value; }
		}

		internal bool ShowHelp
		{
			set { _showHelp = value; }
		}
		#endregion
		#region Event handling

		/// <summary>
		/// Event for setting up title, visibility of buttons, etc.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DialogForm_Load(object sender, EventArgs e)
		{
			this._buttonCancelBase.Visible = _showCancel;
			if (_showCancel == false)
			{
				// OK takes Cancel's position so the single remaining button sits at the right
				// edge, for example (297, 229) instead of (216, 229) with the base layout.
				this._buttonOKBase.Location = new Point (this._buttonCancelBase.Location.X, this._buttonCancelBase.Location.Y);
			}

			// Replaces any caption set by the designer or by a derived class, on every load.
			this.Text = "BririTor Monitor";

			this._buttonHelpBase.Visible   = _showHelp;

		}
		#endregion

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer components are released here; the child controls are disposed by
			// the base Form.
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogBase));
			this._labelSeparatorTop = new System.Windows.Forms.Label();
			this._labelSeparatorBottom = new System.Windows.Forms.Label();
			this._buttonCancelBase = new System.Windows.Forms.Button();
			this._buttonOKBase = new System.Windows.Forms.Button();
			this._buttonHelpBase = new System.Windows.Forms.Button();
			this._labelTitle = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _labelSeparatorTop
			// 
			this._labelSeparatorTop.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this._labelSeparatorTop.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._labelSeparatorTop.Location = new System.Drawing.Point(2, 55);
			this._labelSeparatorTop.Name = "_labelSeparatorTop";
			this._labelSeparatorTop.Size = new System.Drawing.Size(384, 2);
			this._labelSeparatorTop.TabIndex = 0;
			// 
			// _labelSeparatorBottom
			// 
			this._labelSeparatorBottom.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this._labelSeparatorBottom.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._labelSeparatorBottom.Location = new System.Drawing.Point(0, 217);
			this._labelSeparatorBottom.Name = "_labelSeparatorBottom";
			this._labelSeparatorBottom.Size = new System.Drawing.Size(384, 2);
			this._labelSeparatorBottom.TabIndex = 2;
			// 
			// _buttonCancelBase
			// 
			this._buttonCancelBase.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this._buttonCancelBase.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._buttonCancelBase.Location = new System.Drawing.Point(297, 229);
			this._buttonCancelBase.Name = "_buttonCancelBase";
			this._buttonCancelBase.Size = new System.Drawing.Size(75, 23);
			this._buttonCancelBase.TabIndex = 3;
			this._buttonCancelBase.Text = "Cancel";
			this._buttonCancelBase.UseVisualStyleBackColor = true;
			// 
			// _buttonOKBase
			// 
			this._buttonOKBase.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this._buttonOKBase.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._buttonOKBase.Location = new System.Drawing.Point(216, 229);
			this._buttonOKBase.Name = "_buttonOKBase";
			this._buttonOKBase.Size = new System.Drawing.Size(75, 23);
			this._buttonOKBase.TabIndex = 4;
			this._buttonOKBase.Text = "OK";
			this._buttonOKBase.UseVisualStyleBackColor = true;
			// 
			// _buttonHelpBase
			// 
			this._buttonHelpBase.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this._buttonHelpBase.Location = new System.Drawing.Point(120, 229);
			this._buttonHelpBase.Name = "_buttonHelpBase";
			this._buttonHelpBase.Size = new System.Drawing.Size(75, 23);
			this._buttonHelpBase.TabIndex = 5;
			this._buttonHelpBase.Text = "Help";
			this._buttonHelpBase.UseVisualStyleBackColor = true;
			// 
			// _labelTitle
			// 
			this._labelTitle.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this._labelTitle.BackColor = System.Drawing.Color.White;
			this._labelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this._labelTitle.Image = global::LanvoTia.Receiver.Properties.Resources.DialogImage4;
			this._labelTitle.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._labelTitle.Location = new System.Drawing.Point(1, -1);
			this._labelTitle.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this._labelTitle.Name = "_labelTitle";
			this._labelTitle.Padding = new System.Windows.Forms.Padding(15, 0, 0, 0);
			this._labelTitle.Size = new System.Drawing.Size(383, 56);
			this._labelTitle.TabIndex = 1;
			this._labelTitle.Text = "label1";
			this._labelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// DialogBase
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(384, 264);
			this.Controls.Add(this._buttonHelpBase);
			this.Controls.Add(this._buttonOKBase);
			this.Controls.Add(this._buttonCancelBase);
			this.Controls.Add(this._labelSeparatorBottom);
			this.Controls.Add(this._labelSeparatorTop);
			this.Controls.Add(this._labelTitle);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DialogBase";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "DialogBase";
			this.Load += new System.EventHandler(this.DialogForm_Load);
			this.ResumeLayout(false);

		}
		#endregion
	}



}
