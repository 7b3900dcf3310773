/*
 * A TextBox with nothing added; the container constructor also registers the new text box with the
 * given container.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace MyLib.WF.Component
{
    /// <summary>
    /// TextBox拡張
    /// </summary>
    public class TextBoxEx : TextBox
    {
        public TextBoxEx()
        {
        }


        public TextBoxEx(IContainer container)
        {
            container.Add(this);
        }
    }
}
