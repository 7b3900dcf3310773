/*
 * Parses a Markdown list that starts at the current line into a tree of ListItem objects. CanParse
 * accepts only a top-level start, "* " or a single digit followed by ". ". ParaseItem keeps
 * reading lines while they are list items and places each by its indent level under the right
 * parent; the first non-list line goes back with UndoRead. _items holds only top-level items,
 * which readNextItem returns in turn, while deeper items hang from their parent's Child list and
 * know their Parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace MyLib.File.MDFile.MDElement
{
    /// <summary>
    /// MD要素のリストクラス
    /// </summary>
    public class MDListElement : IMDElement
    {
        /// <summary>
        /// リストタイプ
        /// </summary>
        public enum ListType
        {
            /// <summary>
            /// 順序なしリスト
            /// </summary>
            Unordered,

            /// <summary>
            /// 順序ありリスト
            /// </summary>
            Ordered,
        }


        /// <summary>
        /// リストのアイテム
        /// </summary>
        public class ListItem
        {
            /// <summary>
            /// タイプ
            /// </summary>
            public ListType Type { get; set; }

            /// <summary>
            /// 深さ
            /// </summary>
            public int Level { get; set; }

            /// <summary>
            /// 値
            /// </summary>
            public string Value { get; set; }

            /// <summary>
            /// 親
            /// </summary>
            public ListItem Parent { get; set; }

            /// <summary>
            /// 子アイテム
            /// </summary>
            public List<ListItem> Child { get; set; }

            /// <summary>
            /// 初期化
            /// </summary>
            public ListItem() {}

            /// <summary>
            /// 初期化
            /// </summary>
            public ListItem(ListType type, string value)
            {
                this.Type = type;
                this.Value = value;
            }
        }


        /// <summary>
        /// 正規表現パターン
        /// </summary>
        private class RegexPattern
        {
            public const string RootUnorderedList = @"^\*[ ](?<value>.*)";
            public const string RootOrderedList   = @"^[0-9]\. (?<value>.*)";
            /// <summary>
            /// These patterns are anchored, and indent is the run of spaces before the marker at
            /// the start of the line.
            /// </summary>
            public const string UnorderedList = @"^(?<indent>[ ]*)\*[ ](?<value>.*)";
            public const string OrderedList   = @"^(?<indent>[ ]*)[0-9]+\.[ ](?<value>.*)";
        }


        /// <summary>
        /// インデント
        /// </summary>
        protected int Indent { get; set; }

        /// <summary>
        /// 値
        /// </summary>
        protected string Value { get; set; }

        /// <summary>
        /// アイテムを取得
        /// </summary>
        /// <see cref="MyLib.File.MDFile.MDElement.IMDElement.getItemType()"/>
        /// <returns>アイテムのタイプ</returns>
        public override ItemType getItemType()
        {
            return ItemType.List;
        }

        /// <summary>
        /// 表示文字を取得
        /// </summary>
        /// <see cref="MyLib.File.MDFile.MDElement.IMDElement.GetValue()"/>
        /// <return>文字</return>
        public override string GetValue()
        {
            // The list content is read through readNextItem, not through this value.
            return "";
        }

        /// <summary>
        /// 解析可能判定
        /// 
        /// data[0] = Hoge
        ///
        /// </summary>
        /// <see cref="MyLib.File.MDFile.MDElement.IMDElement.CanParse(FileOperator)"/>
        /// <param name="file">ファイル</param>
        /// <returns></returns>
        public override bool CanParse(FileOperator file)
        {
            // リスト要素正規表現
            var pattern = RegexPattern.RootOrderedList;
            // Only one digit is allowed before ". " at the start, so "10. x" does not start a list
            // while "1. x" and "* x" do; an indented line never starts one.
            var regex = new Regex( pattern );

            // [記号リスト] [. 数値リスト]
            if(regex.Match(file.BufData).Success) {
                return true;
            } 
            else {
                pattern = RegexPattern.RootUnorderedList;
                regex = new Regex( pattern );
                if(regex.Match(file.BufData).Success) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 解析
        /// </summary>
        /// <see cref="MyLib.File.MDFile.MDElement.IMDElement.Parse(FileOperator, IMDElement)"/>
        /// <param name="file">ファイル</param>
        protected override IMDElement ParaseItem(FileOperator file, IMDElement firstElement)
        {
            // The element is reused, so the previous list and the read position are reset here.
            _currentItemIndex = 0;
            _items.Clear();

            // リスト要素正規表現
            Regex ulRegex = new Regex( RegexPattern.UnorderedList );
            Regex olRegex = new Regex( RegexPattern.OrderedList );
            
            ListItem parent = new ListItem();
            parent.Parent = null;

            // CanParse has already accepted the root, so it is ordered when the ordered pattern
            // matches and unordered otherwise; it is stored at level 0 with no parent.
            if(olRegex.IsMatch( file.BufData )) {
                parent.Type = ListType.Ordered;
                var match = olRegex.Match(file.BufData);
                parent.Level = 0;
                parent.Value = match.Groups[GroupKey.Value].Value;
                _items.Add( parent );
            }
            else {
                parent.Type = ListType.Unordered;
                var match = ulRegex.Match(file.BufData);
                parent.Level = 0;
                parent.Value = match.Groups[GroupKey.Value].Value;
                _items.Add( parent );
            }

            // リストの要素を解析する
            ListItem node = parent;

            // ファイルの終わりまでループ
            while(file.ReadLineToBuf()) {

                // 同列の要素であるか判定する
                ListItem item = getItem( file, ulRegex, olRegex );

                // リストの要素でなければループ終了
                if(item == null) {
                    // A blank or non-list line ends the list and is handed back, so the next
                    // readItem parses it; at end of file the loop simply stops.
                    file.UndoRead();
                    break;
                }

                // リストの種類がルートと異なる場合
                // 例 - aaa  # リスト要素は次の行であるが種類が違うのでループを抜ける
                //   # bbb
                if(item.Level == 0 && parent.Type != item.Type) {
                    // A top-level item of the other kind ends this list, so "* a" followed by "1.
                    // b" yields two lists; below the top level, both kinds may mix.
                    file.UndoRead();
                    break;
                }

                // 現在のノードと同じ階層
                if(node.Level == item.Level) {
                    // A sibling takes the current node's parent; when there is no parent, it
                    // becomes another top-level item.
                    item.Parent = node.Parent;
                    if(item.Parent == null) {
                        _items.Add( item );
                    }
                    else {
                        item.Parent.Child.Add( item );
                    }
                    node = item;
                }

                // 現在のノードより小さい＝子要素
                else if(node.Level < item.Level) {
                    // Any deeper indent makes the item a child of the current node, even when the
                    // indent skips a level, such as 0 followed by 2.
                    if(node.Child == null) {
                        node.Child = new List<ListItem>();
                    }
                    node.Child.Add( item );
                    item.Parent = node;
                    node = item;
                }

                // 現在のノードより大きい＝１～複数の親兄弟
                else if(node.Level > item.Level) {
                    // The loop climbs parents until it reaches a node no deeper than the item. Trace:
                    // "* a" (0), "    * b" (1), "        * c" (2), then "* d" (0). From c the loop
                    // moves to b and then to a; since a has level 0, d joins _items beside a,
                    // giving [a, d] with b under a and c under b.
                    while(item.Level < node.Level) {
                       node = node.Parent;
                    }
                    item.Parent = node.Parent;
                    if(node.Level == 0) {
                        _items.Add( item );
                    }
                    else {
                        // Otherwise the item joins the children of the parent of the node reached,
                        // becoming that node's sibling.
                        node.Parent.Child.Add( item );
                    }
                    node = item;
                }
            }

            return this;
        }

        /// <summary>
        /// アイテムを取得
        /// </summary>
        /// <returns></returns>
        public ListItem readNextItem()
        {
            ListItem item = null;

            // Returns the top-level items in order, and null once all have been read; nested items
            // are reached through Child.
            if(_currentItemIndex < _items.Count) {
                item = _items[_currentItemIndex];
                _currentItemIndex++;
            }

            return item;
        }


        /// <summary>
        /// 次の行を取得
        /// </summary>
        /// <param name="file">ファイル</param>
        /// <param name="ulRegex">記号リスト判定正規表現</param>
        /// <param name="olRegex">数値リスト判定正規表現</param>
        /// <returns>リストアイテム</returns>
        private ListItem getItem(FileOperator file, Regex ulRegex, Regex olRegex)
        {
            ListItem item = new ListItem();
            Match match;

            // [記号リスト] 
            if(ulRegex.IsMatch( file.BufData )) {
                // The unordered pattern is tried first, so a line that matches both patterns is
                // treated as unordered.
                item.Type = ListType.Unordered;
                match = ulRegex.Match(file.BufData);
            }

            // [. 数値リスト]
            else if(olRegex.IsMatch( file.BufData )) {
                item.Type = ListType.Ordered;
                match = olRegex.Match(file.BufData);
            }

            // 解析不能
            else {
                return null;
            }

            item.Value = match.Groups[GroupKey.Value].Value;
            // Integer division: 0 to 3 spaces give level 0, 4 to 7 give 1, and 8 give 2.
            item.Level = match.Groups[GroupKey.Indent].Value.Length / 4;

            return item;
        }


        /// <summary>
        /// 現在のインデックス
        /// </summary>
        private int _currentItemIndex = 0;

        /// <summary>
        /// 定義リスト
        /// </summary>
        private List<ListItem> _items = new List<ListItem>();
    }
}
