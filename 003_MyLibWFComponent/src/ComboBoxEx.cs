/*
 * Extends the WinForms combo box so it holds key/value items and keeps its own record of the
 * selected index and text. The constructor subscribes a handler that copies SelectedIndex and Text
 * into OldIndex and OldValue after each change. The add, remove and select methods update that
 * record themselves, so GetSelectedKey can read the key through OldIndex. Every entry is expected
 * to be a nested ComboBoxItem, since the lookup methods cast each one to it. Items added with a
 * string key keep Key at 0, so integer-key lookups also see them under key 0.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace MyLib.WF.Component
{
    /// <summary>
    /// combobox拡張
    /// </summary>
    public class ComboBoxEx : ComboBox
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

        public ComboBoxEx()
        {
            InitializeComponent();
            this.SelectedIndexChanged += new EventHandler(ComboBoxEx_SelectedIndexChanged);
            // -1 together with an empty string means nothing is selected; GetSelectedKey returns
            // -1 in that state.
            OldIndex = -1;
            OldValue = "";
        }


        /// <summary>
        /// Runs after each selection change; Text then holds the chosen item's display text, which
        /// ComboBoxItem.ToString supplies from Value.
        /// </summary>
        void ComboBoxEx_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (0 <= this.SelectedIndex)
            {
                OldValue = this.Text;
            }
            else
            {
                // SelectedIndex -1 means the selection was cleared, so the stored text is emptied
                // to match.
                OldValue = "";
            }
            OldIndex = this.SelectedIndex;
        }

        /// <summary>
        /// 整数を使って追加します。
        /// </summary>
        public void AddItem(int key, string value)
        {
            // The list shows this item's Value; StringKey stays null.
            Items.Add(new ComboBoxItem(key, value));
        }


        /// <summary>
        /// 文字列を使って追加します。
        /// </summary>
        public void AddItem(string key, string value)
        {
            // Key stays 0 on this item, so RemoveItem(0), SelectedByKey(0) and GetSelectedKey
            // treat it like an item added with integer key 0.
            Items.Add(new ComboBoxItem(key, value));
        }


        /// <summary>
        /// 指定された項目をコンボボックスから削除します。（整数キー用)
        /// </summary>
        public void RemoveItem(int key)
        {
            for (int ii = 0; ii < Items.Count; ii++)
            {
                // Throws InvalidCastException if an entry was added through Items directly rather
                // than as a ComboBoxItem.
                ComboBoxItem item = (ComboBoxItem)Items[ii];
                if (key == item.Key)
                {
                    // The stored selection follows the removal: it moves up when an earlier item
                    // goes, and is cleared when the selected item goes.
                    if (ii < OldIndex)
                    {
                        // For example, with OldIndex 3 and the item at index 1 removed, OldIndex
                        // becomes 2 and still points at the same item.
                        OldIndex--;
                    }
                    else if (ii == OldIndex)
                    {
                        OldIndex = -1;
                        OldValue = "";
                    }
                    Items.RemoveAt(ii);
                    // Only the first item with a matching key is removed; if none matches, nothing
                    // changes.
                    return;
                }
            }
        }


        /// <summary>
        /// コンボボックスの値リストの中に値が存在しているか
        /// </summary>
        public bool ContainsValue(string value)
        {
            bool find = false;
            foreach(ComboBoxItem item in Items)
            {
                // value must not be null, since Equals is called on it; the comparison is ordinal
                // and case-sensitive.
                if(value.Equals(item.Value))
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
            // Reads through OldIndex rather than SelectedIndex, so the result follows the record
            // kept by the handler and by the select and remove methods.
            if(-1 < OldIndex)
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
            for(int ii=0;ii<Items.Count;ii++)
            {
                ComboBoxItem item = (ComboBoxItem)Items[ii];
                if(key == item.Key )
                {
                    // Setting SelectedIndex raises SelectedIndexChanged only when the index
                    // changes; the assignments that follow store the pair even when the index was
                    // already ii and the handler does not run.
                    this.SelectedIndex = ii;
                    OldIndex = ii;
                    OldValue = item.Value;
                    // The first match wins; with no match the selection is left as it was.
                    break;
                }
            }
        }


        /// <summary>
        /// 指定された項目を選択します。
        /// </summary>
        public void SelectecByValue(string value)
        {
            for(int ii=0;ii<Items.Count;ii++)
            {
                ComboBoxItem item = (ComboBoxItem)Items[ii];
                // Matches on display text, so with duplicate values the first one is selected.
                if(value.Equals(item.Value))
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
                // The container is created in InitializeComponent and released here together with
                // the control.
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
            public int Key {get;set;}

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


            public ComboBoxItem(int key ,string value)
            {
                this.Key = key;
                this.Value = value;
            }


            public ComboBoxItem(string key, string value)
            {
                this.StringKey = key;
                this.Value = value;
            }


            public override string ToString()
            {
                return Value;
            }
        }
    }
}
