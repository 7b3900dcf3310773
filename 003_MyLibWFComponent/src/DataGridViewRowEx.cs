/*
 * Adds typed helpers to a DataGridView row for setting and reading cell values and tooltips by
 * column index; DataGridViewEx uses it as its row template, so its rows can be cast to this type.
 */
using System.Windows.Forms;

namespace MyLib.WF.Component
{
    /// <summary>
    /// DataGridViewRow拡張
    /// </summary>
    public class DataGridViewRowEx : DataGridViewRow
    {
        /// <summary>
        /// セルの文字列をセットします。
        /// </summary>
        public void SetValue(int col, string value)
        {
            this.Cells[col].Value = value;
        }


        /// <summary>
        /// セルの真偽量をセットします。
        /// </summary>
        public void SetValue(int col, bool value)
        {
            this.Cells[col].Value = value;
        }


        /// <summary>
        /// セルの文字列を取得します。
        /// </summary>
        public string GetStringValue(int col)
        {
            // Throws NullReferenceException for an empty cell, whose Value is null.
            return this.Cells[col].Value.ToString();
        }


        /// <summary>
        /// セルの真偽量を取得します。
        /// </summary>
        public bool GetBoolValue(int col)
        {
            // The cell must hold a boxed bool; any other value throws InvalidCastException, and
            // null throws NullReferenceException.
            return (bool)this.Cells[col].Value;
        }


        /// <summary>
        /// セルのｺﾒﾝﾄをセットします。
        /// </summary>
        public void SetToolTipText(int col, string text)
        {
            this.Cells[col].ToolTipText = text;
        }
    }
}
