/*
 * Find dialog that edits a SearchParams object through data binding and keeps a most-recent-first
 * history of search strings in a static list shared by every instance. The constructor loads the
 * history and last search options from an XML file. The Load handler then binds the controls and
 * fills the drop-down. Each search (Find button, Enter or F3) pushes the text to the front of the
 * history and raises OnSearch. Closing the form writes the history and current options back to the
 * same file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace BririTor.Monitor
{
	public class DialogFind : DialogBase
	{
		/// <summary>
		/// Upper bound on history length, enforced only when the drop-down is refilled.
		/// </summary>
		private const int MaxStrings = 25;

		/// <summary>
		/// Static, so the history outlives each dialog and is replaced whole when a file with a
		/// "strings" element is loaded.
		/// </summary>
		private static List<string> strings = new List<string>();

		private System.ComponentModel.IContainer components;
		private Label label1;
		private ComboBox _comboBoxFindWhat;
		private CheckBox _checkBoxMatchCase;
		private CheckBox _checkBoxUseRegularExpressions;
		private RadioButton _radioButtonAllDocuments;
		private RadioButton _radioButtonActiveDocument;
		private SearchWhereGroupBox _lookInGroupBox;
		private SearchParams sc;
		private string fname;
		private EventHandler searchDelegate;
		#region Visual Studio Designer Code
		
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this._comboBoxFindWhat = new System.Windows.Forms.ComboBox();
			this._checkBoxMatchCase = new System.Windows.Forms.CheckBox();
			this._checkBoxUseRegularExpressions = new System.Windows.Forms.CheckBox();
			this._radioButtonAllDocuments = new System.Windows.Forms.RadioButton();
			this._radioButtonActiveDocument = new System.Windows.Forms.RadioButton();
			this._lookInGroupBox = new SearchWhereGroupBox();
			this._lookInGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// _labelSeparatorBottom
			// 
			this._labelSeparatorBottom.Location = new System.Drawing.Point(0, 171);
			// 
			// _buttonCancelBase
			// 
			this._buttonCancelBase.Location = new System.Drawing.Point(297, 183);
			this._buttonCancelBase.TabIndex = 6;
			this._buttonCancelBase.Click += new EventHandler(_buttonClose_Click);
			// 
			// _buttonOKBase
			// 
			this._buttonOKBase.Location = new System.Drawing.Point(216, 183);
			this._buttonOKBase.TabIndex = 5;
			this._buttonOKBase.Click += new EventHandler(_buttonOK_Click);
			// 
			// _buttonHelpBase
			// 
			this._buttonHelpBase.Location = new System.Drawing.Point(120, 183);
			this._buttonHelpBase.Click += new EventHandler(_buttonHelp_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(13, 71);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "F&ind what:";
			// 
			// _comboBoxFindWhat
			// 
			this._comboBoxFindWhat.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this._comboBoxFindWhat.FormattingEnabled = true;
			this._comboBoxFindWhat.Location = new System.Drawing.Point(16, 88);
			this._comboBoxFindWhat.Name = "_comboBoxFindWhat";
			this._comboBoxFindWhat.Size = new System.Drawing.Size(356, 21);
			this._comboBoxFindWhat.TabIndex = 1;
			// 
			// _checkBoxMatchCase
			// 
			this._checkBoxMatchCase.AutoSize = true;
			this._checkBoxMatchCase.Location = new System.Drawing.Point(16, 116);
			this._checkBoxMatchCase.Name = "_checkBoxMatchCase";
			this._checkBoxMatchCase.Size = new System.Drawing.Size(82, 17);
			this._checkBoxMatchCase.TabIndex = 2;
			this._checkBoxMatchCase.Text = "&Match case";
			this._checkBoxMatchCase.UseVisualStyleBackColor = true;
			// 
			// _checkBoxUseRegularExpressions
			// 
			this._checkBoxUseRegularExpressions.AutoSize = true;
			this._checkBoxUseRegularExpressions.Location = new System.Drawing.Point(16, 140);
			this._checkBoxUseRegularExpressions.Name = "_checkBoxUseRegularExpressions";
			this._checkBoxUseRegularExpressions.Size = new System.Drawing.Size(138, 17);
			this._checkBoxUseRegularExpressions.TabIndex = 3;
			this._checkBoxUseRegularExpressions.Text = "Us&e regular expressions";
			this._checkBoxUseRegularExpressions.UseVisualStyleBackColor = true;
			// 
			// _radioButtonAllDocuments
			// 
			this._radioButtonAllDocuments.AutoSize = true;
			this._radioButtonAllDocuments.Location = new System.Drawing.Point(144, 19);
			this._radioButtonAllDocuments.Name = "_radioButtonAllDocuments";
			this._radioButtonAllDocuments.Size = new System.Drawing.Size(91, 17);
			this._radioButtonAllDocuments.TabIndex = 1;
			this._radioButtonAllDocuments.TabStop = true;
			this._radioButtonAllDocuments.Text = "&All documents";
			this._radioButtonAllDocuments.UseVisualStyleBackColor = true;
			// 
			// _radioButtonActiveDocument
			// 
			this._radioButtonActiveDocument.AutoSize = true;
			this._radioButtonActiveDocument.Location = new System.Drawing.Point(33, 19);
			this._radioButtonActiveDocument.Name = "_radioButtonActiveDocument";
			this._radioButtonActiveDocument.Size = new System.Drawing.Size(105, 17);
			this._radioButtonActiveDocument.TabIndex = 0;
			this._radioButtonActiveDocument.TabStop = true;
			this._radioButtonActiveDocument.Text = "A&ctive document";
			this._radioButtonActiveDocument.UseVisualStyleBackColor = true;
			// 
			// _lookInGroupBox
			// 
			this._lookInGroupBox.Controls.Add(this._radioButtonAllDocuments);
			this._lookInGroupBox.Controls.Add(this._radioButtonActiveDocument);
			this._lookInGroupBox.Location = new System.Drawing.Point(153, 116);
			this._lookInGroupBox.Name = "_lookInGroupBox";
			this._lookInGroupBox.SearchWhere = BririTor.Monitor.SearchParams.RANGE.WINDOW;
			this._lookInGroupBox.Size = new System.Drawing.Size(233, 42);
			this._lookInGroupBox.TabIndex = 4;
			this._lookInGroupBox.TabStop = false;
			this._lookInGroupBox.Text = "&Look in";
			this._lookInGroupBox.Visible = false;
			// 
			// DialogFind
			// 
			this.AcceptButton = this._buttonOKBase;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._buttonCancelBase;
			this.ClientSize = new System.Drawing.Size(384, 218);
			this.Controls.Add(this._checkBoxUseRegularExpressions);
			this.Controls.Add(this._checkBoxMatchCase);
			this.Controls.Add(this._comboBoxFindWhat);
			this.Controls.Add(this.label1);
			this.Controls.Add(this._lookInGroupBox);
			this.KeyPreview = true;
			this.Name = "DialogFind";
			this.Text = "Find";
			this.Load += new EventHandler(DialogFind_Load);
			this.FormClosed += new FormClosedEventHandler(DockFind_FormClosed);
			this.Controls.SetChildIndex(this._lookInGroupBox, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this._comboBoxFindWhat, 0);
			this.Controls.SetChildIndex(this._checkBoxMatchCase, 0);
			this.Controls.SetChildIndex(this._checkBoxUseRegularExpressions, 0);
			this.Controls.SetChildIndex(this._labelTitle, 0);
			this.Controls.SetChildIndex(this._labelSeparatorTop, 0);
			this.Controls.SetChildIndex(this._labelSeparatorBottom, 0);
			this.Controls.SetChildIndex(this._buttonCancelBase, 0);
			this.Controls.SetChildIndex(this._buttonOKBase, 0);
			this.Controls.SetChildIndex(this._buttonHelpBase, 0);
			this._lookInGroupBox.ResumeLayout(false);
			this._lookInGroupBox.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
		
		public DialogFind(SearchParams _sc, string _text, string _fname)
		{
			fname = _fname;

			if(_sc != null)
			{
				sc = _sc;
			}
			else
			{
				sc = new SearchParams();
			}

			// Controls must exist before the Load handler binds them to sc.
			InitializeComponent();

			/********  load search strings from file  *********/
			LoadSearchStrings();

			// Non-blank text passed in overrides the SearchText just loaded from the file, and
			// blank text keeps the loaded one.
			if(_text.Trim().Length > 0) sc.SearchText = _text.Trim();
		}

		private void DialogFind_Load(object sender, EventArgs e)
		{
			_buttonCancelBase.Text = "&Close";
			_buttonHelpBase.Visible = true;
			_buttonOKBase.Text = "&Find";

			_labelTitle.Text = "Find";

			_lookInGroupBox.SetRadioButtons(_radioButtonAllDocuments, _radioButtonActiveDocument);

			/******  initialize controls with data from SearchParams  *****/
			_comboBoxFindWhat.DataBindings.Add("Text", sc, "SearchText");
			_checkBoxMatchCase.DataBindings.Add("Checked", sc, "MatchCase");
			_checkBoxUseRegularExpressions.DataBindings.Add("Checked", sc, "UseRegExp");
			_lookInGroupBox.DataBindings.Add("SearchWhere", sc, "SearchWhere");

			// Runs after the bindings are added; it seeds the history with the starting text and
			// builds the drop-down list.
			AddToSearchStringsAndListBox(sc.SearchText, true);
		}

		private void LoadSearchStrings()
		{
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.Load(fname);

				foreach (XmlNode node in doc.ChildNodes)
				{
					switch(node.Name)
					{
						case "search":
							foreach (XmlNode subn in node.ChildNodes)
							{
								switch(subn.Name)
								{
									case "strings":
										// Cleared only when the file has a "strings" element, so a
										// file without one leaves the history as it was.
										strings.Clear();
										foreach (XmlNode item in subn.ChildNodes)
										{
											if(item.Name == "s")
											{
												strings.Add(item.InnerText);
											}
										}
										break;
									case "current":
										sc.SearchText = subn.InnerText;
										break;
									case "matchCase":
										sc.MatchCase = (subn.InnerText == "true");
										break;
									case "regExp":
										sc.UseRegExp = (subn.InnerText == "true");
										break;
								}
							}
							break;
					}
				}
			}
			catch (Exception)
			{
				// A missing or malformed file leaves sc and the history unchanged or only partly
				// filled.
				return;
			}
		}

		private void SaveSearchStrings(SearchParams _sc)
		{
			try
			{
				XmlWriterSettings settings = new XmlWriterSettings();
				settings.Encoding = System.Text.Encoding.UTF8;
				settings.Indent = true;
				settings.OmitXmlDeclaration = false;
				// The file is rewritten whole, and a write failure is silently dropped.
				using (XmlWriter writer = XmlWriter.Create(fname, settings))
				{
					writer.WriteStartElement("search");
					writer.WriteStartElement("strings");
					foreach (string item in strings)
					{
						writer.WriteElementString("s", item);
					}
					writer.WriteEndElement();
					writer.WriteElementString("current", sc.SearchText.Trim());
					writer.WriteElementString("matchCase", sc.MatchCase ? "true" : "false");
					writer.WriteElementString("regExp", sc.UseRegExp ? "true" : "false");
					writer.WriteEndElement();
				}
			}
			catch (Exception)
			{
				return;
			}
		}

		private void AddToSearchStringsAndListBox(string _s)
		{
			AddToSearchStringsAndListBox(_s, false);
		}

		private void AddToSearchStringsAndListBox(string _s, bool _fillDropDown)
		{
			string current = _s.Trim();

			// root of deleting duplicate strings
			bool exists = true;
			// An empty string starts as "existing", so blank entries are filtered out before one
			// blank is put at the front.
			if(current.Length > 0)
			{
				exists = false;
				foreach (string item in strings)
				{
					if(current == item)
					{
						// string exists in list of searching
						exists = true;
						break;
					}
				}
			}

			// Example: history ["a","b"] with text "b" becomes ["b","a"], so the string is not
			// listed twice.
			if(exists)
			{
				// first we must to find this current search string in list and delete it
				List<string> tempList = new List<string>();
				foreach (string item in strings)
				{
					if(item != current)
					{
						tempList.Add(item);
					}
				}
				strings = tempList;
			}
			strings.Insert(0, current);
			if(_fillDropDown)
			{
				// Trimming to MaxStrings happens only here, so the history can hold more than 25
				// entries between refills.
				while(strings.Count > MaxStrings)
				{
					// delete last strings
					strings.RemoveAt(strings.Count - 1);
				}

				// clear combobox strings
				_comboBoxFindWhat.Items.Clear();
				// refill combobox list
				foreach (string item in strings)
				{
					_comboBoxFindWhat.Items.Add(item);
				}
			}
		}

		[Conditional("DEBUG")]
		private static void PrintStrings(string fromWhere, List<string> strings)
		{
			foreach (string item in strings)
			{
			}
		}

		// after OK button clicked this property has needed data from dialog panel with find or replace parameters
		public SearchParams CurrentSearch
		{
			get { return sc; }
		}

		private void _buttonClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// KeyPreview lets the form see these keys first. Validate commits the combo box text
			// to sc through its binding before the search reads it.
			if(e.KeyCode == Keys.F3 || e.KeyCode == Keys.Return)
			{
				/******  F3 starts searching  *******/
				Validate();
				doSearch();
				e.Handled = true;
				return;
			}
			base.OnKeyDown(e);
		}

		public event EventHandler OnSearch
		{
			add { searchDelegate += value; }
			remove { searchDelegate -= value; }
		}

		private void doSearch()
		{
			// Listeners of OnSearch read the settings through CurrentSearch.
			AddToSearchStringsAndListBox(sc.SearchText, true);

			if(searchDelegate != null)
				searchDelegate(this, EventArgs.Empty);
		}

		private void _buttonOK_Click(object sender, EventArgs e)
		{
			doSearch();
		}

		private void DockFind_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Saving happens on close whether or not a search was run.
			SaveSearchStrings(sc);
		}

		private void _buttonHelp_Click(object sender, EventArgs e)
		{
			Help.ShowHelp(this, Locations.GetMyHelpFilename(), HelpNavigator.TopicId, "4");
		}
	}
}
