/*
 * The rules of the library parts that the viewer's jobs rest on: SQL building and binding,
 * transactions, the file reader's read-ahead, folder listing, the Markdown parser's blocks,
 * and the settings files.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MyLib.Data;
using MyLib.Data.SQLite;
using MyLib.File;
using MyLib.File.HTMLFile.HTMLElement;
using MyLib.File.MDFile;
using MyLib.File.MDFile.MDElement;
using MyMarkdownViewer.Data;
using Xunit;

namespace Tests
{
    public class LibraryTests
    {
        /// <summary>
        /// Reads the row count of table t through the alias n; Read moves onto the single result
        /// row before GetInt.
        /// </summary>
        static int Count(SQLiteDatabase db)
        {
            using (SQLiteRecordset rs = db.OpenRecordset("select count(*) as n from t"))
            {
                rs.Read();
                return rs.GetInt("n");
            }
        }

        [Fact]
        public void BuilderSqueezesSpacesAndStatementBindsInOrderWithQuotesDoubled()
        {
            // Each AppendSQL collapses runs of spaces to one and ends the part with a space, so
            // the two parts join as "... from t where ..." with one trailing space.
            SQLBuilder sql = new SQLBuilder();
            sql.AppendSQL("select  *   from t").AppendSQL("where a=? and b=? and c=? and d=?");
            Assert.Equal("select * from t where a=? and b=? and c=? and d=? ", sql.ToString());

            // A statement with no database still holds its SQL text, which is all GetBindSql needs
            // here.
            SQLiteStatement stmt = new SQLiteStatement(null, sql);
            // Bind fills the ? marks from left to right. The string is quoted with its ' doubled,
            // and the ? inside it is not taken as a mark, so 5 goes to b. False is written as 2,
            // and the fourth mark, never bound, stays ?.
            stmt.Bind("O'Brien ?");
            stmt.Bind(5);
            stmt.Bind(false);
            Assert.Equal("select * from t where a='O''Brien ?' and b=5 and c=2 and d=? ", stmt.GetBindSql());

            // ClearBind starts again at the first mark; true is written as 1 and a null string as
            // NULL.
            stmt.ClearBind();
            stmt.Bind(true);
            stmt.Bind((string)null);
            Assert.Equal("select * from t where a=1 and b=NULL and c=? and d=? ", stmt.GetBindSql());
        }

        [Fact]
        public void TransactionsCommitOrRollBackAndCloseRollsBackOpenWork()
        {
            string file = Path.Combine(TestUtil.NewDir(), "t.db");
            // The path runs through folders that do not exist, so Open fails, fails again on a
            // second try, and IsOpen stays false. Pointing DatabaseFile at a file in an existing
            // folder then opens the database.
            SQLiteDatabase db = new SQLiteDatabase(Path.Combine(file, "missing", "t.db"));
            Assert.False(db.Open());
            Assert.False(db.Open());
            Assert.False(db.IsOpen);
            db.DatabaseFile = file;
            Assert.True(db.Open());
            Assert.True(db.IsOpen);
            db.ExecuteNonQuery("create table t(v TEXT, b INTEGER)");

            // A rolled-back insert leaves the table empty.
            db.BeginTrans();
            db.ExecuteNonQuery("insert into t values('a', 1)");
            db.RollbackTrans();
            Assert.Equal(0, Count(db));

            db.BeginTrans();
            // With a live database, "it's" and false are stored through the same quoting as above,
            // so column b holds 2.
            SQLBuilder sql = new SQLBuilder().AppendSQL("insert into t values(?, ?)");
            SQLiteStatement stmt = new SQLiteStatement(db, sql);
            stmt.Bind("it's");
            stmt.Bind(false);
            stmt.Execute();
            db.CommitTrans();
            Assert.False(db.IsBeginTrans);

            // An insert still inside an open transaction when Close is called is gone after
            // reopening, so only the committed row is counted.
            db.BeginTrans();
            db.ExecuteNonQuery("insert into t values('c', 1)");
            db.Close();
            Assert.False(db.IsOpen);

            Assert.True(db.Open());
            Assert.Equal(1, Count(db));
            using (SQLiteRecordset rs = db.OpenRecordset("select v, b from t"))
            {
                Assert.True(rs.Read());
                Assert.Equal("it's", rs.GetString("v"));
                // Int2Bool turns the stored 2 back into false.
                Assert.False(SQLiteDatabase.Int2Bool(rs.GetInt("b")));
            }
            db.Dispose();
        }

        [Fact]
        public void ReaderStepsBackAtMostFiveLinesAndReplaysThem()
        {
            // The file has seven lines, and the loop reads six of them.
            string path = TestUtil.Write(TestUtil.NewDir(), "lines.txt", "1\n2\n3\n4\n5\n6\n7\n");
            using (FileOperator file = new FileOperator(path, FileOperator.OpenMode.Read))
            {
                for (int i = 1; i <= 6; i++)
                {
                    Assert.Equal(i.ToString(), file.ReadLine());
                }
                for (int i = 0; i < 5; i++)
                {
                    Assert.True(file.UndoRead());
                }
                Assert.False(file.UndoRead());
                Assert.Equal(1, file.CurrentLine);
                Assert.False(file.Eof);

                // ReadLineToBuf first replays the five undone lines, 2 to 6, and then reads 7 from
                // the file. It returns false, with Eof set, once nothing is left.
                var replay = new List<string>();
                while (file.ReadLineToBuf())
                {
                    replay.Add(file.BufData);
                }
                Assert.Equal(new[] { "2", "3", "4", "5", "6", "7" }, replay);
                Assert.True(file.Eof);
            }
            // With a single line read, one undo returns to the start, a second undo has nothing
            // left to undo, and the next ReadLine gives "1" again.
            using (FileOperator file = new FileOperator(TestUtil.Write(TestUtil.NewDir(), "one.txt", "1\n2\n"), FileOperator.OpenMode.Read))
            {
                file.ReadLine();
                Assert.True(file.UndoRead());
                Assert.False(file.UndoRead());
                Assert.Equal("1", file.ReadLine());
            }
        }

        [Fact]
        public void FolderListsSubfoldersFirstAndOnlyFilteredFiles()
        {
            string dir = TestUtil.NewDir();
            // b.txt fails the md filter, A.MD passes despite its case, and sub/x.md gives a
            // subfolder.
            TestUtil.Write(dir, "b.txt", "");
            TestUtil.Write(dir, "A.MD", "");
            TestUtil.Write(dir, "sub/x.md", "");

            DirectoryOperator root = new DirectoryOperator(dir);
            // With true, the listing descends: folders come before files, so sub is first, and
            // sub's own children are already listed.
            root.ParseChildren(true, new List<string>() { "md" });
            Assert.Equal(new[] { "sub", "A.MD" }, root.Children.Select(c => c.Name));
            Assert.Equal("x.md", ((DirectoryOperator)root.Children[0]).Children.Single().Name);

            // With false and no filter, subfolders are not parsed, so sub.Children stays null, and
            // no file is listed at all.
            root.ParseChildren(false, null);
            DirectoryOperator sub = (DirectoryOperator)root.Children.Single();
            Assert.Null(sub.Children);

            // FileUtil.Create returns a FileOperator for a file. When neither a file nor a folder
            // exists, it throws the library's own FileNotFoundException, not System.IO's.
            Assert.IsType<FileOperator>(FileUtil.Create(Path.Combine(dir, "b.txt")));
            Assert.Throws<MyLib.UserException.FileNotFoundException>(() => FileUtil.Create(Path.Combine(dir, "gone")));
        }

        [Fact]
        public void ParserHandsOutOneElementPerBlock()
        {
            // Each line of the input targets one block kind, in the order of the expected list
            // below.
            string path = TestUtil.Write(TestUtil.NewDir(), "in.md",
                "# Head\nline one\n line two\n\n* a 2. z\n    * b\n            * b2\n* c\n1. x\nsee 3. y\n|t1 :=w=50|t2|\n|:--|--:|\n|1 :=c=2|2|\n" +
                "```\ncode <1>\n```\n> q\n---\n![i](s.png :=w=10&a=center)\n\n\n\nend\n");
            var items = new List<string>();
            using (FileOperator file = new FileOperator(path, FileOperator.OpenMode.Read))
            {
                MDParser parser = new MDParser(file);
                IMDElement item;
                while ((item = parser.readItem()) != null)
                {
                    // Each entry is the element kind followed by its value, so "Empty:" is an
                    // element with an empty value.
                    items.Add(item.getItemType() + ":" + item.GetValue());
                    if (item is MDHeaderElement header)
                    {
                        Assert.Equal(1, header.Level);
                    }
                    // Only the first item of each list is read. In the unordered list, a has the
                    // single child b; b2, indented further, is not a direct child of a. In the
                    // ordered list, x has no child.
                    if (item is MDListElement list)
                    {
                        MDListElement.ListItem first = list.readNextItem();
                        Assert.Equal(first.Type == MDListElement.ListType.Unordered ? "b" : null, first.Child?.Single().Value);
                    }
                    // The header row's :=w=50 sets the table width, the :-- and --: row sets left
                    // and right alignment, and :=c=2 on the first body cell spans two columns.
                    // Rows counts only the one body row.
                    if (item is MDTableElement table)
                    {
                        Assert.Equal(new[] { "left", "right" }, table.ColumnDefs.Select(c => c.Align));
                        Assert.Equal("50", table.TableDef.Width);
                        Assert.Equal("2", table.Cells[0][0].ColSpan);
                        Assert.Equal(1, table.Rows);
                    }
                    if (item is MDImageBlockElement image)
                    {
                        Assert.Equal("10", image.getWidth());
                        Assert.Equal("center", image.getAlign());
                    }
                }
            }
            // The two adjacent lines form one paragraph joined by \r\n. "see 3. y", with the
            // number mid-line, stays a paragraph, and the code block keeps <1> unescaped. The run
            // of three blank lines before end yields one Break, while the single blank line after
            // the paragraph yields Empty.
            Assert.Equal(new[] { "Header:Head", "Paragraph:line one\r\n line two", "Empty:", "List:", "List:", "Paragraph:see 3. y",
                                 "Table:", "Code:code <1>", "Blockquotes:q", "HorizontalRule:", "ImageBlock:s.png", "Break:", "Paragraph:end" },
                         items);
            Assert.Equal(IHTMLElement.HTMLElement.Emphasis, new HTMLEmphasisElement().getElementType());
            // An empty table still prints its open tag, an empty row and a closing tag.
            Assert.Equal("<table >\n\n<tr></tr>\n</table>\n", new HTMLTableElement("t").ToString());
        }

        [Fact]
        public void SettingsFileMissingOrBrokenLoadsAsNull()
        {
            string dir = TestUtil.NewDir();
            // A missing file and a truncated XML both come back as null, because
            // AppData.LoadFromXml logs the failure and does not throw.
            Assert.Null(AppData.LoadFromXml(Path.Combine(dir, "none.data"), typeof(AppSettingsData)));
            string broken = TestUtil.Write(dir, "broken.data", "<AppSettingsData><MaxCacheCount>x");
            Assert.Null(AppData.LoadFromXml(broken, typeof(AppSettingsData)));
        }
    }
}
