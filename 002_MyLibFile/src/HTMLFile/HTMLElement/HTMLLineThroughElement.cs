/*
 * Shows Value with a line through it, using a span with an inline text-decoration style. Escaping
 * applies only on the EscapeValue path and only when IsEscape is set.
 */
namespace MyLib.File.HTMLFile.HTMLElement
{
    /*--------------------------------------------------*/
    public class HTMLLineThroughElement : IHTMLElement
    {
        /*--------------------------------------------------*/
        public HTMLLineThroughElement()
            : base()
        {
        }

        //-----------------------------------------------------------------------
        //  IHTMLElement
        //-----------------------------------------------------------------------
        //------------------------------------------------------------
        public override HTMLElement getElementType()
        {
            return HTMLElement.LineThrough;
        }
        //------------------------------------------------------------
        public override string EscapeValue()
        {
            // The value passes through the base helper, which leaves it unchanged unless IsEscape
            // is true.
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
            // For example, "old" gives <span style="text-decoration:line-through">old</span>.
            return string.Format("<span style=\"text-decoration:line-through\">{0}</span>", value);
        }
    }
}
