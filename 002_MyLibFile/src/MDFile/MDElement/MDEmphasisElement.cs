/*
 * Finds **strong** spans inside a string for callers that use CanParse(string) and then NextMatch
 * for each span. It never accepts a whole line from the file, and ParaseItem returns null.
 */
using System;

namespace MyLib.File.MDFile.MDElement
{
    /// <summary>
    /// MD要素の強調の基底クラス
    /// </summary>
    public class MDEmphasisElement : IMDElement
    {
        /// <summary>
        /// アイテムを取得
        /// </summary>
        /// <see cref="MyLib.File.MDFile.MDElement.IMDElement.getItemType()"/>
        /// <returns>アイテムのタイプ</returns>
        public override ItemType getItemType()
        {
            return ItemType.Emphasis;
        }

        /// <summary>
        /// 表示文字を取得
        /// </summary>
        /// <see cref="MyLib.File.MDFile.MDElement.IMDElement.GetValue()"/>
        /// <return>文字</return>
        public override string GetValue()
        {
            // Returns the text between the asterisks of the match chosen by the last NextMatch.
            return GetGroupValue(GroupKey.Data);
        }

        /// <summary>
        /// マークの有無判定
        /// </summary>
        /// <param name="file">ファイル</param>
        /// <returns></returns>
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
            // A span must begin at the string's start or after whitespace, and end before
            // whitespace or the end; that whitespace stays outside the match. In "a **b** c", data
            // is "b", MatchIndex is 2 and MatchLength is 5.
            string pattern = @"(?<=^|\s)\*\*(?<{0}>.*?)\*\*(?=\s|$)";
            pattern = pattern.Replace( "{0}", GroupKey.Data );
            return IsMatches(pattern, data);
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
