/*
 * A Button with nothing added; the container constructor also registers the new button with the
 * given container.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace MyLib.WF.Component
{
    /// <summary>
    /// Button拡張
    /// </summary>
    public class ButtonEx : Button
    {
        public ButtonEx()
        {
        }


        public ButtonEx(IContainer container)
        {
            container.Add(this);
        }
    }
}
