/*
 * Renders Value as a heading element whose tag number comes from Level. Constructors can set Level
 * alone or with Value. The default constructor leaves Level at 0 and Value at its default. Only
 * EscapeValue escapes the text; the level is always written as a plain number.
 */
namespace MyLib.File.HTMLFile.HTMLElement
{
    public class HTMLHeaderElement : IHTMLElement
    {
        /// <summary>
        /// Not range-checked: Level 2 gives h2 tags, while an unset Level renders as h0.
        /// </summary>
        public int Level { get; set; }

        public HTMLHeaderElement()
            : base()
        {
        }

        public HTMLHeaderElement(int level)
            : base()
        {
            Level = level;
        }

        public HTMLHeaderElement(int level, string value)
            : base()
        {
            Level = level;
            Value = value;
        }


        //-----------------------------------------------------------------------
        //  IHTMLElement
        //-----------------------------------------------------------------------
        //------------------------------------------------------------
        public override HTMLElement getElementType()
        {
            return HTMLElement.Header;
        }
        //------------------------------------------------------------
        public override string EscapeValue()
        {
            // Level needs no escaping because it is an int, so only the text is passed through the
            // base helper.
            return getHtml(Level, EscapeValue(Value));
        }
        //------------------------------------------------------------
        public override string ToString()
        {
            return getHtml(Level, Value);
        }

        //------------------------------------------------------------
        private string getHtml(int level, string value)
        {
            // Placeholder {0} appears twice, so the opening and closing tags always share the same
            // level; for example, 2 and "Intro" give <h2>Intro</h2>.
            return string.Format("<h{0}>{1}</h{0}>", level, value);
        }

    }
}
