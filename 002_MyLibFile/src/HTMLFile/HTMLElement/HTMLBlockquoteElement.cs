/*
 * Wraps the inherited Value in a blockquote element. ToString emits Value as it is, while
 * EscapeValue runs it through the base escaping first. The base escaping only alters text when
 * IsEscape is true. Both methods share one private formatter, so the markup is defined in one
 * place.
 */
namespace MyLib.File.HTMLFile.HTMLElement
{
    /*--------------------------------------------------*/
    public class HTMLBlockquoteElement : IHTMLElement
    {
        //------------------------------------------------------------
        public HTMLBlockquoteElement()
            : base()
        {
        }

        //------------------------------------------------------------
        public HTMLBlockquoteElement(string value)
            : base()
        {
            // Stores the text in the base Value property, which both rendering paths read.
            Value = value;
        }


        //-----------------------------------------------------------------------
        //  IHTMLElement
        //-----------------------------------------------------------------------
        //------------------------------------------------------------
        public override HTMLElement getElementType()
        {
            return HTMLElement.Blockquotes;
        }
        //------------------------------------------------------------
        public override string EscapeValue()
        {
            // With IsEscape set, the value "a<b" renders as <blockquote>a&lt;b</blockquote>;
            // without it, the value is inserted unchanged.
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
            // Adds no line breaks around the value, so any CRLF in Value is kept inside the
            // element.
            return string.Format("<blockquote>{0}</blockquote>", value);
        }
    }
}
