/*
 * Keeps a search range value in step with two radio buttons supplied from outside. Checking the
 * beginning button sets DIRECTORY, and checking the whole-text button sets WINDOW. Setting
 * SearchWhere in code checks the matching button and raises SearchWhereChanged. SetRadioButtons
 * must be called before SearchWhere changes, because UpdateRadioButtons uses both buttons.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

// bundles two RadioButton objects representing options for searching
// the whole text or only the beginning.
public class SearchWhereGroupBox : System.Windows.Forms.GroupBox {

	private System.ComponentModel.IContainer components;

	private BririTor.Monitor.SearchParams.RANGE _searchWhere;
	private EventHandler _searchWhereChanged;

	private System.Windows.Forms.RadioButton _radioBeginning;

	private System.Windows.Forms.RadioButton _radioWholeText;

	protected override void Dispose(bool disposing) {
		if (disposing && components != null) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent() {
		components = new System.ComponentModel.Container();
	}



	public BririTor.Monitor.SearchParams.RANGE SearchWhere { 
		get {
			return _searchWhere;
		}
		set {
			if (_searchWhere == value) {
				return;
			}
			// only raise event if the value is really different
			_searchWhere = value;
			// Listeners run before the buttons are updated, so a handler that reads the buttons
			// may still see the old one checked.
			if (_searchWhereChanged != null) {
				_searchWhereChanged(this, EventArgs.Empty);
			}

			// Checking a button here raises its CheckedChanged, which sets SearchWhere to the same
			// value and returns at the equality test, so the update does not loop.
			UpdateRadioButtons();
		}
	}

	public event EventHandler SearchWhereChanged {
		add { _searchWhereChanged += value; }
		remove { _searchWhereChanged -= value; }
	}


	public SearchWhereGroupBox() {
	}


	private void UpdateRadioButtons() {
		// Every value other than DIRECTORY, WINDOW included, shows as whole text.
		switch (SearchWhere) {
			case BririTor.Monitor.SearchParams.RANGE.DIRECTORY:
				_radioBeginning.Checked = true;
				break;
			default:
				_radioWholeText.Checked = true;
				break;
		}
	}

	public void SetRadioButtons(System.Windows.Forms.RadioButton beginningButton, System.Windows.Forms.RadioButton wholeTextButton) {
		this._radioWholeText = wholeTextButton;
		// This check happens before the handlers are attached, so it does not change SearchWhere
		// or raise the event.
		_radioWholeText.Checked = true;
		this._radioBeginning = beginningButton;
		_radioWholeText.CheckedChanged += new EventHandler(this.RadioWholeText_CheckedChanged);
		_radioBeginning.CheckedChanged += new EventHandler(this.RadioBeginning_CheckedChanged);
	}

	/// <summary>
	/// The handler does not test Checked, so it also runs when this button is cleared.
	/// </summary>
	private void RadioBeginning_CheckedChanged(object sender, EventArgs e) {
		SearchWhere = BririTor.Monitor.SearchParams.RANGE.DIRECTORY;
	}

	private void RadioWholeText_CheckedChanged(object sender, EventArgs e) {
		SearchWhere = BririTor.Monitor.SearchParams.RANGE.WINDOW;
	}
}
