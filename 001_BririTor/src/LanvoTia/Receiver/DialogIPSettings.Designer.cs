namespace LanvoTia.Receiver
{
	partial class DialogIPSettings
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
			this.label1 = new System.Windows.Forms.Label();
			this._textBoxServerName = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this._textBoxPortNumber = new System.Windows.Forms.TextBox();
			this._checkBoxShowAtStartup = new System.Windows.Forms.CheckBox();
			this._listViewHistory = new System.Windows.Forms.ListView();
			this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderAddress = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderPort = new System.Windows.Forms.ColumnHeader();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this._textBoxName = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// _labelTitle
			// 
			this._labelTitle.Size = new System.Drawing.Size(597, 56);
			// 
			// _labelSeparatorTop
			// 
			this._labelSeparatorTop.Size = new System.Drawing.Size(598, 2);
			// 
			// _labelSeparatorBottom
			// 
			this._labelSeparatorBottom.Location = new System.Drawing.Point(0, 276);
			this._labelSeparatorBottom.Size = new System.Drawing.Size(598, 2);
			// 
			// _buttonCancelBase
			// 
			this._buttonCancelBase.Location = new System.Drawing.Point(511, 288);
			this._buttonCancelBase.TabIndex = 12;
			// 
			// _buttonOKBase
			// 
			this._buttonOKBase.Location = new System.Drawing.Point(430, 288);
			this._buttonOKBase.TabIndex = 11;
			// 
			// _buttonHelpBase
			// 
			this._buttonHelpBase.Location = new System.Drawing.Point(321, 288);
			this._buttonHelpBase.TabIndex = 10;
			this._buttonHelpBase.Click += new System.EventHandler(this.OnHelp);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 129);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(156, 13);
			this.label1.TabIndex = 3;
			this.label1.Text = "Name or IP Address to Listen to";
			// 
			// _textBoxServerName
			// 
			this._textBoxServerName.Location = new System.Drawing.Point(15, 145);
			this._textBoxServerName.Name = "_textBoxServerName";
			this._textBoxServerName.Size = new System.Drawing.Size(234, 20);
			this._textBoxServerName.TabIndex = 4;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 185);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(66, 13);
			this.label2.TabIndex = 5;
			this.label2.Text = "Port Number";
			// 
			// _textBoxPortNumber
			// 
			this._textBoxPortNumber.Location = new System.Drawing.Point(12, 201);
			this._textBoxPortNumber.Name = "_textBoxPortNumber";
			this._textBoxPortNumber.Size = new System.Drawing.Size(100, 20);
			this._textBoxPortNumber.TabIndex = 6;
			// 
			// _checkBoxShowAtStartup
			// 
			this._checkBoxShowAtStartup.AutoSize = true;
			this._checkBoxShowAtStartup.Location = new System.Drawing.Point(15, 243);
			this._checkBoxShowAtStartup.Name = "_checkBoxShowAtStartup";
			this._checkBoxShowAtStartup.Size = new System.Drawing.Size(246, 17);
			this._checkBoxShowAtStartup.TabIndex = 7;
			this._checkBoxShowAtStartup.Text = "Show this Dialog when Application is launched";
			this._checkBoxShowAtStartup.UseVisualStyleBackColor = true;
			// 
			// _listViewHistory
			// 
			this._listViewHistory.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeaderName,
			this.columnHeaderAddress,
			this.columnHeaderPort});
			this._listViewHistory.FullRowSelect = true;
			this._listViewHistory.GridLines = true;
			this._listViewHistory.Location = new System.Drawing.Point(272, 86);
			this._listViewHistory.MultiSelect = false;
			this._listViewHistory.Name = "_listViewHistory";
			this._listViewHistory.Size = new System.Drawing.Size(314, 174);
			this._listViewHistory.TabIndex = 9;
			this._listViewHistory.UseCompatibleStateImageBehavior = false;
			this._listViewHistory.View = System.Windows.Forms.View.Details;
			this._listViewHistory.SelectedIndexChanged += new System.EventHandler(this._listViewHistory_SelectedIndexChanged);
			this._listViewHistory.KeyDown += new System.Windows.Forms.KeyEventHandler(this._listViewHistory_KeyDown);
			// 
			// columnHeaderName
			// 
			this.columnHeaderName.Text = "Name";
			this.columnHeaderName.Width = 120;
			// 
			// columnHeaderAddress
			// 
			this.columnHeaderAddress.Text = "IP-Address/Name";
			this.columnHeaderAddress.Width = 120;
			// 
			// columnHeaderPort
			// 
			this.columnHeaderPort.Text = "Port";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(269, 70);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(39, 13);
			this.label3.TabIndex = 8;
			this.label3.Text = "History";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(12, 70);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(35, 13);
			this.label4.TabIndex = 1;
			this.label4.Text = "Name";
			// 
			// _textBoxName
			// 
			this._textBoxName.Location = new System.Drawing.Point(15, 86);
			this._textBoxName.Name = "_textBoxName";
			this._textBoxName.Size = new System.Drawing.Size(234, 20);
			this._textBoxName.TabIndex = 2;
			// 
			// DialogIPSettings
			// 
			this.AcceptButton = this._buttonOKBase;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._buttonCancelBase;
			this.ClientSize = new System.Drawing.Size(598, 323);
			this.Controls.Add(this._textBoxName);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this._listViewHistory);
			this.Controls.Add(this._checkBoxShowAtStartup);
			this.Controls.Add(this._textBoxPortNumber);
			this.Controls.Add(this.label2);
			this.Controls.Add(this._textBoxServerName);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Name = "DialogIPSettings";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "IP Settings";
			this.Load += new System.EventHandler(this.DialogIPSettings_Load);
			this.Controls.SetChildIndex(this._buttonHelpBase, 0);
			this.Controls.SetChildIndex(this._labelTitle, 0);
			this.Controls.SetChildIndex(this._labelSeparatorTop, 0);
			this.Controls.SetChildIndex(this._labelSeparatorBottom, 0);
			this.Controls.SetChildIndex(this._buttonCancelBase, 0);
			this.Controls.SetChildIndex(this._buttonOKBase, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this._textBoxServerName, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			this.Controls.SetChildIndex(this._textBoxPortNumber, 0);
			this.Controls.SetChildIndex(this._checkBoxShowAtStartup, 0);
			this.Controls.SetChildIndex(this._listViewHistory, 0);
			this.Controls.SetChildIndex(this.label3, 0);
			this.Controls.SetChildIndex(this.label4, 0);
			this.Controls.SetChildIndex(this._textBoxName, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox _textBoxServerName;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox _textBoxPortNumber;
		private System.Windows.Forms.CheckBox _checkBoxShowAtStartup;
		private System.Windows.Forms.ListView _listViewHistory;
		private System.Windows.Forms.ColumnHeader columnHeaderAddress;
		private System.Windows.Forms.ColumnHeader columnHeaderPort;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ColumnHeader columnHeaderName;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox _textBoxName;
	}
}
