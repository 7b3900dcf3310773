/*
 * Maps one row of the cache_data table onto properties and runs its queries on the shared database
 * that OpenDatabase takes from MMVDatabase.GetInstance. SelectBySource only opens a recordset in
 * _record; ReadData then copies the current row's columns into the properties. Insert writes the
 * properties as a new row, while the delete methods work by source, on every row, or by keeping
 * only the newest rows. Each query method catches its own exceptions, logs or prints them, and
 * reports failure as false, which DeleteByCount returns in the first tuple item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MyLib.Data;
using MyLib.Data.SQLite;
using MyLib.Util;

namespace MyMarkdownViewer.Data
{
    /// <summary>
    /// キャッシュデータを操作する
    /// </summary>
    public class CacheDataTable : SQLiteTableBase
    {
        #region パブリックプロパティ

        /// <summary>
        /// キャッシュID
        /// </summary>
        public int CacheId { set; get; }

        /// <summary>
        /// ソース
        /// </summary>
        public string Source { set; get; }

        /// <summary>
        /// ファイル種別
        /// </summary>
        public FileType Type { set; get; }

        /// <summary>
        /// エクスパンドID
        /// </summary>
        public int ExpandId { set; get; }

        /// <summary>
        /// htmlデータ
        /// </summary>
        public string Cache { set; get; }
        
        /// <summary>
        /// Stored as text in last_write_time; this class neither parses nor compares it.
        /// </summary>
        public string LastWriteTime { set; get; }
        
        /// <summary>
        /// 登録日
        /// </summary>
        public string Created { set; get; }
        
        /// <summary>
        /// 更新日
        /// </summary>
        public string Modified { set; get; }

        #endregion

        #region システム
        /// <summary>
        /// Stored in the type column as the integer shown; keep these numbers fixed, because rows
        /// already in the database refer to them.
        /// </summary>
        public enum FileType : int
        {
            /// <summary>
            /// 不明
            /// </summary>
            Unknown = 0,

            /// <summary>
            /// マークダウンファイル
            /// </summary>
            Markdown = 1,

            /// <summary>
            /// マークダウンアーカイブ
            /// </summary>
            MarkdownArchive = 2
        }

        /// <summary>
        /// メンバ変数初期化
        /// </summary>
        public override void InitializeMember()
        {
            CacheId = 0;
            Source = "";
            Type = FileType.Unknown;
            // -1 is the schema's value for a cache with no expand area, so a fresh object refers
            // to none.
            ExpandId = -1;
            LastWriteTime = "";
            Cache = "";
            Created = "";
            Modified = "";
        }

        /// <summary>
        /// データベースを開く
        /// </summary>
        public override void OpenDatabase()
        {
            Database = MMVDatabase.GetInstance();
        }

        /// <summary>
        /// ソースでレコードセットを開く
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public bool SelectBySource(string source)
        {
            bool result = false;
            
            try
            {
                SQLBuilder sql = new SQLBuilder();
                sql.AppendSQL("select * from cache_data");
                // The source column has no unique constraint, so more than one row may match; keep
                // reading until Read returns false.
                sql.AppendSQL("where source=?");

                SQLiteStatement stmt = new SQLiteStatement(Database, sql);
                stmt.Bind(source);

                // Only the recordset is stored; the properties stay unchanged until rows are read.
                _record = stmt.OpenRecordset();
                result = true;
            }
            catch (Exception ex)
            {
                LogUtil.Critical(ex);
            }

            return result;
        }

        /// <summary>
        /// ソースでレコードを削除する
        /// </summary>
        /// <param name="source"></param>
        public bool DeleteBySource(string source)
        {
            bool result = false;
            
            try
            {
                SQLBuilder sql = new SQLBuilder();
                sql.AppendSQL("delete from cache_data");
                sql.AppendSQL("where source = ?");

                SQLiteStatement stmt = new SQLiteStatement(Database, sql);
                stmt.Bind(source);
                // Removes every row for this source, not just one; result is true even when no row
                // matched.
                stmt.Execute();
                result = true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return result;
        }

        /// <summary>
        /// 全て削除
        /// </summary>
        /// <returns></returns>
        public bool DeleteAll()
        {
            bool result = false;
            try
            {
                SQLBuilder sql = new SQLBuilder();
                sql.AppendSQL("delete from cache_data");
                SQLiteStatement stmt = new SQLiteStatement(Database, sql);
                // result becomes true even when the table was already empty.
                stmt.Execute();
                result = true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return result;
        }

        /// <summary>
        /// 件数を指定して削除する
        /// </summary>
        /// <param name="maxCount"></param>
        /// <returns></returns>
        public System.Tuple<bool, List<string>> DeleteByCount(int maxCount)
        {
            // Keeps the maxCount rows with the newest created value, compared as text, and deletes
            // the rest one by one, returning their cache values. Example: with five rows and
            // maxCount 3, rows four and five are deleted, the list holds two values and result is
            // true; with three or fewer rows nothing is deleted and result stays false. A maxCount
            // of 0 or less deletes every row.
            bool result = false;
            var deletedList = new List<string>();

            // idを取得
            SQLBuilder sql = new SQLBuilder();
            sql.AppendSQL("select cache_id, cache from cache_data");
            sql.AppendSQL("order by created desc");

            int count = 0;
            try
            {
                SQLiteRecordset record = Database.OpenRecordset(sql);
                sql.Clear();
                sql.AppendSQL("DELETE FROM cache_data");
                sql.AppendSQL("WHERE cache_id=?");

                SQLiteStatement stmt = new SQLiteStatement(Database, sql);

                while (record.Read())
                {
                    ++count;
                    if (count <= maxCount)
                    {
                        continue;
                    }

                    deletedList.Add(record.GetString("cache"));

                    stmt.ClearBind();
                    // Each delete rebinds the single parameter to the current row's id; ClearBind
                    // runs first so only one value is bound.
                    stmt.Bind(record.GetInt("cache_id"));
                    stmt.Execute();
                    result = true;
                }
                record.Close();
            }
            catch (Exception ex)
            {
                // The tuple still carries the values deleted before the exception, with result
                // true if any row was deleted.
                LogUtil.Critical(ex);
            }

            return Tuple.Create(result, deletedList);
        }

        /// <summary>
        /// データベースに追加する
        /// </summary>
        /// <returns></returns>
        public bool Insert()
        {
            bool result = false;
            try
            {
                SQLBuilder sql = new SQLBuilder();
                // cache_id is left to AUTOINCREMENT, and CacheId is not updated after the insert.
                sql.AppendSQL("INSERT INTO cache_data");
                sql.AppendSQL("(");
                sql.AppendSQL(" source");
                sql.AppendSQL(",type");
                sql.AppendSQL(",expand_id");
                sql.AppendSQL(",last_write_time");
                sql.AppendSQL(",cache");
                sql.AppendSQL(",created");
                sql.AppendSQL(",modified");
                sql.AppendSQL(")");
                sql.AppendSQL("VALUES");
                sql.AppendSQL("(");
                sql.AppendSQL("?,?,?,?,?,?,?");
                sql.AppendSQL(")");

                SQLiteStatement stmt = new SQLiteStatement(Database, sql);
                // The binding order must match the column list above: source, type, expand_id,
                // last_write_time, cache, created, modified.
                stmt.Bind(Source);
                stmt.Bind((int)Type);
                stmt.Bind(ExpandId);
                stmt.Bind(LastWriteTime);
                stmt.Bind(Cache);
                stmt.Bind(Created);
                stmt.Bind(Modified);

                stmt.Execute();
                result = true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            return result;
        }

        /// <summary>
        /// データベースからレコードを読み込んでメンバへ保存する
        /// </summary>
        protected override void ReadData()
        {
            CacheId = _record.GetInt("cache_id");
            ExpandId = _record.GetInt("expand_id");
            Source = _record.GetString("source");
            // Any integer is cast without a check, so a stored value outside the enum is kept as
            // an undefined FileType.
            Type = (CacheDataTable.FileType)_record.GetInt("type");
            LastWriteTime = _record.GetString("last_write_time");
            Cache = _record.GetString("cache");
            Created = _record.GetString("created");
            Modified = _record.GetString("modified");
        }
        public CacheDataTable()
        {
        }

        #endregion
    }
}
