/*
 * Builds list markup step by step from calls that append fragments to a private list. ToString
 * joins the fragments with no separator. The caller must make the calls in document order: a start
 * tag, then list items of open tag, data and close tag, then the matching end tag. Nested lists
 * follow the same pattern. The class does not check that tags pair up. clear empties the buffer so
 * the instance can be reused.
 */
using System.Collections.Generic;

namespace MyLib.File.HTMLFile.HTMLElement
{
    public class HTMLListElement : IHTMLElement
    {

        public enum ListType
        {
            Unordered,
            Ordered
        }
        
        /// <summary>
        /// Fragments in the order they were added; a newline fragment follows each list open, list
        /// close and item close.
        /// </summary>
        private List<string> _tags = new List<string>();

        // コンストラクタ
        public HTMLListElement()
            : base()
        {
        }

        public HTMLListElement(string value)
            : base()
        {
            Value = value;
        }

        //-----------------------------------------------------------------------
        //  IHTMLElement
        //-----------------------------------------------------------------------
        //------------------------------------------------------------
        public override HTMLElement getElementType()
        {
            return HTMLElement.List;
        }
        //------------------------------------------------------------
        public override string EscapeValue()
        {
            // The fragments are returned as added, with no escaping, so any escaping of data must
            // happen before addData.
            return ToString();
        }
        //------------------------------------------------------------
        public override string ToString()
        {
            return string.Join("", _tags);
        }

        /// <summary>
        /// Must be called before building a second list with the same instance, or the earlier
        /// fragments stay in the output.
        /// </summary>
        public void clear()
        {
            _tags.Clear();
        }

        /// <summary>
        /// Ordered gives ol, and any other value gives ul. For example, start Unordered, start
        /// item, data "a", end item, end Unordered gives
        /// "&lt;ul&gt;\n&lt;li&gt;a&lt;/li&gt;\n&lt;/ul&gt;\n".
        /// </summary>
        public void addStartTag(HTMLListElement.ListType type)
        {
            if (ListType.Ordered == type)
            {
                _tags.Add("<ol>");
            }
            else
            {
                _tags.Add("<ul>");
            }
            _tags.Add("\n");
        }

        /// <summary>
        /// The type passed must match the one given to the matching start call; a mismatch is
        /// written as given.
        /// </summary>
        public void addEndTag(HTMLListElement.ListType type)
        {
            if (ListType.Ordered == type)
            {
                _tags.Add("</ol>");
            }
            else
            {
                _tags.Add("</ul>");
            }
            _tags.Add("\n");
        }

        /// <summary>
        /// No newline follows the open tag, so the item's data stays on the same line as li.
        /// </summary>
        public void addStartListTag()
        {
            _tags.Add("<li>");
        }

        public void addEndListTag()
        {
            _tags.Add("</li>");
            _tags.Add("\n");
        }

        /// <summary>
        /// Data is appended verbatim between the surrounding tags.
        /// </summary>
        public void addData(string data)
        {
            _tags.Add(data);
        }

    }
}
