/*
 * Renders one fixed hr tag. Value and IsEscape play no part in the output, so the raw and escaped
 * renderings are identical.
 */
namespace MyLib.File.HTMLFile.HTMLElement
{
    public class HTMLHorizontalRuleElement : IHTMLElement
    {
        /*--------------------------------------------------*/
        public HTMLHorizontalRuleElement()
            : base()
        {
        }

        /*--------------------------------------------------*/
        public HTMLHorizontalRuleElement(int count) : base()
        {
        }


        //-----------------------------------------------------------------------
        //  IHTMLElement
        //-----------------------------------------------------------------------
        //------------------------------------------------------------
        public override HTMLElement getElementType()
        {
            return HTMLElement.HorizontalRule;
        }
        //------------------------------------------------------------
        public override string EscapeValue()
        {
            // The output is constant markup, so escaping has nothing to do and the call simply
            // defers to ToString.
            return ToString();
        }
        //------------------------------------------------------------
        public override  string ToString()
        {
            return getHtml();
        }
        //------------------------------------------------------------
        private string getHtml()
        {
            return "<hr/>";
        }
    }
}
