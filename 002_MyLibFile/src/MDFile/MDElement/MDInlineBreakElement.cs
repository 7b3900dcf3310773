/*
 * Detects a break marker at the end of a given string: text, then a space, then one more character
 * from the pattern's set. It never accepts a line from the file, so it works only through
 * CanParse(string) followed by GetValue.
 */
using System;

namespace MyLib.File.MDFile.MDElement
{
    /// <summary>
    /// インライン改行出力
    /// </summary>
    public class MDInlineBreakElement : IMDElement
    {
        /// <summary>
        /// アイテムを取得
        /// </summary>
        /// <see cref="MyLib.File.MDFile.MDElement.IMDElement.getItemType()"/>
        /// <returns>アイテムのタイプ</returns>
        public override ItemType getItemType()
        {
            return ItemType.Break;
        }

        /// <summary>
        /// 文字取得
        /// </summary>
        /// <see cref="MyLib.File.MDFile.MDElement.IMDElement.GetValue()"/>
        /// <return>文字</return>
        public override string GetValue()
        {
            string result = null;

            // Each call moves to the next match and returns the text before the marker; once the
            // matches are used up, it returns null.
            if(NextMatch()) {
                result = GetGroupValue(GroupKey.Data);
            }

            return result;
        }

        /// <summary>
        /// ファイルからの解析不要のため嘘判定
        /// </summary>
        /// <param name="file">解析対象のファイル</param>
        /// <returns>処理結果</returns>
        public override bool CanParse(FileOperator file)
        {
            return false;
        }

        /// <summary>
        /// 解析可能判定
        /// 
        /// data[0] = Hoge
        ///
        /// </summary>
        /// <see cref="MyLib.File.MDFile.MDElement.IMDElement.CanParse(FileOperator)"/>
        /// <param name="data">解析するデータ</param>
        /// <returns></returns>
        public override bool CanParse(string data)
        {
            // The $ anchor allows at most one match, one that ends at the end of the string.
            string pattern = @"(?<{0}>.*) [  ]$";
            pattern = pattern.Replace( "{0}", GroupKey.Data );
            return IsMatches( pattern, data );
        }

        /// <summary>
        /// 解析
        /// </summary>
        /// <see cref="MyLib.File.MDFile.MDElement.IMDElement.Parse(FileOperator, IMDElement)"/>
        /// <param name="file">ファイル</param>
        protected override IMDElement ParaseItem(FileOperator file, IMDElement firstElement)
        {
            return null;
        }
    }
}
