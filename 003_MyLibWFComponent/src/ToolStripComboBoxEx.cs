/*
 * Gives a tool strip combo box the same key/value items and stored selection as ComboBoxEx. A
 * handler subscribed in the constructor copies SelectedIndex and Text into OldIndex and OldValue
 * after each change. The remove and select methods update that pair themselves, so GetSelectedKey
 * reads the key through OldIndex. Each entry is expected to be the nested ComboBoxItem, which the
 * lookups cast to and whose ToString supplies the shown text. Unlike ComboBoxEx, RemoveItem also
 * clears the stored selection when the list ends up empty, and GetSelectedKey checks the item
 * count before indexing.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace MyLib.WF.Component
{
    /// <summary>
    /// ToolStripComboBox拡張
    /// </summary>
    public class ToolStripComboBoxEx : ToolStripComboBox
    {
        /// <summary>
        /// 前のアイテム値
        /// </summary>
        public string OldValue { get; private set; }

        /// <summary>
        /// 前のアイテムｲﾝﾃﾞｯｸｽ
        /// </summary>
        public int OldIndex { get; private set; }

        private IContainer components = null;

        public ToolStripComboBoxEx()
        {
            InitializeComponent();
            this.SelectedIndexChanged += new EventHandler(ToolStripComboBoxEx_SelectedIndexChanged);
            // -1 with an empty string is the no-selection state, for which GetSelectedKey returns
            // -1.
            OldIndex = -1;
            OldValue = "";
        }


        /// <summary>
        /// The Text read here is the chosen item's Value, via ComboBoxItem.ToString.
        /// </summary>
        void ToolStripComboBoxEx_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (0 <= this.SelectedIndex)
            {
                OldValue = this.Text;
            }
            else
            {
                // SelectedIndex -1 means the selection was cleared, so the stored text is emptied
                // too.
                OldValue = "";
            }
            OldIndex = this.SelectedIndex;
        }

        /// <summary>
        /// 整数を使って追加します。
        /// </summary>
        public void AddItem(int key, string value)
        {
            Items.Add(new ComboBoxItem(key, value));
        }


        /// <summary>
        /// 文字列を使って追加します。
        /// </summary>
        public void AddItem(string key, string value)
        {
            // Key stays 0 and StringKey holds the key; no method in this class looks items up by
            // StringKey.
            Items.Add(new ComboBoxItem(key, value));
        }


        /// <summary>
        /// 指定された項目をコンボボックスから削除します。（整数キー用)
        /// </summary>
        public void RemoveItem(int key)
        {
            for (int ii = 0; ii < Items.Count; ii++)
            {
                // An entry that is not a ComboBoxItem makes this cast throw InvalidCastException.
                ComboBoxItem item = (ComboBoxItem)Items[ii];
                if (key == item.Key)
                {
                    // Only the first item with a matching key is removed; string-keyed items have
                    // Key 0.
                    // The stored selection follows the removal: it moves up when an earlier item
                    // goes, and is cleared when the selected item goes.
                    if (ii < OldIndex)
                    {
                        // For example, OldIndex 2 with the item at index 0 removed becomes 1, the
                        // same item's new index.
                        OldIndex--;
                    }
                    else if (ii == OldIndex)
                    {
                        OldIndex = -1;
                        OldValue = "";
                    }
                    Items.RemoveAt(ii);
                    break;
                }
            }
            // Runs whether or not an item matched, so an already empty list also resets the stored
            // selection.
            if (0 == Items.Count)
            {
                OldIndex = -1;
                OldValue = "";
            }
        }


        /// <summary>
        /// コンボボックスの値リストの中に値が存在しているか
        /// </summary>
        public bool ContainsValue(string value)
        {
            bool find = false;
            foreach (ComboBoxItem item in Items)
            {
                // value must not be null; the match is ordinal and case-sensitive.
                if (value.Equals(item.Value))
                {
                    find = true;
                    break;
                }
            }
            return find;
        }


        /// <summary>
        /// 選択されている項目のキーを返します。存在していない場合-1を返します。
        /// </summary>
        public int GetSelectedKey()
        {
            int key = -1;
            // RemoveItem keeps OldIndex inside the list, and the count check guards the empty case.
            if (0 <= OldIndex && 0 < Items.Count)
            {
                ComboBoxItem item = (ComboBoxItem)Items[OldIndex];
                key = item.Key;
            }
            return key;
        }


        /// <summary>
        /// 指定された項目のキーを選択します。
        /// </summary>
        public void SelectedByKey(int key)
        {
            for (int ii = 0; ii < Items.Count; ii++)
            {
                ComboBoxItem item = (ComboBoxItem)Items[ii];
                if (key == item.Key)
                {
                    // Setting SelectedIndex raises SelectedIndexChanged only when it changes, so
                    // the next lines store the pair even when the handler does not run.
                    this.SelectedIndex = ii;
                    OldIndex = ii;
                    OldValue = item.Value;
                    // The first matching key wins; with none, the selection stays as it was.
                    break;
                }
            }
        }


        /// <summary>
        /// 指定された項目を選択します。
        /// </summary>
        public void SelectecByValue(string value)
        {
            for (int ii = 0; ii < Items.Count; ii++)
            {
                ComboBoxItem item = (ComboBoxItem)Items[ii];
                // With duplicate display values the first one is selected.
                if (value.Equals(item.Value))
                {
                    this.SelectedIndex = ii;
                    OldIndex = ii;
                    OldValue = value;
                    break;
                }
            }
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }


        /// <summary>
        /// ComboBox用アイテム
        /// </summary>
        public class ComboBoxItem
        {
            /// <summary>
            /// 整数キー
            /// </summary>
            public int Key { get; set; }

            /// <summary>
            /// 文字列
            /// </summary>
            public string StringKey { get; set; }

            /// <summary>
            /// 表示値
            /// </summary>
            public string Value { get; set; }

            public ComboBoxItem()
            {
            }


            /// <summary>
            /// StringKey stays null for items made with an integer key.
            /// </summary>
            public ComboBoxItem(int key, string value)
            {
                this.Key = key;
                this.Value = value;
            }


            public ComboBoxItem(string key, string value)
            {
                this.StringKey = key;
                this.Value = value;
            }


            /// <summary>
            /// The combo box shows this text for the item.
            /// </summary>
            public override string ToString()
            {
                return Value;
            }
        }
    }
}
