/*
 * Parses a heading line made of one to six '#' and a space. Level is the number of '#', and
 * GetValue is the text after the space.
 */
using System;

namespace MyLib.File.MDFile.MDElement
{
    /// <summary>
    /// MD要素の見出し基底クラス
    /// </summary>
    public class MDHeaderElement : IMDElement
    {
        /// <summary>
        /// 深さ
        /// </summary>
        public int Level { get; private set; }

        /// <summary>
        /// アイテムを取得
        /// </summary>
        /// <see cref="MyLib.File.MDFile.MDElement.IMDElement.getItemType()"/>
        /// <returns>アイテムのタイプ</returns>
        public override ItemType getItemType()
        {
            return ItemType.Header;
        }

        /// <summary>
        /// 表示文字を取得
        /// </summary>
        /// <see cref="MyLib.File.MDFile.MDElement.IMDElement.GetValue()"/>
        /// <return>文字</return>
        public override string GetValue()
        {
            // Re-reads the group from the stored match, so the value holds until this instance's
            // next CanParse.
            return GetGroupValue(GroupKey.Data);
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
            string pattern = @"(?<{0}>^#{1,6}) (?<{1}>.*)";
            pattern = pattern.Replace( "{0}", GroupKey.Tag );
            pattern = pattern.Replace( "{1}", GroupKey.Data );
            // Example: "### Setup" gives tag "###" and data "Setup", so Level is 3. "#Title", with
            // no space, fails, and so does a line of seven '#', because ^ pins the marks to the
            // line start and a space must follow them.
            return IsMatch( pattern, file.BufData );
        }

        /// <summary>
        /// 解析
        /// </summary>
        /// <see cref="MyLib.File.MDFile.MDElement.IMDElement.Parse(FileOperator, IMDElement)"/>
        /// <param name="file">ファイル</param>
        protected override IMDElement ParaseItem(FileOperator file, IMDElement firstElement)
        {
            // ＃のみを抽出
            Level = GetGroupValue(GroupKey.Tag).Length;
            return this;
        }
    }
}
