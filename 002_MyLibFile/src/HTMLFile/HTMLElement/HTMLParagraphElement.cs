/*
 * Wraps Value in a p element. The text is escaped on the EscapeValue path and left unchanged on
 * the ToString path. Both paths use one private formatter.
 */
namespace MyLib.File.HTMLFile.HTMLElement
{
    public class HTMLParagraphElement : IHTMLElement
    {
        // コンストラクタ
        public HTMLParagraphElement() : base()
        {
        }
        /// <summary>
        /// Stores the paragraph text in the base Value property read by both rendering paths.
        /// </summary>
        public HTMLParagraphElement(string value) : base()
        {
            Value = value;
        }

        //-----------------------------------------------------------------------
        //  IHTMLElement
        //-----------------------------------------------------------------------
        //------------------------------------------------------------
        public override HTMLElement getElementType()
        {
            return HTMLElement.Paragraph;
        }
        //------------------------------------------------------------
        public override string EscapeValue()
        {
            return getHtml(EscapeValue(Value));
        }
        //------------------------------------------------------------
        public override string ToString()
        {
            return getHtml(Value);
        }
        //------------------------------------------------------------
        private string getHtml(string value)
        {
            // For example, "Hello" gives <p>Hello</p>; line breaks inside Value are kept in the
            // element.
            return string.Format("<p>{0}</p>", value);
        }
    }
}
