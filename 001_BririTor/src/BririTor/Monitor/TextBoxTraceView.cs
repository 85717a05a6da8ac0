using System;
using System.Windows.Forms;

namespace BririTor.Monitor
{
    public class TextBoxTraceView : TextBox
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public TextBoxTraceView()
            : base()
        {
            this.ScrollBars = ScrollBars.Both;
            // Zero lifts the default character limit, so large traces are not cut off.
            this.MaxLength = 0;
            // Keeps the selection visible when focus moves away, so found text stays highlighted
            // while a dialog is open.
            this.HideSelection = false;

			_search = new TextSearch(this);

			// here we track when the text changes
			//  either way we have to invalidate the count
			this.TextChanged += new EventHandler(OnTextChanged);
        }

        /// <summary>
        /// this returns the number of lines in this box
        /// </summary>
        public int LinesCount
        {
            get
            {
                // when we don't already know the count, we call Split 
                // which is a very slow operation
                if (_updateCount)
                {
                    // Lines splits the whole text, so the count is cached until the next
                    // TextChanged sets _updateCount again.
                    _lineCount = this.Lines.Length;
                    _updateCount = false;
                }

                return _lineCount;
            }

        }

        /// <summary>
        /// this returns whether there are any lines in this box
        /// </summary>
        public bool HasLines
        {
            get
            {
                // when we don't already know the count, we call Split 
                // which is a very slow operation
                if (_updateCount)
                {
                    _lineCount = this.Lines.Length;
                    _updateCount = false;
                }

                return _lineCount > 0;
            }

        }

        #region Member Variables

        /// <summary>
        /// The cache is valid only while _updateCount is false; every text change clears it.
        /// </summary>
        int _lineCount;	// stores the number of lines so we don't 
                        // split every time
        bool _updateCount = true;// all time this is true we will get a new 
                                 // line count, other wise we use the stored _lineCount

        TextSearch _search;

        #endregion

        #region Event Handlers

        /// <summary>
        /// this is called when the text changes
        /// </summary>
        /// <param name="sender">TextBox</param>
        /// <param name="e">EventArgs</param>
        private void OnTextChanged(object sender, EventArgs e)
        {
            _updateCount = true;
        }
        #endregion

        /// <summary>
        /// Called when key is down on the edit window
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // If user hits Ctrl-A, then select all text in box
            if (e.KeyCode == Keys.A && e.Modifiers == Keys.Control)
            {
                // This selects all text in box. The caret goes to the start first: Mono's SelectAll
                // selects nothing while the caret is on the empty line after a closing newline.
                this.Select(0, 0);
                this.SelectAll();
                // Stops the key from also reaching the native control, which would otherwise beep.
                e.SuppressKeyPress = true;
                e.Handled = true;
                return;
            }

            // If user hits F3(Find Next), then search for next match
            if (e.KeyCode == Keys.F3)
            {
                // F3 is not passed to the base class.
                FindNextWord();
                return;
            }

            // use the base class to handle other keys
            base.OnKeyDown(e);

        }

		/// <summary>
		/// Old way of deleting text in window: removes the selection as the Delete key does. The
		/// key itself is not sent, because SendKeys reaches no window under Mono.
		/// </summary>
		public void DeleteOldWay()
		{
			SelectedText = "";
		}

        /// <summary>
        /// this try to find the next word
        /// </summary>
        void FindNextWord()
        {
            // wrap to beginning of edit window
            if (_search.Search(true) == TextSearch.TextSearchResult.SearchWrappedAround && WrapToBeginningOfEditWindow())
            {
                // The reset argument makes the search restart from the start of the text; it runs
                // only when the first pass reached the end and the user agreed to wrap.
                _search.Search(DialogTextFind.GetLastSearchInfo(), true, true);
            }
        }

        /// <summary>
        /// Find the next matching word
        /// </summary>
        /// <param name="searchParams"></param>
        public void FindNextWord(SearchParams searchParams)
        {
			if (_search.Search(searchParams, true, false) == TextSearch.TextSearchResult.SearchWrappedAround && WrapToBeginningOfEditWindow())
			{

				_search.Search(searchParams, true, true);
			}
        }

        /// <summary>
        /// Ask user if we should search from the beginning 
        /// </summary>
        /// <returns>true when the user wants to search from the beginning, false otherwise</returns>
        internal bool WrapToBeginningOfEditWindow()
        {
            DialogResult result = MessageBox.Show(this, "No more occurrences found. Start from beginning of document ?",
                                                "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                                MessageBoxDefaultButton.Button2);
            // No is the default button, so pressing Enter does not start the search again from the
            // top.
            return result == DialogResult.Yes;
        }

        public SearchParams LastSearchArguments { get { return _search.SearchInfo; } }
    }
}
