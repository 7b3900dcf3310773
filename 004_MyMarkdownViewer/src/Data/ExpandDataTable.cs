/*
 * Maps one row of expand_data, which records a source path, its last write time and an expand
 * directory, onto properties over the shared MMVDatabase instance. SelectBySource opens matching
 * rows into _record for ReadData to copy. Insert adds a row and returns its id, looked up by
 * source. The delete methods remove rows by source, all at once, or all but the newest. Failures
 * are caught and logged or printed; DeleteBySource and DeleteAll report nothing back.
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
    /// エクスパンドゾーンを操作する
    /// </summary>
    public class ExpandDataTable : SQLiteTableBase
    {
        #region プロパティ

        /// <summary>
        /// エクスパンドID
        /// </summary>
        public int ExpandId { set; get; }

        /// <summary>
        /// ソース
        /// </summary>
        public string Source { set; get; }

        /// <summary>
        /// 最終書込み日時
        /// </summary>
        public string LastWriteTime { set; get; }

        /// <summary>
        /// エクスパンドディレクトリ
        /// </summary>
        public string ExpandDir { set; get; }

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
        /// メンバ変数初期化
        /// </summary>
        public override void InitializeMember()
        {
            // A fresh object has ExpandId 0; cache rows use -1, not 0, to mean no expand area.
            ExpandId = 0;
            Source = "";
            LastWriteTime = "";
            ExpandDir = "";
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
                sql.AppendSQL("select * from expand_data");
                // The source column has no unique constraint, so more than one row may match.
                sql.AppendSQL("where source=?");

                SQLiteStatement stmt = new SQLiteStatement(Database, sql);
                stmt.Bind(source);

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
        public void DeleteBySource(string source)
        {
            try
            {
                SQLBuilder sql = new SQLBuilder();
                sql.AppendSQL("delete from expand_data");
                sql.AppendSQL("where source = ?");

                SQLiteStatement stmt = new SQLiteStatement(Database, sql);
                stmt.Bind(source);
                // Every row with this source is removed; a source with no rows is not an error.
                stmt.Execute();
            }
            catch (Exception ex)
            {
                LogUtil.Critical(ex);
            }
        }

        /// <summary>
        /// 全て削除
        /// </summary>
        public void DeleteAll()
        {
            try
            {
                SQLBuilder sql = new SQLBuilder();
                sql.AppendSQL("delete from expand_data");
                SQLiteStatement stmt = new SQLiteStatement(Database, sql);
                // Empties expand_data; this class does not touch expand directories on disk.
                stmt.Execute();
            }
            catch (Exception ex)
            {
                LogUtil.Critical(ex);
            }
        }
        
        /// <summary>
        /// 件数を指定して削除する
        /// </summary>
        /// <param name="maxCount"></param>
        /// <returns></returns>
        public System.Tuple<bool, List<string>> DeleteByCount(int maxCount)
        {
            // Uses the same scheme as CacheDataTable.DeleteByCount: rows are sorted by created
            // text, newest first, and all after the first maxCount are deleted. Example: maxCount
            // 10 with 12 rows deletes rows 11 and 12 and returns their two expand_dir paths with
            // true; the directories themselves are not removed here.
            bool result = false;
            var deletedList = new List<string>();

            try
            {
                // idを取得
                int count = 0;
                SQLBuilder sql = new SQLBuilder();
                sql.AppendSQL("select expand_id, expand_dir from expand_data");
                sql.AppendSQL("order by created desc");

                SQLiteRecordset record = Database.OpenRecordset(sql);
                sql.Clear();
                sql.AppendSQL("DELETE FROM expand_data");
                sql.AppendSQL("WHERE expand_id=?");

                SQLiteStatement stmt = new SQLiteStatement(Database, sql);

                while (record.Read())
                {
                    ++count;
                    // The first maxCount rows only advance the counter; a maxCount of 0 or less
                    // deletes every row.
                    if (count <= maxCount)
                    {
                        continue;
                    }

                    deletedList.Add(record.GetString("expand_dir"));

                    stmt.ClearBind();
                    // The statement is rebound for each row, so one statement object serves every
                    // row past the limit.
                    stmt.Bind(record.GetInt("expand_id"));
                    stmt.Execute();
                    result = true;
                }
                record.Close();
            }
            catch (Exception ex)
            {
                // On an exception, the tuple still carries the paths of rows already deleted, with
                // result true if any row was deleted.
                Console.WriteLine(ex.Message);
            }

            return Tuple.Create(result, deletedList);
        }
        
        /// <summary>
        /// データベースに追加する
        /// </summary>
        /// <returns></returns>
        public System.Tuple<bool, int> Insert()
        {
            int id = 0;
            bool result = false;
            
            try
            {
                // insert
                SQLBuilder sql = new SQLBuilder();
                sql.AppendSQL("INSERT INTO expand_data");
                sql.AppendSQL("(");
                sql.AppendSQL(" source");
                sql.AppendSQL(",last_write_time");
                sql.AppendSQL(",expand_dir");
                sql.AppendSQL(",created");
                sql.AppendSQL(",modified");
                sql.AppendSQL(")");
                sql.AppendSQL("VALUES");
                sql.AppendSQL("(");
                sql.AppendSQL("?,?,?,?,?");
                sql.AppendSQL(")");

                SQLiteStatement stmt = new SQLiteStatement(Database, sql);
                stmt.Bind(Source);
                stmt.Bind(LastWriteTime);
                stmt.Bind(ExpandDir);
                stmt.Bind(Created);
                stmt.Bind(Modified);

                // expand_id is filled by AUTOINCREMENT, so it is read back with a second query.
                stmt.Execute();

                // 登録したidを取得
                sql.Clear();
                sql.AppendSQL("SELECT expand_id FROM expand_data");
                // The id is found by source with no ORDER BY; with one row per source it is the
                // new row, and otherwise it is the first row SQLite returns.
                sql.AppendSQL("WHERE source=?");

                stmt = new SQLiteStatement(Database, sql);
                stmt.Bind(Source);

                SQLiteRecordset record = stmt.OpenRecordset();
                if (record.Read())
                {
                    id = record.GetInt("expand_id");
                }
                record.Close();
                // result is true once the insert has run, even if no id row was read, in which
                // case id stays 0.
                result = true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            return Tuple.Create(result, id);
        }

        /// <summary>
        /// データベースからレコードを読み込んでメンバへ保存する
        /// </summary>
        protected override void ReadData()
        {
            // Reads columns from _record by name; they must match the expand_data schema.
            ExpandId = _record.GetInt("expand_id");
            Source = _record.GetString("source");
            LastWriteTime = _record.GetString("last_write_time");
            ExpandDir = _record.GetString("expand_dir");
            Created = _record.GetString("created");
            Modified = _record.GetString("modified");
        }
        public ExpandDataTable()
        {
        }
        #endregion
    }
}
