/*
 * Collects consecutive quoted lines into one block and stores each line without its quote
 * mark; GetValue joins them with Environment.NewLine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace MyLib.File.MDFile.MDElement
{
    /// <summary>
    /// MD要素の引用の基底クラス
    /// </summary>
    public class MDBlockquotesElement : IMDElement
    {
        /// <summary>
        /// 引用マーク（先頭の要素と別）
        /// </summary>
        private const string MDTag = "> ";


        /// <summary>
        /// 要素約物を取得
        /// </summary>
        public override ItemType getItemType()
        {
            return ItemType.Blockquotes;
        }

        /// <summary>
        /// 解析した要素を取得
        /// </summary>
        public override string GetValue()
        {
            return String.Join( Environment.NewLine, _values );
        }


        /// <summary>
        /// 引用存在判定
        /// </summary>
        /// <param name="file">ファイル</param>
        /// <returns></returns>
        public override bool CanParse(FileOperator file)
        {
            // The line must start with '>', and one space after it is part of the mark, so "> hi"
            // gives "hi".
            string pattern = @"^> ?(?<{0}>.*)";
            pattern = pattern.Replace( "{0}", GroupKey.Data );
            return IsMatch( pattern, file.BufData );
        }

        /// <summary>
        /// データを解析
        /// </summary>
        protected override IMDElement ParaseItem(FileOperator file, IMDElement firstElement)
        {
            _values.Clear();

            // 先頭データ
            string data = file.BufData;
            do
            {
                // タグを除いたデータを取得
                Match match = _regex.Match( data );
                // _regex is the one CanParse just built, so the first line always matches. Later
                // lines are read with ReadLine, so BufData keeps the first line. The first later
                // line that does not match is handed back with UndoRead, so the next readItem sees
                // it.
                if(!match.Success) {
                    file.UndoRead();
                    break;
                }
                _values.Add( match.Groups[GroupKey.Data].Value );

                // データ読込
            } while ((data = file.ReadLine()) != null);


            return this;
        }

        // 複数行格納
        private List<string> _values = new List<string>();
    }
}
