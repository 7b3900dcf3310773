/*
 * Base class for every Markdown element parser and for the chain walk that links them. Parse reads
 * one line into FileOperator.BufData and asks each element, in _nextItem order, whether
 * CanParse(FileOperator) accepts it; the first that does runs ParaseItem, which may read more
 * lines. Inline elements override CanParse(string) instead and step through all matches with
 * NextMatch. The regex helpers keep the last match in instance fields, so ParaseItem, GetValue and
 * GetGroupValue read whatever the latest CanParse or NextMatch on the same instance left there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using MyLib.Util;

namespace MyLib.File.MDFile.MDElement
{
    /// <summary>
    /// マークダウンの要素基底クラス
    /// </summary>
    abstract public class IMDElement
    {
        /// <summary>
        /// keyにつける追加文字
        /// </summary>
        protected static class GroupKey
        {
            /// <summary>
            /// Group names used inside the elements' regular expressions; GetGroupValue looks
            /// groups up by these names.
            /// </summary>
            public const string Alt     = "alt";
            public const string Align   = "align";
            public const string Attrs   = "attrs";
            public const string Data    = "data";
            public const string Indent  = "indent";
            public const string Link    = "link";
            public const string Src     = "src";
            public const string Tag     = "tag";
            public const string Title   = "title";
            public const string Value   = "value";
        };

        /// <summary>
        /// 属性の区切り文字
        /// </summary>
        protected static class AttrKey
        {
            /// <summary>
            /// 属性の区切り文字
            /// </summary>
            public const char   Separator   = '&';

            /// <summary>
            /// Single-letter keys for image and table attribute text such as "w=100&amp;h=50".
            /// </summary>
            public const string Align   = "a";
            public const string ColSpan = "c";
            public const string Height  = "h";
            public const string RowSpan = "r";
            public const string Width   = "w";
        };

        /// <summary>
        /// Markdownの要素を明記
        /// </summary>
        public enum ItemType
        { 
            /// <summary>
            /// 空行
            /// </summary>
            Empty,

            /// <summary>
            /// アンカー
            /// </summary>
            Anchor,

            /// <summary>
            /// 引用
            /// </summary>
            Blockquotes,

            /// <summary>
            /// 挿入改行
            /// </summary>
            Break,

            /// <summary>
            /// コード
            /// </summary>
            Code,

            /// <summary>
            /// 強調
            /// </summary>
            Emphasis,

            /// <summary>
            /// 見出し
            /// </summary>
            Header,

            /// <summary>
            /// 水平線
            /// </summary>
            HorizontalRule,

            /// <summary>
            /// 画像
            /// </summary>
            Image,

            /// <summary>
            /// 打ち消し線
            /// </summary>
            LineThrough,

            /// <summary>
            /// リスト
            /// </summary>
            List,

            /// <summary>
            /// 文章中改行
            /// </summary>
            NewLine,

            /// <summary>
            /// 順序あるリスト
            /// </summary>
            OrderedList,

            /// <summary>
            /// パラグラフ
            /// </summary>
            Paragraph,

            /// <summary>
            /// 強い強調
            /// </summary>
            Strong,

            /// <summary>
            /// 順序のないリスト
            /// </summary>
            UnOrderedList,

            /// <summary>
            /// テーブル要素
            /// </summary>
            Table,
            
            /// <summary>
            /// 画像ブロック
            /// </summary>
            ImageBlock,
        }

        /// <summary>
        /// タイプを取得
        /// </summary>
        /// <returns></returns>
        abstract public ItemType getItemType();

        /// <summary>
        /// 解析した要素
        /// </summary>
        /// <returns></returns>
        abstract public string GetValue();

        /// <summary>
        /// 一致した要素の位置
        /// </summary>
        public int MatchIndex { get; set; }

        /// <summary>
        /// 文字列長
        /// </summary>
        public int MatchLength { get; set; }

        /// <summary>
        /// 解析可能判定
        /// </summary>
        /// <param name="file">ファイル</param>
        /// <returns>判定結果</returns>
        abstract public bool CanParse(FileOperator file);

        /// <summary>
        /// 解析
        /// </summary>
        /// <param name="file">ファイル</param>
        abstract protected IMDElement ParaseItem(FileOperator file, IMDElement firstElement);


        /// <summary>
        /// 解析
        /// </summary>
        /// <param name="file">ファイル</param>
        public IMDElement Parse(FileOperator file, IMDElement firstElement)
        {
            // The public entry passes nextItem as false, so the head element reads a fresh line
            // before the chain is tried.
            return Parse(file, firstElement, false );
        }

        /// <summary>
        /// 次の解析アイテムを追加
        /// </summary>
        /// <param name="item">アイテム</param>
        /// <returns>アイテム</returns>
        public IMDElement SetNext(IMDElement item)
        {
            // Returns the element just attached, not this one, so calls can be chained to build
            // the list; calling this twice on the same element replaces the earlier link.
            _nextItem = item;

            return _nextItem;
        }

        /// <summary>
        /// アイテムを取得
        /// </summary>
        /// <returns>アイテム</returns>
        public IMDElement GetNext()
        {
            return _nextItem;
        }


        /// <summary>
        /// MD要素存在判定
        /// </summary>
        /// <param name="data">文章</param>
        /// <returns>判定結果</returns>
        virtual public bool CanParse(string data)
        {
            // Line-level elements keep this default, so they never match inline text.
            return false;
        }

        /// <summary>
        /// 次の文字あり判定
        /// </summary>
        /// <returns>判定結果</returns>
        virtual public bool NextMatch()
        {
            // Walks the matches from last to first: after IsMatches finds three, successive calls
            // select indexes 2, 1 and 0, and the fourth call returns false. Because the walk goes
            // backwards, replacing text at MatchIndex does not shift the positions of the matches
            // still to come.
            --_currentIndex;
            if(_currentIndex < 0) {
                return false;
            }

            // MatchIndex and MatchLength are offsets into the string that was given to
            // CanParse(string).
            MatchIndex  = _matches[_currentIndex].Index;
            MatchLength = _matches[_currentIndex].Length;
            return true;
        }


        /// <summary>
        /// 正規表現マッチ
        /// </summary>
        /// <param name="pattern">パターン</param>
        /// <param name="data">処理対象</param>
        /// <returns>処理結果</returns>
        protected bool IsMatch(string pattern, string data)
        {
            // A new Regex is built on every call and kept in _regex, so ParaseItem can apply the
            // same pattern to later lines.
            _regex = new System.Text.RegularExpressions.Regex( pattern );
            _match = _regex.Match( data );
            // Single mode: GetGroupValue reads _match, and NextMatch plays no part.
            _currentIndex = 0;
            _isSingle = true;
            return _match.Success;
        }

        /// <summary>
        /// 正規表現マッチ
        /// </summary>
        /// <param name="pattern">パターン</param>
        /// <param name="data">処理対象</param>
        /// <returns>処理結果</returns>
        protected bool IsMatches(string pattern, string data)
        {
            _regex = new System.Text.RegularExpressions.Regex( pattern );
            _matches = _regex.Matches( data );
            // Starting at Count puts the index one past the end, so NextMatch must be called
            // before GetGroupValue, or the lookup goes out of range.
            _currentIndex = _matches.Count;
            _isSingle = false;
            return (0 < _matches.Count);
        }

        /// <summary>
        /// グループ値取得
        /// </summary>
        /// <param name="groupName">グループ名</param>
        /// <returns>グループ値</returns>
        protected string GetGroupValue(string groupName)
        {
            if(_isSingle) {
                // A group name that the pattern lacks yields an empty string rather than an error,
                // because Groups returns an unsuccessful group for it.
                return _match.Groups[groupName].Value;
            }
            return _matches[_currentIndex].Groups[groupName].Value;
        }

        /// <summary>
        /// 属性値解析
        /// </summary>
        /// <param name="attr">解析する属性文字列</param>
        /// <returns>解析結果の属性</returns>
        protected Dictionary<string, string> ParseAttrs(string attr)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();

            // Example: "W=100 & a=center&w=200" gives { w: "200", a: "center" }. Keys are trimmed
            // and lowercased, values are trimmed, and a later duplicate key overwrites an earlier
            // one.
            string[] attrs = attr.Split( AttrKey.Separator );
            foreach(var elem in attrs) {
                var wk = elem.Split( '=' );
                // A piece without '=' is skipped; when a piece has more than one '=', only the
                // text between the first and the second becomes the value.
                if(wk.Length < 2) {
                    continue;
                }

                // 属性文字列変換
                wk[0] = wk[0].ToLower().Trim();
                wk[1] = wk[1].Trim();

                // Dictionaryに格納
                if(result.ContainsKey( wk[0] )) {
                    result[wk[0]] = wk[1];
                }
                else {
                    result.Add(wk[0], wk[1]);
                }
            }

            return result;
        }

        /// <summary>
        /// エスケープされた文字を改名
        /// ex. \`xxx -> `xxx
        /// </summary>
        /// <param name="value">変換する文字列</param>
        /// <returns>変換後の文字列</returns>
        protected string UnEscapeValue(string value)
        {
            // Only the escaped backtick is undone; other backslash sequences stay as written.
            return value.Replace("\\`", "`");
        }
        

        /// <summary>
        /// regex
        /// </summary>
        protected Regex _regex = null;

        /// <summary>
        /// match
        /// </summary>
        protected Match _match = null;

        /// <summary>
        /// matches
        /// </summary>
        protected MatchCollection _matches = null;

        /// <summary>
        /// 現在のインデックス
        /// </summary>
        private int _currentIndex = 0;

        /// <summary>
        /// matches判定
        /// </summary>
        private bool _isSingle = false;

        /// <summary>
        /// 次のアイテム
        /// </summary>
        protected IMDElement _nextItem = null;


        /// <summary>
        /// 読み込み
        /// </summary>
        /// <param name="file">ファイル</param>
        /// <param name="firstElement">先頭の要素</param>
        /// <param name="nextItem">次のアイテムからの呼び出し</param>
        /// <returns>解析結果</returns>
        private IMDElement Parse(FileOperator file, IMDElement firstElement, bool nextItem)
        {
            IMDElement result = null;

            // 次のアイテムから読込
            if(!nextItem) {
                // When the call comes from a previous element, the line is already in BufData, so
                // only the head of the chain reads; at end of file null is returned.
                if(!file.ReadLineToBuf()) {
                    return result;
                }
            }

            // 自分の要素を解析可能
            if(CanParse(file)) {
                // ParaseItem runs straight after this element's own CanParse, so the regex state
                // that CanParse set is still current.
                result = ParaseItem(file, firstElement);
            }

            // 自分以外の要素を読み込む
            else if(_nextItem != null) {
                // Delegation keeps nextItem true; an element without a successor ends the walk
                // with null.
                result = _nextItem.Parse(file, firstElement, true);
            }

            return result;
        }
    }
}
