/*
 * Markdown archives (.mmv): unpacked, recorded, reused, unpacked again when changed, pruned past
 * the set count, and the two stores emptied from the settings dialog.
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
using MyMarkdownViewer.Data;
using MyMarkdownViewer.Forms;
using MyMarkdownViewer.Util;
using Xunit;

namespace Tests
{
    public class ArchiveTests
    {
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
            AppSettingsData.GetInstance().MaxExpandCount = 1;

            DirectoryOperator first = Open(book);
            Assert.StartsWith(PathInfo.ExpandDir, first.FilePath);
            Assert.Equal(new[] { book }, ViewerTests.Query("select source from expand_data"));
            Assert.Equal(first.FilePath, Open(book).FilePath);

            first.ParseChildren(false, new List<string>() { "md" });
            FileOperator note = (FileOperator)first.Children.Single(c => c.Name == "index.md");
            FileOperator cache = null;
            FileManager.GetInstance().PrepareMDFileAsynch(note, (result, md, c) => cache = c);
            Assert.StartsWith(".", cache.Name);
            Assert.Contains("<h1>Book</h1>", File.ReadAllText(cache.FilePath));
            Assert.DoesNotContain(note.FilePath, ViewerTests.Query("select source from cache_data"));

            Zip(dir, "book.mmv", "# Book 2");
            File.SetLastWriteTime(book, DateTime.Now.AddMinutes(1));
            Assert.Equal(first.FilePath, Open(book).FilePath);
            Assert.Equal("# Book 2", File.ReadAllText(Path.Combine(first.FilePath, "index.md")));

            Thread.Sleep(1100);
            string other = Zip(dir, "other.mmv", "# Other");
            Assert.NotEqual(first.FilePath, Open(other).FilePath);
            Assert.False(first.Exists());
            Assert.Equal(new[] { other }, ViewerTests.Query("select source from expand_data"));
            AppSettingsData.GetInstance().MaxExpandCount = 30;
        }

        [Fact]
        public void SettingsDeleteButtonsEmptyBothStoresAndAreOffWithoutTheirFolders()
        {
            string dir = TestUtil.NewDir();
            // unpack folders are named by the second
            Thread.Sleep(1100);
            Open(Zip(dir, "book.mmv", "# Book"));
            FileManager.GetInstance().PrepareMDFileAsynch(new FileOperator(TestUtil.Write(dir, "n.md", "n")), (result, md, c) => { });

            using (AppSetting form = new AppSetting())
            {
                form.Show();
                Button cache = TestUtil.Field<Button>(form, "cCacheDelete");
                Button expand = TestUtil.Field<Button>(form, "cCacheExpand");
                Assert.True(cache.Enabled && expand.Enabled);

                TestUtil.Call(form, "cCacheDelete_Click", form, EventArgs.Empty);
                TestUtil.Call(form, "cCacheExpand_Click", form, EventArgs.Empty);
                Assert.False(cache.Enabled || expand.Enabled);
            }
            Assert.Empty(ViewerTests.Query("select source from cache_data"));
            Assert.Empty(ViewerTests.Query("select source from expand_data"));
            Assert.False(Directory.Exists(PathInfo.CacheDir) || Directory.Exists(PathInfo.ExpandDir));

            using (AppSetting form = new AppSetting())
            {
                form.Show();
                Assert.False(TestUtil.Field<Button>(form, "cCacheDelete").Enabled || TestUtil.Field<Button>(form, "cCacheExpand").Enabled);
            }
        }
    }
}
