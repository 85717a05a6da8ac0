using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BririTor.Monitor;
using Xunit;

public class SearchTests
{
	public SearchTests()
	{
		Ui.Init();
	}

	/// <summary>The text box as a user's keys reach it.</summary>
	class KeyedBox : TextBoxTraceView
	{
		internal void Press(Keys keys)
		{
			OnKeyDown(new KeyEventArgs(keys));
		}

		internal void ClickAt(int index)
		{
			Point point = GetPositionFromCharIndex(index);
			MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, point.X + 1, point.Y + 1, 0);
			OnMouseDown(click);
			OnMouseUp(click);
		}
	}

	static SearchParams Find(string text, bool matchCase = false, bool regex = false)
	{
		SearchParams search = new SearchParams();
		search.SearchText = text;
		search.MatchCase = matchCase;
		search.UseRegExp = regex;
		return search;
	}

	[Fact]
	public void FindSelectsTheNextPlainCaseOrRegexMatchAndWrapsOnYes()
	{
		using (Watch watch = new Watch())
		using (Form form = new Form())
		using (KeyedBox box = new KeyedBox())
		{
			// A click reaches the box only while it is shown, multiline as in the program.
			box.Multiline = true;
			form.Controls.Add(box);
			form.Show();
			box.Text = "Alpha one\nALPHA two\nalpha 42\n";
			SearchParams plain = Find("alpha");
			box.FindNextWord(plain);
			Assert.Equal(0, box.SelectionStart);
			box.FindNextWord(plain);
			Assert.Equal(10, box.SelectionStart);
			box.FindNextWord(plain);
			Assert.Equal(20, box.SelectionStart);
			Assert.Empty(watch.Seen);

			watch.Answer = "Yes";
			box.FindNextWord(plain);
			Assert.Contains(watch.Seen, s => s.Contains("No more occurrences found"));
			Assert.Equal(0, box.SelectionStart);
			Assert.Equal("Search: alpha", "Search: " + DialogTextFind.LastSearchParams.Keyword);

			box.FindNextWord(Find("alpha", matchCase: true));
			Assert.Equal(20, box.SelectionStart);
			box.FindNextWord(Find(@"\d+", regex: true));
			Assert.Equal("42", box.SelectedText);

			// F3 repeats the last search; with no further match and No, the selection stays.
			watch.Answer = "No";
			box.FindNextWord(Find("one"));
			box.Select(0, 0);
			box.Press(Keys.F3);
			Assert.Equal("one", box.SelectedText);
			box.Press(Keys.F3);
			Assert.Equal(6, box.SelectionStart);

			// Ctrl+A selects all the text, also with the caret on the empty last line, and again
			// after a click has moved the caret.
			box.Select(box.TextLength, 0);
			box.Press(Keys.Control | Keys.A);
			Assert.Equal(box.Text, box.SelectedText);
			box.ClickAt(12);
			box.Press(Keys.Control | Keys.A);
			Assert.Equal(box.Text, box.SelectedText);
		}
	}

	[Fact]
	public void TheFindDialogSearchesAndKeepsItsHistoryInTheSearchFile()
	{
		string file = Locations.GetSearchFilename();
		File.Delete(file);
		int searches = 0;
		using (DialogFind dialog = new DialogFind(null, "", file))
		{
			dialog.OnSearch += delegate { searches++; };
			dialog.Show();
			ComboBox what = Ui.Field<ComboBox>(dialog, "_comboBoxFindWhat");
			foreach (string text in new[] { "first" }.Concat(Enumerable.Range(0, 30).Select(i => "s" + i)).Concat(new[] { "first" }))
			{
				what.Text = text;
				what.DataBindings["Text"].WriteValue();
				Ui.Field<Button>(dialog, "_buttonOKBase").PerformClick();
			}
			CheckBox matchCase = Ui.Field<CheckBox>(dialog, "_checkBoxMatchCase");
			matchCase.Checked = true;
			matchCase.DataBindings["Checked"].WriteValue();
			dialog.Close();
		}
		Assert.Equal(32, searches);

		using (DialogFind dialog = new DialogFind(null, "  picked  ", file))
		{
			dialog.Show();
			string[] history = Ui.Field<ComboBox>(dialog, "_comboBoxFindWhat").Items.Cast<string>().ToArray();
			Assert.Equal(25, history.Length);
			Assert.Equal(new[] { "picked", "first", "s29", "s28" }, history.Take(4));
			Assert.Equal(1, history.Count(s => s == "first"));
			Assert.Equal("picked", dialog.CurrentSearch.SearchText);
			Assert.True(dialog.CurrentSearch.MatchCase);
			dialog.Close();
		}
	}

	[Fact]
	public void EditCommandsFollowTheSelectionAndTheClipboardAndFindOpensOnce()
	{
		using (new Watch())
		using (FormMain form = Ui.Start(Options.UIStyle.SDI, "-i", "127.0.0.1", "-p", Ui.FreePort().ToString()))
		{
			TextBoxTraceView box = form.GetTextBox();
			box.Text = "copy me";
			ToolStripMenuItem edit = Ui.All(form).OfType<MenuStrip>().Single().Items.OfType<ToolStripMenuItem>().Single(i => i.Text == "&Edit");
			Func<string, ToolStripItem> item = text => edit.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == text);

			Clipboard.Clear();
			box.Select(0, 4);
			edit.ShowDropDown();
			Assert.True(item("Copy").Enabled && item("Cut").Enabled && item("Delete").Enabled);
			Assert.False(item("Paste").Enabled);
			item("Copy").PerformClick();
			edit.HideDropDown();
			Assert.Equal("copy", Clipboard.GetText());

			box.Select(box.TextLength, 0);
			edit.ShowDropDown();
			Assert.False(item("Copy").Enabled);
			Assert.True(item("Paste").Enabled);
			item("Paste").PerformClick();
			edit.HideDropDown();
			Assert.Equal("copy mecopy", box.Text);

			box.Select(4, 3);
			edit.ShowDropDown();
			item("Delete").PerformClick();
			edit.HideDropDown();
			Assert.Equal("copycopy", box.Text);

			item("Find ...").PerformClick();
			item("Find ...").PerformClick();
			Assert.Single(Application.OpenForms.OfType<DialogFind>());
			Application.OpenForms.OfType<DialogFind>().Single().Close();
			form.Close();
		}
	}
}
