/*
 * Renders a run of line breaks whose length is BreakCount. Value is not used. Escaping has nothing
 * to act on, so both rendering paths give the same text.
 */
namespace MyLib.File.HTMLFile.HTMLElement
{
    /*--------------------------------------------------*/
    public class HTMLBreakElement : IHTMLElement
    {
        /// <summary>
        /// Number of br tags to emit; the default constructor leaves it at 0, which renders as an
        /// empty string.
        /// </summary>
        public int BreakCount { get; set; }

        //------------------------------------------------------------
        public HTMLBreakElement()
            : base()
        {
        }

        //------------------------------------------------------------
        public HTMLBreakElement(int count)
            : base()
        {
            this.BreakCount = count;
        }

        //-----------------------------------------------------------------------
        //  IHTMLElement
        //-----------------------------------------------------------------------
        //------------------------------------------------------------
        public override HTMLElement getElementType()
        {
            return HTMLElement.Break;
        }
        //------------------------------------------------------------
        public override string EscapeValue()
        {
            // The output holds only fixed markup, so no escaping is applied and IsEscape has no
            // effect.
            return ToString();
        }
        //------------------------------------------------------------
        public override string ToString()
        {
            // Builds BreakCount placeholder characters, then replaces each one with a br tag plus
            // CRLF, so 3 gives three "<br/>\r\n" lines. A negative count makes the string
            // constructor throw ArgumentOutOfRangeException.
            return new string('@', this.BreakCount).Replace("@", "<br/>\r\n");
        }
    }
}
