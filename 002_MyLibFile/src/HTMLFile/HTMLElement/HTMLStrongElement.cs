/*
 * Renders Value in a strong element. EscapeValue escapes the text through the base helper first,
 * and ToString inserts it unchanged.
 */
namespace MyLib.File.HTMLFile.HTMLElement
{
    /*--------------------------------------------------*/
    public class HTMLStrongElement : IHTMLElement
    {
        /*--------------------------------------------------*/
        public HTMLStrongElement()
            : base()
        {
        }

        //-----------------------------------------------------------------------
        //  IHTMLElement
        //-----------------------------------------------------------------------
        //------------------------------------------------------------
        public override HTMLElement getElementType()
        {
            return HTMLElement.Strong;
        }
        //------------------------------------------------------------
        public override string EscapeValue()
        {
            // Escaping takes effect only when IsEscape is true.
            return getHtml(this.EscapeValue(this.Value));
        }
        //------------------------------------------------------------
        public override string ToString()
        {
            return getHtml(this.Value);
        }
        //------------------------------------------------------------
        private string getHtml(string value)
        {
            // For example, "bold" gives <strong>bold</strong>.
            return string.Format("<strong>{0}</strong>", value);
        }
    }
}
