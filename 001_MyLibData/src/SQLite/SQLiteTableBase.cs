/*
 * Base for typed table readers. A subclass opens its database in OpenDatabase, assigns the
 * protected _record, and maps each row onto its own fields in ReadData. Read resets those fields
 * with InitializeMember, moves the recordset to the next row and calls ReadData, so each row
 * starts from cleared values. The Get helpers read the current row, and the transaction methods
 * forward to Database, which must be set first.
 */
using System;
using MyLib.Util;

namespace MyLib.Data.SQLite
{
    /// <summary>
    /// SQLiteテーブル
    /// </summary>
    public abstract class SQLiteTableBase : IDisposable
    {
        #region protected

        /// <summary>
        /// データベースアクセス
        /// </summary>
        protected SQLiteRecordset _record;

        /// <summary>
        /// SQLiteDatabaseモジュール
        /// </summary>
        public SQLiteDatabase Database { get; set; }
        #endregion


        #region  コンストラクタ・デストラクタ

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~SQLiteTableBase()
        {
            // Dispose(false) still calls Close, so the recordset is closed from the finalizer too.
            this.Dispose(false);
        }
        #endregion

        #region 公開

        /// <summary>
        /// 解放
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// リーダーオブジェクトを閉じる
        /// </summary>
        public void Close()
        {
            // Only the recordset is closed. The connection in Database is left open.
            if (_record != null)
            {
                _record.Close();
            }
        }

        /// <summary>
        /// 読み込みを実行
        /// </summary>
        /// <returns>true=データがあった false=データは終わり</returns>
        public bool Read()
        {
            bool ret = false;

            // InitializeMember runs even when no row remains, so the fields are cleared after the
            // last row. _record must be assigned before this point.
            this.InitializeMember();

            if (_record.Read())
            {
                try
                {
                    this.ReadData();

                    ret = true;

                } catch (Exception ex)
                {
                    // An exception from ReadData is logged, and Read returns false, which ends a
                    // while(Read()) loop at that row. Exceptions from _record.Read are not caught.
                    LogUtil.Critical(ex);
                }
            }

            return ret;
        }

        /// <summary>
        /// データベースを開く
        /// </summary>
        public abstract void OpenDatabase();

        /// <summary>
        /// 各テーブル独自の初期化を行います
        /// </summary>
        public abstract void InitializeMember();

        /// <summary>
        /// トランザクション開始
        /// </summary>
        public void BeginTrans()
        {
            // Database must be set here. Unlike RollbackTrans, this method has no null check.
            Database.BeginTrans();
        }

        /// <summary>
        /// コミット
        /// </summary>
        public void CommitTrans()
        {
            Database.CommitTrans();
        }

        /// <summary>
        /// ロールバック
        /// </summary>
        public void RollbackTrans()
        {
            // The null check lets RollbackTrans be called from cleanup code before Database has
            // been set.
            if (Database != null)
            {
                Database.RollbackTrans();
            }
        }
        #endregion

        #region 個別処理
        /// <summary>
        /// テーブルデータ取得
        /// </summary>
        protected abstract void ReadData();
        #endregion


        #region データ取得

        /// <summary>
        /// The Get helpers read from the row _record is on, so Read must have returned true first.
        /// </summary>
        protected string GetString(int index)
        {
            return _record.GetString(index);
        }


        protected string GetString(string column)
        {
            return _record.GetString(column);
        }


        protected int GetInt(int index)
        {
            return _record.GetInt(index);
        }


        protected int GetInt(string column)
        {
            return _record.GetInt(column);
        }


        /// <summary>
        /// boolデータ取得
        /// </summary>
        /// <param name="index">カラムインデックス</param>
        /// <returns></returns>
        protected bool GetBool(int index)
        {
            // Only a stored 1 gives true. Any other integer gives false.
            return SQLiteDatabase.Int2Bool(_record.GetInt(index));
        }


        /// <summary>
        /// boolデータ取得
        /// </summary>
        /// <param name="column">カラム名</param>
        /// <returns></returns>
        protected bool GetBool(string column)
        {
            // Reads the named column as an integer and converts it the same way as the index
            // overload.
            return SQLiteDatabase.Int2Bool(_record.GetInt(column));
        }
        #endregion


        #region 非公開

        /// <summary>
        /// 破棄済みフラグ
        /// </summary>
        private bool _disposed = false;

        /// <summary>
        /// リソースの破棄
        /// </summary>
        /// <param name="isDisposing">破棄</param>
        protected virtual void Dispose(bool isDisposing)
        {
            // Close runs before the _disposed check, so it runs on every call. A second call only
            // closes a recordset that is already closed.
            this.Close();

            if (!_disposed)
            {
                if (isDisposing)
                {
                }
                _disposed = true;
            }
        }
        #endregion
    }
}
