/*
 * The settings dialog's values reaching the settings file and the pages, and the style-sheet
 * groups from their dialog to the head file and the page.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MyLib.Data;
using MyLib.WF.Component;
using MyMarkdownViewer;
using MyMarkdownViewer.Data;
using MyMarkdownViewer.Forms;
using MyMarkdownViewer.Util;
using Xunit;

namespace Tests
{
    public class StyleTests
    {
        [Fact]
        public void SettingsDialogShowsStoredValuesOkSavesThemAndEscapeReachesThePage()
        {
            // The values set on the shared settings instance before the dialog opens are the ones
            // its controls must show.
            AppSettingsData settings = AppSettingsData.GetInstance();
            settings.MaxCacheCount = 20;
            settings.MaxRecentFilesCount = 15;
            settings.ShowHiddenFolder = false;
            settings.HTMLEscape = true;
            using (AppSetting form = new AppSetting())
            {
                form.Show();
                ComboBoxEx cache = TestUtil.Field<ComboBoxEx>(form, "cMaxCacheCount");
                CheckBox escape = TestUtil.Field<CheckBox>(form, "cHTMLEscape");
                Assert.Equal(20, cache.GetSelectedKey());
                Assert.Equal(15, TestUtil.Field<ComboBoxEx>(form, "cMaxRecentFilesCount").GetSelectedKey());
                Assert.True(escape.Checked);
                Assert.False(TestUtil.Field<CheckBox>(form, "cShowHiddenFolder").Checked);

                // OK writes the settings file, which is then read back from disk rather than
                // through the instance.
                cache.SelectedByKey(40);
                escape.Checked = false;
                TestUtil.Call(form, "cOK_Click", form, EventArgs.Empty);
            }
            AppSettingsData saved = (AppSettingsData)AppData.LoadFromXml(PathInfo.SettingFile, typeof(AppSettingsData));
            Assert.Equal(40, saved.MaxCacheCount);
            Assert.False(saved.HTMLEscape);

            // The converter follows the HTMLEscape setting at the time it runs: with it off, <, &
            // and " pass through, and with it on, they become &lt;, &amp; and &quot;.
            string dir = TestUtil.NewDir();
            string note = TestUtil.Write(dir, "e.md", "a < b & \"c\"\n");
            new MdFileConverter().convert(note, Path.Combine(dir, "raw.htm"));
            settings.HTMLEscape = true;
            new MdFileConverter().convert(note, Path.Combine(dir, "escaped.htm"));
            Assert.Contains("<p>a < b & \"c\"</p>", File.ReadAllText(Path.Combine(dir, "raw.htm")));
            Assert.Contains("<p>a &lt; b &amp; &quot;c&quot;</p>", File.ReadAllText(Path.Combine(dir, "escaped.htm")));
            // Puts the cache count back and saves it, so later runs load the usual value;
            // HTMLEscape is left on.
            settings.MaxCacheCount = 30;
            settings.Save();
        }

        [Fact]
        public void StyleGroupIsAddedFilledOrderedSavedAndRebuildsTheHeadAndPage()
        {
            string dir = TestUtil.NewDir();
            string a = TestUtil.Write(dir, "a.css", "");
            string b = TestUtil.Write(dir, "b.css", "");
            // A unique group name for each run, together with the emptied css_group table, keeps
            // leftovers from earlier runs from matching.
            string group = "g" + Guid.NewGuid().ToString("N");
            int id;
            MMVDatabase.GetInstance().ExecuteNonQuery("delete from css_group");
            using (CssGroup form = new CssGroup())
            {
                form.Show();
                TextBox name = TestUtil.Field<TextBox>(form, "cNewCssGroupName");
                Button add = TestUtil.Field<Button>(form, "cAddCssGroup");
                // The add button follows the name box: it is enabled while there is text and
                // disabled once the box is cleared. Adding a group selects it and enables the
                // stylesheet and delete buttons.
                name.Text = group;
                Assert.True(add.Enabled);
                TestUtil.Call(form, "cAddCssGroup_Click", form, EventArgs.Empty);
                Assert.Equal(group, TestUtil.Field<ComboBoxEx>(form, "cCssGroupList").Text);
                Assert.True(TestUtil.Field<Button>(form, "cAddCss").Enabled);
                Assert.True(TestUtil.Field<Button>(form, "cDeleteCssGroup").Enabled);
                name.Text = "";
                Assert.False(add.Enabled);

                // DragEnter accepts a drop only if at least one dropped file is a .css: c.txt
                // alone is refused, and c.txt with a.css is accepted.
                Assert.False((bool)TestUtil.Call(form, "CssEdit_FilesDragEnter", form, ViewerTests.Drop(TestUtil.Write(dir, "c.txt", ""))));
                Assert.True((bool)TestUtil.Call(form, "CssEdit_FilesDragEnter", form, ViewerTests.Drop(Path.Combine(dir, "c.txt"), a)));
                // The repeated a is expected to be left out, giving rows a, b, c. The clicks on
                // column 5 of row 2 and column 3 of row 1 must then leave b, a, the order
                // GetCssList returns below, and unchecking column 0 of row 1 turns a's use flag
                // off.
                TestUtil.Call(form, "CssEdit_FilesDragDrop", form, ViewerTests.Drop(a, b, a, TestUtil.Write(dir, "c.css", "")));
                DataGridViewEx grid = TestUtil.Field<DataGridViewEx>(form, "cCssList");
                TestUtil.Call(form, "cCssList_CellContentClick", grid, new DataGridViewCellEventArgs(5, 2));
                TestUtil.Call(form, "cCssList_CellContentClick", grid, new DataGridViewCellEventArgs(3, 1));
                grid[0, 1].Value = false;
                // A save tried while TestUtil.WhileLocked holds the database file leaves
                // DialogResult at None; calling the save handler again afterwards succeeds.
                TestUtil.WhileLocked(PathInfo.DatabaseFile, () => TestUtil.Field<Button>(form, "cSave").PerformClick());
                Assert.Equal(DialogResult.None, form.DialogResult);
                TestUtil.Call(form, "cSave_Click", form, EventArgs.Empty);
                id = form.SelectedCssGroupId;

                // Clicking column 2 of row 0 opens that row's stylesheet, and the file from
                // ViewerTests.Opener is expected to hold its path, b.
                string opened = ViewerTests.Opener(dir);
                TestUtil.Call(form, "cCssList_CellContentClick", grid, new DataGridViewCellEventArgs(2, 0));
                Assert.Equal(b, File.ReadAllText(opened).Trim());
                // Closing after a save gives OK.
                TestUtil.Call(form, "cClose_Click", form, EventArgs.Empty);
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            Assert.Equal(new[] { b, a }, new CssGroupItemTable().GetCssList(id));
            // Inserting a second group with the same name succeeds and gets a new id, so group
            // names need not be unique; that row is then removed again.
            using (CssGroupTable table = new CssGroupTable())
            {
                table.OpenDatabase();
                table.CssGroupName = group;
                table.Created = table.Modified = "20260101000000";
                Assert.True(table.Insert());
                Assert.NotEqual(id, table.CssGroupId);
                table.DeleteByCssGroupId();
            }
            // use is stored like a bound boolean in LibraryTests: b, checked, as 1 and a,
            // unchecked, as 2, ordered by priority.
            Assert.Equal(new[] { "1", "2" }, ViewerTests.Query("select cast(use as text) from css_group_item where css_group_id=" + id + " order by priority"));

            string note = TestUtil.Write(dir, "n.md", "# N\n");
            using (MarkdownViewer main = new MarkdownViewer())
            {
                main.Show();
                TestUtil.Call(main, "MarkdownViewer_FilesDragDrop", main, ViewerTests.Drop(note));
                ToolStripComboBoxEx groups = TestUtil.Field<ToolStripComboBoxEx>(main, "cCssGroupList");
                // Clearing the selection first makes selecting the group a real change of index.
                groups.SelectedIndex = -1;
                groups.SelectedByKey(id);
                // The head file and the note's ~$n.htm page list one link per stylesheet in
                // priority order, b then a, and the settings remember the chosen group.
                string link = "<link rel=\"stylesheet\" type=\"text/css\" href=\"{0}\" />";
                string links = string.Format(link, b) + Environment.NewLine + string.Format(link, a);
                Assert.Contains(links, File.ReadAllText(PathInfo.HeadFile));
                Assert.Contains(links, File.ReadAllText(Path.Combine(dir, "~$n.htm")));
                Assert.Equal(id, AppSettingsData.GetInstance().CurrentCssGroupId);
                main.Close();
            }

            using (CssGroup form = new CssGroup())
            {
                form.Show();
                TestUtil.Field<ComboBoxEx>(form, "cCssGroupList").SelectedByKey(id);
                // Deleting through PerformClick leaves the dialog open with None; closing then
                // gives OK, after which the group and its stylesheet rows are gone.
                TestUtil.Field<Button>(form, "cDeleteCssGroup").PerformClick();
                Assert.Equal(DialogResult.None, form.DialogResult);
                TestUtil.Call(form, "cClose_Click", form, EventArgs.Empty);
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            Assert.Empty(new CssGroupItemTable().GetCssList(id));
            Assert.Empty(ViewerTests.Query("select css_group_name from css_group where css_group_id=" + id));
        }

        [Fact]
        public void GridFindsAndSerializesItsRowsWithTheNewRowLeftOut()
        {
            using (Form form = new Form())
            {
                DataGridViewEx grid = new DataGridViewEx();
                grid.Columns.Add("a", "a");
                form.Controls.Add(grid);
                form.Show();
                // NewRow adds a row that SetValues fills with x. FindRow on column 0 with a value
                // no row holds gives null, and serializing yields only the x row, not the empty
                // new-entry row the grid shows for user input.
                grid.NewRow().SetValues("x");
                Assert.Null(grid.FindRow(0, "y"));
                Assert.Equal("x", grid.GetSerializeValue().Single().Single());
            }
        }
    }
}
