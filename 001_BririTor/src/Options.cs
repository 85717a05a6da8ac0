/*
 * Keeps one shared Options instance, created by the first GetInstance call, and maps it to and
 * from an options XML element. ReadDocument finds the top-level options element. ReadOptions then
 * walks its children by name, passing each reader the current value as its fallback. MakeXml
 * writes the same element names back, with the UI style stored as a type attribute. Edit hands
 * this instance to the options dialog and reports whether the dialog closed with OK.
 */
using System;
using System.Drawing;
using System.Xml;
using System.Windows.Forms;

/// <summary>
/// Process-wide display settings, loaded from and saved to XML through BaseSettings. The field
/// initializers are the values used when no file or element supplies one.
/// </summary>
internal class Options : BririTor.Monitor.BaseSettings {


	/// <summary>
	/// Set by the first GetInstance call; nothing shown here replaces it afterwards.
	/// </summary>
	private static Options s_instance = null;

	internal enum UIStyle {
		SDI, MDI, Tab
	}

	private string _defaultFilename = "";
	private System.Drawing.Color _backColor = System.Drawing.Color.LightGoldenrodYellow;
	private System.Drawing.Color _foreColor = System.Drawing.Color.Blue;
	private System.Drawing.Font _font;
	private bool _topMost = false;
	private bool _wordWrap = false;
	private Options.UIStyle _uiStyle = Options.UIStyle.Tab;
	private bool _showToolbar = true;
	private bool _showStatusbar = true;
	private bool _warnClear = false;
	private bool _warnExit = false;
	private long _maxTextSize = 100;

	private Options() {
		// A font element read in ReadOptions replaces this default.
		_font = new System.Drawing.Font("Courier New", 11, FontStyle.Regular, GraphicsUnit.Point);
	}

	static internal Options GetInstance() {
		if (s_instance == null) {
			s_instance = new Options();
		}
		return s_instance;
	}

	internal long GetMaxTextSize() {
		return this._maxTextSize;
	}
	internal void SetMaxTextSize(long value) {
		this._maxTextSize = value;
	}
	internal bool GetWarnExit() {
		return this._warnExit;
	}

	internal void SetWarnExit(bool value) {
		this._warnExit = value;
	}

	internal bool GetWarnClear() {
		return this._warnClear;
	}

	internal void SetWarnClear(bool value) {
		this._warnClear = value;
	}

	internal bool GetShowToolbar() {
		return this._showToolbar;
	}

	internal void SetShowToolbar(bool value) {
		this._showToolbar = value;
	}

	internal bool GetShowStatusbar() {
		return this._showStatusbar;
	}

	internal void SetShowStatusbar(bool value) {
		this._showStatusbar = value;
	}

	internal string GetDefaultFilename() {
		return this._defaultFilename;
	}
	internal void SetDefaultFilename(string value) {
		this._defaultFilename = value;
	}

	internal System.Drawing.Color GetBackColor() {
		return this._backColor;
	}

	internal void SetBackColor(System.Drawing.Color value) {
		this._backColor = value;
	}

	internal System.Drawing.Color GetForeColor() {
		return this._foreColor;
	}

	internal void SetForeColor(System.Drawing.Color value) {
		this._foreColor = value;
	}

	internal  System.Drawing.Font GetFont() {
		return this._font;
	}
	internal void SetFont(System.Drawing.Font value) {
		this._font = value;
	}

	internal bool GetTopMost() {
		return _topMost;
	}
	internal void SetTopMost(bool value) {
		_topMost = value;
	}

	internal bool GetWordWrap() {
		return _wordWrap;
	}

	internal void SetWordWrap(bool value) {
		this._wordWrap = value;
	}

	internal Options.UIStyle GetUIStyle() {
		return _uiStyle;
	}
	internal void SetUIStyle(Options.UIStyle value) {
		this._uiStyle = value;
	}

	/// <summary>
	/// Returns true only when the dialog closes with OK; the using block disposes the dialog either
	/// way.
	/// </summary>
	internal bool Edit(Form owner) {
		using (BririTor.Monitor.DialogOptions dialog = new BririTor.Monitor.DialogOptions()) {
			dialog.Options = this;
			if (dialog.ShowDialog(owner) == DialogResult.OK) {
				return true;
			}
		}
		return false;
	}

