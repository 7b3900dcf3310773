/*
 * A CheckBox with nothing added; the container constructor also registers the new check box with
 * the given container.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace MyLib.WF.Component
{
    /// <summary>
    /// CheckBox拡張
    /// </summary>
    public class CheckBoxEx : CheckBox
    {
        public CheckBoxEx()
        {
        }


        public CheckBoxEx(IContainer container)
        {
            container.Add(this);
        }
    }
}
