/*
 * Dialog that lets the user pick one of several IP addresses for a host. The caller sets IPs and
 * HostName before showing it, and Load fills the list and the message. After the dialog closes,
 * SelectedIP returns the chosen entry.
 */
using System;
using System.Collections.Generic;

public class DialogSelectIP : BririTor.Monitor.DialogBase
{
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.ListBox _listBoxIPs = null;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label _labelInfo;
    /// <summary>
    /// Must be set through IPs before Load runs, because Load iterates over it.
    /// </summary>
    private List<string> _ips = null;
    private string _hostName = null;

    public DialogSelectIP()
		: base()
    {
        // This call is required by the Windows Form Designer.
        this.InitializeComponent();
		this.TitleText = "Select IP-Address";

    }

	public List<string> IPs
	{
		set
		{
			_ips = value;
		}
	}

	public string HostName
	{
		get
		{
			return _hostName ;
		}
		set
		{
			_hostName = value ;
		}
	}

	public string SelectedIP
	{
		get
		{
			// Load selects the first entry, so this has a value unless the list is empty.
			return _listBoxIPs.SelectedItem.ToString() ;
		}
	}

	private void DialogSelectIP_Load(object sender, EventArgs e)
	{
		// The designer text contains a {0} placeholder, which is filled with the host name.
		_labelInfo.Text = string.Format( _labelInfo.Text, _hostName ) ;
		foreach( string ip in _ips)
		{
			_listBoxIPs.Items.Add( ip ) ;
		}

		// IPs must hold at least one address; setting index 0 on an empty ListBox throws.
		_listBoxIPs.SelectedIndex = 0 ;
		_listBoxIPs.Focus() ;
	}

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this._listBoxIPs = new System.Windows.Forms.ListBox();
		this.label1 = new System.Windows.Forms.Label();
		this._labelInfo = new System.Windows.Forms.Label();
		this.SuspendLayout();
		// 
		// _labelTitle
		// 
		this._labelTitle.Size = new System.Drawing.Size(248, 56);
		// 
		// _labelSeparatorTop
		// 
		this._labelSeparatorTop.Size = new System.Drawing.Size(249, 2);
		// 
		// _labelSeparatorBottom
		// 
		this._labelSeparatorBottom.Location = new System.Drawing.Point(0, 231);
		this._labelSeparatorBottom.Size = new System.Drawing.Size(249, 2);
		// 
		// _buttonCancelBase
		// 
		this._buttonCancelBase.Location = new System.Drawing.Point(162, 243);
		// 
		// _buttonOKBase
		// 
		this._buttonOKBase.Location = new System.Drawing.Point(81, 243);
		this._buttonOKBase.TabIndex = 2;
		// 
		// _buttonHelpBase
		// 
		this._buttonHelpBase.Location = new System.Drawing.Point(-15, 243);
		// 
		// _listBoxIPs
		// 
		this._listBoxIPs.FormattingEnabled = true;
		this._listBoxIPs.Location = new System.Drawing.Point(12, 123);
		this._listBoxIPs.Name = "_listBoxIPs";
		this._listBoxIPs.Size = new System.Drawing.Size(225, 95);
		this._listBoxIPs.TabIndex = 1;
		// 
		// label1
		// 
		this.label1.AutoSize = true;
		this.label1.Location = new System.Drawing.Point(12, 107);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(69, 13);
		this.label1.TabIndex = 0;
		this.label1.Text = "IP-Addresses";
		// 
		// _labelInfo
		// 
		this._labelInfo.Location = new System.Drawing.Point(12, 62);
		this._labelInfo.Name = "_labelInfo";
		this._labelInfo.Size = new System.Drawing.Size(225, 36);
		this._labelInfo.TabIndex = 8;
		this._labelInfo.Text = "There is more than one IP-Address available for \'{0}\'. Please select the one to " +
			"use.";
		// 
		// DialogSelectIP
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(249, 278);
		this.Controls.Add(this._labelInfo);
		this.Controls.Add(this._listBoxIPs);
		this.Controls.Add(this.label1);
		this.Name = "DialogSelectIP";
		this.Text = "DialogSelectIP";
		this.Load += new System.EventHandler(this.DialogSelectIP_Load);
		this.Controls.SetChildIndex(this.label1, 0);
		this.Controls.SetChildIndex(this._listBoxIPs, 0);
		this.Controls.SetChildIndex(this._labelTitle, 0);
		this.Controls.SetChildIndex(this._labelSeparatorTop, 0);
		this.Controls.SetChildIndex(this._labelSeparatorBottom, 0);
		this.Controls.SetChildIndex(this._buttonCancelBase, 0);
		this.Controls.SetChildIndex(this._buttonOKBase, 0);
		this.Controls.SetChildIndex(this._buttonHelpBase, 0);
		this.Controls.SetChildIndex(this._labelInfo, 0);
		this.ResumeLayout(false);
		this.PerformLayout();

	}

    #endregion
}