	protected override void ReadDocument(XmlDocument document) {
		// Only a top-level element named options is read; other top-level nodes fall through the
		// switch.
		foreach (XmlNode node in document.ChildNodes) {
			switch (node.Name) {
				case "options":
					this.ReadOptions(node);
					break;
			}
		}
	}

	private void ReadOptions(XmlNode optionsNode) {
		// Unknown element names are skipped, and a missing element leaves its field unchanged, so
		// a file with fewer elements loads with defaults for the rest.
		foreach (XmlNode node in optionsNode.ChildNodes) {
			switch (node.Name) {
				case "defaultFilename":
					// Unlike the other entries, this reads the name attribute directly, so the
					// element must carry one; the value is trimmed.
					_defaultFilename = node.Attributes["name"].Value.Trim();
					break;
				case "backColor":
					_backColor = this.ReadColor(node, _backColor);
					break;
				case "foreColor":
					_foreColor = this.ReadColor(node, _foreColor);
					break;
				case "topMost":
					_topMost = this.ReadBool(node, _topMost);
					break;
				case "wordWrap":
					_wordWrap = this.ReadBool(node, _wordWrap);
					break;
				case "toolbar":
					_showToolbar = this.ReadBool(node, _showToolbar);
					break;
				case "statusbar":
					_showStatusbar = this.ReadBool(node, _showStatusbar);
					break;
				case "uiStyle":
					_uiStyle = this.ReadUIStyle(node, _uiStyle);
					break;
				case "font":
					_font = this.ReadFont(node, _font);
					break;
				case "warnClear":
					_warnClear = this.ReadBool(node, _warnClear);
					break;
				case "warnExit":
					_warnExit = this.ReadBool(node, _warnExit);
					break;
				case "maxTextSize":
					_maxTextSize = this.ReadLong(node, _maxTextSize);
					break;
			}
		}
	}

	protected internal override void MakeXml(XmlWriter writer) {
		// The element names written here match the cases in ReadOptions, so a saved file reads
		// back into the same fields.
		writer.WriteStartElement("options");

		writer.WriteStartElement("defaultFilename");
		writer.WriteAttributeString("name", _defaultFilename);
		writer.WriteEndElement();

		WriteColor(writer, "backColor", _backColor);
		WriteColor(writer, "foreColor", _foreColor);
		WriteBool(writer, "topMost", _topMost);
		WriteBool(writer, "wordWrap", _wordWrap);
		WriteBool(writer, "toolbar", _showToolbar);
		WriteBool(writer, "statusbar", _showStatusbar);
		WriteBool(writer, "warnClear", _warnClear);
		WriteBool(writer, "warnExit", _warnExit);
		WriteBool(writer, "statusbar", _showStatusbar);
		WriteLong(writer, "maxTextSize", _maxTextSize);

		writer.WriteStartElement("uiStyle");
		// Each style is written as its name. The default branch is reached only by a UIStyle value
		// outside the three declared ones, such as one cast from an integer.
		switch (_uiStyle) {
			case Options.UIStyle.MDI:
				writer.WriteAttributeString("type", "MDI");
				break;
			case Options.UIStyle.SDI:
				writer.WriteAttributeString("type", "SDI");
				break;
			case Options.UIStyle.Tab:
				writer.WriteAttributeString("type", "Tab");
				break;
			default:
				throw new ArgumentException("unexpected uitype when saving options");
		}
		writer.WriteEndElement();

		WriteFont(writer, "font", _font);


		writer.WriteEndElement();
	}

	private Options.UIStyle ReadUIStyle(XmlNode node, Options.UIStyle defaultValue) {
		// Matching is case-sensitive after trimming: " Tab " gives Tab, while "tab" falls to the
		// default branch and keeps the current style.
		string type = node.Attributes["type"].Value.Trim();
		switch (type) {
			case "MDI":
				return Options.UIStyle.MDI;
			case "SDI":
				return Options.UIStyle.SDI;
			case "Tab":
				return Options.UIStyle.Tab;
			default:
				return defaultValue;
		}
	}

}
