/*
 * Options dialog that copies the settings of an Options object into its controls when it loads,
 * lets the user change them, and writes them back only when it closes with OK. The caller must
 * assign the Options property before showing it. The Load handler records the current interface
 * style and calls LoadOptions, which fills the controls and, through LoadFont, the sample label.
 * The colour and font buttons change only that sample label, whose font and colours are then saved
 * as the settings. On an OK close, VerifyConditions checks the maximum text size, StoreOptions
 * writes every control back, and a changed interface style brings up a restart notice.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;

namespace BririTor.Monitor
{
	/// <summary>
	/// Summary description for DialogOptions.
	/// </summary>
	public class DialogOptions : DialogBase
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private System.Windows.Forms.Label _labelDefaultFilename;
		private System.Windows.Forms.TextBox _textBoxDefaultFilename;

		private System.Windows.Forms.CheckBox _checkBoxAlwaysOnTop;
		private System.Windows.Forms.Button _buttonBackgroundColor;
		private System.Windows.Forms.Button _buttonForegroundColor;
		private System.Windows.Forms.Button _buttonFont;
		private System.Windows.Forms.Panel _panelDisplay;
		private System.Windows.Forms.Label _labelSampleText;
		private System.Windows.Forms.ColorDialog _colorDialog;
		private System.Windows.Forms.FontDialog _fontDialog;
		private System.Windows.Forms.CheckBox _checkBoxWordWrap;
		private System.Windows.Forms.GroupBox _groupBoxUIStyle;
		private System.Windows.Forms.RadioButton _radioButtonTabbedMDI;
		private System.Windows.Forms.RadioButton _radioButtonMDI;
		private System.Windows.Forms.RadioButton _radioButtonSDI;
		private System.Windows.Forms.CheckBox _checkBoxToolbarVisible;
		private System.Windows.Forms.CheckBox _checkBoxStatusbarVisible;
		private System.Windows.Forms.CheckBox _checkBoxWarnBeforeClear;
		private System.Windows.Forms.CheckBox _checkBoxWarnBeforeExit;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox _textBoxMaxTextSize;

		/// <summary>
		/// Settings object edited in place. The caller supplies it through the Options property; it
		/// is read on Load and written on an OK close.
		/// </summary>
		private Options _options;
		/// <summary>
		/// Interface style captured on Load, before any edit, so the closing handler can tell
		/// whether the user changed it.
		/// </summary>
		private Options.UIStyle _previousUIStyle;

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
			this._labelDefaultFilename = new System.Windows.Forms.Label();
			this._textBoxDefaultFilename = new System.Windows.Forms.TextBox();
			this._checkBoxAlwaysOnTop = new System.Windows.Forms.CheckBox();
			this._buttonBackgroundColor = new System.Windows.Forms.Button();
			this._buttonForegroundColor = new System.Windows.Forms.Button();
			this._buttonFont = new System.Windows.Forms.Button();
			this._panelDisplay = new System.Windows.Forms.Panel();
			this._labelSampleText = new System.Windows.Forms.Label();
			this._colorDialog = new System.Windows.Forms.ColorDialog();
			this._fontDialog = new System.Windows.Forms.FontDialog();
			this._checkBoxWordWrap = new System.Windows.Forms.CheckBox();
			this._groupBoxUIStyle = new System.Windows.Forms.GroupBox();
			this._radioButtonTabbedMDI = new System.Windows.Forms.RadioButton();
			this._radioButtonMDI = new System.Windows.Forms.RadioButton();
			this._radioButtonSDI = new System.Windows.Forms.RadioButton();
			this._checkBoxToolbarVisible = new System.Windows.Forms.CheckBox();
			this._checkBoxStatusbarVisible = new System.Windows.Forms.CheckBox();
			this._checkBoxWarnBeforeClear = new System.Windows.Forms.CheckBox();
			this._checkBoxWarnBeforeExit = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this._textBoxMaxTextSize = new System.Windows.Forms.TextBox();
			this._panelDisplay.SuspendLayout();
			this._groupBoxUIStyle.SuspendLayout();
			this.SuspendLayout();
			// 
			// _labelTitle
			// 
			this._labelTitle.Size = new System.Drawing.Size(616, 56);
			// 
			// _labelSeparatorTop
			// 
			this._labelSeparatorTop.Size = new System.Drawing.Size(630, 2);
			// 
			// _labelSeparatorBottom
			// 
			this._labelSeparatorBottom.Location = new System.Drawing.Point(0, 326);
			this._labelSeparatorBottom.Size = new System.Drawing.Size(630, 2);
			// 
			// _buttonOKBase
			// 
			this._buttonOKBase.Location = new System.Drawing.Point(449, 343);
			this._buttonOKBase.TabIndex = 18;
			// 
			// _buttonCancelBase
			// 
			this._buttonCancelBase.Location = new System.Drawing.Point(530, 343);
			this._buttonCancelBase.TabIndex = 19;
			// 
			// _buttonHelpBase
			// 
			this._buttonHelpBase.Location = new System.Drawing.Point(346, 343);
			this._buttonHelpBase.TabIndex = 17;
			this._buttonHelpBase.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// _labelDefaultFilename
			// 
			this._labelDefaultFilename.AutoSize = true;
			this._labelDefaultFilename.Location = new System.Drawing.Point(12, 66);
			this._labelDefaultFilename.Name = "label1";
			this._labelDefaultFilename.Size = new System.Drawing.Size(156, 13);
			this._labelDefaultFilename.TabIndex = 1;
			this._labelDefaultFilename.Text = "&Default Filename for 'Save as ..'";
			// 
			// _textBoxDefaultFilename
			// 
			this._textBoxDefaultFilename.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._textBoxDefaultFilename.Location = new System.Drawing.Point(15, 82);
			this._textBoxDefaultFilename.Name = "_textBoxDefaultFilename";
			this._textBoxDefaultFilename.Size = new System.Drawing.Size(182, 20);
			this._textBoxDefaultFilename.TabIndex = 2;
			// 
			// _checkBoxAlwaysOnTop
			// 
			this._checkBoxAlwaysOnTop.AutoSize = true;
			this._checkBoxAlwaysOnTop.Location = new System.Drawing.Point(15, 117);
			this._checkBoxAlwaysOnTop.Name = "_checkBoxAlwaysOnTop";
			this._checkBoxAlwaysOnTop.Size = new System.Drawing.Size(96, 17);
			this._checkBoxAlwaysOnTop.TabIndex = 3;
			this._checkBoxAlwaysOnTop.Text = "Always on To&p";
			this._checkBoxAlwaysOnTop.UseVisualStyleBackColor = true;
			// 
			// _buttonBackgroundColor
			// 
			this._buttonBackgroundColor.Location = new System.Drawing.Point(218, 69);
			this._buttonBackgroundColor.Name = "_buttonBackgroundColor";
			this._buttonBackgroundColor.Size = new System.Drawing.Size(122, 23);
			this._buttonBackgroundColor.TabIndex = 11;
			this._buttonBackgroundColor.Text = "&Background Color ...";
			this._buttonBackgroundColor.UseVisualStyleBackColor = true;
			this._buttonBackgroundColor.Click += new System.EventHandler(this.buttonBackgroundColor_Click);
			// 
			// _buttonForegroundColor
			// 
			this._buttonForegroundColor.Location = new System.Drawing.Point(346, 69);
			this._buttonForegroundColor.Name = "_buttonForegroundColor";
			this._buttonForegroundColor.Size = new System.Drawing.Size(119, 23);
			this._buttonForegroundColor.TabIndex = 12;
			this._buttonForegroundColor.Text = "&Foreground Color ...";
			this._buttonForegroundColor.UseVisualStyleBackColor = true;
			this._buttonForegroundColor.Click += new System.EventHandler(this.buttonForegroundColor_Click);
			// 
			// _buttonFont
			// 
			this._buttonFont.Location = new System.Drawing.Point(471, 69);
			this._buttonFont.Name = "_buttonFont";
			this._buttonFont.Size = new System.Drawing.Size(119, 23);
			this._buttonFont.TabIndex = 13;
			this._buttonFont.Text = "F&ont ...";
			this._buttonFont.UseVisualStyleBackColor = true;
			this._buttonFont.Click += new System.EventHandler(this.buttonFont_Click);
			// 
			// _panelDisplay
			// 
			this._panelDisplay.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._panelDisplay.Controls.Add(this._labelSampleText);
			this._panelDisplay.Location = new System.Drawing.Point(218, 106);
			this._panelDisplay.Name = "_panelDisplay";
			this._panelDisplay.Size = new System.Drawing.Size(372, 135);
			this._panelDisplay.TabIndex = 14;
			// 
			// _labelSampleText
			// 
			this._labelSampleText.Dock = System.Windows.Forms.DockStyle.Fill;
			this._labelSampleText.Location = new System.Drawing.Point(0, 0);
			this._labelSampleText.Name = "_labelSampleText";
			this._labelSampleText.Size = new System.Drawing.Size(368, 131);
			this._labelSampleText.TabIndex = 0;
			this._labelSampleText.Text = "Sample Text";
			this._labelSampleText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _checkBoxWordWrap
			// 
			this._checkBoxWordWrap.AutoSize = true;
			this._checkBoxWordWrap.Location = new System.Drawing.Point(15, 140);
			this._checkBoxWordWrap.Name = "_checkBoxWordWrap";
			this._checkBoxWordWrap.Size = new System.Drawing.Size(81, 17);
			this._checkBoxWordWrap.TabIndex = 4;
			this._checkBoxWordWrap.Text = "&Word Wrap";
			this._checkBoxWordWrap.UseVisualStyleBackColor = true;
			// 
			// _groupBoxUIStyle
			// 
			this._groupBoxUIStyle.Controls.Add(this._radioButtonTabbedMDI);
			this._groupBoxUIStyle.Controls.Add(this._radioButtonMDI);
			this._groupBoxUIStyle.Controls.Add(this._radioButtonSDI);
			this._groupBoxUIStyle.Location = new System.Drawing.Point(218, 256);
			this._groupBoxUIStyle.Name = "_groupBoxUIStyle";
			this._groupBoxUIStyle.Size = new System.Drawing.Size(284, 69);
			this._groupBoxUIStyle.TabIndex = 16;
			this._groupBoxUIStyle.TabStop = false;
			this._groupBoxUIStyle.Text = "User &Interface";
			// 
			// _radioButtonTabbedMDI
			// 
			this._radioButtonTabbedMDI.AutoSize = true;
			this._radioButtonTabbedMDI.Location = new System.Drawing.Point(149, 26);
			this._radioButtonTabbedMDI.Name = "_radioButtonTabbedMDI";
			this._radioButtonTabbedMDI.Size = new System.Drawing.Size(85, 17);
			this._radioButtonTabbedMDI.TabIndex = 2;
			this._radioButtonTabbedMDI.TabStop = true;
			this._radioButtonTabbedMDI.Text = "&Tabbed MDI";
			this._radioButtonTabbedMDI.UseVisualStyleBackColor = true;
			// 
			// _radioButtonMDI
			// 
			this._radioButtonMDI.AutoSize = true;
			this._radioButtonMDI.Location = new System.Drawing.Point(86, 26);
			this._radioButtonMDI.Name = "_radioButtonMDI";
			this._radioButtonMDI.Size = new System.Drawing.Size(45, 17);
			this._radioButtonMDI.TabIndex = 1;
			this._radioButtonMDI.TabStop = true;
			this._radioButtonMDI.Text = "&MDI";
			this._radioButtonMDI.UseVisualStyleBackColor = true;
			// 
			// _radioButtonSDI
			// 
			this._radioButtonSDI.AutoSize = true;
			this._radioButtonSDI.Location = new System.Drawing.Point(26, 26);
			this._radioButtonSDI.Name = "_radioButtonSDI";
			this._radioButtonSDI.Size = new System.Drawing.Size(43, 17);
			this._radioButtonSDI.TabIndex = 0;
			this._radioButtonSDI.TabStop = true;
			this._radioButtonSDI.Text = "&SDI";
			this._radioButtonSDI.UseVisualStyleBackColor = true;
			// 
			// _checkBoxToolbarVisible
			// 
			this._checkBoxToolbarVisible.AutoSize = true;
			this._checkBoxToolbarVisible.Location = new System.Drawing.Point(15, 163);
			this._checkBoxToolbarVisible.Name = "_checkBoxToolbarVisible";
			this._checkBoxToolbarVisible.Size = new System.Drawing.Size(95, 17);
			this._checkBoxToolbarVisible.TabIndex = 5;
			this._checkBoxToolbarVisible.Text = "Toolbar Visible";
			this._checkBoxToolbarVisible.UseVisualStyleBackColor = true;
			// 
			// _checkBoxStatusbarVisible
			// 
			this._checkBoxStatusbarVisible.AutoSize = true;
			this._checkBoxStatusbarVisible.Location = new System.Drawing.Point(15, 186);
			this._checkBoxStatusbarVisible.Name = "_checkBoxStatusbarVisible";
			this._checkBoxStatusbarVisible.Size = new System.Drawing.Size(104, 17);
			this._checkBoxStatusbarVisible.TabIndex = 6;
			this._checkBoxStatusbarVisible.Text = "Statusbar Visible";
			this._checkBoxStatusbarVisible.UseVisualStyleBackColor = true;
			// 
			// _checkBoxWarnBeforeClear
			// 
			this._checkBoxWarnBeforeClear.AutoSize = true;
			this._checkBoxWarnBeforeClear.Location = new System.Drawing.Point(15, 209);
			this._checkBoxWarnBeforeClear.Name = "_checkBoxWarnBeforeClear";
			this._checkBoxWarnBeforeClear.Size = new System.Drawing.Size(145, 17);
			this._checkBoxWarnBeforeClear.TabIndex = 7;
			this._checkBoxWarnBeforeClear.Text = "Warn before clearing text";
			this._checkBoxWarnBeforeClear.UseVisualStyleBackColor = true;
			// 
			// _checkBoxWarnBeforeExit
			// 
			this._checkBoxWarnBeforeExit.AutoSize = true;
			this._checkBoxWarnBeforeExit.Location = new System.Drawing.Point(15, 232);
			this._checkBoxWarnBeforeExit.Name = "_checkBoxWarnBeforeExit";
			this._checkBoxWarnBeforeExit.Size = new System.Drawing.Size(104, 17);
			this._checkBoxWarnBeforeExit.TabIndex = 8;
			this._checkBoxWarnBeforeExit.Text = "Warn before exit";
			this._checkBoxWarnBeforeExit.UseVisualStyleBackColor = true;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 276);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(134, 13);
			this.label2.TabIndex = 9;
			this.label2.Text = "Max. Size of Text (kilobyte)";
			// 
			// _textBoxMaxTextSize
			// 
			this._textBoxMaxTextSize.Location = new System.Drawing.Point(15, 292);
			this._textBoxMaxTextSize.Name = "_textBoxMaxTextSize";
			this._textBoxMaxTextSize.Size = new System.Drawing.Size(145, 20);
			this._textBoxMaxTextSize.TabIndex = 10;
			// 
			// DialogOptions
			// 
			this.AcceptButton = this._buttonOKBase;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._buttonCancelBase;
			this.ClientSize = new System.Drawing.Size(617, 378);
			this.Controls.Add(this._textBoxMaxTextSize);
			this.Controls.Add(this.label2);
			this.Controls.Add(this._checkBoxWarnBeforeExit);
			this.Controls.Add(this._checkBoxWarnBeforeClear);
			this.Controls.Add(this._checkBoxStatusbarVisible);
			this.Controls.Add(this._checkBoxToolbarVisible);
			this.Controls.Add(this._groupBoxUIStyle);
			this.Controls.Add(this._checkBoxWordWrap);
			this.Controls.Add(this._panelDisplay);
			this.Controls.Add(this._buttonFont);
			this.Controls.Add(this._buttonForegroundColor);
			this.Controls.Add(this._buttonBackgroundColor);
			this.Controls.Add(this._checkBoxAlwaysOnTop);
			this.Controls.Add(this._textBoxDefaultFilename);
			this.Controls.Add(this._labelDefaultFilename);
			this.Name = "DialogOptions";
			this.ShowIcon = false;
			this.Text = "Options";
			this.Load += new System.EventHandler(this.DialogOptions_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DialogOptions_Closing);
			this.Controls.SetChildIndex(this._buttonHelpBase, 0);
			this.Controls.SetChildIndex(this._labelDefaultFilename, 0);
			this.Controls.SetChildIndex(this._textBoxDefaultFilename, 0);
			this.Controls.SetChildIndex(this._checkBoxAlwaysOnTop, 0);
			this.Controls.SetChildIndex(this._buttonBackgroundColor, 0);
			this.Controls.SetChildIndex(this._buttonForegroundColor, 0);
			this.Controls.SetChildIndex(this._buttonFont, 0);
			this.Controls.SetChildIndex(this._panelDisplay, 0);
			this.Controls.SetChildIndex(this._checkBoxWordWrap, 0);
			this.Controls.SetChildIndex(this._groupBoxUIStyle, 0);
			this.Controls.SetChildIndex(this._checkBoxToolbarVisible, 0);
			this.Controls.SetChildIndex(this._checkBoxStatusbarVisible, 0);
			this.Controls.SetChildIndex(this._checkBoxWarnBeforeClear, 0);
			this.Controls.SetChildIndex(this._checkBoxWarnBeforeExit, 0);
			this.Controls.SetChildIndex(this._buttonCancelBase, 0);
			this.Controls.SetChildIndex(this._buttonOKBase, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			this.Controls.SetChildIndex(this._textBoxMaxTextSize, 0);
			this.Controls.SetChildIndex(this._labelTitle, 0);
			this.Controls.SetChildIndex(this._labelSeparatorTop, 0);
			this.Controls.SetChildIndex(this._labelSeparatorBottom, 0);
			this._panelDisplay.ResumeLayout(false);
			this._groupBoxUIStyle.ResumeLayout(false);
			this._groupBoxUIStyle.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public DialogOptions() 
		{
			InitializeComponent();
            TitleText = "Options";
        }

		internal Options Options
		{
			get { return _options; }
			set { _options = value; }
		}

		private void DialogOptions_Load(object sender, System.EventArgs e)
		{
			// Precondition: Options must be assigned before the form is shown, otherwise loading
			// fails with an ArgumentException.
			if (_options == null)
			{
				throw new ArgumentException("_options not set in DialogOptions");
			}
			// Captured before LoadOptions so it holds the stored value, not a later radio button
			// choice.
			_previousUIStyle = _options.GetUIStyle();
			LoadOptions();
		}

		private void LoadOptions()
		{
			_textBoxDefaultFilename.Text = _options.GetDefaultFilename();
			_checkBoxAlwaysOnTop.Checked = _options.GetTopMost();
			_checkBoxWordWrap.Checked = _options.GetWordWrap();
		
			// One radio button is selected from the stored style; any style other than MDI, SDI or
			// Tab raises an ArgumentException during load.
			if (_options.GetUIStyle() == Options.UIStyle.MDI)
			{
				_radioButtonMDI.Checked = true;
			}
			else if (_options.GetUIStyle() == Options.UIStyle.SDI)
			{
				_radioButtonSDI.Checked = true;
			}
			else if (_options.GetUIStyle() == Options.UIStyle.Tab)
			{
				_radioButtonTabbedMDI.Checked = true;
			}
			else
			{
				throw new ArgumentException("error with _options.UIStyle");
			}

			_checkBoxStatusbarVisible.Checked = _options.GetShowStatusbar();
			_checkBoxToolbarVisible.Checked = _options.GetShowToolbar();
			_checkBoxWarnBeforeClear.Checked = _options.GetWarnClear();
            _checkBoxWarnBeforeExit.Checked = _options.GetWarnExit();

			// Shown as a plain integer, the same text VerifyConditions later parses back with
			// Convert.ToInt64.
			_textBoxMaxTextSize.Text = _options.GetMaxTextSize().ToString();

			// Font and colours go to the sample label, which serves as the working copy that the
			// buttons edit and StoreOptions saves.
			LoadFont();
		}

		/// <summary>
		/// Returns false, with a message and the control to focus, when the maximum text size field
		/// is invalid; that field is the only one checked.
		/// </summary>
		private bool VerifyConditions(out string errorMessage, out Control controlInError)
		{
			bool ok = true;	
			errorMessage = "";
			controlInError = null;

			long maximumTextSize = 0;

			try
			{
				// Non-numeric text, an empty field or a value outside the Int64 range makes
				// Convert.ToInt64 throw; the exception is caught below.
				maximumTextSize = Convert.ToInt64(_textBoxMaxTextSize.Text);
			}
			catch (Exception)
			{
				ok = false;
				controlInError = _textBoxMaxTextSize;
				errorMessage = "The number for 'Maximum Text Size' has some invalid characters.";	
			}

			// After a failed parse maximumTextSize stays 0, so this check fires only for parsed
			// negatives such as "-5" and the parse message is kept. "0" passes.
			if (maximumTextSize < 0)
			{
				ok = false;
				controlInError = _textBoxMaxTextSize;
				errorMessage = "The number for 'Maximum Text Size' must be greater than or equal to 0.";	
			}
			
			return ok;
		}

		/// <summary>
		/// Copies every control back into _options. Font and colours come from the sample label, so
		/// they are whatever the font and colour dialogs last set.
		/// </summary>
		private void StoreOptions()
		{
			_options.SetDefaultFilename(_textBoxDefaultFilename.Text);
			_options.SetTopMost(_checkBoxAlwaysOnTop.Checked);
			_options.SetFont(_labelSampleText.Font);
			_options.SetForeColor(_labelSampleText.ForeColor);
			_options.SetBackColor(_labelSampleText.BackColor);
			_options.SetWordWrap(_checkBoxWordWrap.Checked);
			_options.SetShowToolbar(_checkBoxToolbarVisible.Checked);
			_options.SetShowStatusbar(_checkBoxStatusbarVisible.Checked);

			// Radio buttons are checked in the same MDI, SDI, Tab order used when loading; if none
			// is checked an ArgumentException is raised.
			if (_radioButtonMDI.Checked)
			{
				_options.SetUIStyle(Options.UIStyle.MDI);
			}
			else if (_radioButtonSDI.Checked)
			{
				_options.SetUIStyle(Options.UIStyle.SDI);
			}
			else if (_radioButtonTabbedMDI.Checked)
			{
				_options.SetUIStyle(Options.UIStyle.Tab);
			}
			else
			{
				throw new ArgumentException("Error with UI Style radio buttons");
			}

			_options.SetWarnExit(_checkBoxWarnBeforeExit.Checked);
			_options.SetWarnClear(_checkBoxWarnBeforeClear.Checked);

			// A parse failure here is ignored and SetMaxTextSize is not called. When called from
			// the closing handler, the text has already passed VerifyConditions.
			try
			{
				_options.SetMaxTextSize(Convert.ToInt64(_textBoxMaxTextSize.Text));
			}
			catch (Exception)
			{
			}
		}

		private void LoadFont()
		{
			// Shows the stored font and colours on the sample label, so the font and colour
			// dialogs open on the saved values.
			_labelSampleText.Font = _options.GetFont();
			_labelSampleText.ForeColor = _options.GetForeColor();
			_labelSampleText.BackColor = _options.GetBackColor();
		}

		private void buttonBackgroundColor_Click(object sender, System.EventArgs e)
		{
			// Packs the colour as R + G*256 + B*65536, red in the low byte, which is the form
			// ColorDialog.CustomColors takes. For example, RGB(255, 128, 0) gives 255 + 32768 + 0
			// = 33023, so the dialog offers the current colour as its single custom colour.
			int customColor = _labelSampleText.BackColor.R + (_labelSampleText.BackColor.G * 256) + (_labelSampleText.BackColor.B * 65536);	

			_colorDialog.CustomColors = new int[] { customColor };

			_colorDialog.Color = _labelSampleText.BackColor;
			// The label changes only on OK; cancelling keeps the previous colour.
			if (_colorDialog.ShowDialog(this) == DialogResult.OK)
			{
				_labelSampleText.BackColor = _colorDialog.Color;
			}
		}

		private void buttonForegroundColor_Click(object sender, System.EventArgs e)
		{
			// Same packing as for the background colour, applied to the text colour.
			int customColor = _labelSampleText.ForeColor.R + (_labelSampleText.ForeColor.G * 256) + (_labelSampleText.ForeColor.B * 65536);	

			_colorDialog.CustomColors = new int[] { customColor };

			_colorDialog.Color = _labelSampleText.ForeColor;
			if (_colorDialog.ShowDialog(this) == DialogResult.OK)
			{
				_labelSampleText.ForeColor = _colorDialog.Color;
			}
		}

		private void buttonFont_Click(object sender, System.EventArgs e)
		{
			// The font dialog opens on the current sample font, and the label changes only when
			// the user confirms.
			_fontDialog.Font = _labelSampleText.Font;
			if (_fontDialog.ShowDialog(this) == DialogResult.OK)
			{
				_labelSampleText.Font = _fontDialog.Font;
			}
		}

		private void DialogOptions_Closing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Cancel, closing the window, or any result other than OK leaves _options untouched
			// and skips validation.
			if (DialogResult != DialogResult.OK)
			{
				return;
			}

			string errorMessage;
			Control controlInError;

			bool ok = VerifyConditions(out errorMessage, out controlInError);

			if (ok == false)
			{
				MessageBox.Show(this, errorMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);				

				if (controlInError != null)
				{
					controlInError.Focus();
				}
				// Cancelling the FormClosing event keeps the dialog open so the user can correct
				// the focused field.
				e.Cancel = true;
				return;
			}

			// Stored before comparing styles, so GetUIStyle below returns the newly chosen style.
			StoreOptions();

            // The new style is saved but not applied; the message says it takes effect after a
            // restart. For example, MDI changed to SDI produces "'MDI'  to  'SDI'".
            if (_previousUIStyle != _options.GetUIStyle())
		    {
                string messageText = "You changed the option for the user interface from " + Environment.NewLine + Environment.NewLine;
                switch (_previousUIStyle)
                {
                    case Options.UIStyle.MDI:
                        messageText += "'MDI'";
                        break;
                    case Options.UIStyle.SDI:
                        messageText += "'SDI'";
                        break;
                    case Options.UIStyle.Tab:
                        messageText += "'Tabbed MDI'";
                        break;
                }
                messageText += "  to  ";
                switch (_options.GetUIStyle())
                {
                    case Options.UIStyle.MDI:
                        messageText += "'MDI'";
                        break;
                    case Options.UIStyle.SDI:
                        messageText += "'SDI'";
                        break;
                    case Options.UIStyle.Tab:
                        messageText += "'Tabbed MDI'";
                        break;
                }
                messageText += Environment.NewLine + Environment.NewLine;
                
                messageText += "You must restart the application before this change is used.";

                MessageBox.Show(this, messageText, "Note", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private void buttonHelp_Click(object sender, System.EventArgs e)
		{
			// Opens the help file found beside the executing assembly, at topic id "1".
			Help.ShowHelp(this, Locations.GetMyHelpFilename(),
			HelpNavigator.TopicId, "1");
		}
	}
}
