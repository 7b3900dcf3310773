/*
 * Renders Value in a div element with an optional align attribute. Align starts empty, and the
 * attribute is added only when the trimmed Align has text. EscapeValue escapes both Align and
 * Value before formatting; ToString uses them as they are.
 */
namespace MyLib.File.HTMLFile.HTMLElement
{
    public class HTMLDivElement : IHTMLElement
    {
        public string Align { get; set; }

        /*--------------------------------------------------*/
        public HTMLDivElement() : base()
        {
            // Starts empty so that rendering omits the align attribute until a value is assigned.
            Align = "";
        }

        //-----------------------------------------------------------------------
        //  IHTMLElement
        //-----------------------------------------------------------------------
        //------------------------------------------------------------
        public override HTMLElement getElementType()
        {
            return HTMLElement.Div;
        }
        //------------------------------------------------------------
        public override string EscapeValue()
        {
            // Align is escaped as well as Value, because it ends up inside a quoted attribute.
            return getHtml(this.EscapeValue(this.Align), this.EscapeValue(Value));
        }
        //------------------------------------------------------------
        public override string ToString()
        {
            return getHtml(this.Align, this.Value);
        }
        //------------------------------------------------------------
        private string getHtml(string alignValue, string value)
        {
            // Trimming happens after escaping, so a whitespace-only Align counts as empty. For
            // example, Align "center" and Value "hi" give <div align="center">hi</div>.
            string align = alignValue.Trim();
            if (0 < align.Length)
            {
                align = " align=\"" + align + "\"";
            }

            return string.Format("<div{0}>{1}</div>", align, value);
        }
    }
}
