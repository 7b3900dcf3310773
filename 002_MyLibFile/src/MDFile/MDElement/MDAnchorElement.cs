/*
 * Finds Markdown links of the form [title](link) inside a string. In the parser chain,
 * CanParse(FileOperator) always declines, so whole lines pass straight on. Callers use
 * CanParse(string) and then NextMatch for each link, reading GetValue for the title and getLink
 * for the target.
 */
using System;

namespace MyLib.File.MDFile.MDElement
{
    /// <summary>
    /// MD要素のリンクの基底クラス
    /// </summary>
    public class MDAnchorElement : IMDElement
    {
        /// <summary>
        /// アイテムを取得
        /// </summary>
        /// <see cref="MyLib.File.MDFile.MDElement.IMDElement.getItemType()"/>
        /// <returns>アイテムのタイプ</returns>
        public override ItemType getItemType()
        {
            return ItemType.Anchor;
        }

        /// <summary>
        /// 表示文字を取得
        /// </summary>
        /// <see cref="MyLib.File.MDFile.MDElement.IMDElement.GetValue()"/>
        /// <return>文字</return>
        public override string GetValue()
        {
            // Reads the match selected by the last NextMatch; calling this before NextMatch goes
            // out of range.
            return GetGroupValue(GroupKey.Title);
        }

        /// <summary>
        /// リンク取得
        /// </summary>
        /// <returns>リンク</returns>
        public string getLink()
        {
            return GetGroupValue(GroupKey.Link);
        }

        /// <summary>
        /// アンカー存在判定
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
            string pattern = @"\[(?<{0}>.*?)]\((?<{1}>.*?)\)";
            pattern = pattern.Replace("{0}", GroupKey.Title);
            pattern = pattern.Replace("{1}", GroupKey.Link);
            // The lazy groups stop at the first "](" and the first ")". For example, "see
            // [A](a.html) and [B](b.html)" yields two matches, and NextMatch returns B first, then
            // A.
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
