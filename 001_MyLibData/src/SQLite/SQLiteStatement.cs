/*
 * Holds SQL text with ? placeholders and a list of values bound in order, and builds the final
 * statement by writing each value straight into the text. Each Bind call appends to the list, so
 * the order of the calls must match the order of the placeholders. ClearBind empties the list so
 * the same SQL can be reused. OpenRecordset and Execute both build the text with GetBindSql and
 * pass it to the owning SQLiteDatabase, which must already be open.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace MyLib.Data.SQLite
{
    /// <summary> SQLiteステートメント </summary>
    public class SQLiteStatement
    {
        #region 列挙型

        /// <summary>
        /// 型
        /// </summary>
        enum BindType
        {
            /// <summary>
            /// Only Text values are quoted in GetSQLValue. The other kinds are written as they are.
            /// </summary>
            Text,
            Integer,
            Long
        }
        #endregion

        #region クラス

        /// <summary>
        /// バインド値
        /// </summary>
        private class BindValue
        {
            /// <summary> 型取得 </summary>
            public BindType Type { get; private set; }

            /// <summary> 値取得 </summary>
            public string Value { get; private set; }

            /// <summary> コンストラクタ </summary>
            /// <param name="type">型</param>
            /// <param name="value">値</param>
            public BindValue(BindType type, string value)
            {
                this.Type = type;
                this.Value = value;
            }

            /// <summary> SQL記入 </summary>
            /// <returns>記入可能なSQL値</returns>
            public string GetSQLValue()
            {
                // A null Text value is written as NULL.
                string ret = this.Value;

                if(ret == null)
                {
                    ret = "NULL";
                }
                // 必要ならばシングルクオートで括る
                else if(Type == BindType.Text)
                {
                    // Each quote is doubled and the whole value is wrapped in quotes. Example:
                    // O'Brien becomes 'O''Brien'.
                    ret = "'" + ret.Replace("'", "''") + "'";
                }

                return ret;
            }
        }
        #endregion

        #region メンバ

        /// <summary> データベースオブジェクト </summary>
        private SQLiteDatabase _database = null;

        /// <summary> SQL </summary>
        private string _sql = null;

        /// <summary> バインド値 </summary>
        private List<BindValue> _bindValues = new List<BindValue>();
        #endregion



        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="database">データベースオブジェクト</param>
        /// <param name="sql">SQL</param>
        public SQLiteStatement(SQLiteDatabase database, SQLBuilder sql)
        {
            _database = database;

            this.SetSQL(sql);
        }
        #endregion


        #region SQL操作

        /// <summary>
        /// 文字列をバインド
        /// </summary>
        /// <param name="value">文字列</param>
        public void Bind(string value)
        {
            // Values are consumed in the order they were added, one per ? placeholder.
            _bindValues.Add(new BindValue(BindType.Text, value));
        }

        /// <summary>
        /// intをバインド
        /// </summary>
        /// <param name="value">整数値</param>
        public void Bind(int value)
        {
            _bindValues.Add(new BindValue(BindType.Integer, value.ToString()));
        }


        /// <summary>
        /// bool型をバインド
        /// </summary>
        /// <param name="value">bool値</param>
        public void Bind(bool value)
        {
            // true is written as 1 and false as 2, which matches what Int2Bool and GetBool read
            // back.
            _bindValues.Add(new BindValue(BindType.Integer, SQLiteDatabase.Bool2Int(value).ToString()));
        }

        /// <summary>
        /// バインドされた値のクリア
        /// </summary>
        public void ClearBind()
        {
            _bindValues.Clear();
        }

        /// <summary>
        /// SQL設定
        /// </summary>
        /// <param name="sql">SQL</param>
        public void SetSQL(SQLBuilder sql)
        {
            // The text is copied at this point, so later changes to the builder are not seen.
            _sql = sql.ToString();
        }

        /// <summary>
        /// SQL取得
        /// </summary>
        /// <returns>SQL</returns>
        public string GetBindSql()
        {
            // バインドされた文字列を物理実行可能にする
            Regex regex = new Regex(@"\?");

            int index = 0;
            // Every ? is replaced, including one inside a quoted literal. Example: "WHERE a=? AND
            // b=?" with "x" and 5 bound gives "WHERE a='x' AND b=5". Placeholders with no value
            // left stay as ?, and extra values are ignored. A ? inside an inserted value is not
            // scanned again.
            return regex.Replace(_sql, match => index < _bindValues.Count ? _bindValues[index++].GetSQLValue() : match.Value);
        }
        #endregion
        /// <summary>
        /// SQL実行
        /// </summary>
        /// <returns>データセット</returns>
        public SQLiteRecordset OpenRecordset()
        {
            // The bound text is rebuilt on each call, so binds changed since the last call are
            // used.
            return _database.OpenRecordset(this.GetBindSql());
        }

        /// <summary>
        /// SQL実行
        /// </summary>
        public void Execute()
        {
            _database.ExecuteNonQuery(this.GetBindSql());
        }
    }
}
