/*
 * The main window's jobs, driven through the handlers that its menus, its tree and a drop call:
 * start, open a note (converted, cached, merged with the head, recent list), the cache rule,
 * the tree, a new note's name, the sidebar and status bar settings.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MyLib.Data;
using MyLib.Data.SQLite;
using MyLib.File;
using MyLib.WF.Component;
using MyMarkdownViewer;
using MyMarkdownViewer.Component;
using MyMarkdownViewer.Data;
using MyMarkdownViewer.Util;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Drives the main window and its parts through the same private handlers their controls call,
    /// then checks results on disk, in the SQLite cache tables and in the process-wide settings and
    /// recent-list singletons. Query reads column 0 of any SQL as strings, Drop builds a drop event
    /// that carries only file paths, and Opener puts a logging script first on PATH so an outside
    /// open can be observed. Because the singletons are shared, tests set the values they rely on
    /// and several restore them before leaving; TestUtil's assembly attribute turns off parallel
    /// runs, so these changes don't race.
    /// </summary>
    public class ViewerTests
    {
        /// <summary>
        /// Only column 0 of each row is read, so callers select a single text column; the recordset
        /// is disposed before the list returns.
        /// </summary>
        public static List<string> Query(string sql)
        {
            var list = new List<string>();
            using (SQLiteRecordset rs = MMVDatabase.GetInstance().OpenRecordset(sql))
            {
                while (rs.Read())
                {
                    list.Add(rs.GetString(0));
                }
            }
            return list;
        }

        /// <summary>
        /// The inner DragEventArgs has no data object and zero keys and position; the paths travel
        /// only in Files, set here directly.
        /// </summary>
        public static DragEventArgsEx Drop(params string[] files)
        {
            var args = new DragEventArgsEx(new DragEventArgs(null, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
            args.Files = files;
            return args;
        }

        /// <summary>
        /// Puts a default-application opener on PATH that only notes what it was asked to open.
        /// </summary>
        public static string Opener(string dir)
        {
            // The script appends its first argument to this log, one line per call, so a test can
            // poll the file to see what was asked to open.
            string log = Path.Combine(dir, "opened.txt");
            string script = TestUtil.Write(dir, "bin/xdg-open", "#!/bin/sh\necho \"$1\" >> '" + log + "'\n");
            Process.Start("chmod", "+x " + script).WaitForExit();
            // Prepending puts the fake opener ahead of any real one; the PATH change lasts for the
            // rest of the test process.
            Environment.SetEnvironmentVariable("PATH", Path.GetDirectoryName(script) + ":" + Environment.GetEnvironmentVariable("PATH"));
            return log;
        }

        /// <summary>
        /// PerformClick runs the item's own Click handlers, as if the user had chosen the menu
        /// item.
        /// </summary>
        static void Click(Form form, string item)
        {
            TestUtil.Field<ToolStripItem>(form, item).PerformClick();
        }

        [Fact]
        public void StartOpenDroppedNoteZoomReloadEditAndExitRemovesThePage()
        {
            string dir = TestUtil.NewDir();
            string note = TestUtil.Write(dir, "note.md", "# Title\n\nSome **strong** and __bold__ words & <b>\n");
            string page = Path.Combine(dir, "~$note.htm");
            // A high cache count keeps this note's cache from being pruned; HTMLEscape on means
            // the raw <b> in the note is expected as escaped text.
            AppSettingsData.GetInstance().MaxCacheCount = 30;
            AppSettingsData.GetInstance().HTMLEscape = true;
            // A recent entry whose file does not exist; the assertion after Show expects startup
            // to have dropped it.
            RecentlyOpenData.GetInstance().Files.Insert(0, Path.Combine(dir, "gone.md"));

            using (MarkdownViewer form = new MarkdownViewer())
            {
                form.Show();
                // The like clause filters out SQLite's own sqlite_ tables, leaving the four the
                // program is expected to create on start.
                Assert.Equal(new[] { "cache_data", "css_group", "css_group_item", "expand_data" },
                             Query("select name from sqlite_master where type='table' and name not like 'sqlite%' order by name"));
                Assert.Equal("ver.1.0.0.0", TestUtil.Field<ToolStripItem>(form, "cAppVersion").Text);
                Assert.DoesNotContain(Path.Combine(dir, "gone.md"), RecentlyOpenData.GetInstance().Files);

                // A .txt comes before the note in the drop; the caption check below expects the
                // window to end up showing the note.
                TestUtil.Call(form, "MarkdownViewer_FilesDragDrop", form, Drop(TestUtil.Write(dir, "x.txt", ""), note));
                Assert.Equal(note, form.Text);
                string html = File.ReadAllText(page);
                Assert.StartsWith("\uFEFF<html lang=\"ja\">", html);
                Assert.Contains("<h1>Title</h1>", html);
                // In this converter ** gives em and __ gives strong, and with escaping on the &
                // and <b> come out as entities.
                Assert.Contains("Some <em>strong</em> and <strong>bold</strong> words &amp; &lt;b&gt;", html);
                Assert.EndsWith("</html>" + Environment.NewLine, html);
                Assert.Contains(note, Query("select source from cache_data"));
                // The first recent item carries the note's path in its Tag; it is kept for
                // reopening after the note is deleted.
                ToolStripItem recent = TestUtil.Field<ToolStripMenuItem>(form, "cFile_Recent").DropDownItems[0];
                Assert.Equal(note, recent.Tag);

                // One click from the default 100% gives 110%.
                Click(form, "cDisplay_Zoom_Plus");
                Assert.Equal("zoom : 110%", TestUtil.Field<ToolStripItem>(form, "cZoomRate").Text);
                // Twelve clicks in all; at a fixed 10 points each they would reach only 220%, so
                // the expected 500% shows the steps are not all 10 points.
                for (int i = 0; i < 11; i++)
                {
                    Click(form, "cDisplay_Zoom_Plus");
                }
                Assert.Equal("zoom : 500%", TestUtil.Field<ToolStripItem>(form, "cZoomRate").Text);

                File.WriteAllText(note, "# Changed\n");
                // The write time is pushed a minute ahead so the note is newer than its page even
                // within the same second, and reload converts again instead of reusing it.
                File.SetLastWriteTime(note, DateTime.Now.AddMinutes(1));
                Click(form, "cDisplay_Reload");
                Assert.Contains("<h1>Changed</h1>", File.ReadAllText(page));

                // Installed just before the editor command so its open request lands in the log
                // rather than starting a real application.
                string opened = Opener(dir);
                File.WriteAllText(note, "# Edited\n");
                File.SetLastWriteTime(note, DateTime.Now.AddMinutes(2));
                Click(form, "cTool_OpenEditor");
                // The opener runs as a separate process, so the log is polled for up to 50 × 100
                // ms = 5 seconds.
                for (int i = 0; i < 50 && !File.Exists(opened); i++)
                {
                    Thread.Sleep(100);
                }
                Assert.Equal(note, File.ReadAllText(opened).Trim());
                // The page is expected to show the edit written before the click, which was given
                // a write time two minutes ahead.
                Assert.Contains("<h1>Edited</h1>", File.ReadAllText(page));

                // Reopening a deleted note from the recent menu is only required not to throw
                // before the window exits through its menu.
                File.Delete(note);
                TestUtil.Call(form, "cFile_OpenRecent_Click", recent, EventArgs.Empty);
                Click(form, "cFile_Exit");
            }
            // Once the window is disposed, the page beside the note is expected to be gone.
            Assert.False(File.Exists(page));
        }

        [Fact]
        public void ConverterWritesEveryBlockOfANote()
        {
            string dir = TestUtil.NewDir();
            // One note with each block kind: heading, inline styles, link, sized image, two-space
            // hard break, nested lists, a table with options and a colspan, a code fence, a quote,
            // a rule, an aligned image and extra blank lines.
            string note = TestUtil.Write(dir, "all.md",
                "## Sub\n\nA **em** b __strong__ c ~~del~~ [site](http://x/) ![pic](p.png :=w=5)  \nnext\n\n" +
                "* a\n    1. a1\n* b\n\n| T :=w=80%&a=center | U |\n|-:-|--:|\n| x :=c=2 | y |\n\n" +
                "```\nif (a < b)\n```\n\n> said\n\n---\n\n![big](big.png :=w=300&a=right)\n\n\n\nend\n");
            AppSettingsData.GetInstance().HTMLEscape = true;
            new MdFileConverter().convert(note, Path.Combine(dir, "all.htm"));
            // Line ends are turned into \n so the expected fragments below can be written with \n
            // alone.
            string html = File.ReadAllText(Path.Combine(dir, "all.htm")).Replace("\r\n", "\n");

            foreach (string part in new[] {
                "<h2>Sub</h2>",
                "<p>A <em>em</em> b <strong>strong</strong> c <span style=\"text-decoration:line-through\">del</span> " +
                "<a href=\"http://x/\">site</a> <img src=\"p.png\" alt=\"pic\" width=\"5\"/><br/>\nnext</p>",
                "<ul>\n<li>a<ol>\n<li>a1</li>\n</ol>\n</li>\n<li>b</li>\n</ul>",
                "<table  align=\"center\"  style=\"width:80%;\" >",
                "<colgroup style=\"text-align:center;\"  /><colgroup style=\"text-align:right;\"  />",
                "<tr><td colspan=\"2\" > x</td><td> y </td></tr>",
                "<code><pre>if (a &lt; b)</pre></code>",
                "<blockquote>said</blockquote>",
                "<hr/>",
                "<div align=\"right\"><img src=\"big.png\" alt=\"big\" width=\"300\"/></div>\n<br/>",
                "<p>end</p>\n</body>\n</html>" })
            {
                Assert.Contains(part, html);
            }

            var done = new ManualResetEvent(false);
            // Starts true so the assertion can only pass if the callback reports false.
            bool converted = true;
            // A missing source; the callback hands its result back through the event, and the wait
            // allows 5000 ms.
            new MdFileConverter().convertAsynch(Path.Combine(dir, "gone.md"), Path.Combine(dir, "gone.htm"), result => { converted = result; done.Set(); });
            Assert.True(done.WaitOne(5000));
            Assert.False(converted);
        }

        [Fact]
        public void CacheIsReusedWhileTheNoteIsUnchangedAndPrunedPastTheCount()
        {
            string dir = TestUtil.NewDir();
            // A limit of 2 means the two notes added later push the first note's cache out.
            AppSettingsData.GetInstance().MaxCacheCount = 2;
            var caches = new List<FileOperator>();
            // Reading caches[0] right after the first call relies on the callback having run
            // before PrepareMDFileAsynch returns, so caches[i] matches the i-th call.
            FileManager.OnPreparedMDFile done = (result, md, cache) => { Assert.True(result); caches.Add(cache); };
            FileOperator first = new FileOperator(TestUtil.Write(dir, "first.md", "first"));
            // the cache keeps the newest by the second they were made: start after earlier tests' notes
            Thread.Sleep(1100);

            FileManager.GetInstance().PrepareMDFileAsynch(first, done);
            // A marker appended to the page; finding it after the second prepare shows the
            // unchanged note's page was reused, not rewritten.
            File.AppendAllText(caches[0].FilePath, "<!-- kept -->");
            FileManager.GetInstance().PrepareMDFileAsynch(first, done);
            Assert.Equal(caches[0].FilePath, caches[1].FilePath);
            Assert.Contains("<!-- kept -->", File.ReadAllText(caches[1].FilePath));

            // Each note is made more than a second after the last so creation times differ and the
            // newest-first order is defined.
            for (int i = 0; i < 2; i++)
            {
                Thread.Sleep(1100);
                FileManager.GetInstance().PrepareMDFileAsynch(new FileOperator(TestUtil.Write(dir, i + ".md", "n")), done);
            }
            // After notes 0 and 1 the first note's page is deleted and only the two newest rows
            // remain, newest first.
            Assert.False(File.Exists(caches[0].FilePath));
            Assert.Equal(new[] { Path.Combine(dir, "1.md"), Path.Combine(dir, "0.md") },
                         Query("select source from cache_data order by created desc"));
            // Restores the count the other tests expect.
            AppSettingsData.GetInstance().MaxCacheCount = 30;
        }

        [Fact]
        public void RecentListPutsTheNewestFirstOnceAndKeepsTheSetCount()
        {
            RecentlyOpenData data = RecentlyOpenData.GetInstance();
            AppSettingsData.GetInstance().MaxRecentFilesCount = 5;
            // With a limit of 5, seven adds leave f6, f5, f4, f3, f2; adding f3 again removes it
            // and puts it in front, giving f3, f6, f5, f4, f2 with no duplicate.
            for (int i = 0; i < 7; i++)
            {
                data.AddFile("f" + i);
            }
            data.AddFile("f3");
            Assert.Equal(new[] { "f3", "f6", "f5", "f4", "f2" }, data.Files);
            // Empties the shared list so later tests start with no recent entries.
            data.Files.Clear();
        }

        [Fact]
        public void TreeListsNotesAndFoldersAddsAndRemovesNestedNodes()
        {
            // A note, a non-markdown file, a subfolder with a note and a dot-folder with a note.
            string dir = TestUtil.NewDir();
            TestUtil.Write(dir, "a.md", "");
            TestUtil.Write(dir, "b.txt", "");
            TestUtil.Write(dir, "sub/c.md", "");
            TestUtil.Write(dir, ".hid/d.md", "");
            using (Form form = new Form())
            {
                MDTreeView tree = new MDTreeView();
                form.Controls.Add(tree);
                form.Show();

                tree.ShowList(new DirectoryOperator(dir));
                MDTreeNode root = (MDTreeNode)tree.Nodes[0];
                // By default the .txt and the dot-folder are left out, and the folder is listed
                // before the note.
                Assert.Equal(new[] { "sub", "a.md" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text));

                tree.ShowHiddenFiles = true;
                tree.ShowList(new DirectoryOperator(dir));
                root = (MDTreeNode)tree.Nodes[0];
                // With hidden entries shown, .hid is listed too; the names are sorted ordinally
                // because only the set is asserted here, not its order.
                Assert.Equal(new[] { ".hid", "a.md", "sub" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(n => n, StringComparer.Ordinal));

                MDTreeNode sub = root.Nodes.Cast<MDTreeNode>().Single(n => n.Text == "sub");
                // AddChild is expected to place the new note under the selected node, so sub then
                // holds c.md and new.md.
                tree.SelectedNode = sub;
                string added = TestUtil.Write(dir, "sub/new.md", "");
                MDTreeNode node = tree.AddChild(added);
                Assert.Equal(2, sub.Nodes.Count);

                tree.RemoveChild(node);
                Assert.Equal(new[] { "c.md" }, sub.Nodes.Cast<TreeNode>().Select(n => n.Text));
            }
        }

        [Fact]
        public void FolderDroppedOnTheWindowIsListedReloadedAndItsNoteDeleted()
        {
            string dir = TestUtil.NewDir();
            string inner = TestUtil.Write(dir, "sub/inner.md", "# Inner\n");
            using (MarkdownViewer form = new MarkdownViewer())
            {
                form.Show();
                // A dropped folder becomes the tree's root and the first recent entry.
                TestUtil.Call(form, "MarkdownViewer_FilesDragDrop", form, Drop(dir));
                MDTreeView tree = TestUtil.Field<MDTreeView>(form, "cMDFileTree");
                Assert.Equal(dir, ((MDTreeNode)tree.Nodes[0]).GetDirectoryOperator().FilePath);
                Assert.Equal(dir, RecentlyOpenData.GetInstance().Files[0]);

                TestUtil.Write(dir, "later.md", "");
                // Reloading picks up later.md, written after the first listing, after the folder.
                Click(form, "cDisplay_ReloadDirectory");
                MDTreeNode root = (MDTreeNode)tree.Nodes[0];
                Assert.Equal(new[] { "sub", "later.md" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text));

                // Selecting a note node is expected to open it, so the caption becomes its path.
                tree.SelectedNode = root.Nodes[0].Nodes[0];
                Assert.Equal(inner, form.Text);
                // With a note selected, the menu's Opening handler is expected to disable Add.
                TestUtil.Call(form, "cMDFileTreeMenu_Opening", form, new System.ComponentModel.CancelEventArgs());
                Assert.False(TestUtil.Field<ToolStripItem>(form, "cMDFileTreeMenu_Add").Enabled);
                // Delete is expected to remove both the file and its node.
                TestUtil.Call(form, "cMDFileTreeMenu_Delete_Click", form, EventArgs.Empty);
                Assert.False(File.Exists(inner));
                Assert.Empty(root.Nodes[0].Nodes);
                form.Close();
            }
        }

        [Fact]
        public void NewFileNameGetsTheMdExtensionWhenMissing()
        {
            using (MyMarkdownViewer.Forms.NewFileName form = new MyMarkdownViewer.Forms.NewFileName())
            {
                TextBox name = TestUtil.Field<TextBox>(form, "cFileName");
                // A name without .md gets it appended, one ending in .md is kept as typed, and
                // Cancel leaves FileName empty.
                name.Text = "notes";
                TestUtil.Call(form, "cOK_Click", form, EventArgs.Empty);
                Assert.Equal("notes.md", form.FileName);
                name.Text = "page.md";
                TestUtil.Call(form, "cOK_Click", form, EventArgs.Empty);
                Assert.Equal("page.md", form.FileName);
                TestUtil.Call(form, "cCancel_Click", form, EventArgs.Empty);
                Assert.Equal("", form.FileName);
            }
        }

        [Fact]
        public void SidebarAndStatusbarTogglesAreKeptInTheSettingsFile()
        {
            using (MarkdownViewer form = new MarkdownViewer())
            {
                form.Show();
                // The current values are captured so the expectations hold whatever an earlier run
                // saved.
                bool sidebar = AppSettingsData.GetInstance().ShowSidebar;
                bool statusbar = AppSettingsData.GetInstance().ShowStatusbar;

                Click(form, "cDisplay_Sidebar");
                Click(form, "cDisplay_Statusbar");
                // The settings are read back from the file, showing the toggles are written out,
                // not only held in memory.
                AppSettingsData saved = (AppSettingsData)AppData.LoadFromXml(PathInfo.SettingFile, typeof(AppSettingsData));
                Assert.Equal(!sidebar, saved.ShowSidebar);
                Assert.Equal(!statusbar, saved.ShowStatusbar);
                Assert.Equal(!sidebar, TestUtil.Field<MDTreeView>(form, "cMDFileTree").Visible);
                Assert.Equal(!statusbar, TestUtil.Field<StatusStrip>(form, "cStatus").Visible);

                // A second click on each flips both back, so the saved file ends as it began.
                Click(form, "cDisplay_Sidebar");
                Click(form, "cDisplay_Statusbar");
                form.Close();
            }
        }
    }
}
