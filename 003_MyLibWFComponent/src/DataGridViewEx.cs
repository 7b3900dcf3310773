using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace MyLib.WF.Component
{
    /// <summary>
    /// DataGridView拡張
    /// </summary>
    public class DataGridViewEx : DataGridView
    {
        private IContainer components = null;

        public DataGridViewEx()
        {
            InitializeComponent();
            // Every row added afterwards is cloned from this template, which is what makes the
            // casts to DataGridViewRowEx in this class hold.
            this.RowTemplate = new DataGridViewRowEx();
        }

        /// <summary>
        /// 指定列のセルを検索し一致したセルの行を返す。
        /// </summary>
        /// <param name="col">列インデックス</param>
        /// <param name="data">検索字句</param>
        /// <returns>見つかった場合はセルのある行 それ以外はnull</returns>
        public DataGridViewRowEx FindRow(int col, string data)
        {
            DataGridViewRowEx ret = null;
            // Returns the first row whose cell text equals data; a cell whose Value is null, such
            // as one in the new row, is skipped.
            for(int ii=0 ; ii< this.RowCount ; ii++)
            {
                if(data.Equals(this[col, ii].Value?.ToString()))
                {
                    ret = (DataGridViewRowEx)this.Rows[ii];
                    break;
                }
            }
            return ret;
        }


        public DataGridViewRowEx NewRow()
        {
            // Rows.Add returns the index of the new row, and that index is used to fetch it back.
            int n = this.Rows.Add();
            return (DataGridViewRowEx)this.Rows[n];
        }


        public void DeleteRow(int row)
        {
            this.Rows.RemoveAt(row);
        }


        /// <summary>
        /// The row is taken out before it is reinserted, so to is an index into the list that
        /// already has one fewer row. For example, moving row 0 to 2 in five rows ends with it at
        /// position 2 of the new order.
        /// </summary>
        public void MoveRow(int from, int to)
        {
            DataGridViewRowEx row = GetRow(from);
            this.Rows.RemoveAt(from);
            this.Rows.Insert(to, row);
        }


        public DataGridViewRowEx GetRow(int row)
        {
            return (DataGridViewRowEx)this.Rows[row];
        }


        /// <summary>
        /// シリアライズ用
        /// </summary>
        public List<List<string>> GetSerializeValue()
        {
            List<List<string>> ret = new List<List<string>>();
            // Produces one list of cell text per row, in column order, leaving out the new row;
            // any other null cell throws.
            for (int ii = 0; ii < RowCount; ii++)
            {
                if (Rows[ii].IsNewRow)
                {
                    continue;
                }
                List<string> row = new List<string>();
                for (int jj = 0; jj < ColumnCount; jj++)
                {
                    row.Add(Rows[ii].Cells[jj].Value.ToString());
                }
                ret.Add(row);
            }
            return ret;
        }


        /// <summary>
        /// シリアライズ用
        /// </summary>
        public void SetSerializeValue(List<List<string>> data)
        {
            // Existing rows are cleared first, so this replaces the grid contents rather than
            // appending to them.
            Rows.Clear();
            for(int ii=0;ii<data.Count;ii++)
            {
                DataGridViewRowEx row = NewRow();
                // Values fill the columns from left to right; a shorter list leaves the remaining
                // cells empty.
                row.SetValues(data[ii].ToArray());
            }
        }


        /// <summary>
        /// セルの文字列を取得します。
        /// </summary>
        public string GetStringValue(int row, int col)
        {
            return this[col, row].Value.ToString();
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
