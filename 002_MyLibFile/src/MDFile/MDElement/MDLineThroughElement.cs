/*---------------------------------------------------------------------------
 * 打ち消し
 *--------------------------------------------------------------------------*/
namespace MyLib.File.MDFile.MDElement
{
    /// <summary>
    /// Inline Markdown element for text struck through with double tildes. It is detected only
    /// within a string, never as a block read from a file.
    /// </summary>
    public class MDLineThroughElement : IMDElement
    {
        //-----------------------------------------------------------------------
        //  MyLib.File.MDFile.MDElement.IMDElement
        //-----------------------------------------------------------------------
        public override ItemType getItemType()
        {
            return ItemType.LineThrough;
        }

        //-----------------------------------------------------------------------
        public override string GetValue()
        {
            // Returns the Data group, which the CanParse(string) pattern captures between the two
            // tilde pairs.
            return GetGroupValue(GroupKey.Data);
        }
        //-----------------------------------------------------------------------
        public override bool CanParse(FileOperator file)
        {
            // Always false, so this element never starts a block while a file is read line by
            // line.
            return false;
        }
        //-----------------------------------------------------------------------
        public override bool CanParse(string data)
        {
            // The opening pair must follow the start or a whitespace character, and the closing
            // pair must precede whitespace or the end. The lazy capture stops at the first closing
            // pair. For example, "a ~~old~~ b" matches with "old", while "a~~old~~b" does not
            // match.
            string pattern = @"(?<=^|\s)~~(?<{0}>.*?)~~(?=\s|$)".Replace("{0}", GroupKey.Data);
            return IsMatches(pattern, data);
        }
        //-----------------------------------------------------------------------
        protected override IMDElement ParaseItem(FileOperator file, IMDElement firstElement)
        {
            // No block parsing happens for this inline element, so no element is produced.
            return null;
        }
    }
}
