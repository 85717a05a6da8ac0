/*
 * Keeps the last search settings and asks the questions used by the monitor windows.
 * DialogTextFind clones the given parameters into a static field, which stays readable after the
 * instance is gone. SearchDlgUtility asks before deleting text and trims a text box to a size
 * limit.
 */
using System.Windows.Forms;

namespace BririTor.Monitor
{
    class DialogTextFind
    {
        /// <summary>
        /// Null until the first DialogTextFind is constructed; each new instance replaces it.
        /// </summary>
        private static SearchParams s_searchParams;
        private int _selectedIndex = -1;

        internal DialogTextFind(SearchParams searchParams)
        {
            s_searchParams = searchParams.CloneInfo();
        }

        internal static SearchParams LastSearchParams
        {
            get { return s_searchParams; }
        }

        internal static SearchParams GetLastSearchInfo() { return s_searchParams; }

        internal int SelectedIndex
        {
            get { return _selectedIndex; }
            set { _selectedIndex = value; }
        }

        internal void Clear()
        {
        }
    }

    static class SearchDlgUtility
    {
        /// <summary>ｱｸﾃｨﾌﾞｳｨﾝﾄﾞｳの全文字列削除確認</summary>
        static internal bool DeleteWindowText(Form owner)
        {
            // The second button (No) is the default.
            DialogResult ret = MessageBox.Show(owner,
                "Do you really want to delete all text in active Window?",
                "Question", MessageBoxButtons.YesNo,
                MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (ret == DialogResult.Yes)
            {
                return true;
            }
            return false;
        }

        /// <summary>ﾄｯﾌﾟﾌｨﾙﾀ指定時文字列を減らす</summary>
        static internal void TrimTopFilterText(TextBoxBase textBox1, long topDisplayBufferKB)
        {
            // 0 turns trimming off; any other value below 10, negative ones included, becomes 10.
            // The text length in characters is compared with KB*1024. Trimming starts only at 120%
            // of the limit and leaves about 110%; e.g. 10 KB gives 10240, and 15000 chars gives
            // trimIdx 3736, keeping the last 11264, while 12000 gives 736, under 1024, so nothing
            // is trimmed.
            if (topDisplayBufferKB == 0) return;
            // 下限は10KB
            long KB = topDisplayBufferKB;
            if (KB < 10) KB = 10;
            // byte数へ変換(1024)
            long byteNum = KB * 1024;
            // 現在の文字列数
            int crntSize = textBox1.Text.Length;
            if (crntSize < byteNum) return;
            // 指定byteの110%に減らす
            int trimIdx = crntSize - (int)byteNum - (int)(byteNum / 10);
            if (trimIdx < (byteNum / 10)) return;
            textBox1.Text = textBox1.Text.Substring(trimIdx);
            textBox1.Focus();
            // Puts the caret near the end and scrolls there so the newest text stays visible.
            textBox1.Select(textBox1.Text.Length - 1, 0);
            textBox1.ScrollToCaret();
        }

    }



}
