using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net;

namespace LanvoTia.Receiver
{
	public partial class DialogIPSettings : BririTor.Monitor.DialogBase
	{
		/// <summary>
		/// Holds the definition passed in by the caller; SaveChanges writes the edited fields back
		/// into this same object, so the caller sees them through Definition.
		/// </summary>
		IPSettings _definition;

		public DialogIPSettings(IPSettings definition)
		{
			InitializeComponent();
			_definition = definition;
			// Set before the form is shown, because the base dialog reads its flags at Load.
			this.ShowHelp = true;
			this.TitleText = "IP Settings";
		}

		internal IPSettings Definition { get { return _definition; } }

		void DialogIPSettings_Load(object sender, EventArgs e)
		{
			// load the list view with the history
			BririTor.Monitor.AllIPSettings history = IPSettings.getSettingsManager();

			// Each row keeps its definition in Tag, so selecting or deleting a row can reach the
			// stored definition without parsing the cells.
			for (int i = 0; i < history.Count; i++)
			{
				ListViewItem item = new ListViewItem(history.GetIP(i).GetName());
				item.SubItems.Add(history.GetIP(i).getAddress());
				item.SubItems.Add(history.GetIP(i).getPort().ToString());
				item.Tag = history.GetIP(i);

				_listViewHistory.Items.Add(item);
			}

			// Runs after the history rows are added, so the text boxes show the definition passed
			// in rather than a history entry.
			UpdateObjects();
		}

		void UpdateObjects()
		{
			_textBoxName.Text = _definition.GetName();
			_textBoxServerName.Text = _definition.getAddress();
			_textBoxPortNumber.Text = _definition.getPort().ToString();
			_checkBoxShowAtStartup.Checked = Definition.isShowAtStartup();
		}

		void SaveChanges()
		{
			_definition.SetName(_textBoxName.Text);
			_definition.setAddress(_textBoxServerName.Text);
			// Throws on empty or non-numeric port text; OnClosing catches it, shows the message
			// and keeps the dialog open.
			_definition.setPort(Convert.ToInt32(_textBoxPortNumber.Text));
			_definition.setShowAtStartup(_checkBoxShowAtStartup.Checked);

		}

		/// <summary>
		/// Only OK validates and saves the text box values into the definition; Cancel leaves
		/// the definition as it was.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				if (this.DialogResult == DialogResult.OK)
				{
					if (this.IsIPAddressValid(_textBoxServerName.Text) == false)
					{
						// Keeps the dialog open when the server name cannot be used, so the user
						// can correct it.
						e.Cancel = true;
						return;
					}

					SaveChanges();
				}
			}
			catch (Exception ex)
			{
				e.Cancel = true;
				MessageBox.Show(this, ex.Message);
			}

		}

		/// <summary>
		/// Accepts a literal address at once. A host name is resolved; if it gives several
		/// addresses the user picks one, and the chosen address replaces the text in the server
		/// name box.
		/// </summary>
		bool IsIPAddressValid(string computerNameOrAddress)
		{
			IPHostEntry info;

			try
			{
				//! if the IP Address is valid then this returns true
				IPAddress address = IPAddress.Parse(computerNameOrAddress);
				return true;
			}
			catch (Exception)
			{
				// if the text is not IPAddress, try to resolve as name address

				try
				{
					//! given a name, this resolves it to an IP address
					info = Dns.Resolve(computerNameOrAddress);

				}
				catch (Exception)
				{
					string errorMsg = string.Format("Cannot resolve IP-Address for '{0}'.", computerNameOrAddress);
					MessageBox.Show(this, errorMsg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;

				}

				// if the IP Addresses resolves to more than one ip address
				// we need the user to select one
				if (info.AddressList.Length == 1)
				{
					// A name that resolves to one address is kept as typed, not replaced by the
					// address.
					return true;
				}
				else
				{
					List<string> list = new List<string>();
					foreach (IPAddress address in info.AddressList)
					{
						list.Add(address.ToString());
					}

					DialogSelectIP dialog = new DialogSelectIP();
					dialog.IPs = list;
					dialog.HostName = _textBoxServerName.Text;

					if (dialog.ShowDialog(this) == DialogResult.OK)
					{
						_textBoxServerName.Text = dialog.SelectedIP;
						return true;
					}
					else
					{
						// Cancelling the address choice counts as invalid, so OnClosing keeps the
						// dialog open.
						return false;
					}
				}
			}

		}

		void _listViewHistory_SelectedIndexChanged(object sender, EventArgs e)
		{
			// if no selection, return
			if (_listViewHistory.SelectedIndices.Count < 1)
			{
				return;
			}

			int index = _listViewHistory.SelectedIndices[0];
			ListViewItem item = _listViewHistory.Items[index];
			// Only the fields are copied; ShowAtStartup is left as it was.
			IPSettings definition = item.Tag as IPSettings;

			_textBoxPortNumber.Text = definition.getPort().ToString();
			_textBoxServerName.Text = definition.getAddress();
			_textBoxName.Text = definition.GetName();

		}

		void _listViewHistory_KeyDown(object sender, KeyEventArgs e)
		{
			// if user hits Delete Key, then remove item from history
			if (e.KeyData == Keys.Delete && e.Shift == false && e.Alt == false && e.Control == false)
			{
				// if no selection, return
				if (_listViewHistory.SelectedIndices.Count < 1)
				{
					return;
				}

				int index = _listViewHistory.SelectedIndices[0];
				// Read before RemoveAt, because the index no longer points to this row once it is
				// removed.
				IPSettings definition = _listViewHistory.Items[index].Tag as IPSettings;

				// remove matching item from listView
				_listViewHistory.Items.RemoveAt(index);

				// remove matching definition from history file
				BririTor.Monitor.AllIPSettings history = IPSettings.getSettingsManager();
				// Removes from the same history that IPSettings.showDialog saves on OK.
				history.DeleteSetting(definition);
			}
		}

		private void OnHelp(object sender, EventArgs e)
		{
			Help.ShowHelp(this, BririTor.Monitor.Locations.GetMyHelpFilename(), HelpNavigator.TopicId, "2");
		}

	}
}
