/*
 * Accumulates SQL text in one StringBuilder so that a statement can be built over several calls
 * and read back with ToString. AppendSQL shrinks each run of two or more spaces in a fragment to a
 * single space and adds a trailing space as a separator. Append adds text unchanged. Both return
 * the builder, so calls can be chained.
 */
using System;

namespace MyLib.Data
{
    /// <summary>
    /// SQLビルダー
    /// </summary>
    public class SQLBuilder
    {
        /// <summary>
        /// クリア
        /// </summary>
        public void Clear()
        {
            // Empties the buffer so the same builder can be reused for a new statement.
            _sql.Clear();
        }
        /// <summary>
        /// SQL引数を追加
        /// </summary>
        /// <param name="value">引数</param>
        /// <returns></returns>
        public SQLBuilder Append(string value)
        {
            _sql.Append(value);
            return this;
        }
        /// <summary>
        /// SQLを追加
        /// </summary>
        /// <param name="sql">SQL</param>
        /// <returns></returns>
        public SQLBuilder AppendSQL(string sql)
        {
            // Example: "SELECT  *   FROM t" is stored as "SELECT * FROM t ", and the trailing
            // space keeps the next fragment from joining this one.
            _sql.Append(this.ReplaceSpace(sql) + " ");
            return this;
        }
        /// <summary>
        /// SQLを追加
        /// </summary>
        /// <param name="sqls">SQL配列</param>
        /// <returns></returns>
        public SQLBuilder AppendSQL(string[] sqls)
        {
            foreach (string sql in sqls)
            {
                this.AppendSQL(sql);
            }
            return this;
        }
        /// <summary>
        /// 文字列変換
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return _sql.ToString();
        }
        /// <summary>
        /// 連続したスペースを削除
        /// </summary>
        /// <param name="sql">SQL文</param>
        /// <returns></returns>
        private string ReplaceSpace(string sql)
        {
            // Only the space character is matched, so tabs and line breaks are kept as they are.
            return System.Text.RegularExpressions.Regex.Replace(sql, " {2,}", " ");
        }
        /// <summary>
        /// SQL
        /// </summary>
        private System.Text.StringBuilder _sql = new System.Text.StringBuilder();
    }
}
