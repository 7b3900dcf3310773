/*
 * The last element of the parser chain. It accepts a blank or whitespace-only line and returns
 * itself with an empty value.
 */
using System;

namespace MyLib.File.MDFile.MDElement
{
    /// <summary>
    /// MD要素の何も無いクラス
    /// </summary>
    public class MDEmptyElement : IMDElement
    {
        /// <summary>
        /// アイテムを取得
        /// </summary>
        /// <see cref="MyLib.File.MDFile.MDElement.IMDElement.getItemType()"/>
        /// <returns>アイテムのタイプ</returns>
        public override ItemType getItemType()
        {
            return ItemType.Empty;
        }

        /// <summary>
        /// 表示文字を取得
        /// </summary>
        /// <see cref="MyLib.File.MDFile.MDElement.IMDElement.GetValue()"/>
        /// <return>文字</return>
        public override string GetValue()
        {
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
            // Trim removes all whitespace, so a line of spaces or tabs counts as empty. A
            // non-blank line that reaches this point is declined, and Parse then returns null.
            return (file.BufData.Trim().Length == 0);
        }

        /// <summary>
        /// 解析
        /// </summary>
        /// <see cref="MyLib.File.MDFile.MDElement.IMDElement.Parse(FileOperator, IMDElement)"/>
        /// <param name="file">ファイル</param>
        protected override IMDElement ParaseItem(FileOperator file, IMDElement firstElement)
        {
            // Nothing is read ahead, so the next readItem continues with the following line.
            return this;
        }
    }
}
