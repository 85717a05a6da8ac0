namespace LanvoTia.Receiver
{
	partial class DialogEula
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
			this._richTextBoxEULA = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();
			// 
			// _labelTitle
			// 
			this._labelTitle.Size = new System.Drawing.Size(536, 56);
			// 
			// _labelSeparatorTop
			// 
			this._labelSeparatorTop.Size = new System.Drawing.Size(536, 2);
			// 
			// _labelSeparatorBottom
			// 
			this._labelSeparatorBottom.Location = new System.Drawing.Point(0, 334);
			this._labelSeparatorBottom.Size = new System.Drawing.Size(536, 2);
			// 
			// _buttonCancelBase
			// 
			this._buttonCancelBase.Location = new System.Drawing.Point(449, 352);
			// 
			// _buttonOKBase
			// 
			this._buttonOKBase.Location = new System.Drawing.Point(368, 352);
			// 
			// _buttonHelpBase
			// 
			this._buttonHelpBase.Location = new System.Drawing.Point(272, 352);
			// 
			// _richTextBoxEULA
			// 
			this._richTextBoxEULA.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this._richTextBoxEULA.Location = new System.Drawing.Point(12, 70);
			this._richTextBoxEULA.Name = "_richTextBoxEULA";
			this._richTextBoxEULA.ReadOnly = true;
			this._richTextBoxEULA.Size = new System.Drawing.Size(512, 249);
			this._richTextBoxEULA.TabIndex = 1;
			this._richTextBoxEULA.Text = "";
			// 
			// DialogEula
			// 
			this.AcceptButton = this._buttonOKBase;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._buttonCancelBase;
			this.ClientSize = new System.Drawing.Size(536, 387);
			this.Controls.Add(this._richTextBoxEULA);
			this.Name = "DialogEula";
			this.Text = "BririTor";
			this.Load += new System.EventHandler(this.OnLoad);
			this.Controls.SetChildIndex(this._richTextBoxEULA, 0);
			this.Controls.SetChildIndex(this._buttonOKBase, 0);
			this.Controls.SetChildIndex(this._buttonHelpBase, 0);
			this.Controls.SetChildIndex(this._buttonCancelBase, 0);
			this.Controls.SetChildIndex(this._labelTitle, 0);
			this.Controls.SetChildIndex(this._labelSeparatorTop, 0);
			this.Controls.SetChildIndex(this._labelSeparatorBottom, 0);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.RichTextBox _richTextBoxEULA;
	}
}
