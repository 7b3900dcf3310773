/*
 * Recognises a horizontal rule line and returns itself with an empty value; nothing beyond the
 * current line is read.
 */
namespace MyLib.File.MDFile.MDElement
{
    /// <summary>
    /// MD要素の水平線基底クラス
    /// </summary>
    public class MDHorizontalLineElement : IMDElement
    {
        /// <summary>
        /// アイテムを取得
        /// </summary>
        /// <see cref="MyLib.File.MDFile.MDElement.IMDElement.getItemType()"/>
        /// <returns>アイテムのタイプ</returns>
        public override ItemType getItemType()
        {
            return ItemType.HorizontalRule;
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
        /// </summary>
        /// <see cref="MyLib.File.MDFile.MDElement.IMDElement.CanParse(FileOperator)"/>
        /// <param name="file">ファイル</param>
        /// <returns></returns>
        public override bool CanParse(FileOperator file)
        {
            // Each pattern takes a line of at least three characters made of one mark and
            // whitespace and ending with that mark. "---", "- - -", "___" and "* * *" match; "--"
            // and "-*-" do not. Because this element comes before the list in the chain, "* * *"
            // becomes a rule, while "* item" fails here and reaches the list.
            if(IsMatch("^[-\\s][-\\s]{1,}-$", file.BufData) ||
               IsMatch("^[_\\s][_\\s]{1,}_$", file.BufData) ||
               IsMatch("^[\\*\\s][\\*\\s]{1,}\\*$", file.BufData)) {
                return true;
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
            return this;
        }
    }
}
