/*
 * Wraps one SQLite connection and at most one transaction over a database file. Open builds the
 * connection string from DatabaseFile and opens the connection once. The execute methods and
 * BeginTrans all use that connection, so Open must succeed before any of them is called.
 * BeginTrans, CommitTrans and RollbackTrans keep the transaction object and the IsBeginTrans flag
 * in step, and Close rolls back any open transaction before it releases the connection. Dispose
 * and the finalizer both go through Dispose(bool), which calls Close only on explicit disposal.
 */
using MyLib.Util;
using System;
using System.Data.SQLite;

namespace MyLib.Data.SQLite
{
    /// <summary>
    /// SQLiteデータベース
    /// </summary>
    public class SQLiteDatabase : IDisposable
    {
        #region public

        /// <summary>
        /// DBファイル名
        /// </summary>
        public string DatabaseFile { get; set; }

        /// <summary>
        /// 開始済み
        /// </summary>
        public bool IsBeginTrans { get; private set; }

        /// <summary>
        /// 接続済み
        /// </summary>
        public bool IsOpen { get; private set; }


        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SQLiteDatabase()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="databaseFile">データーベースファイル</param>
        public SQLiteDatabase(string databaseFile)
        {
            // Only stores the path. Nothing is opened until Open is called.
            this.DatabaseFile = databaseFile;
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~SQLiteDatabase()
        {
            // Passes false so that Close and the connection are not touched from the finalizer.
            this.Dispose(false);
        }

        /// <summary>
        /// リソース破棄
        /// </summary>
        public void Dispose() {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }



        /// <summary>
        /// データベースを開く
        /// </summary>
        /// <returns>true=開始, false=失敗</returns>
        public bool Open()
        {
            bool ret = false;

            try
            {
                // If a connection already exists, Open returns true without reopening it, so a
                // change to DatabaseFile takes effect only after Close.
                if (_connection == null)
                {
                    _connection = new SQLiteConnection();

                    // The @database@ placeholder in ConnectionString is replaced by the path, and
                    // FailIfMissing=false lets the provider create the file when it is absent.
                    _connection.ConnectionString = ConnectionString.Replace("@database@", this.DatabaseFile);
                    _connection.Open();
                }

                ret = true;
                this.IsOpen = true;

            } catch (Exception ex)
            {
                // The error is only written to the console, and the caller sees false. The
                // unopened connection is released, so the next Open tries again.
                Console.WriteLine(ex.Message);
                this.Close();
            }

            return ret;
        }

        /// <summary>
        /// データベースを閉じる
        /// </summary>
        public void Close()
        {
            // Closing never commits: uncommitted work is rolled back first.
            if (this.IsBeginTrans)
            {
                this.RollbackTrans();
            }

            if (_transaction != null)
            {
                _transaction.Dispose();

                _transaction = null;
            }

            // データベース関連
            if (_connection != null)
            {
                _connection.Close();
                _connection.Dispose();

                _connection = null;
            }
            this.IsOpen = false;
        }
        #endregion

        #region 個別処理

        /// <summary>
        /// トランザクション開始
        /// </summary>
        public void BeginTrans()
        {
            // A second BeginTrans reuses the existing transaction instead of nesting one.
            // _connection must already be open here.
            if (_transaction == null)
            {
                _transaction = _connection.BeginTransaction();
            }

            this.IsBeginTrans = true;
        }

        /// <summary>
        /// コミット
        /// </summary>
        public void CommitTrans()
        {
            if (_transaction != null  && this.IsBeginTrans)
            {
                _transaction.Commit();
            }

            // The reference and the flag are cleared even when nothing was committed, so the next
            // BeginTrans starts a fresh transaction.
            _transaction = null;
            this.IsBeginTrans = false;
        }

        /// <summary>
        /// ロールバック
        /// </summary>
        public void RollbackTrans()
        {
            if (_transaction != null && this.IsBeginTrans)
            {
                // Disposing rolls back a transaction that is still active, and only releases one
                // that a failed commit has already ended.
                _transaction.Dispose();
            }

            // The state is reset in the same way as after a commit.
            _transaction = null;
            this.IsBeginTrans = false;

        }
        #endregion

        #region 実行

        /// <summary>
        /// SQL実行
        /// </summary>
        /// <param name="sql">sql</param>
        public void ExecuteNonQuery(SQLBuilder sql)
        {
            this.ExecuteNonQuery(sql.ToString());
        }

        /// <summary>
        /// SQL実行
        /// </summary>
        /// <param name="sql">sql</param>
        public void ExecuteNonQuery(string sql)
        {
            // The command is disposed after it runs, and the affected-row count is discarded.
            using (SQLiteCommand command = _connection.CreateCommand())
            {
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// SQL実行
        /// </summary>
        /// <param name="sql">sql</param>
        /// <returns>データセット</returns>
        public SQLiteRecordset OpenRecordset(SQLBuilder sql)
        {
            return this.OpenRecordset(sql.ToString());
        }

        /// <summary>
        /// SQL実行
        /// </summary>
        /// <param name="sql">sql</param>
        /// <returns>データセット</returns>
        public SQLiteRecordset OpenRecordset(string sql)
        {
            // Disposing the command while its reader is open leaves the reader usable; the
            // command is released when the caller closes the reader through SQLiteRecordset.
            using (SQLiteCommand command = _connection.CreateCommand())
            {
                command.CommandText = sql;

                return new SQLiteRecordset(command.ExecuteReader());
            }
        }
        #endregion

        #region ユーティリティ

        /// <summary>
        /// 整数値からboolに変換
        /// </summary>
        /// <param name="value">int値</param>
        /// <returns></returns>
        public static bool Int2Bool(int value)
        {
            bool ret = false;

            // Only the stored value 1 maps to true. 2, 0 and any other number give false.
            if (value == BoolValue.True)
            {
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// boolから整数値へ変換
        /// </summary>
        /// <param name="value">bool値</param>
        /// <returns></returns>
        public static int Bool2Int(bool value)
        {
            // false is stored as BoolValue.False (2), so stored values must be read back through
            // Int2Bool rather than by a nonzero test.
            int ret = BoolValue.False;

            if (value == true)
            {
                ret = BoolValue.True;
            }

            return ret;
        }
        #endregion
        #region メンバ

        /// <summary>
        /// 接続文字列
        /// </summary>
        private const string ConnectionString = "Data Source=@database@;FailIfMissing=false;Version=3;";

        /// <summary>
        /// 破棄済み
        /// </summary>
        private bool _disposed = false;

        /// <summary>
        /// 接続情報
        /// </summary>
        private SQLiteConnection _connection = null;

        /// <summary>
        /// トランザクション
        /// </summary>
        private SQLiteTransaction _transaction = null;
        #endregion

        #region 非公開

        /// <summary>
        /// Boolean値
        /// </summary>
        private static class BoolValue
        {
            /// <summary>
            /// true
            /// </summary>
            public const int True = 1;

            /// <summary>
            /// false
            /// </summary>
            public const int False = 2;
        }

        /// <summary>
        /// リソースの破棄
        /// </summary>
        /// <param name="isDisposing">明示的か</param>
        protected virtual void Dispose(bool isDisposing)
        {
            // The flag makes cleanup run only once, and Close runs only when Dispose is called
            // explicitly.
            if (!_disposed) {
                if (isDisposing) {
                    this.Close();
                }
                _disposed = true;
            }
        }
        #endregion
    }
}
