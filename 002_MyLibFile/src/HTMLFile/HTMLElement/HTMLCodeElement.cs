/*
 * Renders Value as a code block by nesting a pre element inside a code element. The raw and
 * escaped paths differ only in whether Value first goes through the base escaping.
 */
namespace MyLib.File.HTMLFile.HTMLElement
{
    public class HTMLCodeElement : IHTMLElement
    {
        public HTMLCodeElement() : base()
        {
        }
        public HTMLCodeElement(string value) : base()
        {
            this.Value = value;
        }


        //-----------------------------------------------------------------------
        //  IHTMLElement
        //-----------------------------------------------------------------------
        //------------------------------------------------------------
        public override HTMLElement getElementType()
        {
            return HTMLElement.Code;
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
            // The pre element keeps the value's whitespace and line breaks; for example "x = 1"
            // gives <code><pre>x = 1</pre></code>.
            return string.Format("<code><pre>{0}</pre></code>", value);
        }

    }
}
