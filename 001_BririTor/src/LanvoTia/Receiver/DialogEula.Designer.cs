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
			// _titleControl
			// 
			this._titleControl.Size = new System.Drawing.Size(536, 56);
			// 
			// _separatorTop
			// 
			this._separatorTop.Size = new System.Drawing.Size(536, 2);
			// 
			// _separatorBottom
			// 
			this._separatorBottom.Location = new System.Drawing.Point(0, 334);
			this._separatorBottom.Size = new System.Drawing.Size(536, 2);
			// 
			// _buttonCancel
			// 
			this._buttonCancel.Location = new System.Drawing.Point(449, 352);
			// 
			// _buttonOK
			// 
			this._buttonOK.Location = new System.Drawing.Point(368, 352);
			// 
			// _buttonHelp
			// 
			this._buttonHelp.Location = new System.Drawing.Point(272, 352);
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
			this.AcceptButton = this._buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._buttonCancel;
			this.ClientSize = new System.Drawing.Size(536, 387);
			this.Controls.Add(this._richTextBoxEULA);
			this.Name = "DialogEula";
			this.Text = "BririTor";
			this.Load += new System.EventHandler(this.OnLoad);
			this.Controls.SetChildIndex(this._richTextBoxEULA, 0);
			this.Controls.SetChildIndex(this._buttonOK, 0);
			this.Controls.SetChildIndex(this._buttonHelp, 0);
			this.Controls.SetChildIndex(this._buttonCancel, 0);
			this.Controls.SetChildIndex(this._titleControl, 0);
			this.Controls.SetChildIndex(this._separatorTop, 0);
			this.Controls.SetChildIndex(this._separatorBottom, 0);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.RichTextBox _richTextBoxEULA;
	}
}
