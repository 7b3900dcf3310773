/*
 * Base type for all HTML elements. It defines the element kind enumeration and the shared Value,
 * ClassName and IsEscape properties, plus a text escaping helper. Each subclass must give a raw
 * rendering through ToString and an escaped rendering through EscapeValue(), usually by calling
 * EscapeValue(string) on its parts.
 */
namespace MyLib.File.HTMLFile.HTMLElement
{
    public abstract class IHTMLElement
    {
        public enum HTMLElement
        {
            Anchor,
            Blockquotes,
            Break,
            Code,
            Header,
            HorizontalRule,
            Image,
            List,
            Paragraph,
            Strong,
            Table,
            Div,
            Emphasis,
            LineThrough,
        }
        /// <summary>
        /// Main text content; most element types wrap it in their tag.
        /// </summary>
        public string Value { get; set; }

        public string ClassName { get; set; }

        /// <summary>
        /// Defaults to false, so EscapeValue(string) returns its input unchanged unless this is
        /// set.
        /// </summary>
        public bool IsEscape { get; set; }

        public abstract HTMLElement getElementType();
        /// <summary>
        /// Declaring ToString abstract forces every subclass to provide its own raw rendering.
        /// </summary>
        public abstract override string ToString();
        public abstract string EscapeValue();

        /// <summary>
        /// The ampersand is replaced first, so entities produced by the later replacements are not
        /// escaped a second time. For example, a&lt;"b"&amp; becomes
        /// a&amp;lt;&amp;quot;b&amp;quot;&amp;amp;. With IsEscape false, a null value is returned
        /// as null.
        /// </summary>
        public string EscapeValue(string value)
        {
            string temp = value;
            if (IsEscape)
            {
                temp = temp.Replace("&", "&amp;");
                temp = temp.Replace("<", "&lt;");
                temp = temp.Replace(">", "&gt;");
                temp = temp.Replace("\"", "&quot;");
            }
            return temp;
        }


        protected IHTMLElement() : base()
        {
        }

    }

}
