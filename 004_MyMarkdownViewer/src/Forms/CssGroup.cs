/*
 * Dialog for managing named groups of CSS files stored in the database. A combo box lists the
 * groups, and a grid shows the selected group's files in priority order, each row with use, edit,
 * move and delete buttons. Files come in by drag and drop or a file dialog and live only in the
 * grid until Save, which rewrites the group's items in one transaction. Adding, renaming or
 * deleting a group writes to the database at that point. The caller reads SelectedCssGroupId once
 * the dialog returns OK.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using MyLib.File;
using MyLib.Util;
using MyLib.WF.Component;
using MyMarkdownViewer.Data;

namespace MyMarkdownViewer.Forms {
    public partial class CssGroup : FormEx {

        /// <summary>
        /// Stays -1 from load until Save is clicked, then holds the selected group's key, so an OK
        /// result coming from Close after an edit still leaves it at -1.
        /// </summary>
        public int SelectedCssGroupId { get; private set; }

        /// <summary>
        /// False while InitializeForm runs, so setting SelectedIndex to 0 there does not run
        /// ShowCssList a second time through SelectedIndexChanged.
        /// </summary>
        bool _isLoad = false;
        /// <summary>
        /// Becomes true once a style file has been opened in an external editor or a group has
        /// been deleted, so Close can report OK and the caller reloads even without a Save.
        /// </summary>
        bool _editCss = false;

        public CssGroup() {
            InitializeComponent();
        }

        void CssEdit_Load(object sender, EventArgs e) {
            InitializeForm();
            _isLoad = true;
        }

        /// <summary>
        /// Focus is set again once the form is visible; the same choice as in InitializeForm, name
        /// box when there are no groups, else the group list.
        /// </summary>
        void CssGroup_Shown(object sender, EventArgs e) {
            if(cCssGroupList.Items.Count == 0) {
                cNewCssGroupName.Focus();
            } else {
                cCssGroupList.Focus();
            }
        }

        /// <summary>
        /// Accepts the drag as soon as one path is a non-folder file with the css extension; an
        /// empty list, or one holding only folders and other files, returns false.
        /// </summary>
        bool CssEdit_FilesDragEnter(object sender, DragEventArgsEx args) {
            bool result = false;

            foreach(var file in args.Files) {
                var info = FileUtil.Create(file);
                if(info.IsDirectory) { continue; }
                if(!info.Extension.Equals(Util.Extension.Css)) { continue; }
                result = true;
                break;
            }
            return result;
        }

        /// <summary>
        /// Only the dropped files whose extension equals "css" are added; folders and other
        /// files that sit beside them are skipped, as in the filter above.
        /// </summary>
        void CssEdit_FilesDragDrop(object sender, DragEventArgsEx args) {
            var filePaths = args.Files;

            foreach(var filePath in filePaths) {
                var info = FileUtil.Create(filePath);
                if(info.IsDirectory || !info.Extension.Equals(Util.Extension.Css)) { continue; }
                // AddRow skips paths already in the grid, so dropping the same file twice yields
                // one row.
                AddRow(filePath);
            }
        }

        /// <summary>
        /// Several files can be picked at once; each goes through AddRow, and nothing reaches the
        /// database until Save.
        /// </summary>
        void cAddCss_Click(object sender, EventArgs e) {
            var openFileDialog = new OpenFileDialog();
            openFileDialog.FileName = "";
            openFileDialog.Filter = "CSSファイル(*.css)|*.css";
            openFileDialog.FilterIndex = 0;
            openFileDialog.Title = "開くファイルを選択してください";
            openFileDialog.RestoreDirectory = true;
            openFileDialog.CheckFileExists = true;
            openFileDialog.CheckPathExists = true;
            openFileDialog.Multiselect = true;

            if(openFileDialog.ShowDialog() == DialogResult.OK) {
                foreach(var filePath in openFileDialog.FileNames) {
                    AddRow(filePath);
                }
            }
        }

        /// <summary>
        /// Save runs before the id is read, and the button's DialogResult of OK then closes the
        /// dialog so the caller can pick up the id; a failed Save keeps the dialog open.
        /// </summary>
        void cSave_Click(object sender, EventArgs e) {
            Save();
            SelectedCssGroupId = cCssGroupList.GetSelectedKey();
        }

        /// <summary>
        /// Without an external edit or a group delete, the button's designer result of Cancel
        /// stands.
        /// </summary>
        void cClose_Click(object sender, EventArgs e) {
            if(_editCss) {
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Dispatches by column index through ColCount; clicks in the Use or DisplayName columns
        /// match no case and do nothing.
        /// </summary>
        void cCssList_CellContentClick(object sender, DataGridViewCellEventArgs e) {
            switch(e.ColumnIndex) {
                case ColCount.Edit:
                    EditCol_Click(e.RowIndex);
                    break;
                case ColCount.Delete:
                    DeleteCol_Click(e.RowIndex);
                    break;
                case ColCount.Up:
                    UpCol_Click(e.RowIndex);
                    break;
                case ColCount.Down:
                    DownCol_Click(e.RowIndex);
                    break;
            }
        }

        /// <summary>
        /// An empty name disables Add Group; a name of only spaces still enables it.
        /// </summary>
        void cNewCssGroupName_TextChanged(object sender, EventArgs e) {
            cAddCssGroup.Enabled = (cNewCssGroupName.Text.Length > 0);
        }

        /// <summary>
        /// The duplicate check trims the name, but the insert and the selection use the text as
        /// typed; for example " a" is rejected when "a" exists. After the insert, the new group is
        /// selected and its empty grid shown.
        /// </summary>
        void cAddCssGroup_Click(object sender, EventArgs e) {
            if(!IsValidCssName()) { return; }
            if(!AddCssGroup()) { return; }

            cCssGroupList.SelectecByValue(cNewCssGroupName.Text);
            ShowCssList();
        }

        void cCssGroupList_SelectedIndexChanged(object sender, EventArgs e) {
            if(!_isLoad) { return; }
            ShowCssList();
        }

        void cDeleteCssGroup_Click(object sender, EventArgs e) {
            Delete();
        }
        #region function

        /// <summary>
        /// Resets every control to the no-group state before loading all groups. If none load,
        /// including when the read fails, only the name box stays usable. Otherwise the first group
        /// is selected and its files are shown.
        /// </summary>
        void InitializeForm() {
            _editCss = false;
            AllowDrop = false;
            cAddCssGroup.Enabled = false;
            cAddCss.Enabled = false;
            cSave.Enabled = false;
            SelectedCssGroupId = -1;
            cCssGroupList.Items.Clear();
            using(var table = new CssGroupTable()) {
                table.OpenDatabase();

                if(table.GetCssGroupList()) {
                    while(table.Read()) {
                        cCssGroupList.AddItem(table.CssGroupId, table.CssGroupName);
                    }
                } else {
                    ShowErrorDialog("fail to get css group list");
                }
            }
            if(cCssGroupList.Items.Count == 0) {
                cDeleteCssGroup.Enabled = false;
                cNewCssGroupName.Focus();
            } else {
                cAddCss.Enabled = true;
                cDeleteCssGroup.Enabled = true;
                cCssGroupList.SelectedIndex = 0;
                ShowCssList();
                cCssGroupList.Focus();
            }
        }

        /// <summary>
        /// Rebuilds the grid from the database for the selected group and drops any unsaved rows;
        /// the controls that need a group are turned on.
        /// </summary>
        void ShowCssList() {
            AllowDrop = true;
            cAddCss.Enabled = true;
            cDeleteCssGroup.Enabled = true;
            cSave.Enabled = true;
            // Clears the grid before this group's rows are added.
            cCssList.RowCount = 0;
            using(var table = new CssGroupItemTable()) {
                table.OpenDatabase();

                if(table.SelectByCssGroupId(cCssGroupList.GetSelectedKey())) {
                    while(table.Read()) {
                        var row = cCssList.NewRow();
                        // Created is kept in a hidden column so Save can write back the original
                        // creation date instead of the save time.
                        row.SetValue(ColCount.Use, table.Use);
                        row.SetValue(ColCount.Created, table.Created);
                        // The display name is shown, while the full path goes to the hidden File
                        // column, which AddRow uses to spot duplicates and Save stores as Source.
                        var cssFile = new FileOperator(table.Source);
                        row.SetValue(ColCount.DisplayName, cssFile.Name);
                        row.SetValue(ColCount.File, cssFile.FilePath);
                        row.SetToolTipText(ColCount.DisplayName, cssFile.FilePath);
                        row.SetValue(ColCount.Edit, ColValue.Edit);
                        row.SetValue(ColCount.Delete, ColValue.Delete);
                        row.SetValue(ColCount.Up, ColValue.Up);
                        row.SetValue(ColCount.Down, ColValue.Down);
                    }
                } else {
                    ShowErrorDialog("fail to read css list");
                }
                table.Close();
            }
        }


        /// <summary>
        /// Replaces the selected group's items wholesale. It renames the group when the combo text
        /// is non-empty and differs from OldValue, deletes all the group's items, then inserts one
        /// row per grid row with Priority equal to its row index, 0 for the top row. The item table
        /// uses the group table's Database, so one transaction spans the rename, the delete and the
        /// inserts. Each failure sets DialogResult to None.
        /// </summary>
        void Save() {
            using(var cssGroupTable = new CssGroupTable()) {
                using(var cssGroupItemTable = new CssGroupItemTable()) {
                    try {
                        var date = DateTime.Now.ToString(Util.Format.Date);

                        // DeleteByCssGroupId and the inserts take the group from this field, so it
                        // has to be set first.
                        cssGroupItemTable.CssGroupId = cCssGroupList.GetSelectedKey();
                        cssGroupTable.OpenDatabase();
                        cssGroupItemTable.Database = cssGroupTable.Database;
                        cssGroupTable.BeginTrans();

                        if(cCssGroupList.Text.Length > 0) {
                            if(!cCssGroupList.Text.Equals(cCssGroupList.OldValue)) {
                                cssGroupTable.CssGroupId = cCssGroupList.GetSelectedKey();
                                cssGroupTable.CssGroupName = cCssGroupList.Text;
                                cssGroupTable.Modified = date;
                                if(!cssGroupTable.Update()) {
                                    ShowErrorDialog("fail to save(update fail).");
                                    DialogResult = DialogResult.None;
                                    return;
                                }
                            }
                        }
                        if(!cssGroupItemTable.DeleteByCssGroupId()) {
                            ShowErrorDialog("fail to save(delete fail).");
                            DialogResult = DialogResult.None;
                            return;
                        }

                        for(int i = 0; i < cCssList.RowCount; i++) {
                            cssGroupItemTable.Priority = i;
                            // Both ShowCssList and AddRow put a bool in the Use cell, which this
                            // cast relies on.
                            cssGroupItemTable.Use = (bool)cCssList[ColCount.Use, i].Value;
                            cssGroupItemTable.Source = cCssList[ColCount.File, i].Value.ToString();
                            // Rows added since the last load have no Created value and get the
                            // save time. Loaded rows write back their stored value, so a file
                            // keeps the date of the save that first added it.
                            if(cCssList[ColCount.Created, i].Value == null) {
                                cssGroupItemTable.Created = date;
                            } else {
                                cssGroupItemTable.Created = cCssList[ColCount.Created, i].Value.ToString();
                            }
                            cssGroupItemTable.Modified = date;
                            if(!cssGroupItemTable.Insert()) {
                                ShowErrorDialog("fail to save(isnert fail).");
                                DialogResult = DialogResult.None;
                                return;
                            }
                        }
                        cssGroupTable.CommitTrans();
                    } catch(Exception err) {
                        LogUtil.Critical(err);
                        cssGroupTable.RollbackTrans();
                        DialogResult = DialogResult.None;
                    }
                }
            }
        }

        /// <summary>
        /// The full path is the row's identity. The same path added again is ignored, while two
        /// different paths that share a file name both appear. New rows start checked and without a
        /// Created value.
        /// </summary>
        void AddRow(string filePath) {
            var row = cCssList.FindRow(ColCount.File, filePath);
            if(row != null) {
                //filePath already exists in the list
                return;
            }
            var cssFile = new FileOperator(filePath);
            row = cCssList.NewRow();
            row.SetValue(ColCount.Use, true);
            row.SetValue(ColCount.DisplayName, cssFile.Name);
            row.SetValue(ColCount.Edit, ColValue.Edit);
            row.SetValue(ColCount.Down, ColValue.Down);
            row.SetValue(ColCount.Up, ColValue.Up);
            row.SetValue(ColCount.Delete, ColValue.Delete);
            row.SetValue(ColCount.File, filePath);
            row.SetToolTipText(ColCount.DisplayName, filePath);

        }

        /// <summary>
        /// Opens the file with its associated application. Success only sets _editCss, because the
        /// grid holds paths and the file's contents are edited outside this dialog.
        /// </summary>
        void EditCol_Click(int row) {
            var filePath = cCssList[ColCount.File, row].Value.ToString();
            if(MyLibUtil.RunApplication(filePath, true)) {
                _editCss = true;
            } else {
                ShowErrorDialog("cssに関連付けれたアプリケーションが見つかりませんでした");
            }
        }

        /// <summary>
        /// Removes the row from the grid only; the database keeps the item until Save rewrites the
        /// group.
        /// </summary>
        void DeleteCol_Click(int row) {
            cCssList.DeleteRow(row);
        }

        /// <summary>
        /// The top row cannot move up; grid order is what Save turns into Priority.
        /// </summary>
        void UpCol_Click(int row) {
            if(0 < row) {
                cCssList.MoveRow(row, row - 1);
            }
        }

        /// <summary>
        /// The last row, index RowCount - 1, cannot move down.
        /// </summary>
        void DownCol_Click(int row) {
            if(row < cCssList.RowCount - 1) {
                cCssList.MoveRow(row, row + 1);
            }
        }

        bool IsValidCssName() {
            if(cCssGroupList.ContainsValue(cNewCssGroupName.Text.Trim())) {
                ShowErrorDialog("css group is already registered.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Inserts the group in its own transaction and adds it to the combo box before committing,
        /// using CssGroupId as it stands after Insert. A thrown exception rolls back and returns
        /// false, so the caller neither selects nor reloads anything.
        /// </summary>
        bool AddCssGroup() {
            using(var cssGroupTable = new CssGroupTable()) {
                try {
                    cssGroupTable.OpenDatabase();
                    cssGroupTable.BeginTrans();
                    cssGroupTable.CssGroupName = cNewCssGroupName.Text;
                    cssGroupTable.Created = DateTime.Now.ToString(Util.Format.Date);
                    cssGroupTable.Modified = cssGroupTable.Created;
                    if(!cssGroupTable.Insert()) {
                        ShowErrorDialog("fail to add css group");
                        return false;
                    }
                    cCssGroupList.AddItem(cssGroupTable.CssGroupId, cssGroupTable.CssGroupName);
                    cssGroupTable.CommitTrans();
                } catch(Exception err) {
                    LogUtil.Critical(err);
                    cssGroupTable.RollbackTrans();
                    ShowErrorDialog("fail to add css group");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Deletes the group's items before the group itself, both in one transaction on the group
        /// table's Database. It then empties the combo selection and the grid and disables the
        /// controls that need a group, all before CommitTrans.
        /// </summary>
        void Delete() {
            using(var cssGroupTable = new CssGroupTable()) {
                using(var cssGroupItemTable = new CssGroupItemTable()) {
                    try {
                        cssGroupTable.CssGroupId = cCssGroupList.GetSelectedKey();
                        cssGroupItemTable.CssGroupId = cssGroupTable.CssGroupId;
                        cssGroupTable.OpenDatabase();
                        cssGroupItemTable.Database = cssGroupTable.Database;
                        cssGroupTable.BeginTrans();

                        if(!cssGroupItemTable.DeleteByCssGroupId()) {
                            ShowErrorDialog("fail to delete item.");
                            return;
                        }

                        if(!cssGroupTable.DeleteByCssGroupId()) {
                            ShowErrorDialog("fail to delete group.");
                            return;
                        }

                        cCssGroupList.RemoveItem(cssGroupTable.CssGroupId);
                        cCssGroupList.Text = "";
                        cCssGroupList.SelectedIndex = -1;
                        // These run after the selection is cleared. If clearing it raised
                        // SelectedIndexChanged and ShowCssList turned the controls on again, they
                        // end up off.
                        AllowDrop = false;
                        cAddCss.Enabled = false;
                        cSave.Enabled = false;
                        cCssList.RowCount = 0;
                        cssGroupTable.CommitTrans();
                        _editCss = true;
                    } catch(Exception err) {
                        LogUtil.Critical(err);
                        cssGroupTable.RollbackTrans();
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// Column indexes into cCssList in the order of the designer's Columns.AddRange; File and
        /// Created are the two hidden columns.
        /// </summary>
        static class ColCount {
            public const int Use = 0;
            public const int DisplayName = 1;
            public const int Edit = 2;
            public const int Up = 3;
            public const int Down = 4;
            public const int Delete = 5;
            public const int File = 6;
            public const int Created = 7;
        }

        /// <summary>
        /// Captions for the grid's button cells; clicks are dispatched by column index, not by
        /// these texts.
        /// </summary>
        static class ColValue {
            public const string Delete = "delete";
            public const string Edit = "edit";
            public const string Up = "↑";
            public const string Down = "↓";
        }
    }
}
