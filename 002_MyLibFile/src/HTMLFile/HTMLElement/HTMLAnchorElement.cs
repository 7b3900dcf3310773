/*
 * Models an HTML link from two strings, Link and Title, and renders it as an a element with Link
 * as href and Title as its text. ToString inserts both as they are. EscapeValue first passes each
 * through the base class escaping, which changes text only when IsEscape is set. Both routes share
 * one formatting helper.
 */
namespace MyLib.File.HTMLFile.HTMLElement
{
    public class HTMLAnchorElement : IHTMLElement
    {
        public string Title { get; set; }
        public string Link { get; set; }

        /*--------------------------------------------------*/
        public HTMLAnchorElement()
            : base()
        {
        }

        //-----------------------------------------------------------------------
        //  IHTMLElement
        //-----------------------------------------------------------------------
        //------------------------------------------------------------
        public override HTMLElement getElementType()
        {
            return HTMLElement.Anchor;
        }
        //------------------------------------------------------------
        public override string EscapeValue()
        {
            // Link and Title must not be null when IsEscape is set, because the base escaping
            // calls Replace on each value.
            return getHtml(EscapeValue(this.Link), EscapeValue(this.Title));
        }
        //------------------------------------------------------------
        public override string ToString()
        {
            return getHtml(this.Link, this.Title);
        }

        /// <summary>
        /// Does no escaping of its own; the caller decides. For example, link "a.html" and title
        /// "Top" give &lt;a href="a.html"&gt;Top&lt;/a&gt;.
        /// </summary>
        private string getHtml(string link, string title)
        {
            return string.Format("<a href=\"{0}\">{1}</a>", link, title);
        }
    }
}
