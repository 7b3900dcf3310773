/*
 * Maps one row of css_group_item, the ordered list of CSS file paths in a group, onto properties.
 * SelectByCssGroupId opens the group's rows in priority order, and ReadData copies the current row
 * into the properties; Insert and DeleteByCssGroupId write from the properties. GetCssList runs
 * these steps on a separate table object and returns just the source paths.
 */
using System;
using System.Collections.Generic;
using MyLib.Data;
using MyLib.Data.SQLite;
using MyLib.Util;

namespace MyMarkdownViewer.Data
{
    /// <summary>
    /// css group item
    /// </summary>
    public class CssGroupItemTable : SQLiteTableBase
    {
        #region プロパティ

        /// <summary>
        /// css group id
        /// </summary>
        public int CssGroupId { set; get; }

        /// <summary>
        /// 優先度
        /// </summary>
        public int Priority { set; get; }

        /// <summary>
        /// 使用フラグ
        /// </summary>
        public bool Use { set; get; }

        /// <summary>
        /// cssファイルのパス
        /// </summary>
        public string Source { set; get; }
        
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
        /// constructor
        /// </summary>
        public CssGroupItemTable()
        {
            // Properties start at 0, false and empty strings rather than nulls.
            InitializeMember();
        }

        /// <summary>
        /// メンバ変数初期化
        /// </summary>
        public override void InitializeMember()
        {
            CssGroupId = 0;
            Priority = 0;
            Use = false;
            Source = "";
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
        /// css_group_idでレコードを取得する
        /// </summary>
        /// <param name="id">css group id</param>
        /// <returns></returns>
        public bool SelectByCssGroupId(int id)
        {
            bool result = false;

            try
            {
                SQLBuilder sql = new SQLBuilder();
                sql.AppendSQL("SELECT * FROM css_group_item");
                sql.AppendSQL("WHERE css_group_id=?");
                // Ascending priority, so lower numbers come first.
                sql.AppendSQL("ORDER BY priority");

                SQLiteStatement stmt = new SQLiteStatement(Database, sql);
                stmt.Bind(id);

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
        /// css group idでレコードを削除する
        /// </summary>
        /// <returns></returns>
        public bool DeleteByCssGroupId()
        {
            // Deletes all items of the group whose id is in the CssGroupId property, not a
            // parameter, so set CssGroupId before calling.
            bool result = false;

            try
            {
                SQLBuilder sql = new SQLBuilder();
                sql.AppendSQL("DELETE FROM css_group_item");
                sql.AppendSQL("WHERE css_group_id=?");

                SQLiteStatement stmt = new SQLiteStatement(Database, sql);
                stmt.Bind(CssGroupId);
                stmt.Execute();
                result = true;
            }
            catch (Exception ex)
            {
                LogUtil.Critical(ex);
            }

            return result;
        }

        /// <summary>
        /// DBに追加
        /// </summary>
        /// <returns></returns>
        public bool Insert()
        {
            bool result = false;

            try
            {
                SQLBuilder sql = new SQLBuilder();
                // (css_group_id, priority) is the primary key, so inserting a second item with the
                // same group and priority throws inside the try and returns false.
                sql.AppendSQL("INSERT INTO css_group_item");
                sql.AppendSQL("(");
                sql.AppendSQL(" css_group_id");
                sql.AppendSQL(",priority");
                sql.AppendSQL(",source");
                sql.AppendSQL(",use");
                sql.AppendSQL(",created");
                sql.AppendSQL(",modified");
                sql.AppendSQL(")");
                sql.AppendSQL("VALUES");
                sql.AppendSQL("(?,?,?,?,?,?)");

                SQLiteStatement stmt = new SQLiteStatement(Database, sql);
                stmt.Bind(CssGroupId);
                stmt.Bind(Priority);
                stmt.Bind(Source);
                // The binding order follows the column list: id, priority, source, use, created,
                // modified.
                stmt.Bind(Use);
                stmt.Bind(Created);
                stmt.Bind(Modified);
                stmt.Execute();

                result = true;
            }
            catch (Exception ex)
            {
                LogUtil.Critical(ex);
            }

            return result;
        }
        
        /// <summary>
        /// css groupに所属するソース一覧を取得する
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        public List<string> GetCssList(int groupId)
        {
            var list = new List<string>();

            // A separate table object keeps this object's recordset and properties undisturbed;
            // the using block disposes it, including on the early return below.
            using (var css = new CssGroupItemTable())
            {
                css.Database = MMVDatabase.GetNewInstance();
                css.OpenDatabase();

                // A failed select gives an empty list, the same result as a group with no items.
                if (!css.SelectByCssGroupId(groupId))
                {
                    return list;
                }

                while (css.Read())
                {
                    // Every item is listed whatever its Use flag, in priority order; for example,
                    // items stored with priorities 2, 0 and 1 come back as the sources for 0, 1
                    // and 2.
                    list.Add(css.Source);
                }
            }

            return list;
        }

        /// <summary>
        /// データベースのレコードをメンバ変数に読み込む
        /// </summary>
        protected override void ReadData()
        {
            // Uses the base class getters on the current row; the column names must match the
            // schema in MMVDatabase.
            CssGroupId = GetInt("css_group_id");
            Priority = GetInt("priority");
            Use = GetBool("use");
            Source = GetString("source");
            Created = GetString("created");
            Modified = GetString("modified");
        }

        #endregion
    }
}
