/*
 * Runs find and find-next over a TextBoxTraceView, then selects the match and scrolls to it. A
 * DialogTextFind instance holds the per-search state. It is recreated when no search has run yet,
 * when a reset is requested or when the parameters change, and the search then starts from the
 * beginning of the text instead of just past the caret. The result tells apart a match, a miss
 * after an earlier match and a miss with no earlier match.
 */
using System.Text.RegularExpressions;
using BririTor.Monitor;

public class TextSearch
{
	private TextBoxTraceView _textControl;
	private DialogTextFind _searchInfo;

	public TextSearch( TextBoxTraceView tb)
	{
		_textControl = tb ;
	}

	public SearchParams SearchInfo
	{
		get
		{
			if( _searchInfo != null)
			{
				// Before the first search, callers get a fresh SearchParams.
				return DialogTextFind.GetLastSearchInfo().CloneInfo() ;
			}

			return new SearchParams() ;
		}
	}

	public TextSearchResult Search( bool forwards)
	{
		// Find-next reuses the dialog's last parameters and returns NotFound if nothing has been
		// searched yet.
		if( DialogTextFind.GetLastSearchInfo() == null)
		{
			return TextSearchResult.NotFound ;
		}

		return Search( DialogTextFind.GetLastSearchInfo(), forwards, false) ;
	}

	public TextSearchResult Search(SearchParams searchInfo, bool forwards, bool resetSearch)
	{
		bool searchReset = false ;
		if( _searchInfo == null || resetSearch)
		{
			_searchInfo = new DialogTextFind( searchInfo) ;
			searchReset = true ;
		}
		else
		{
			if( !DialogTextFind.GetLastSearchInfo().IsSameParams( searchInfo) )
			{
				_searchInfo = new DialogTextFind( searchInfo) ;
				searchReset = true ;				
			}
		}

		int lines = _textControl.Lines.Length ;
		int textFoundAt = 0 ;
		bool textFound = false ;
		int textFoundLength =1 ;

		// Starting one past the caret makes a repeated find move beyond the current match: a match
		// selected at 5 gives a new search from 6. The start is clamped to the text length, where
		// IndexOf and Regex.Match are still valid.
		int start = _textControl.SelectionStart + 1 ;
		if( start >= _textControl.Text.Length )
		{
			start = _textControl.Text.Length ;
		}

		if( searchReset)
		{
			start = 0 ;
		}

		// search from current cursor position
		if( searchInfo.UseRegExp )
		{
			// The pattern is compiled again on every call; IgnoreCase is added when MatchCase is
			// off.
			RegexOptions opts = RegexOptions.Compiled ;
			if( !searchInfo.MatchCase)
			{
				opts |= RegexOptions.IgnoreCase ;
			}

			Regex reg = new Regex( searchInfo.SearchText, opts );

			Match m = reg.Match( _textControl.Text, start ) ;
			if( m.Success )
			{
				textFoundAt = m.Index ;
				textFoundLength = m.Length ;
				textFound = true ;
			}
		}
		else
		{
			if( DialogTextFind.GetLastSearchInfo().MatchCase )
			{
				textFoundAt = _textControl.Text.IndexOf( DialogTextFind.GetLastSearchInfo().SearchText, start ) ;
			}
			else
			{
				// A case-insensitive search lowercases both the text and the search string, so
				// positions are matched on the lowered copy.
				textFoundAt = _textControl.Text.ToLower().IndexOf( DialogTextFind.GetLastSearchInfo().SearchText.ToLower(), start) ;
			}

			// IndexOf returns -1 on a miss.
			if( textFoundAt >= 0 )
			{
				textFound = true ;
				textFoundLength = searchInfo.SearchText.Length ;
			}
		}

		_searchInfo.Clear() ;
		if( textFound)
		{
			// Selecting the match also moves the caret, which sets the start point for the next
			// find-next.
			_textControl.SelectionStart = textFoundAt ;
			_textControl.SelectionLength = textFoundLength ;
			_textControl.ScrollToCaret(); 

			_searchInfo.SelectedIndex = textFoundAt ;

			return TextSearchResult.Success ;
		}
		else if( _searchInfo.SelectedIndex >= 0 )
		{
			return TextSearchResult.SearchWrappedAround ;
		}

		// text with this search set not found
		return TextSearchResult.NotFound ;
	}

	public enum TextSearchResult
	{
		Success = 0, 
		NotFound = 1,
		SearchWrappedAround = 2
	}
}
