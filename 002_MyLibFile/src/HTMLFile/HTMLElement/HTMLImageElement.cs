/*
 * Describes an img element by four string attributes, each of which starts empty. Both rendering
 * paths share a formatter. It always writes src and alt, and writes width and height only when
 * they are non-empty. EscapeValue escapes all four values before formatting; ToString leaves them
 * unchanged.
 */
namespace MyLib.File.HTMLFile.HTMLElement
{
    public class HTMLImageElement : IHTMLElement
    {
        public string   Src { get; set; }
        public string   Alt { get; set; }
        public string Width { get; set; }
        public string Height { get; set; }

        // コンストラクタ
        public HTMLImageElement() : base()
        {
            // All four start empty, so the formatter's Length checks work on a fresh instance, and
            // width and height are omitted until set.
            Src   = "";
            Alt   = "";
            Width = "";
            Height = "";
        }

        //-----------------------------------------------------------------------
        //  IHTMLElement
        //-----------------------------------------------------------------------
        //------------------------------------------------------------
        public override HTMLElement getElementType()
        {
            return HTMLElement.Image;
        }
        //------------------------------------------------------------
        public override string EscapeValue()
        {
            // Width and Height are escaped too, because they are also written inside quoted
            // attributes.
            return getHtml(EscapeValue(Src), EscapeValue(Alt), EscapeValue(Width), EscapeValue(Height));
        }
        //------------------------------------------------------------
        public override string ToString()
        {
            return getHtml(Src, Alt, Width, Height);
        }

        //------------------------------------------------------------
        private string getHtml(string src, string alt, string widthValue, string heightValue)
        {
            string width = "";
            string height = "";
            // An empty width or height drops that attribute, while src and alt appear even when
            // empty. For example, Src "a.png", Alt "" and Width "100" give <img src="a.png" alt=""
            // width="100"/>.
            if (0 < widthValue.Length)
            {
                width = " width=\"" + widthValue + "\"";
            }
            if (0 < heightValue.Length)
            {
                height = " height=\"" + heightValue + "\"";
            }
            return string.Format("<img src=\"{0}\" alt=\"{1}\"{2}{3}/>", src, alt, width, height);
        }
    }
}
