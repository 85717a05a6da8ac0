/*
 * Lists the parent form's MDI child windows or a tab control's pages in a multi-select list and
 * lets the user pick one or close several. Each constructor supplies one source, and the matching
 * property (SelectedChildForm or SelectedTabPage) reads the pick after the dialog returns OK. Load
 * restores a size kept from the last close and fills the list through SetWindows. Closing is done
 * by raising DeleteWindows with the selected entries and rebuilding the list. The dialog size is
 * saved in static fields, so it is shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LanvoTia;

namespace BririTor.Monitor
{
    public class DialogMoreWindows : DialogBase
    {
        /// <summary>
        /// Last closed dialog size, set on FormClosing and applied on Load only when both values
        /// exceed 100, so the initial zeros keep the designer size.
        /// </summary>
        private static int s_width = 0;
        private static int s_height = 0;
        /// <summary>
        /// Signature of DeleteWindows; the args carry the list entries the user chose to close.
        /// </summary>
        internal delegate void ActionWindows(object sender, ReferencedFormEventArgs args);

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }



        #region "VisualStudioデザイナのコンポーネント"

        private System.ComponentModel.IContainer components;

        // メモ: 以下のﾌﾟﾛｼｰｼﾞｬは Windows Form ﾃﾞｻﾞｲﾅで必要です。
        // Windows Form ﾃﾞｻﾞｲﾅを使用して変更できます。 
        // コード エディタを使用して変更しないでください。

        private void InitializeComponent()
        {
            _listBoxWindows = new System.Windows.Forms.ListBox();
            _buttonClosedWindows = new System.Windows.Forms.Button();
            SuspendLayout();
            //
            // _labelTitle
            //
            _labelTitle.Size = new System.Drawing.Size(373, 56);
            _labelTitle.TabIndex = 2;
            //
            // _labelSeparatorTop
            //
            _labelSeparatorTop.Size = new System.Drawing.Size(374, 2);
            _labelSeparatorTop.TabIndex = 1;
            //
            // _labelSeparatorBottom
            //
            _labelSeparatorBottom.Location = new System.Drawing.Point(0, 207);
            _labelSeparatorBottom.Size = new System.Drawing.Size(374, 2);
            _labelSeparatorBottom.TabIndex = 3;
            // 
            // _buttonCancelBase
            // 
            _buttonCancelBase.Location = new System.Drawing.Point(287, 219);
            _buttonCancelBase.TabIndex = 6;
            // 
            // _buttonOKBase
            // 
            _buttonOKBase.Location = new System.Drawing.Point(206, 219);
            _buttonOKBase.TabIndex = 5;
            // 
            // _buttonHelpBase
            // 
            _buttonHelpBase.Location = new System.Drawing.Point(110, 219);
            _buttonHelpBase.TabIndex = 7;
            // 
            // _listBoxWindows
            // 
            _listBoxWindows.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            _listBoxWindows.FormattingEnabled = true;
            _listBoxWindows.Location = new System.Drawing.Point(12, 69);
            _listBoxWindows.Name = "_listBoxWindows";
            _listBoxWindows.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            _listBoxWindows.Size = new System.Drawing.Size(350, 121);
            _listBoxWindows.TabIndex = 0;
            _listBoxWindows.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(OnDoubleClickListBoxWindows);
            _listBoxWindows.KeyDown += new KeyEventHandler(OnKeyDownListBoxWindows);
            //
            // _buttonClosedWindows
            //
            _buttonClosedWindows.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            _buttonClosedWindows.Location = new System.Drawing.Point(12, 219);
            _buttonClosedWindows.Name = "_buttonClosedWindows";
            _buttonClosedWindows.Size = new System.Drawing.Size(150, 23);
            _buttonClosedWindows.TabIndex = 4;
            _buttonClosedWindows.Text = "&Close Windows";
            _buttonClosedWindows.UseVisualStyleBackColor = true;
            _buttonClosedWindows.Click += new System.EventHandler(OnClickDeleteWindow);
            //
            // DialogMoreWindows
            //
            AcceptButton = _buttonOKBase;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = _buttonCancelBase;
            ClientSize = new System.Drawing.Size(374, 254);
            Controls.Add(_listBoxWindows);
            Controls.Add(_buttonClosedWindows);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            MinimumSize = new System.Drawing.Size(390, 290);
            Name = "DialogMoreWindows";
            Text = "DialogMoreWindows";
            Deactivate += new System.EventHandler(DialogMoreWindows_Deactivate);
            Load += new System.EventHandler(DialogMoreWindows_Load);
            FormClosing += new FormClosingEventHandler(OnFormClosingDialogMoreWindows);
            this.Controls.SetChildIndex(_buttonClosedWindows, 0);
            this.Controls.SetChildIndex(_listBoxWindows, 0);
            this.Controls.SetChildIndex(_labelTitle, 0);
            this.Controls.SetChildIndex(_labelSeparatorTop, 0);
            this.Controls.SetChildIndex(_labelSeparatorBottom, 0);
            this.Controls.SetChildIndex(_buttonCancelBase, 0);
            this.Controls.SetChildIndex(_buttonOKBase, 0);
            this.Controls.SetChildIndex(_buttonHelpBase, 0);
            ResumeLayout(false);
        }

        //'メモ: 以下のﾌﾟﾛｼｰｼﾞｬは Windows Form ﾃﾞｻﾞｲﾅで必要です
        //'Windows Form ﾃﾞｻﾞｲﾅを使用して変更できます。
        //'コード エディタを使用して変更しないでください。
        private ListBox _listBoxWindows;
        private Button _buttonClosedWindows;

        #endregion "VisualStudioデザイナのコンポーネント"



        #region " コンストラクタ及びﾃﾞｽﾄﾗｸﾀ "

        private Form _parentForm;
        private TabControl _tabControl;

        /// <summary>
        /// Shows the MDI children of parentForm; SelectedTabPage always returns null for a dialog
        /// built this way.
        /// </summary>
        public DialogMoreWindows(Form parentForm)
        {
            _parentForm = parentForm;
            ShowHelp = false;
            // The title is set before InitializeComponent, which changes only the label's size and
            // tab index, not its text.
            _labelTitle.Text = "Select Window";
            InitializeComponent();
        }

        /// <summary>
        /// Shows the pages of tabControl; SelectedChildForm always returns null for a dialog built
        /// this way.
        /// </summary>
        public DialogMoreWindows(TabControl tabControl)
        {
            _tabControl = tabControl;
            ShowHelp = false;
            _labelTitle.Text = "Select Window";
            InitializeComponent();
        }


        /// <summary>
        /// Null when the dialog was built from a tab control, when nothing is selected, or when the
        /// selection is not a ReferencedToForm; with several rows selected, SelectedItem gives the
        /// first.
        /// </summary>
        public Form SelectedChildForm
        {
            get
            {
                if (_parentForm == null) return null;
                ReferencedToForm window = _listBoxWindows.SelectedItem as ReferencedToForm;
                if (window == null) return null;
                return window.ReferenceForm;
            }
        }

        public TabPage SelectedTabPage
        {
            get
            {
                if (_tabControl == null) return null;
                ReferencedToForm window = _listBoxWindows.SelectedItem as ReferencedToForm;
                if (window == null) return null;
                return window.ReferenceTabPage;
            }
        }
        #endregion " コンストラクタ及びﾃﾞｽﾄﾗｸﾀ "

        #region " Event Handler "

        private void DialogMoreWindows_Load(object sender, EventArgs e)
        {
            if (s_width > 100 && s_height > 100)
            {
                this.Size = new System.Drawing.Size(s_width, s_height);
            }
            SetWindows();
        }

        /// <summary>
        /// Rebuilds the list from scratch and preselects the active MDI child or the current tab,
        /// so running it again after a close shows the current state.
        /// </summary>
        private void SetWindows()
        {
            _listBoxWindows.ClearSelected();
            _listBoxWindows.Items.Clear();
            if (_parentForm != null)
            {
                ReferencedToForm window;
                foreach (System.Windows.Forms.Form childForm in _parentForm.MdiChildren)
                {
                    window = new ReferencedToForm(childForm);
                    _listBoxWindows.Items.Add(window);
                    if (ReferenceEquals(childForm, _parentForm.ActiveMdiChild))
                    {
                        _listBoxWindows.SelectedItem = window;
                    }
                }
            }
            ReferencedToForm window2;
            if (_tabControl != null)
            {
                foreach(TabPage childTPage in _tabControl.TabPages)
                {
                    window2 = new ReferencedToForm(childTPage);
                    _listBoxWindows.Items.Add(window2);
                    if (ReferenceEquals(childTPage, _tabControl.SelectedTab))
                    {
                        _listBoxWindows.SelectedItem = window2;
                    }
                }
            }
        }


        /// <summary>
        /// Double-click ends the dialog as OK so the caller can read the selected property.
        /// </summary>
        private void OnDoubleClickListBoxWindows(object sender, MouseEventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        internal event ActionWindows DeleteWindows;
        /// <summary>
        /// Does nothing with no selection or no subscriber. The selection is copied before the
        /// event because SetWindows clears the items afterwards. lastIndex is the first selected
        /// row and is clamped to the new count; e.g. 5 rows with rows 3 and 4 selected, if both are
        /// removed 3 rows remain and row 2 is selected; if the list becomes empty it is -1, which
        /// clears the selection.
        /// </summary>
        private void OnClickDeleteWindow(object sender, EventArgs e)
        {
            int count = _listBoxWindows.SelectedItems.Count;
            if (count == 0) return;
            if (DeleteWindows != null)
            {
                int lastIndex = _listBoxWindows.SelectedIndex;
                List<ReferencedToForm> targetList = new List<ReferencedToForm>();
                foreach (ReferencedToForm srcItem in _listBoxWindows.SelectedItems)
                {
                    targetList.Add(srcItem);
                }
                DeleteWindows(this, new ReferencedFormEventArgs(targetList));
                SetWindows();
                if (lastIndex >= _listBoxWindows.Items.Count)
                {
                    lastIndex = _listBoxWindows.Items.Count - 1;
                }
                _listBoxWindows.ClearSelected();
                _listBoxWindows.SelectedIndex = lastIndex;
                // Brings the dialog back to the front and focuses the list so the keyboard keeps
                // working after the event handler runs.
                Activate();
                _listBoxWindows.Focus();
            }
        }

        void OnKeyDownListBoxWindows(object sender, KeyEventArgs e)
        {
            // Ctrl＋Aによるｴﾝﾄﾘｰ全選択
            if (e.KeyCode == Keys.A && e.Modifiers==Keys.Control)
            {
                // All items are gathered first and then added one by one to the selection after it
                // is cleared.
                List<Object> newList = new List<object>();
                _listBoxWindows.SelectedItems.Clear();
                foreach (var item in _listBoxWindows.Items)
                {
                    newList.Add(item);
                }
                foreach (var item in newList)
                {
                    _listBoxWindows.SelectedItems.Add(item);
                }
                // Marks the key as consumed so the list box does not handle the A key itself.
                e.SuppressKeyPress = true;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Stores the current size for the next dialog opened in this process.
        /// </summary>
        private void OnFormClosingDialogMoreWindows(object sender, FormClosingEventArgs e)
        {
            System.Drawing.Size size = this.Size;
            s_width = size.Width;
            s_height = this.Size.Height;
        }


        private void DialogMoreWindows_Deactivate(object sender, EventArgs e)
        {
        }


        #endregion " Event Handler "

    }
}
