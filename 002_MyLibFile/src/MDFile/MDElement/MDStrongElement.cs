/*---------------------------------------------------------------------------
 * 強調
 *--------------------------------------------------------------------------*/
namespace MyLib.File.MDFile.MDElement
{
    /// <summary>
    /// Inline Markdown element for strong text marked with double underscores. It is recognised
    /// only within a string, never as a block.
    /// </summary>
    public class MDStrongElement : IMDElement
    {
        //-----------------------------------------------------------------------
        //  MyLib.File.MDFile.MDElement.IMDElement
        //-----------------------------------------------------------------------
        public override ItemType getItemType()
        {
            return ItemType.Strong;
        }

        //-----------------------------------------------------------------------
        public override string GetValue()
        {
            // Returns the Data group captured by the CanParse(string) pattern between the
            // underscore pairs.
            return GetGroupValue(GroupKey.Data);
        }
        //-----------------------------------------------------------------------
        public override bool CanParse(FileOperator file)
        {
            // Always false, so this element never claims a line while a file is parsed.
            return false;
        }
        //-----------------------------------------------------------------------
        public override bool CanParse(string data)
        {
            // Whitespace or the start must come before the opening pair, and whitespace or the end
            // must follow the closing pair. For example, "a __b__ c" captures "b", while "a__b__c"
            // does not match.
            string pattern = @"(?<=^|\s)__(?<{0}>.*?)__(?=\s|$)".Replace("{0}", GroupKey.Data);
            return IsMatches(pattern, data);
        }
        //-----------------------------------------------------------------------
        protected override IMDElement ParaseItem(FileOperator file, IMDElement firstElement)
        {
            // Parsing happens only inline, so no element is produced here.
            return null;
        }
    }
}
