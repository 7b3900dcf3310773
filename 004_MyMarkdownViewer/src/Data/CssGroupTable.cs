/*
 * Maps one row of css_group, a named CSS group, onto properties. GetCssGroupList opens every
 * group, sorted by name, into _record, and ReadData copies the current row; Insert, Update and
 * DeleteByCssGroupId write from the properties. Insert also reads the new row's id back into
 * CssGroupId, the value that css_group_item rows reference through css_group_id.
 */
using System;
using System.Linq;
using MyLib.Data;
using MyLib.Data.SQLite;
using MyLib.Util;

namespace MyMarkdownViewer.Data
{
    /// <summary>
    /// cssのグループ管理
    /// </summary>
    public class CssGroupTable : SQLiteTableBase
    {
        #region プロパティ

        /// <summary>
        /// css group id
        /// </summary>
        public int CssGroupId { set; get; }
        
        /// <summary>
        /// css group name
        /// </summary>
        public string CssGroupName { set; get; }
        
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
        public CssGroupTable() : base()
        {
            InitializeMember();
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        public CssGroupTable(int id, string name)
        {
            // Only the id and name are set; Created and Modified are not assigned here.
            CssGroupId = id;
            CssGroupName = name;
        }

        /// <summary>
        /// メンバ変数初期化
        /// </summary>
        public override void InitializeMember()
        {
            CssGroupId = 0;
            CssGroupName = "";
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
        /// cssグループを取得する
        /// </summary>
        public bool GetCssGroupList()
        {
            bool result = false;
            try
            {
                SQLBuilder sql = new SQLBuilder();
                sql.AppendSQL("select * from css_group");
                // Ordered by name only, so groups with equal names come back in no fixed order.
                sql.AppendSQL("order by css_group_name");

                SQLiteStatement stmt = new SQLiteStatement(Database, sql);
                // No binding is needed; result is true once the recordset opens, even if no group
                // exists.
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
        /// データベースに登録
        /// </summary>
        /// <returns></returns>
        public bool Insert()
        {
            bool result = false;

            try
            {
                // insert
                SQLBuilder sql = new SQLBuilder();
                sql.AppendSQL("INSERT INTO css_group");
                sql.AppendSQL("(");
                sql.AppendSQL(" css_group_name");
                sql.AppendSQL(",created");
                sql.AppendSQL(",modified");
                sql.AppendSQL(")");
                sql.AppendSQL("VALUES");
                sql.AppendSQL("(");
                sql.AppendSQL("?,?,?");
                sql.AppendSQL(")");

                SQLiteStatement stmt = new SQLiteStatement(Database, sql);
                // css_group_id is left to AUTOINCREMENT; the three binds follow the column order
                // name, created, modified.
                stmt.Bind(CssGroupName);
                stmt.Bind(Created);
                stmt.Bind(Modified);

                stmt.Execute();

                // 登録したidを取得
                sql.Clear();
                sql.AppendSQL("SELECT css_group_id FROM css_group");
                // Lookup by name: if several groups share the name, the newest id is used, which
                // is the one just inserted. The table has no unique constraint on the name.
                sql.AppendSQL("WHERE css_group_name=?");
                sql.AppendSQL("ORDER BY css_group_id DESC");

                // Reuses the insert statement for the id lookup, so its bindings are cleared
                // before the name is bound again.
                stmt.ClearBind();
                stmt.Bind(CssGroupName);
                stmt.SetSQL(sql);

                using (SQLiteRecordset record = stmt.OpenRecordset())
                {
                    // If no row matches, CssGroupId stays unchanged and the method returns false,
                    // even though the insert itself ran.
                    if (!record.Read())
                    {
                        return result;
                    }

                    CssGroupId = record.GetInt("css_group_id");
                }

                // Reached only after an id was read, so true means CssGroupId holds the id that
                // was read back.
                result = true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            return result;
        }

        /// <summary>
        /// データベースのレコードを更新する
        /// </summary>
        /// <returns></returns>
        public bool Update()
        {
            bool result = false;

            try
            {
                SQLBuilder sql = new SQLBuilder();
                // Updates the name and modified for the row with CssGroupId and leaves created as
                // stored. The binding order follows the placeholders: name, modified, id. An id
                // with no row changes nothing and still returns true.
                sql.AppendSQL("UPDATE css_group set");
                sql.AppendSQL(" css_group_name=?");
                sql.AppendSQL(",modified=?");
                sql.AppendSQL("WHERE css_group_id=?");

                SQLiteStatement stmt = new SQLiteStatement(Database, sql);
                stmt.Bind(CssGroupName);
                stmt.Bind(Modified);
                stmt.Bind(CssGroupId);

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
        /// Deletes only the css_group row for CssGroupId; items in css_group_item with that id are
        /// not touched here, and CssGroupItemTable.DeleteByCssGroupId removes those.
        /// </summary>
        public bool DeleteByCssGroupId()
        {
            bool result = false;

            try
            {
                SQLBuilder sql = new SQLBuilder();
                sql.AppendSQL("DELETE FROM css_group");
                sql.AppendSQL("WHERE css_group_id=?");

                SQLiteStatement stmt = new SQLiteStatement(Database, sql);
                stmt.Bind(CssGroupId);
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
        /// データベースのレコードを読み込んでメンバ変数へ保存する
        /// </summary>
        protected override void ReadData()
        {
            // Copies the current row's columns; the names must match the css_group schema in
            // MMVDatabase.
            CssGroupId = GetInt("css_group_id");
            CssGroupName = GetString("css_group_name");
            Created = GetString("created");
            Modified = GetString("modified");
        }
        #endregion
    }
}
