/*
 * Renders a single br tag with no line terminator. Value and IsEscape play no part in it.
 */
namespace MyLib.File.HTMLFile.HTMLElement
{
    /*--------------------------------------------------*/
    public class HTMLInlineBreakElement : IHTMLElement
    {
        /*--------------------------------------------------*/
        public HTMLInlineBreakElement()
            : base()
        {
        }

        //-----------------------------------------------------------------------
        //  IHTMLElement
        //-----------------------------------------------------------------------
        //------------------------------------------------------------
        public override HTMLElement getElementType()
        {
            // Reports the same element kind as HTMLBreakElement, so code that switches on the
            // element type cannot tell the two apart.
            return HTMLElement.Break;
        }
        //------------------------------------------------------------
        public override string EscapeValue()
        {
            return ToString();
        }
        //------------------------------------------------------------
        public override string ToString()
        {
            // Unlike HTMLBreakElement, no CRLF follows the tag, so the next content continues on
            // the same source line.
            return "<br/>";
        }
    }
}
