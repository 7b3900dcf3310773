/*
 * Markdown archives (.mmv): unpacked, recorded, reused, unpacked again when changed, pruned past
 * the set count, shown from the main window, left unrecorded when broken, and the two stores emptied
 * from the settings dialog.
 * The unpack folders are named by the second, so each test waits one before it unpacks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MyLib.File;
using MyLib.WF.Component;
using MyMarkdownViewer;
using MyMarkdownViewer.Component;
using MyMarkdownViewer.Data;
using MyMarkdownViewer.Forms;
using MyMarkdownViewer.Util;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test works in a fresh folder from TestUtil.NewDir, but the settings instance and the
    /// expand_data and cache_data tables are shared, so tests set MaxExpandCount themselves or
    /// restore it.
    /// </summary>
    public class ArchiveTests
    {
        /// <summary>
        /// Deletes any earlier file first, because ZipArchiveMode.Create cannot open an existing
        /// file; it then writes index.md with the given text and chap/one.md with "# One", so every
        /// archive has a root note and a note in a subfolder, and it returns the archive path.
        /// </summary>
        static string Zip(string dir, string name, string index)
        {
            string path = Path.Combine(dir, name);
            File.Delete(path);
            using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                foreach (var entry in new[] { Tuple.Create("index.md", index), Tuple.Create("chap/one.md", "# One") })
                {
                    using (StreamWriter writer = new StreamWriter(zip.CreateEntry(entry.Item1).Open()))
                    {
                        writer.Write(entry.Item2);
                    }
                }
            }
            return path;
        }

        /// <summary>
        /// Reading Handle creates the window handle of a throwaway form before PrepareMMVFileAsynch
        /// receives it. The callback asserts success and captures the unpacked folder, and that
        /// value is returned after the form is disposed, so a callback that has not run by then
        /// yields null.
        /// </summary>
        static DirectoryOperator Open(string mmv)
        {
            DirectoryOperator dir = null;
            using (FormEx form = new FormEx())
            {
                Assert.NotEqual(IntPtr.Zero, form.Handle);
                FileManager.GetInstance().PrepareMMVFileAsynch(form, new FileOperator(mmv), (result, d) => { Assert.True(result); dir = d; });
            }
            return dir;
        }

        [Fact]
        public void ArchiveIsUnpackedRecordedReusedRefreshedAndPruned()
        {
            string dir = TestUtil.NewDir();
            string book = Zip(dir, "book.mmv", "# Book");
            // A limit of one unpacked archive makes the later unpack of other.mmv push out
            // book.mmv's folder.
            AppSettingsData.GetInstance().MaxExpandCount = 1;
            Thread.Sleep(1100);

            // The unpacked folder lies under PathInfo.ExpandDir, and expand_data records the
            // archive's own path rather than the folder.
            DirectoryOperator first = Open(book);
            Assert.StartsWith(PathInfo.ExpandDir, first.FilePath);
            Assert.Equal(new[] { book }, ViewerTests.Query("select source from expand_data"));
            // Opening the unchanged archive again gives back the same folder, not a new one.
            Assert.Equal(first.FilePath, Open(book).FilePath);

            // A note inside an unpacked folder is converted to a cache file whose name starts with
            // a dot and that holds the rendered HTML, and the note is kept out of cache_data.
            first.ParseChildren(false, new List<string>() { "md" });
            FileOperator note = (FileOperator)first.Children.Single(c => c.Name == "index.md");
            FileOperator cache = null;
            FileManager.GetInstance().PrepareMDFileAsynch(note, (result, md, c) => cache = c);
            Assert.StartsWith(".", cache.Name);
            Assert.Contains("<h1>Book</h1>", File.ReadAllText(cache.FilePath));
            Assert.DoesNotContain(note.FilePath, ViewerTests.Query("select source from cache_data"));

            // Rewriting the archive alone may leave its write time within the same second, so the
            // time is set a minute ahead. The archive then counts as changed: the same folder is
            // kept, and index.md in it now holds the new text.
            Zip(dir, "book.mmv", "# Book 2");
            File.SetLastWriteTime(book, DateTime.Now.AddMinutes(1));
            Assert.Equal(first.FilePath, Open(book).FilePath);
            Assert.Equal("# Book 2", File.ReadAllText(Path.Combine(first.FilePath, "index.md")));

            // Waiting again gives other.mmv a folder of its own. With the limit of one, book.mmv's
            // folder is deleted, and only other.mmv stays in expand_data.
            Thread.Sleep(1100);
            string other = Zip(dir, "other.mmv", "# Other");
            Assert.NotEqual(first.FilePath, Open(other).FilePath);
            Assert.False(first.Exists());
            Assert.Equal(new[] { other }, ViewerTests.Query("select source from expand_data"));
            // Restores the limit the other tests expect; this line is not reached if an assertion
            // above fails.
            AppSettingsData.GetInstance().MaxExpandCount = 30;
        }

        [Fact]
        public void ArchiveDroppedOnTheWindowShowsItsTreeAndNotesWithTheEditorOff()
        {
            string dir = TestUtil.NewDir();
            Thread.Sleep(1100);
            string book = Zip(dir, "book.mmv", "# Book");
            AppSettingsData.GetInstance().MaxExpandCount = 30;
            using (MarkdownViewer form = new MarkdownViewer())
            {
                form.Show();
                // Calls the window's private drop handler directly with the archive, in place of a
                // real drop.
                TestUtil.Call(form, "MarkdownViewer_FilesDragDrop", form, ViewerTests.Drop(book));
                // The tree's single root is the unpacked folder, not the archive file.
                MDTreeView tree = TestUtil.Field<MDTreeView>(form, "cMDFileTree");
                MDTreeNode root = (MDTreeNode)tree.Nodes[0];
                Assert.StartsWith(PathInfo.ExpandDir, root.GetDirectoryOperator().FilePath);

                // Selecting the note titles the window with its name, keeps the editor tool
                // disabled, writes ~$index.htm beside the note inside the unpacked folder, and
                // puts the archive path first in the recent files list.
                tree.SelectedNode = root.Nodes.Cast<MDTreeNode>().Single(n => n.Text == "index.md");
                Assert.Equal("index.md", form.Text);
                Assert.False(TestUtil.Field<ToolStripItem>(form, "cTool_OpenEditor").Enabled);
                Assert.True(File.Exists(Path.Combine(root.GetDirectoryOperator().FilePath, "~$index.htm")));
                Assert.Equal(book, RecentlyOpenData.GetInstance().Files[0]);
                form.Close();
            }
        }

        [Fact]
        public void BrokenArchiveIsNotRecordedAndTheWindowStaysOpenForTheNext()
        {
            string dir = TestUtil.NewDir();
            Thread.Sleep(1100);
            // A text file named .mmv is not a zip, so the unpack fails; the window must stay
            // shown, and expand_data must not gain the path.
            string broken = TestUtil.Write(dir, "broken.mmv", "not a zip");
            using (MarkdownViewer form = new MarkdownViewer())
            {
                form.Show();
                TestUtil.Call(form, "MarkdownViewer_FilesDragDrop", form, ViewerTests.Drop(broken));
                Assert.True(form.Visible);
                Assert.DoesNotContain(broken, ViewerTests.Query("select source from expand_data"));

                // A good archive dropped on the same window afterwards is unpacked and recorded,
                // so the failed drop left the window usable.
                string book = Zip(dir, "book.mmv", "# Book");
                TestUtil.Call(form, "MarkdownViewer_FilesDragDrop", form, ViewerTests.Drop(book));
                Assert.Contains(book, ViewerTests.Query("select source from expand_data"));
                form.Close();
            }
        }

        [Fact]
        public void SettingsDeleteButtonsEmptyBothStoresAndAreOffWithoutTheirFolders()
        {
            string dir = TestUtil.NewDir();
            Thread.Sleep(1100);
            // One unpacked archive and one converted note outside any archive give both stores
            // content, so both delete buttons start enabled.
            Open(Zip(dir, "book.mmv", "# Book"));
            FileManager.GetInstance().PrepareMDFileAsynch(new FileOperator(TestUtil.Write(dir, "n.md", "n")), (result, md, c) => { });

            using (AppSetting form = new AppSetting())
            {
                form.Show();
                Button cache = TestUtil.Field<Button>(form, "cCacheDelete");
                Button expand = TestUtil.Field<Button>(form, "cCacheExpand");
                Assert.True(cache.Enabled && expand.Enabled);

                TestUtil.Call(form, "cCacheDelete_Click", form, EventArgs.Empty);
                // While TestUtil.WhileLocked holds a new file inside the unpack folder, clearing
                // cannot complete, and the expand button is expected to stay enabled. A second
                // click, made after the file is released, clears the folder.
                TestUtil.WhileLocked(TestUtil.Write(PathInfo.ExpandDir, "locked", ""),
                                     () => TestUtil.Call(form, "cCacheExpand_Click", form, EventArgs.Empty));
                Assert.True(expand.Enabled);
                TestUtil.Call(form, "cCacheExpand_Click", form, EventArgs.Empty);
                // Both buttons go off once their folders are gone.
                Assert.False(cache.Enabled || expand.Enabled);
            }
            // Clearing removes the table rows as well as the folders.
            Assert.Empty(ViewerTests.Query("select source from cache_data"));
            Assert.Empty(ViewerTests.Query("select source from expand_data"));
            Assert.False(Directory.Exists(PathInfo.CacheDir) || Directory.Exists(PathInfo.ExpandDir));

            // A newly opened dialog checks for the folders, finds them missing and starts with
            // both buttons off.
            using (AppSetting form = new AppSetting())
            {
                form.Show();
                Assert.False(TestUtil.Field<Button>(form, "cCacheDelete").Enabled || TestUtil.Field<Button>(form, "cCacheExpand").Enabled);
            }
        }
    }
}
