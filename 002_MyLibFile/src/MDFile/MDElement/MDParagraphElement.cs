/*
 * Reads a Markdown paragraph from the file: the buffered line plus each following line until some
 * other element in the parse chain can start on it. The lines are kept in a private list and
 * returned joined by CRLF. The stop test walks the element chain from firstElement through GetNext
 * and skips paragraph entries. The line that ends the paragraph is pushed back with UndoRead so
 * that the next element reads it.
 */
using System.Collections.Generic;

namespace MyLib.File.MDFile.MDElement
{
    /*---------------------------------------------------------------------------
     * 段落
     *--------------------------------------------------------------------------*/
    public class MDParagraphElement : IMDElement
    {
        //-----------------------------------------------------------------------
        //  IMDElement
        //-----------------------------------------------------------------------
        public override ItemType getItemType()
        {
            return ItemType.Paragraph;
        }

        //-----------------------------------------------------------------------
        public override string GetValue()
        {
            // Lines are joined with CRLF; a single-line paragraph returns just that line.
            return string.Join("\r\n", _values);
        }

        //-----------------------------------------------------------------------
        public override bool CanParse(FileOperator file)
        {
            // Any line with a non-whitespace character qualifies, so a paragraph can start almost
            // anywhere.
            return (0 < file.BufData.Trim().Length);
        }

        //-----------------------------------------------------------------------
        protected override IMDElement ParaseItem(FileOperator file, IMDElement firstElement)
        {
            // The list is cleared because the same instance is reused for each paragraph parsed.
            _values.Clear();

            // The line already in the buffer, which CanParse accepted, is the first line of the
            // paragraph.
            _values.Add(file.BufData);

            // A line that no other element claims is appended, whatever it contains; the end of
            // the file also ends the paragraph.
            while (file.ReadLineToBuf())
            {
                if (canParseOthers(firstElement, file))
                {
                    // Putting the line back lets the element that claimed it parse it from the
                    // start.
                    file.UndoRead();
                    break;
                }

                _values.Add(file.BufData);
            }


            return this;
        }

        //-----------------------------------------------------------------------
        private bool canParseOthers(IMDElement firstElement, FileOperator file)
        {
            var result = false;

            // Paragraph entries are skipped, or every non-blank line would end the paragraph at
            // once. The other elements' CanParse may read ahead, as the table check does, and then
            // undo that read. For example, in a chain of table then paragraph, the line "|a|b|"
            // followed by "|--|--|" stops the paragraph.
            if (ItemType.Paragraph != firstElement.getItemType() && firstElement.CanParse(file))
            {
                result = true;
            }
            else
            {
                if (null != firstElement.GetNext())
                {
                    // Recurses down the chain, so the depth equals the number of elements after
                    // firstElement.
                    result = canParseOthers(firstElement.GetNext(), file);
                }
            }

            return result;

        }
        //-----------------------------------------------------------------------
        private List<string> _values = new List<string>();
    }
}
