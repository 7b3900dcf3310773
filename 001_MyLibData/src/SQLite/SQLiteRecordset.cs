/*
 * Wraps a SQLite data reader and gives forward-only access to rows by column index or by column
 * name. The constructor builds a name-to-index map from the reader's columns, and the name
 * overloads look up their column through that map. Read must return true before any getter is
 * used. Dispose and the finalizer both end in Close, which closes the reader and drops the
 * reference.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace MyLib.Data.SQLite
{
    /// <summary>
    /// SQLiteレコードセット
    /// </summary>
    public class SQLiteRecordset : IDisposable
    {
        #region コンストラクタ・デストラクタ

        /// <summary>
        /// データ
        /// </summary>
        /// <param name="reader"></param>
        public SQLiteRecordset(SQLiteDataReader reader)
        {
            _reader = reader;

            for (int i = 0; i < _reader.FieldCount; i++)
            {
                // When two result columns share a name, for example an unaliased id taken from
                // two joined tables, the name reaches the first of them. Keys are compared exactly
                // and are case-sensitive.
                if (!_columnMap.ContainsKey(_reader.GetName(i)))
                {
                    _columnMap.Add(_reader.GetName(i), i);
                }
            }
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~SQLiteRecordset()
        {
            this.Dispose(false);
        }
        #endregion


        #region プロパティ
        /// <summary>
        /// １行以上データがあるかどうか
        /// </summary>
        public bool HasRows
        {
            get
            {
                // Tells whether the result has any row at all, whatever the current position is.
                return _reader.HasRows;
            }
        }

        /// <summary>
        /// 次の行を取得
        /// </summary>
        /// <returns></returns>
        public bool Read()
        {
            return _reader.Read();
        }
        #endregion


        #region データベースアクセス
        /// <summary>
        /// 解放
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 文字列の取得
        /// </summary>
        /// <param name="index">フィールドインデックス</param>
        /// <returns></returns>
        public string GetString(int index)
        {
            return _reader.GetString(index);
        }


        /// <summary>
        /// 文字列の取得
        /// </summary>
        /// <param name="column">カラム名</param>
        /// <returns>データ</returns>
        public string GetString(string column)
        {
            // An unknown column name throws KeyNotFoundException from the map before the reader is
            // read.
            return _reader.GetString(_columnMap[column]);
        }


        /// <summary>
        /// int型の取得
        /// </summary>
        /// <param name="index">フィールドインデックス</param>
        /// <returns></returns>
        public int GetInt(int index)
        {
            return _reader.GetInt32(index);
        }


        /// <summary>
        /// int型の取得
        /// </summary>
        /// <param name="column">カラム</param>
        /// <returns></returns>
        public int GetInt(string column)
        {
            // Reads the named column of the current row as a 32-bit integer.
            return _reader.GetInt32(_columnMap[column]);
        }
        #endregion

        #region メンバ
        /// <summary>
        /// リーダー
        /// </summary>
        private SQLiteDataReader _reader;

        /// <summary>
        /// 破棄済み
        /// </summary>
        private bool _disposed = false;

        /// <summary>
        /// カラムマップ
        /// </summary>
        private Dictionary<string, int> _columnMap = new Dictionary<string, int>();
        #endregion


        #region 非公開
        /// <summary>
        /// Recordsetを閉じる
        /// </summary>
        public void Close()
        {
            if (_reader != null && !_reader.IsClosed)
            {
                _reader.Close();
                // After Close the reader is null, so any later Read, HasRows or getter call throws
                // NullReferenceException.
                _reader = null;
            }
        }

        /// <summary>
        /// リソースの破棄
        /// </summary>
        /// <param name="isDisposing">明示的か</param>
        protected virtual void Dispose(bool isDisposing)
        {
            // Close runs before the _disposed check, so it runs on every call, the finalizer's
            // included. Its null check makes a repeated call do nothing.
            this.Close();

            if (!_disposed) {
                if (isDisposing) {
                }
                _disposed = true;
            }
        }
        #endregion
    }
}
