/*
 * Holds one set of search options (text, case, regex, scope) and reports each change through
 * INotifyPropertyChanged. Each setter raises PropertyChanged only when the value actually changes.
 * CloneInfo makes a copy for storage. IsSameParams lets callers tell whether the options differ
 * from a stored copy.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace BririTor.Monitor
{
    public class SearchParams : INotifyPropertyChanged
    {
        private bool matchCase;
        /// <summary>
        /// Defaults to WINDOW, the first enum member.
        /// </summary>
        private SearchParams.RANGE searchWhere;
        private string searchText = "";
        private bool useRegExp;

        public string SearchText
        {
            get
            {
                return this.searchText;
            }
            set
            {
                // Equal values raise no event, so assigning the same value again does not notify
                // subscribers.
                if (this.searchText == value)
                    return;
                this.searchText = value;
                this.RaisePropertyChanged("SearchText");
            }
        }

        public bool MatchCase
        {
            get
            {
                return this.matchCase;
            }
            set
            {
                if (this.matchCase == value)
                    return;
                this.matchCase = value;
                this.RaisePropertyChanged("MatchCase");
            }
        }

        public bool UseRegExp
        {
            get
            {
                return this.useRegExp;
            }
            set
            {
                if (this.useRegExp == value)
                    return;
                this.useRegExp = value;
                this.RaisePropertyChanged(nameof(UseRegExp));
            }
        }

        public SearchParams.RANGE SearchWhere
        {
            get
            {
                return this.searchWhere;
            }
            set
            {
                if (this.searchWhere == value)
                    return;
                this.searchWhere = value;
                this.RaisePropertyChanged(nameof (SearchWhere));
            }
        }

        /// <summary>
        /// Read-only alias that returns the same value as SearchText.
        /// </summary>
        public string Keyword
        {
            get
            {
                return this.searchText;
            }
        }

        /// <summary>
        /// Writes the fields directly, so the copy raises no PropertyChanged. It starts with no
        /// subscribers, so later changes to it do not reach this instance's listeners.
        /// </summary>
        public SearchParams CloneInfo()
        {
            SearchParams searchParams = new SearchParams();
            searchParams.matchCase = this.matchCase;
            searchParams.searchText = this.searchText;
            searchParams.searchWhere = this.searchWhere;
            searchParams.useRegExp = this.useRegExp;
            return searchParams;
        }

        /// <returns>same = true, different = false</returns>
        public bool IsSameParams(SearchParams target)
        {
            // Compares all four fields, including SearchWhere; target must not be null because its
            // fields are read directly.
            if (this.matchCase != target.matchCase)
                return false;
            if (this.searchText != target.searchText)
                return false;
            if (this.searchWhere != target.searchWhere)
                return false;
            if (this.useRegExp != target.useRegExp)
                return false;
            return true;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChanged(string propertyName)
        {
            // Skipped when nothing is subscribed.
            if (this.PropertyChanged == null)
                return;
            this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// For example "Text:&lt;abc&gt; Matchcase=False RegExp=True SearchWhere=WINDOW".
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.AppendFormat("Text:<{0}> Matchcase={1} RegExp={2} SearchWhere={3}",
                searchText, matchCase, useRegExp, searchWhere);
            return sb.ToString();
        }

        public enum RANGE
        {
            WINDOW,
            DIRECTORY,
        }

    }
}
