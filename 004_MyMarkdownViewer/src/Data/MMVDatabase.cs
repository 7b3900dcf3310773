/*
 * Gives the data tables their SQLite database at PathInfo.DatabaseFile. GetInstance lazily builds
 * one shared object and opens it on every call, while GetNewInstance builds and opens a fresh
 * object each time. Building either runs the private constructor, which creates all four tables in
 * one transaction only when the database file does not exist yet.
 */
using MyMarkdownViewer.Util;
using MyLib.Data;
using MyLib.Data.SQLite;

namespace MyMarkdownViewer.Data
{
    /// <summary>
    /// データベースからデータテーブルを開く
    /// </summary>
    public class MMVDatabase : SQLiteDatabase
    {
        #region システム
        
        /// <summary>
        /// シングルトンオブジェクト
        /// </summary>
        private static MMVDatabase _database = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private MMVDatabase()
        {
            // テーブルなしの場合には作成する
            DatabaseFile = PathInfo.DatabaseFile;

            // Tables are created only for a missing file; an existing file is used as is, so
            // changes to CreateTable reach only newly created files.
            if (!System.IO.File.Exists(DatabaseFile))
            {
                CreateTable();
            }
        }

        /// <summary>
        /// インスタンスオブジェクト
        /// </summary>
        /// <returns></returns>
        public static MMVDatabase GetInstance()
        {
            if (_database == null)
            {
                _database = new MMVDatabase();
            }

            // Open runs on every request, including on the shared object built by an earlier call.
            _database.Open();
            return _database;
        }

        /// <summary>
        /// 新規インスタンスオブジェクト
        /// </summary>
        /// <returns></returns>
        public static MMVDatabase GetNewInstance()
        {
            // Each call builds a separate object with its own Open; it shares nothing with the
            // singleton except the file path.
            MMVDatabase database = new MMVDatabase();
            database.Open();
            return database;
        }

        /// <summary>
        /// テーブル作成
        /// </summary>
        private void CreateTable()
        {
            SQLBuilder sql = new SQLBuilder();

            // If Open fails, no table is created and the constructor continues.
            if (Open())
            {
                // All four CREATE statements run inside one transaction and commit together; IF
                // NOT EXISTS keeps a rerun from failing on tables that are already present.
                BeginTrans();
                sql.AppendSQL("CREATE TABLE IF NOT EXISTS cache_data");
                sql.AppendSQL("(");
                sql.AppendSQL(" cache_id        INTEGER  PRIMARY KEY AUTOINCREMENT");
                sql.AppendSQL(",source          TEXT");               // ソースのパス
                sql.AppendSQL(",type            INTEGER");            // ファイルの種別
                sql.AppendSQL(",expand_id       INTEGER");            // 展開領域のID(展開しない場合は-1))
                sql.AppendSQL(",cache           TEXT");               // htmlデータ
                sql.AppendSQL(",last_write_time TEXT");
                sql.AppendSQL(",created         TEXT");               // 登録日
                sql.AppendSQL(",modified        TEXT");               // 更新日
                sql.AppendSQL(")");
                ExecuteNonQuery(sql);
                sql.Clear();

                sql.AppendSQL("CREATE TABLE IF NOT EXISTS expand_data");
                sql.AppendSQL("(");
                sql.AppendSQL(" expand_id       INTEGER  PRIMARY KEY AUTOINCREMENT");
                sql.AppendSQL(",source          TEXT");               // ソースのパス
                sql.AppendSQL(",last_write_time TEXT");
                sql.AppendSQL(",expand_dir      TEXT");               // 展開領域のディレクトリ
                sql.AppendSQL(",created         TEXT");               // 登録日
                sql.AppendSQL(",modified        TEXT");               // 更新日
                sql.AppendSQL(")");
                ExecuteNonQuery(sql);
                sql.Clear();

                sql.AppendSQL("CREATE TABLE IF NOT EXISTS css_group");
                sql.AppendSQL("(");
                sql.AppendSQL(" css_group_id    INTEGER  PRIMARY KEY AUTOINCREMENT");
                sql.AppendSQL(",css_group_name  TEXT");               // css group name
                sql.AppendSQL(",created         TEXT");               // 登録日
                sql.AppendSQL(",modified        TEXT");               // 更新日
                sql.AppendSQL(")");
                ExecuteNonQuery(sql);
                sql.Clear();

                sql.AppendSQL("CREATE TABLE IF NOT EXISTS css_group_item");
                sql.AppendSQL("(");
                sql.AppendSQL(" css_group_id    INTEGER");              // css_groupのid
                sql.AppendSQL(",priority        INTEGER");              // 優先度
                sql.AppendSQL(",use             INTEGER");              // 使用フラグ
                sql.AppendSQL(",source          TEXT");                 // cssファイルのパス
                sql.AppendSQL(",created         TEXT");                 // 登録日
                sql.AppendSQL(",modified        TEXT");                 // 更新日
                // There is no AUTOINCREMENT key here: items are keyed by group id plus priority,
                // so each priority appears at most once per group.
                sql.AppendSQL(",PRIMARY KEY(css_group_id, priority)");
                sql.AppendSQL(")");
                ExecuteNonQuery(sql);

                CommitTrans();
                // The connection is closed after setup, so GetInstance and GetNewInstance open it
                // again before use.
                Close();
            }
        }

        #endregion
    }
}
