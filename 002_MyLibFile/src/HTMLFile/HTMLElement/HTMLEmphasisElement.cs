/*---------------------------------------------------------------------------
 * 強調
 *--------------------------------------------------------------------------*/
namespace MyLib.File.HTMLFile.HTMLElement
{
    /// <summary>
    /// Renders Value in an em element; the raw and escaped paths share the private formatter.
    /// </summary>
    public class HTMLEmphasisElement : IHTMLElement
    {
        /*--------------------------------------------------*/
        public HTMLEmphasisElement()
            : base()
        {
        }

        //-----------------------------------------------------------------------
        //  IHTMLElement
        //-----------------------------------------------------------------------
        //------------------------------------------------------------
        public override HTMLElement getElementType()
        {
            return HTMLElement.Emphasis;
        }
        //------------------------------------------------------------
        public override string EscapeValue()
        {
            // Escapes Value only when IsEscape is set, since the base helper returns its input
            // unchanged otherwise.
            return getHtml(this.EscapeValue(this.Value));
        }
        //------------------------------------------------------------
        public override string ToString()
        {
            // Inserts Value without escaping, so any markup in it passes straight into the output.
            return getHtml(this.Value);
        }
        //------------------------------------------------------------
        private string getHtml(string value)
        {
            // For example, "note" gives <em>note</em>.
            return string.Format("<em>{0}</em>", value);
        }
    }
}
